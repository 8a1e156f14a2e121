/*
 * Stores audio entries (id, volume, clip) in a ScriptableObject. GetAudioData scans them in order
 * and returns the first entry with a matching id, or null if none matches.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AudioScriptableData
{
    public int id;
    public float Volume;
    public AudioClip Clip;
}

public class AudioScriptable : ScriptableObject
{
    public List<AudioScriptableData> AllAudioDatas = new List<AudioScriptableData>(); 
    public AudioScriptableData GetAudioData(int id)
    {
        for (int i = 0; i < AllAudioDatas.Count; i++)
        {
            if (AllAudioDatas[i].id == id)
            {
                return AllAudioDatas[i];
            }
        }

        return null;
    }
}

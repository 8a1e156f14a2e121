/*
 * Maps integer ids to sprites in a ScriptableObject. GetIcon scans in order and returns the first
 * matching entry's sprite, or null when no entry matches.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class IconScriptableData
{
    public int id;
    public Sprite icon;
}

public class IconScriptable : ScriptableObject
{
    public List<IconScriptableData> data = new List<IconScriptableData>(); 
    public Sprite GetIcon(int id)
    {
        for (int i = 0; i < data.Count; i++)
        {
            if (data[i].id == id)
            {
                return data[i].icon;
            }
        }
        return null;
    }
}

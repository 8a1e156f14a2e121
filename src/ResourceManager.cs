/*
 * Loads game assets through Unity's Resources. The icon and audio tables load on first access, and
 * the level layout tables load once, grouped by colour count, along with the random and eggs
 * lists. Everything stays cached on the shared instance.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 资源管理器
/// </summary>
public class ResourceManager
{
    static ResourceManager m_Instance;
    public static ResourceManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new ResourceManager();
            }
            return m_Instance;
        }
    }

    private IconScriptable m_IconTableAsset;
    private AudioScriptable m_AudioScriptable;

    /// <summary>
    /// Layouts keyed by colour count: 3, then 4, as GlobalResPath.LevelColors splits the table list.
    /// </summary>
    public Dictionary<int, List<LevelData>> AllLevelDatas = new Dictionary<int, List<LevelData>>();
    public List<LevelData> RandomLevelDatas = new List<LevelData>();
    public List<LevelData> EggsLevelDatas = new List<LevelData>();

    public ResourceManager()
    {
        m_Instance = this;
    }

    public IconScriptable IconTableAsset
    {
        get
        {
            // Resources.Load gives null for a missing asset, so the load is tried again on every
            // access until it succeeds.
            if (m_IconTableAsset == null)
            {
                m_IconTableAsset = LoadAsset<IconScriptable>(GlobalResPath.IconsPath);
            }
            return m_IconTableAsset;
        }
    }

    public AudioScriptable AudioScriptable
    {
        get
        {
            if (m_AudioScriptable == null)
            {
                m_AudioScriptable = LoadAsset<AudioScriptable>(GlobalResPath.AudiosPath);
            }
            return m_AudioScriptable;
        }
    }

    public T LoadAsset<T>(string path) where T : Object
    {
        return Resources.Load<T>(path);
    }

    /// <summary>
    /// Loads the level tables; later calls keep what is loaded.
    /// </summary>
    public void LoadLevelDatas()
    {
        // The early return also skips the random and eggs lists, so repeat calls never add
        // duplicates.
        if (AllLevelDatas.Count > 0)
        {
            return;
        }
        // idx walks the flat path list across groups: with LevelColors {2, 3}, paths 0–1 go under
        // key 3 and paths 2–4 under key 4.
        int idx = 0;
        for (int i = 0; i < GlobalResPath.LevelColors.Length; i++)
        {
            List<LevelData> datas = new List<LevelData>();
            for (int j = 0; j < GlobalResPath.LevelColors[i]; j++)
            {
                datas.Add(LoadLevelData(GlobalResPath.LevelDataTablePath[idx++]));
            }
            AllLevelDatas.Add(3 + i, datas);
        }
        foreach (string path in GlobalResPath.RandomThreeLevelDataTablePath)
        {
            RandomLevelDatas.Add(LoadLevelData(path));
        }
        foreach (string path in GlobalResPath.EggsLevelDataTablePath)
        {
            EggsLevelDatas.Add(LoadLevelData(path));
        }
    }

    private LevelData LoadLevelData(string path)
    {
        // A missing table makes LoadAsset return null, and reading .text then throws
        // NullReferenceException.
        return JsonConvertHelper.Convert<LevelData>(LoadAsset<TextAsset>(path).text);
    }
}

/*
 * A lazily created pool of GameObjects keyed by asset path. Pop reuses an idle instance filed
 * under the name, or else instantiates a clone of the asset, loading and caching the asset on
 * first use. Push parks objects back under a hidden root, either at once or after a delay. ReLoad
 * separately fills five block and tile prefab references, loading only those that are still unset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResourcePool
{
    private static ResourcePool m_Instance;
    public static ResourcePool Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new ResourcePool();
            }
            return m_Instance;
        }
    }

    private GameObject m_Root;
    private GameObject m_TiledPrefab;
    public GameObject TiledPrefab
    {
        get
        {
            return m_TiledPrefab;
        }
    }
    private GameObject m_BaseBlockPrefab;
    public GameObject BaseBlockPrefab
    {
        get
        {
            return m_BaseBlockPrefab;
        }
    }
    private GameObject m_AreaBlockPrefab;
    public GameObject AreaBlockPrefab
    {
        get
        {
            return m_AreaBlockPrefab;
        }
    }
    private GameObject m_SameColorBlockPrefab;
    public GameObject SameColorBlockPrefab
    {
        get
        {
            return m_SameColorBlockPrefab;
        }
    }
    private GameObject m_SquareBlockPrefab;
    public GameObject SquareBlockPrefab
    {
        get
        {
            return m_SquareBlockPrefab;
        }
    }

    /// <summary>
    /// Idle instances per name, filled by Push and drained by Pop from the front.
    /// </summary>
    private Dictionary<string, List<GameObject>> m_Pool = new Dictionary<string, List<GameObject>>();
    /// <summary>
    /// The source asset for each name, loaded once and kept for later Instantiate calls.
    /// </summary>
    private Dictionary<string, GameObject> m_ResPool = new Dictionary<string, GameObject>();

    /// <summary>
    /// Constructing a pool directly also makes it the shared instance and creates another ResPools
    /// root object.
    /// </summary>
    public ResourcePool()
    {
        m_Instance = this;
        m_Root = new GameObject("ResPools");
    }

    public void ReLoad()
    {
        // Destroyed Unity objects compare equal to null, so a later ReLoad call reloads only the
        // prefabs that are missing.
        if (m_TiledPrefab == null)
        {
            m_TiledPrefab = ResourceManager.Instance.LoadAsset<GameObject>(GlobalResPath.TiledPath);
        }

        if (m_BaseBlockPrefab == null)
        {
            m_BaseBlockPrefab = ResourceManager.Instance.LoadAsset<GameObject>(GlobalResPath.BaseBlockPath);
        }

        if (m_AreaBlockPrefab == null)
        {
            m_AreaBlockPrefab = ResourceManager.Instance.LoadAsset<GameObject>(GlobalResPath.AreaBlockPath);
        }

        if (m_SameColorBlockPrefab == null)
        {
            m_SameColorBlockPrefab = ResourceManager.Instance.LoadAsset<GameObject>(GlobalResPath.SameColorBlockPath);
        }

        if (m_SquareBlockPrefab == null)
        {
            m_SquareBlockPrefab = ResourceManager.Instance.LoadAsset<GameObject>(GlobalResPath.SquareBlockPath);
        }
    }

    public GameObject Pop(string name)
    {
        List<GameObject> res;
        if (m_Pool.TryGetValue(name, out res))
        {
            // An empty list falls through to instantiation, so Pop never waits for a Push.
            if (res.Count > 0)
            {
                // Pooled objects come back inactive and under the pool root, so the caller must
                // reparent and activate them, while fresh clones keep the asset's own active
                // state.
                var obj = res[0];
                res.RemoveAt(0);

                return obj;
            }
        }

        GameObject model;
        if (!m_ResPool.TryGetValue(name, out model))
        {
            model = ResourceManager.Instance.LoadAsset<GameObject>(name);
            m_ResPool.Add(name, model);
        }

        return GameObject.Instantiate(model);
    }

    /// <summary>
    /// name must be the key that is later passed to Pop, or the object is never reused.
    /// </summary>
    public void Push(string name, GameObject obj, float delay = 0f)
    {
        List<GameObject> res;
        if (!m_Pool.TryGetValue(name, out res))
        {
            res = new List<GameObject>();
            m_Pool.Add(name, res);
        }

        if (delay <= 0f)
        {
            res.Add(obj);

            obj.transform.SetParent(m_Root.transform, false);
            obj.SetActive(false);
        }
        else
        {
            // With a delay, the object stays where it is and active until the coroutine on
            // AppFacade finishes; the list is looked up now, so the object is filed under this
            // name either way.
            AppFacade.Instance.StartCoroutine(DelayRecycle(res, obj, delay));
        }
    }

    IEnumerator DelayRecycle(List<GameObject> list, GameObject obj, float delay)
    {
        yield return new WaitForSeconds(delay);

        list.Add(obj);
        obj.transform.SetParent(m_Root.transform, false);
        obj.SetActive(false);
    }
}

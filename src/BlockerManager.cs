/*
 * Builds the board's blockers and recycles them through two pools keyed by integer type, one for
 * Blocker objects and one for their GameObjects. Build turns a numeric id into a blocker kind,
 * takes a pooled instance of that kind or makes a new one, initializes it, creates it on the given
 * tile and binds it to that tile. PushBlocker and PushBlockerPrefab deactivate objects and return
 * them to their pools. PopBlockerPrefab instantiates a prefab from ResourcePool when its pool is
 * empty. The singleton is created lazily on the first read of Instance.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 方块管理器
/// </summary>
public class BlockerManager
{
    /// <summary>
    /// Set both by the lazy getter and by the constructor, so a directly constructed manager
    /// replaces the one Instance returns.
    /// </summary>
    static BlockerManager m_Instance;
    public static BlockerManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new BlockerManager();
            }
            return m_Instance;
        }
    }

    //预设物对象池根节点
    GameObject m_BlockersPoolRoot;

    /// <summary>
    /// 惯用实例化
    /// </summary>
    public BlockerManager()
    {
        m_Instance = this;
        // Every construction creates a new scene GameObject that is the parent for pooled prefab
        // instances.
        m_BlockersPoolRoot = new GameObject("BlockerPools");
    }

    //方块对象池
    Dictionary<int, List<Blocker>> m_BlockerPool = new Dictionary<int, List<Blocker>>();
    
    /// <summary>
    /// 创建Blocker | 已放入对应的缓冲池中
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    Blocker CreateBlocker(ENBlockerId id)
    {
        Blocker blocker = null;
        // All five base ids share the single enBase pool, while each effect id has its own pool
        // type; an id outside these cases returns null.
        switch (id)
        {
            //普通方块
            case ENBlockerId.enBase1:
            case ENBlockerId.enBase2:
            case ENBlockerId.enBase3:
            case ENBlockerId.enBase4:
            case ENBlockerId.enBase5:
                blocker = PopBlocker(ENBlockerType.enBase);
                if (blocker == null)
                {
                    blocker = new Blocker();
                }
                break;
            //十字特效
            case ENBlockerId.enEffectArea:
                // The effect counters on LevelManager rise on every creation, whether the blocker
                // comes from the pool or is new, and CurComposeCounts is indexed by the id's
                // integer value.
                LevelManager.Instance.CurEffectCount++;
                LevelManager.Instance.CurComposeCounts[(int)ENBlockerId.enEffectArea]++;
                blocker = PopBlocker(ENBlockerType.enArea);
                if (blocker == null)
                {
                    blocker = new AreaBlocker();
                }
                break;
            //颜色特效
            case ENBlockerId.enEffectSameColor:
                LevelManager.Instance.CurEffectCount++;
                // Only the same-color effect also raises CurSameColorCount.
                LevelManager.Instance.CurSameColorCount++;
                LevelManager.Instance.CurComposeCounts[(int)ENBlockerId.enEffectSameColor]++;
                blocker = PopBlocker(ENBlockerType.enSameColor);
                if (blocker == null)
                {
                    blocker = new SameColorBlocker();
                }
                break;
            //方块特效
            case ENBlockerId.enEffectSquare:
                LevelManager.Instance.CurEffectCount++;
                LevelManager.Instance.CurComposeCounts[(int)ENBlockerId.enEffectSquare]++;
                blocker = PopBlocker(ENBlockerType.enSquare);
                if (blocker == null)
                {
                    blocker = new SquareBlocker();
                }
                break;
        }
        return blocker;
    }

    /// <summary>
    /// 构建
    /// </summary>
    /// <param name="id"></param>
    /// <param name="tiled"></param>
    public Blocker Build(int id, Tiled tiled)
    {
        //创建方块
        var blocker = CreateBlocker((ENBlockerId)id);
        //初始化数据
        blocker.Init(id);
        //创建方块 | 放到指定的tiled上
        blocker.Create(tiled);
        //绑定
        tiled.Blocker = blocker;
        // The tile's previous Blocker reference, if any, is overwritten without being pushed back
        // to a pool.
        return blocker;
    }

    /// <summary>
    /// 弹出方块
    /// </summary>
    /// <param name="etype"></param>
    /// <returns></returns>
    Blocker PopBlocker(ENBlockerType etype)
    {
        // Takes the oldest entry from the front of the list, and returns null both when the type
        // has no list yet and when its list is empty, which tells CreateBlocker to construct a new
        // instance.
        int type = (int)etype;
        List<Blocker> blockers = null;
        if (m_BlockerPool.TryGetValue(type, out blockers))
        {
            if (blockers.Count > 0)
            {
                var blocker = blockers[0];
                blockers.RemoveAt(0);
                return blocker;
            }
        }
        return null;
    }

    /// <summary>
    /// 推入方块
    /// </summary>
    /// <param name="blocker"></param>
    public void PushBlocker(Blocker blocker)
    {
        // Null is ignored. The pool key is the blocker's BlockerType, not its id, so base blockers
        // of all five ids share one list. No Contains check is made, so pushing one blocker twice
        // queues it twice.
        if (blocker == null) return;

        List<Blocker> blockers = null;
        if (m_BlockerPool.TryGetValue((int)blocker.BlockerType, out blockers)) 
        {
            blocker.SetActive(false);
            blockers.Add(blocker);
            return;
        }

        //不存在类型
        blockers = new List<Blocker>();
        blocker.SetActive(false);
        blockers.Add(blocker);
        m_BlockerPool.Add((int)blocker.BlockerType, blockers);
    }

    //预设物对象池
    Dictionary<int, List<GameObject>> m_PrefabPool = new Dictionary<int, List<GameObject>>();

    /// <summary>
    /// 弹出方块预设物
    /// </summary>
    /// <param name="etype"></param>
    /// <returns></returns>
    public GameObject PopBlockerPrefab(ENBlockerType etype)
    {
        // Pooled objects come back inactive and parented under the pool root, as PushBlockerPrefab
        // left them.
        int type = (int)etype;
        List<GameObject> blockers = null;
        if (m_PrefabPool.TryGetValue(type, out blockers))
        {
            if (blockers.Count > 0)
            {
                var blocker = blockers[0];
                blockers.RemoveAt(0);
                return blocker;
            }
        }

        //没有池子中没有，创建一个实例返回
        switch (etype)
        {
            case ENBlockerType.enArea:
                return GameObject.Instantiate(ResourcePool.Instance.AreaBlockPrefab);
            case ENBlockerType.enSameColor:
                return GameObject.Instantiate(ResourcePool.Instance.SameColorBlockPrefab);
            case ENBlockerType.enSquare:
                return GameObject.Instantiate(ResourcePool.Instance.SquareBlockPrefab);
            case ENBlockerType.enBase:
            // enBase and any unlisted type instantiate the base prefab; a new instance enters the
            // pool only once it is passed to PushBlockerPrefab.
            default:
                return GameObject.Instantiate(ResourcePool.Instance.BaseBlockPrefab);
        }
    }

    /// <summary>
    /// 推入方块预设物
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="etype"></param>
    public void PushBlockerPrefab(GameObject obj, ENBlockerType etype)
    {
        int type = (int)etype;
        if (obj != null)
        {
            // With worldPositionStays false the local position, rotation and scale are kept, so
            // the object is placed relative to the pool root; a null obj is ignored entirely.
            obj.transform.SetParent(m_BlockersPoolRoot.transform, false);
            obj.SetActive(false);

            List<GameObject> blockers = null;
            if (m_PrefabPool.TryGetValue(type, out blockers))
            {
                // Skipping an object that is already queued keeps two later PopBlockerPrefab calls
                // from handing out the same GameObject.
                if (!blockers.Contains(obj))
                {
                    blockers.Add(obj);
                }
            }
            else
            {
                blockers = new List<GameObject>();
                blockers.Add(obj);
                m_PrefabPool.Add(type, blockers);
            }
        }
    }
}

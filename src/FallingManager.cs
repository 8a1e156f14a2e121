/*
 * Animates blockers dropping into emptied tiles and, once those drops settle, shifts blockers left
 * across columns that were left empty. Callers queue emptied tiles with AddTiledCache. OnStart
 * keeps the calling state and plans the whole vertical cascade in one pass: for each queued tile
 * it finds the nearest blocker up the PrevTiled chain, starts a pooled FallingAnimation and queues
 * the vacated tile in turn. Tick advances the animations and pools the finished ones. When none
 * remain it runs the horizontal check, and when that has nothing to move it calls Finish on the
 * stored state.
 */
using System.Collections.Generic;

/// <summary>
/// 下落管理器
/// </summary>
public class FallingManager
{
    static FallingManager m_Instance;
    public static FallingManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new FallingManager();
            }
            return m_Instance;
        }
    }

    //下落动画对象池
    List<FallingAnimation> m_FallingAnimaPools = new List<FallingAnimation>();

    //下落前的缓冲队列
    List<Tiled> m_CacheTileds = new List<Tiled>();
    //等待下落的队列
    List<Tiled> m_WaitFallingTileds = new List<Tiled>();
    //空白列
    List<int> m_EmptyCols = new List<int>();
    //正在下落
    List<FallingAnimation> m_FallingAnimas = new List<FallingAnimation>();
    //完成队列[暂存]
    List<FallingAnimation> m_FinishQueue = new List<FallingAnimation>();

    //状态机
    FSBase m_FSState;
    /// <summary>
    /// Tick does nothing while false; OnStart sets it, and it is cleared when all vertical and
    /// horizontal movement is done.
    /// </summary>
    bool m_IsStart;//开始标记
    /// <summary>
    /// Length of the run of adjacent empty columns being closed, passed to every animation; zero
    /// for vertical drops.
    /// </summary>
    int m_MoveTimes;//横移次数

    /// <summary>
    /// 惯用实例化
    /// </summary>
    public FallingManager()
    {
        m_Instance = this;
    }

    /// <summary>
    /// 增加单元格到更新缓冲队列
    /// </summary>
    /// <param name="tiled"></param>
    public void AddTiledCache(Tiled tiled)
    {
        // Null is ignored, and a tile already queued with the same Guid is not added again.
        if (tiled == null) return;
        PushTiledCache(tiled);
    }

    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="tiled"></param>
    public void RemoveTiledCache(Tiled tiled)
    {
        if (tiled == null) return;
        for (int i = 0; i < m_CacheTileds.Count; i++)
        {
            if (tiled.Guid == m_CacheTileds[i].Guid)
            {
                m_CacheTileds.RemoveAt(i);
                return;
            }
        }
    }

    /// <summary>
    /// 开始
    /// </summary>
    public void OnStart(FSBase fsState)
    {
        m_FSState = fsState;
        m_IsStart = true;
        m_MoveTimes = 0;

        TriggerFalling();
    }

    /// <summary>
    /// 推入单元格
    /// </summary>
    /// <param name="tiled"></param>
    void PushTiledCache(Tiled tiled)
    {
        for (int i = 0; i < m_CacheTileds.Count; i++)
        {
            if (tiled.Guid == m_CacheTileds[i].Guid) return;
        }
        m_CacheTileds.Add(tiled);
    }

    /// <summary>
    /// 弹出单元格
    /// iscol: 判断是否列只操作
    /// </summary>
    /// <returns></returns>
    Tiled PopTiledCache(bool iscol = false)
    {
        // Vertical passes take the last tile, so a tile pushed during the pass is handled next;
        // column passes take the first, in the order CheckHorizontalFalling queued them.
        if (m_CacheTileds.Count > 0)
        {
            if (iscol)
            {
                var tiled = m_CacheTileds[0];
                m_CacheTileds.RemoveAt(0);
                return tiled;
            } else
            {
                var tiled = m_CacheTileds[m_CacheTileds.Count - 1];
                m_CacheTileds.RemoveAt(m_CacheTileds.Count - 1);
                return tiled;
            }
        }
        return null;
    }

    /// <summary>
    /// 查询前置单元格上的方块
    /// </summary>
    /// <param name="empty"></param>
    /// <returns></returns>
    Tiled FindPrevBlockerTiled(Tiled empty)
    {
        // Recurses along the PrevTiled chain past empty tiles and past tiles whose blocker is
        // already scheduled in this pass, returning null at the chain's end. Example: an empty A
        // whose PrevTiled B is empty and whose next PrevTiled C holds a blocker returns C.
        var prevTiled = empty.PrevTiled;
        if (prevTiled == null) return null;
        if (prevTiled.Blocker != null && !m_WaitFallingTileds.Contains(prevTiled)) return prevTiled;
        return FindPrevBlockerTiled(prevTiled);
    }

    /// <summary>
    /// 触发下落
    /// </summary>
    void TriggerFalling(bool moveCol = false)
    {
        // The wait list is rebuilt for each pass, so within this pass it only keeps one blocker
        // from being claimed by two gaps.
        m_WaitFallingTileds.Clear();
        for (var tiled = PopTiledCache(moveCol); tiled != null; tiled = PopTiledCache(moveCol))
        {
            // In column mode the popped tile holds the blocker and its left neighbour is the
            // destination; in vertical mode the popped tile is the destination.
            Tiled blockerTiled = moveCol ? tiled : FindPrevBlockerTiled(tiled);
            //目标点
            if (blockerTiled != null)
            {
                Tiled targetTiled = tiled;
                if (moveCol)
                    targetTiled = blockerTiled.GetNeighborLeft();

                // In column mode a blocker with no left neighbour gets no animation.
                if (targetTiled != null)
                {
                    //增加队列中,防止反复下落，导致cache数据重复进入队列
                    m_WaitFallingTileds.Add(blockerTiled);
                    // Only vertical passes requeue the vacated source tile, which lets the gap
                    // move along the chain within the same loop.
                    if (!moveCol)
                        PushTiledCache(blockerTiled);

                    var anima = PopFallingAnima();
                    anima.Start(blockerTiled, targetTiled, moveCol, m_MoveTimes);
                    m_FallingAnimas.Add(anima);
                }
            }
        }
    }

    /// <summary>
    /// 下落动画-弹出
    /// </summary>
    /// <returns></returns>
    FallingAnimation PopFallingAnima()
    {
        if (m_FallingAnimaPools.Count > 0)
        {
            var anima = m_FallingAnimaPools[0];
            m_FallingAnimaPools.RemoveAt(0);
            return anima;
        }
        return new FallingAnimation();
    }

    /// <summary>
    /// 下落动画-推送
    /// </summary>
    void PushFallingAnima(FallingAnimation anima)
    {
        if (anima != null)
        {
            if (!m_FallingAnimaPools.Contains(anima))
            {
                m_FallingAnimaPools.Add(anima);
            }
        }
    }

    /// <summary>
    /// 更新
    /// </summary>
    public void Tick()
    {
        //没有开始，直接返回
        if (!m_IsStart) return;

        //更新
        for (int i = 0; i < m_FallingAnimas.Count; i++)
        {
            // Finished animations are collected first and removed after the loop, so removal never
            // shifts the list being iterated.
            m_FallingAnimas[i].Tick();
            if (m_FallingAnimas[i].IsFinish())
            {
                m_FinishQueue.Add(m_FallingAnimas[i]);
            }
        }
        //交换完成的队列
        for (int i = 0; i < m_FinishQueue.Count; i++)
        {
            m_FallingAnimas.Remove(m_FinishQueue[i]);
            PushFallingAnima(m_FinishQueue[i]);
        }
        m_FinishQueue.Clear();

        //检查是否全部下落完毕
        if (m_FallingAnimas.Count == 0 && !CheckHorizontalFalling())
        {
            m_IsStart = false;
            m_FSState.Finish();
            return;
        }
    }

    /// <summary>
    /// 检查横移
    /// </summary>
    bool CheckHorizontalFalling()
    {
        var destroyCols = LevelManager.Instance.DestroyCols;
        if (destroyCols.Count == 0 && m_EmptyCols.Count == 0) return false;

        var tileds = LevelManager.Instance.Map.TiledArray;

        //没有空白列
        if (destroyCols.Count != 0)
        {
            // Fresh destroyed columns replace any leftover empty columns. Only columns with no
            // blocker on any tile are kept, and DestroyCols is cleared so each column is examined
            // once.
            m_EmptyCols.Clear();
            for (int i = 0; i < destroyCols.Count; i++)
            {
                bool isempty = true;
                for (int j = 0; j < tileds.Length; j++)
                {
                    if (tileds[j].Col == destroyCols[i])
                    {
                        if (tileds[j].Blocker != null)
                        {
                            isempty = false;
                            break;
                        }
                    }
                }
                if (isempty) m_EmptyCols.Add(destroyCols[i]);
            }
            LevelManager.Instance.DestroyCols.Clear();

            if (m_EmptyCols.Count == 0) return false;
        }

        m_MoveTimes = 0;
     
        // After sorting, the loop walks down from the highest empty column while each one is
        // exactly one below the last, counting and removing that run. Example: empty {2, 3, 5, 6}
        // gives down 7, counts 6 and 5, stops at 3, sets m_MoveTimes to 2 and leaves {2, 3}.
        int max = m_EmptyCols.Count - 1;
        Utils.QuickSort(m_EmptyCols, 0, max);
        int cur = m_EmptyCols[max] + 1;
        int down = cur;
        for (int i = max; i >= 0; i--)
        {
            //检查是否为同一列，有轮空的情况
            if (cur - 1 != m_EmptyCols[i]) break;
            cur = m_EmptyCols[i];
            ++m_MoveTimes;
            m_EmptyCols.RemoveAt(i);
        }
        if (m_MoveTimes > 0)
        {
            //填充列，进行数据缓冲，准备下落
            m_CacheTileds.Clear();
            // Only blocker tiles in columns right of the run, at down or beyond, are queued to
            // shift.
            for (int j = 0; j < tileds.Length; j++)
            {
                if (tileds[j].Col >= down)
                {
                    //有方块
                    if (tileds[j].Blocker != null) PushTiledCache(tileds[j]);
                }
            }
            if (m_CacheTileds.Count > 0)
            {
                //横向触发下落--true
                TriggerFalling(true);
                // Columns left in m_EmptyCols are handled by a later call once these animations
                // end. When no blocker lies right of this run, the next run is tried at once by
                // recursion.
                return true;
            } else if(m_EmptyCols.Count > 0)
            {
                //还有没处理完，继续递归
                return CheckHorizontalFalling();
            }
        }
        return false;
    }
}

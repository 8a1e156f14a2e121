/*
 * Drives the board's post-move sequence as a chain of pooled state objects: destroy blockers, let
 * them fall, optionally run a bomber state and fall again, then check whether the game has ended.
 * Start records the first state and switches to it, and each handler creates its state, records
 * which state follows, and starts it. CheckNextState recycles the current state and switches to
 * the recorded one unless that is none or FSFinish. Finish clears the chain and runs any pending
 * compose effect and match tips. IsFinish is true only while the next state is none.
 */
using System.Collections.Generic;

/// <summary>
/// 有限状态机管理器
/// </summary>
public class FSManager
{
    static FSManager m_Instance;
    public static FSManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new FSManager();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// 状态实例
    /// </summary>
    Dictionary<int, List<FSBase>> m_StatePools = new Dictionary<int, List<FSBase>>();
    /// <summary>
    /// The handlers set this before calling Start on the new state, so if a state completes inside
    /// Start and calls CheckNextState, the chain still moves to the right successor.
    /// </summary>
    FSStateType m_NextStateType;
    FSBase m_CurState;

    /// <summary>
    /// 惯用实例化
    /// </summary>
    public FSManager()
    {
        m_Instance = this;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        m_NextStateType = FSStateType.none;
    }

    /// <summary>
    /// 开始
    /// </summary>
    public void Start(FSStateType stateType)
    {
        m_NextStateType = stateType;
        //开始切换
        SwitchNextState();
    }

    #region Switch | 状态转移函数
    void SwitchNextState()
    {
        // FSFinish and unhandled types do nothing. After FSGameEnd the chain stops with the next
        // state left at FSFinish, this class does not call Finish, and IsFinish stays false.
        switch (m_NextStateType)
        {
            case FSStateType.FSDestroyBlockers:
                OnDestroyBlockerState(); break;
            case FSStateType.FSFalling:
                OnFallingState(); break;
            case FSStateType.FSCheckEnd:
                OnCheckEndState(); break;
            case FSStateType.FSGameEnd:
                OnGameEndState(); break;
            case FSStateType.FSBomber:
                //爆炸状态
                OnBomberState();break;
            default:
            case FSStateType.FSFinish:
                break;
        }
    }
    /// <summary>
    /// 销毁状态转移
    /// </summary>
    void OnDestroyBlockerState()
    {
        m_CurState = CreateState(m_NextStateType);

        m_NextStateType = FSStateType.FSFalling;
        m_CurState.Start();
    }
    /// <summary>
    /// 检查是否爆炸
    /// </summary>
    /// <returns></returns>
    bool CheckBomber()
    {
        // The first configured threshold that the remaining blocker count has reached or dropped
        // below, and that BomberFly does not yet hold, is recorded and yields true, so each
        // threshold fires at most once while BomberFly keeps it. Example: thresholds {30, 10} with
        // 25 blockers left records 30 and returns true; a later check with 25 left skips 30, fails
        // 10 and returns false. A null or empty array returns false.
        var num = LevelManager.Instance.Map.GetLastBlockerNum();
        var levelInfoData = User.Instance.EffectOptimizeInfoData;
        if (levelInfoData.props_same_color_appear_time != null && levelInfoData.props_same_color_appear_time.Length > 0)
        {
            int[] appear_time = levelInfoData.props_same_color_appear_time;
            for (int i = 0; i < appear_time.Length; i++)
            {
                if (num <= appear_time[i])
                {
                    if (!LevelManager.Instance.BomberFly.Contains(appear_time[i]))
                    {
                        LevelManager.Instance.BomberFly.Add(appear_time[i]);
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 下落状态转移
    /// </summary>
    void OnFallingState()
    {
        m_CurState = CreateState(m_NextStateType);
        // The check runs only when the switch is on; CheckBomber also records the threshold it
        // used, so changing the order of these conditions would change that record.
        if (User.Instance.EffectOptimizeInfoData.props_same_color_clear_switch == true && CheckBomber())
        {
            m_NextStateType = FSStateType.FSBomber;
        }else {
            m_NextStateType = FSStateType.FSCheckEnd;
        }
        m_CurState.Start();
    }

    /// <summary>
    /// 爆炸
    /// </summary>
    void OnBomberState()
    {
        // Bombing always leads back to falling, which can reach this state again only through a
        // threshold not yet recorded.
        m_CurState = CreateState(m_NextStateType);

        //爆炸完成状态
        m_NextStateType = FSStateType.FSFalling;
        m_CurState.Start();
    }

    /// <summary>
    /// 检查结束转移
    /// </summary>
    void OnCheckEndState()
    {
        // No state object is created here, so the end check runs at once. A failed enOnlyEffect
        // test falls through to the general CheckEnd test, a failed enOnlyEffectAndBlocker test
        // finishes without it, and any other auto_clear_type goes straight to CheckEnd.
        ENGameEndCondition condition = (ENGameEndCondition)User.Instance.PropOptimizeInfoData.auto_clear_type;
        switch (condition)
        {
            case ENGameEndCondition.enOnlyEffect:
                if (LevelManager.Instance.Map.CheckOnlyEffect())
                {
                    m_NextStateType = FSStateType.FSGameEnd;
                    SwitchNextState();
                    return;
                }
                break;
            case ENGameEndCondition.enOnlyEffectAndBlocker:
                if (LevelManager.Instance.Map.CheckBlockerNoSame())
                {
                    m_NextStateType = FSStateType.FSGameEnd;
                    SwitchNextState();
                    return;
                } else {
                    Finish();
                    return;
                }
        }
        //1.判断游戏是够结束
        if (LevelManager.Instance.Map.CheckEnd() == -1)
        {
            m_NextStateType = FSStateType.FSGameEnd;
            SwitchNextState();
            return;
        }

        //finish
        Finish();
    }

    /// <summary>
    /// 游戏结束状态
    /// </summary>
    void OnGameEndState()
    {
        m_CurState = CreateState(m_NextStateType);

        //结束
        m_NextStateType = FSStateType.FSFinish;
        m_CurState.Start();
    }
    #endregion

    /// <summary>
    /// 检查下一个状态
    /// </summary>
    public void CheckNextState()
    {
        // Recycle ignores null, so when no state is current this only re-evaluates the next state.
        Recycle(m_CurState);
        m_CurState = null;
        //检查下一个状态
        if (m_NextStateType != FSStateType.none && m_NextStateType != FSStateType.FSFinish)
        {
            SwitchNextState();
        }
    }

    /// <summary>
    /// 完成
    /// </summary>
    void Finish()
    {
        // The next state becomes none before the compose effect and tips run, so IsFinish already
        // returns true inside them.
        m_CurState = null;
        m_NextStateType = FSStateType.none;

        //检查是否存在合成状态的方块
        if (LevelManager.Instance.CurComposeEffect != null)
        {
            LevelManager.Instance.CurComposeEffect.OnPlayCompose();
        }
        //检查是否进行提示
        MatchTipsManager.Instance.Start(); 
    }
    /// <summary>
    /// 检查状态是否完成，(完成返回true)
    /// </summary>
    /// <returns></returns>
    public bool IsFinish()
    {
        return m_NextStateType == FSStateType.none;
    }

    #region about state pool  | 状态缓冲池管理
    /// <summary>
    /// Reuses the oldest pooled state of the type after Reset, or constructs one; none and FSFinish
    /// have no case and return null.
    /// </summary>
    FSBase CreateState(FSStateType estateType)
    {
        int type = (int)estateType;
        List<FSBase> states = null;
        if (m_StatePools.TryGetValue(type, out states))
        {
            if (states.Count > 0)
            {
                var fsState = states[0];
                states.RemoveAt(0);
                //reset
                fsState.Reset();
                return fsState;
            }
        }

        //创建新的实例
        switch (estateType)
        {
            case FSStateType.FSDestroyBlockers:
                return new FSDestroyBlockers();
            case FSStateType.FSFalling:
                return new FSFalling();
            case FSStateType.FSCheckEnd:
                return new FSCheckEnd();
            case FSStateType.FSGameEnd:
                return new FSGameEnd();
            case FSStateType.FSBomber:
                return new FSBomber();
            default:
                return null;
        }
    }

    /// <summary>
    /// 回收
    /// </summary>
    /// <param name="fsbase"></param>
    void Recycle(FSBase fsbase)
    {
        if (fsbase == null) return;

        List<FSBase> states = null;
        // A state whose hash code matches one already pooled is not added again, so recycling the
        // same instance twice keeps one entry.
        if (m_StatePools.TryGetValue((int)fsbase.StateType, out states))
        {
            for (int i = 0; i < states.Count; i++)
            {
                if (states[i].GetHashCode() == fsbase.GetHashCode())
                {
                    return;
                }
            }
            states.Add(fsbase);
        }
        else {
            states = new List<FSBase>();
            states.Add(fsbase);
            m_StatePools.Add((int)fsbase.StateType, states);
        }
    }
    #endregion
}

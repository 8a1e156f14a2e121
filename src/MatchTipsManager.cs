using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 提示管理器: after a few idle seconds of play, one clearable group plays its tips animation.
/// </summary>
public class MatchTipsManager
{
    private const float TIPS_WAIT_TIME = 3f;

    static MatchTipsManager m_Instance;
    public static MatchTipsManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new MatchTipsManager();
            }
            return m_Instance;
        }
    }

    private bool m_IsStart;
    private float m_Timer;
    private List<Tiled> m_TipsTileds = new List<Tiled>();
    private List<int> m_TipsCols = new List<int>();

    public MatchTipsManager()
    {
        m_Instance = this;
    }

    public void Start()
    {
        Stop();
    }

    /// <summary>
    /// Puts the hinted pieces back to their idle look and starts the idle count again, so a tap
    /// that clears nothing brings the tip back after the wait.
    /// </summary>
    public void Stop()
    {
        m_IsStart = true;
        m_Timer = 0f;
        for (int i = 0; i < m_TipsTileds.Count; i++)
        {
            Blocker blocker = m_TipsTileds[i].Blocker;
            if (blocker != null)
            {
                blocker.StopTipsAnima();
                blocker.PlayAnimation(ENBlockerAnima.enReset);
            }
        }
        m_TipsTileds.Clear();
        m_TipsCols.Clear();
    }

    public void Tick()
    {
        if (!m_IsStart || LevelManager.Instance.PlayState != ENPlayState.enPlay || !FSManager.Instance.IsFinish())
        {
            return;
        }
        m_Timer += Time.deltaTime;
        if (m_Timer < TIPS_WAIT_TIME)
        {
            return;
        }
        m_IsStart = false;
        int guid = LevelManager.Instance.Map.CheckEnd();
        if (guid == -1)
        {
            return;
        }
        Tiled tiled = LevelManager.Instance.Map.GetTiled(guid);
        if (tiled.Blocker.IsEffectBlocker())
        {
            m_TipsTileds.Add(tiled);
        }
        else
        {
            LevelManager.Instance.CheckSameTiled(tiled, m_TipsTileds, m_TipsCols);
        }
        for (int i = 0; i < m_TipsTileds.Count; i++)
        {
            m_TipsTileds[i].Blocker.PlayAnimation(ENBlockerAnima.enTips);
        }
    }
}

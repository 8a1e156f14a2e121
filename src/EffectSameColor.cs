using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Same-colour effect: clears the most common colour, all of it when at most SameCrushRange pieces
/// are left, else SameCrushPer of it capped at SameCrushMax. The targets shake before they go.
/// </summary>
public class EffectSameColor : EffectBase
{
    private const float SHAKE_TIME = 0.5f;
    private List<Blocker> m_ColorBlockers = new List<Blocker>();
    private bool m_IsFinish;
    private float m_Timer;

    public override void Reset(Tiled origin, Action callback)
    {
        base.Reset(origin, callback);
        m_ColorBlockers.Clear();
        m_IsFinish = false;
        m_Timer = 0f;
        m_EffectType = ENBlockerType.enSameColor;
    }

    public override void OnStart()
    {
        base.OnStart();
        LevelManager levelManager = LevelManager.Instance;
        m_IsRecordSelf = true;
        MarkBlocker(m_Origin);
        levelManager.Map.GetMostColorBlockers(m_ColorBlockers);
        m_ColorBlockers.RemoveAll(blocker => blocker.IsMarkDestroy);
        int count = m_ColorBlockers.Count;
        if (levelManager.Map.GetLastBlockerNum() > levelManager.SameCrushRange)
        {
            count = Math.Min(Mathf.RoundToInt(count * levelManager.SameCrushPer), levelManager.SameCrushMax);
        }
        for (int i = 0; i < count; i++)
        {
            int index = levelManager.RandomRange(0, m_ColorBlockers.Count);
            Blocker blocker = m_ColorBlockers[index];
            m_ColorBlockers.RemoveAt(index);
            MarkBlocker(blocker.SelfTiled);
            blocker.PlaySameColorCrushShakeAnim();
        }
        SetDestroyInfo();
        m_Origin.Blocker.Destroy();
        AudioManager.Instance.PlayDestroySound(ENSound.enSameColor);
    }

    public override void Tick()
    {
        if (m_IsFinish)
        {
            return;
        }
        m_Timer += Time.deltaTime;
        if (m_Timer >= SHAKE_TIME)
        {
            m_IsFinish = true;
            // The origin went at the start; the rest go once they have shaken.
            for (int i = 1; i < m_Blockers.Count; i++)
            {
                m_Blockers[i].Destroy();
            }
            m_CallBack?.Invoke();
        }
    }

    public override bool IsFinish()
    {
        return m_IsFinish;
    }
}

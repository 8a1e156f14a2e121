using System;
using System.Collections.Generic;

/// <summary>
/// An effect piece's clear: marks its pieces, records them for scoring and calls back when done.
/// LevelManager ticks the running effects on the fixed step.
/// </summary>
public abstract class EffectBase
{
    protected Tiled m_Origin;
    protected Action m_CallBack;
    protected List<Blocker> m_Blockers = new List<Blocker>();
    protected bool m_IsRecordSelf;
    protected ENBlockerType m_EffectType;

    public virtual void Reset(Tiled origin, Action callback)
    {
        m_Origin = origin;
        m_CallBack = callback;
        m_Blockers.Clear();
        m_IsRecordSelf = false;
    }

    public virtual void OnStart()
    {
    }

    public virtual bool IsFinish()
    {
        return true;
    }

    public virtual void Tick()
    {
    }

    /// <summary>
    /// A cleared piece that carries an attachment reports it as the tap's attachment.
    /// </summary>
    protected void SetAttachmentType(Tiled tiled)
    {
        if (tiled.Blocker.AttachmentType != ENCollectType.enNone)
        {
            LevelManager.Instance.AttachmentType = tiled.Blocker.AttachmentType;
        }
    }

    /// <summary>
    /// Records a piece for this effect, as EffectSquare does for its own.
    /// </summary>
    protected void MarkBlocker(Tiled tiled)
    {
        m_Blockers.Add(tiled.Blocker);
        SetAttachmentType(tiled);
        tiled.Blocker.MarkDestroy(m_EffectType);
        if (!LevelManager.Instance.DestroyCols.Contains(tiled.Col))
        {
            LevelManager.Instance.DestroyCols.Add(tiled.Col);
        }
    }

    /// <summary>
    /// Base pieces score as a group, effect pieces one by one.
    /// </summary>
    protected void SetDestroyInfo()
    {
        for (int i = 0; i < m_Blockers.Count; i++)
        {
            if (m_Blockers[i].IsBaseBlocker())
            {
                LevelManager.Instance.DestroyBaseTileds.Add(m_Blockers[i].SelfTiled);
            }
            else
            {
                LevelManager.Instance.DestroyEffectTileds.Add(m_Blockers[i].SelfTiled);
            }
        }
    }
}

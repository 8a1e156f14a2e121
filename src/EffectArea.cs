/*
 * Runs the cross clear in one synchronous pass inside OnStart. The origin is marked first, then a
 * walk along its row and column adds the pieces not yet marked, and SetDestroyInfo records them.
 * The pooled burst then plays at the origin, every marked piece is destroyed, and the callback
 * fires before OnStart returns.
 */
using System;
using UnityEngine;

/// <summary>
/// Cross effect: clears the pieces within CrushInfo tiles of the origin along its row and column.
/// </summary>
public class EffectArea : EffectBase
{
    /// <summary>
    /// Read together with COL_DIRS by index: row −1, row +1, column −1, column +1.
    /// </summary>
    private static readonly int[] ROW_DIRS = { -1, 1, 0, 0 };
    private static readonly int[] COL_DIRS = { 0, 0, -1, 1 };

    public override void Reset(Tiled origin, Action callback)
    {
        base.Reset(origin, callback);
        m_EffectType = ENBlockerType.enArea;
    }

    public override void OnStart()
    {
        base.OnStart();
        m_IsRecordSelf = true;
        MarkBlocker(m_Origin);
        int range = LevelManager.Instance.ComposeDatas[(int)m_EffectType].CrushInfo;
        for (int dir = 0; dir < ROW_DIRS.Length; dir++)
        {
            // Gaps don't stop a direction; with range 2 at (5,5) the first pass checks (4,5), then
            // (3,5).
            for (int step = 1; step <= range; step++)
            {
                Tiled tiled = LevelManager.Instance.Map.GetTiled(m_Origin.Row + ROW_DIRS[dir] * step, m_Origin.Col + COL_DIRS[dir] * step);
                if (tiled != null && tiled.Blocker != null && !tiled.Blocker.IsMarkDestroy)
                {
                    MarkBlocker(tiled);
                }
            }
        }
        SetDestroyInfo();

        GameObject effectObj = ResourcePool.Instance.Pop(GlobalResPath.AreaBlockDestroyPath);
        effectObj.transform.position = m_Origin.Position;
        effectObj.SetActive(true);
        ResourcePool.Instance.Push(GlobalResPath.AreaBlockDestroyPath, effectObj, 1f);
        for (int i = 0; i < m_Blockers.Count; i++)
        {
            m_Blockers[i].Destroy();
        }
        m_CallBack?.Invoke();
    }
}

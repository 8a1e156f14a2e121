/*
 * Runs the square effect. On start it marks the origin blocker and up to a configured number of
 * randomly chosen base blockers anywhere on the map for destruction, and records their columns in
 * LevelManager's DestroyCols. It then destroys the origin blocker and sends one pooled flyer from
 * the origin toward each chosen blocker. Each flyer calls back on arrival, which destroys its
 * target; after the last arrival the pooled objects go back to the pool and the completion
 * callback runs. Reset must come before OnStart, and IsFinish reports when the effect is done.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class EffectSquare : EffectBase
{
    /// <summary>
    /// These hold one pooled object per flyer, index-aligned with m_FlyBlocker. OnAllArrived
    /// returns them to the pool and empties them.
    /// </summary>
    private List<GameObject> m_SquareArtRootList = new List<GameObject>();
    private List<GameObject> m_TargetEffect_ObjList = new List<GameObject>();
    //选取待消除方块
    private List<Blocker> m_LastBlocker = new List<Blocker>();
    //飞行方块
    private List<Blocker> m_FlyBlocker = new List<Blocker>();
    private List<SquareCrushBehaviour> m_SquareCrushList = new List<SquareCrushBehaviour>();
    /// <summary>
    /// This becomes true either at once when there are no targets, or after the last arrival.
    /// </summary>
    private bool m_IsFinish;

    //记录消除数量
    private int m_Count;
    /// <summary>
    /// Running count of flyers whose IsLeftCenter read true in CreateEffect.
    /// </summary>
    private int m_LeftCount;


    /// <summary>
    /// Makes sure the origin bang plays once per effect, even though every flyer is given the
    /// callback.
    /// </summary>
    private bool m_PlayBangEffect;

    /// <summary>
    /// Reset clears the target lists but not the three pooled-object lists. OnAllArrived empties
    /// those, so CreateEffect starts from empty lists after a completed run.
    /// </summary>
    public override void Reset(Tiled origin, Action callback)

    {
        base.Reset(origin, callback);
        m_IsFinish = false;
        m_Count = 0;
        m_LeftCount = 0;
        m_PlayBangEffect = false;

        m_LastBlocker.Clear();
        m_FlyBlocker.Clear();

        // The type is set here because CheckDestroyTileds uses it both to mark blockers and to
        // index ComposeDatas.
        m_EffectType = ENBlockerType.enSquare;
    }

    public override void OnStart()
    {
        base.OnStart();
        // Marking must run before the origin blocker is destroyed, since it reads m_Origin.Blocker;
        // CreateEffect must follow, since it reads m_FlyBlocker.
        CheckDestroyTileds(m_Origin, LevelManager.Instance.DestroyCols);
        m_Origin.Blocker.Destroy();
        CreateEffect();


        AudioManager.Instance.PlayDestroySound(ENSound.enSquareStart);


    }

    private void CheckDestroyTileds(Tiled origin, List<int> cols)
    {
        // An origin that is already marked is neither recorded nor re-marked, but it still anchors
        // the flyers.
        if (!origin.Blocker.IsMarkDestroy)
        {
            m_IsRecordSelf = true;
            m_Blockers.Add(origin.Blocker);
            SetAttachmentType(origin);
            origin.Blocker.MarkDestroy(m_EffectType);
            if (!cols.Contains(origin.Col))
            {
                cols.Add(origin.Col);
            }
        }

        // Candidates are the unmarked base blockers on non-null tiles. Because the origin was
        // marked just above, it is excluded.
        foreach (Tiled tiled in LevelManager.Instance.Map.TiledArray)
        {
            if (tiled != null && tiled.Blocker != null && !tiled.Blocker.IsMarkDestroy)
            {
                if (tiled.Blocker.IsBaseBlocker())
                {
                    m_LastBlocker.Add(tiled.Blocker);
                }
            }
        }

        // CrushInfo for this effect type caps the number of targets. For example, with 10
        // candidates and a cap of 3, three are drawn. With 2 candidates, both are taken.
        int num = LevelManager.Instance.ComposeDatas[(int)m_EffectType].CrushInfo;
        // The test is strict, so a candidate count equal to the cap falls to the take-all branch,
        // which gives the same set.
        if (m_LastBlocker.Count > num)
        {
            for (int i = 0; i < num; i++)
            {
                int index = LevelManager.Instance.RandomRange(0, m_LastBlocker.Count);
                m_Blockers.Add(m_LastBlocker[index]);
                SetAttachmentType(m_LastBlocker[index].SelfTiled);
                m_LastBlocker[index].MarkDestroy(m_EffectType);
                if (!cols.Contains(m_LastBlocker[index].SelfTiled.Col))
                {
                    cols.Add(m_LastBlocker[index].SelfTiled.Col);
                }

                m_FlyBlocker.Add(m_LastBlocker[index]);
                // Removing the picked entry keeps it from being drawn twice and shrinks the range
                // for the next draw.
                m_LastBlocker.RemoveAt(index);
            }
        }
        else
        {
            for (int i = 0; i < m_LastBlocker.Count; i++)
            {
                m_Blockers.Add(m_LastBlocker[i]);
                SetAttachmentType(m_LastBlocker[i].SelfTiled);
                m_LastBlocker[i].MarkDestroy(m_EffectType);
                if (!cols.Contains(m_LastBlocker[i].SelfTiled.Col))
                {
                    cols.Add(m_LastBlocker[i].SelfTiled.Col);
                }
                m_FlyBlocker.Add(m_LastBlocker[i]);
            }
        }


        SetDestroyInfo();
    }

    private void CreateEffect()
    {
        // m_Count starts equal to the number of flyers and goes down once per matched arrival.
        m_Count = m_FlyBlocker.Count;

        if (m_Count > 0)
        {
            for (int i = 0; i < m_FlyBlocker.Count; i++)
            {

                GameObject artRoot = ResourcePool.Instance.Pop(GlobalResPath.SquareArtRoot);
                artRoot.transform.position = m_Origin.Position;
                m_SquareArtRootList.Add(artRoot);
                SquareCrushBehaviour crush = artRoot.GetComponent<SquareCrushBehaviour>();
                m_SquareCrushList.Add(crush);
                // The index i into m_SquareCrushList holds only if that list started empty.
                OnSetFlyEffectData(m_SquareCrushList[i], m_FlyBlocker[i].SelfTiled,i);

                // The flag is rewritten after it is read. It is set true only while the running
                // count equals 3, or at index 2 when none so far were true. For example, reads of
                // true, true, true, false give counts 1, 2, 3, 3, which leaves indices 2 and 3
                // true.
                bool isLeftCenter = m_SquareCrushList[i].IsLeftCenter;
                m_LeftCount += isLeftCenter ? 1 : 0;
                if ((m_LeftCount == 3) || (i == 2 && m_LeftCount == 0))
                {
                    m_SquareCrushList[i].IsLeftCenter = true;
                }
                else
                {
                    m_SquareCrushList[i].IsLeftCenter = false;
                }

            }
        }
        else
        {
            // With no targets, the effect finishes inside OnStart and the callback runs there.
            m_IsFinish = true;
            m_CallBack?.Invoke();
        }
    }

    private void OnSetFlyEffectData(SquareCrushBehaviour crush, Tiled targetTiled, int indexNumber)
    {
        // The flyer gets the target tile, both callbacks and its index.
        crush.InitSquareData(targetTiled, OnArrivedTargetTiled, indexNumber,OnPlayBangEffectAction);
        crush.gameObject.SetActive(true);

        // A bang marker is placed on each target tile, initialised with that tile's Guid, and
        // pushed back to the pool in OnAllArrived.
        GameObject bangObj = ResourcePool.Instance.Pop(GlobalResPath.SquareBang);
        bangObj.SetActive(true);
        bangObj.transform.position = targetTiled.Position;
        bangObj.GetComponent<SquareBangBehaviour>().OnInitData(targetTiled.Guid);
        m_TargetEffect_ObjList.Add(bangObj);

    }

    private void OnPlayBangEffectAction()
    {
        if (!m_PlayBangEffect)
        {
            m_PlayBangEffect = true;

            GameObject effectObj = ResourcePool.Instance.Pop(GlobalResPath.SquareNormalBang);
            effectObj.SetActive(true);
            effectObj.transform.position = m_Origin.Position;
            ResourcePool.Instance.Push(GlobalResPath.SquareNormalBang, effectObj, 1f);
        }
      

    }

    /// <summary>
    /// guid is the target tile's Guid. On the last arrival the callback in OnAllArrived runs
    /// before that arrival's Events_OnSquareBang notification.
    /// </summary>
    public virtual void OnArrivedTargetTiled(int guid)
    {
        // The arrival is matched by tile Guid against each flyer target's current SelfTiled. An
        // unmatched guid destroys nothing and leaves m_Count as it was.
        for (int i = 0; i < m_FlyBlocker.Count; ++i)
        {
            if (m_FlyBlocker[i].SelfTiled.Guid == guid)
            {
                --m_Count;
                m_FlyBlocker[i].Destroy();
                m_FlyBlocker.RemoveAt(i);
                break;
            }
        }
        if (m_Count == 0)
        {
            OnAllArrived();
        }

        EventDispatcher.Notify<int>(GlobalEventsName.Events_OnSquareBang, guid);
        AudioManager.Instance.PlayDestroySound(ENSound.enSquareBang);

    }

    /// <summary>
    /// The art roots are pushed back with 0 and the target markers with 1f. Clearing the lists
    /// keeps the next run's indices aligned.
    /// </summary>
    private void OnAllArrived()
    {
        m_IsFinish = true;
        for (int i = 0; i < m_SquareArtRootList.Count; i++)
        {
            ResourcePool.Instance.Push(GlobalResPath.SquareArtRoot, m_SquareArtRootList[i],0);
        }
        for (int j = 0; j < m_TargetEffect_ObjList.Count; j++)
        {
            ResourcePool.Instance.Push(GlobalResPath.SquareBang, m_TargetEffect_ObjList[j], 1f);
        }

        m_TargetEffect_ObjList.Clear();
        m_SquareArtRootList.Clear();
        m_SquareCrushList.Clear();

        m_CallBack?.Invoke();
    }

    public override bool IsFinish()
    {
        return m_IsFinish;
    }


}

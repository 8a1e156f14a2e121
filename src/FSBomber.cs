/*
 * Bomber clear: Start marks the map's least-colour pieces as bomber kills and records their tiles
 * and columns in LevelManager. A coroutine then shows the bomber for BOMBER_TIME seconds, destroys
 * the pieces and finishes the state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 爆炸状态: the host's same-colour clear takes the least common colour when few pieces are left.
/// </summary>
public class FSBomber : FSBase
{
    private const float BOMBER_TIME = 1f;
    private List<Blocker> m_Blockers = new List<Blocker>();

    public override FSStateType StateType { get { return FSStateType.FSBomber; } }

    public override void Start()
    {
        LevelManager levelManager = LevelManager.Instance;
        // Emptied first so only this run's pieces are marked and reported; DestroyCols only gains
        // columns it doesn't yet hold.
        m_Blockers.Clear();
        levelManager.Map.GetMinColorBlockers(m_Blockers);
        levelManager.DestroyBaseTileds.Clear();
        for (int i = 0; i < m_Blockers.Count; i++)
        {
            m_Blockers[i].MarkDestroy(ENBlockerType.enBomber);
            levelManager.DestroyBaseTileds.Add(m_Blockers[i].SelfTiled);
            if (!levelManager.DestroyCols.Contains(m_Blockers[i].SelfTiled.Col))
            {
                levelManager.DestroyCols.Add(m_Blockers[i].SelfTiled.Col);
            }
        }
        AppFacade.Instance.StartCoroutine(Bomb());
    }

    private IEnumerator Bomb()
    {
        GameObject bomber = ResourcePool.Instance.Pop(GlobalResPath.BomberResPath);
        bomber.transform.position = LevelManager.Instance.BomberStart;
        bomber.SetActive(true);
        AudioManager.Instance.PlayDestroySound(ENSound.enBomber);
        yield return new WaitForSeconds(BOMBER_TIME);
        ResourcePool.Instance.Push(GlobalResPath.BomberResPath, bomber);
        // Blocker.Destroy scores each piece marked enBomber.
        for (int i = 0; i < m_Blockers.Count; i++)
        {
            m_Blockers[i].Destroy();
        }
        // Finish runs only after the wait, so the state stays active for at least BOMBER_TIME.
        Finish();
    }
}

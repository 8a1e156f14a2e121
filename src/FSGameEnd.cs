/*
 * Ends a level. Start calls OnEndGame and copies the tiles in DestroyBaseTileds, then a coroutine
 * destroys their pieces one every CLEAR_INTERVAL seconds. It then adds the host's leftover bonus,
 * shows the end tips and decides pass or fail against the target score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏结束状态: clears the pieces left one by one, adds the bonus and reports the level result.
/// </summary>
public class FSGameEnd : FSBase
{
    private const float CLEAR_INTERVAL = 0.05f;
    private List<Tiled> m_Tileds = new List<Tiled>();

    public override FSStateType StateType { get { return FSStateType.FSGameEnd; } }

    public override void Start()
    {
        LevelManager.Instance.OnEndGame();
        // The loop walks this copy, so changes to LevelManager.DestroyBaseTileds during the waits
        // don't affect it.
        m_Tileds.Clear();
        m_Tileds.AddRange(LevelManager.Instance.DestroyBaseTileds);
        AppFacade.Instance.StartCoroutine(ClearLeft());
    }

    private IEnumerator ClearLeft()
    {
        LevelManager levelManager = LevelManager.Instance;
        int left = m_Tileds.Count;
        int effectLeft = 0;
        for (int i = 0; i < m_Tileds.Count; i++)
        {
            Blocker blocker = m_Tileds[i].Blocker;
            // Tiles whose piece is already gone are skipped without a wait but are still counted
            // in left.
            if (blocker == null)
            {
                continue;
            }
            if (blocker.IsEffectBlocker())
            {
                effectLeft++;
            }
            blocker.Destroy();
            yield return new WaitForSeconds(CLEAR_INTERVAL);
        }
        int bonus = AndroidManager.IsLastChessRewardEnable() ? AndroidManager.GetLastChessRewardValue(left) : 0;
        levelManager.AddScore(bonus);
        UIManager.Instance.OpenUI<UICtrlEndScoreTips>(new object[] { left, bonus });
        AndroidManager.GameClickDisappearFinished(left, effectLeft);

        // Tested after the bonus is added, so the bonus can lift the level: a score of 980 plus a
        // bonus of 40 passes a target of 1000.
        levelManager.CurLevelTargetSuccess = levelManager.CurLevelScore >= levelManager.CurLevelTargetScore;
        if (levelManager.CurLevelTargetSuccess)
        {
            EventDispatcher.Notify<int>(GlobalEventsName.Events_ShowSuccessHint, left);
            User.Instance.MaxLevel++;
            AndroidManager.UpgradeLevel(User.Instance.MaxLevel, levelManager.CurLevelScore);
            User.Instance.OnGameEnd();
        }
        else
        {
            AndroidManager.RestartAlertShow();
        }
        AppFacade.Instance.IsInGame = false;
        Finish();
    }
}

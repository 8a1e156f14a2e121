/*
 * Loading sequence: OnEnter opens the loading panel, loads the level tables and the pool, and asks
 * the host for settings and colour groups. It then polls each frame until User reports its data
 * received, ends loading and switches to game play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 加载状态
/// </summary>
public class LoadingState
{
    public void OnEnter()
    {
        UIManager.Instance.OpenUI<UICtrlLoading>();
        AndroidManager.StartLoading();
        ResourceManager.Instance.LoadLevelDatas();
        ResourcePool.Instance.ReLoad();
        User.Instance.GetPropOptimizeInfo();
        User.Instance.GetEffectOptimizeInfo();
        User.Instance.GetBubbleInfoData();
        // 关卡配置
        string colorGroups = AndroidManager.GetThreeColorCombination();
        // An empty answer keeps whatever ColorGroups already held.
        if (!string.IsNullOrEmpty(colorGroups))
        {
            LevelManager.Instance.ColorGroups = JsonConvertHelper.Convert<List<List<int>>>(colorGroups);
        }
        LevelManager.Instance.RedPacketLimitRule = AndroidManager.GetLimitRuleOfRedPacket();
        // Runs on Launch, so a game status failure stops the wait.
        AppFacade.Instance.StartCoroutine(WaitReceivedData());
    }

    private IEnumerator WaitReceivedData()
    {
        while (!User.Instance.IsReceivedData)
        {
            yield return null;
        }
        EventDispatcher.Notify(GlobalEventsName.Events_EndLoading);
        // The flags are set and the host is told before SwitchState, so the next state starts with
        // loading over.
        AppFacade.Instance.IsLoading = false;
        AppFacade.Instance.IsLoadingEnd = true;
        AndroidManager.LoadingFinished();
        AppFacade.Instance.SwitchState(ENState.enGamePlay);
    }
}

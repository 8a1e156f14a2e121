/*
 * Receives string messages and passes each one on without reading it. Each handler does one of
 * three things: passes the raw jsonData to a User.Instance handler, raises a payload-free event
 * through EventDispatcher.Notify, or calls AppFacade or LevelManager. No handler parses, validates
 * or null-checks jsonData, so empty or malformed text reaches User unchanged. Every public method
 * takes one string or none, the shape Unity's SendMessage can call by name, so these method names
 * act as an outside contract and renaming one silently breaks a name-based sender.
 */
using UnityEngine;

/// <summary>
/// As a MonoBehaviour, it must be attached to a GameObject before any name-based message can reach
/// it.
/// </summary>
public class ReceiveEventManager : MonoBehaviour
{
    public void OnGetGameStatusSuccessEvent(string jsonData)
    {
        User.Instance.OnReceiveGameStatusEvent(jsonData);
    }
    /// <summary>
    /// Success and failure are handled differently: success hands the payload to User, while
    /// failure drops it and only tells AppFacade.
    /// </summary>
    public void OnGetGameStatusFailureEvent(string jsonData)
    {
        AppFacade.Instance.OnGameStatusFailure();
    }
    public void OnShowCashRedPacketEnterEvent(string jsonData)
    {
        User.Instance.OnReceiveCashRedPacketEvent(jsonData);
    }
    public void OnShowOrRefreshBonusDogEnterEvent(string jsonData)
    {
        User.Instance.OnReceiveBonusDogsEntranceDataEvent(jsonData);
    }

    public void OnGetClickFeedBackCountEvent(string jsonData)
    {
        User.Instance.OnGetClickFeedBackCountEvent(jsonData);
    }

    /// <summary>
    /// The payload is discarded. Hiding is broadcast as a bare event, so every listener on that
    /// event name reacts without data.
    /// </summary>
    public void OnHideBonusDogEnterEvent(string jsonData)
    {
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnHideBonusDogsEntrance);
    }
    public void OnShowBonusDogCollectAnimEvent(string jsonData)
    {
        User.Instance.OnReceiveBonusDogsCollectAniDataEvent(jsonData);
    }
    /// <summary>
    /// 升级红包获取
    /// </summary>
    /// <param name="jsonData"></param>
    public void OnShowUpgradeRedPacketAnimEvent(string jsonData)
    {
        User.Instance.OnReceiveUpgradeRedPacket(jsonData);
    }
    /// <summary>
    /// 金币卡数量变更
    /// </summary>
    /// <param name="jsonData"></param>
    public void OnCoinCardCountChangeEvent(string jsonData)
    {
        User.Instance.OnCoinCardCountChangeEvent(jsonData);
    }
    public void OnShowCashRedPacketPropEvent(string jsonData)
    {
        User.Instance.OnReceiveShowCashRedPacketPropEvent(jsonData);
    }
    /// <summary>
    /// 金币数量变更
    /// </summary>
    /// <param name="jsonData"></param>
    public void OnRefreshCoinValueEvent(string jsonData)
    {
        User.Instance.OnReceiveRefreshCoinEvent(jsonData);
    }

    public void OnShowOrRefreshNewUserWelfareEvent(string jsonData)
    {
        User.Instance.OnReceiveNewUserWelfarEvent(jsonData);
    }
    /// <summary>
    /// 浮动宝箱
    /// </summary>
    /// <param name="jsonData"></param>
    public void OnShowFloatTreasureBoxEvent(string jsonData)
    {
        // jsonData is ignored, so listeners learn only that the event happened and get no box
        // details.
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_ShowFloatTreasureBox);
    }
    /// <summary>
    ///  金币道具数量变更
    /// </summary>
    /// <param name="jsonData"></param>
    public void OnShowCoinPropEvent(string jsonData)
    {
        User.Instance.OnReceiveShowCoinPropEvent(jsonData);
    }
    /// <summary>
    /// 显示每日宝箱
    /// </summary>
    /// <param name="jsonData"></param>
    public void OnShowDailyChestEvent(string jsonData)
    {
        // The payload is ignored, and LevelManager's daily chest check always runs with false
        // here.
        LevelManager.Instance.OnCheckDailyChest(false);
    }
    /// <summary>
    /// 显示loading
    /// </summary>
    /// <param name="jsonData"></param>
    public void OnShowLoadingEvent(string jsonData)
    {
        // Both loading handlers go to AppFacade and do not pass their payload.
        AppFacade.Instance.OnShowLoading();
    }

    public void OnReLoadingDataEvent(string jsonData)
    {
        AppFacade.Instance.OnReLoadingDataEvent();
    }
    public void OnRemoveNewUserWelfareEvent(string jsonData)
    {
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_RemoveNewUserWelfare);
    }
    public void OnShowAdTaskEnterEvent(string jsonData)
    {
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnReceiveCoinBtnShow);
    }
    public void OnRemoveAdTaskEnterEvent(string jsonData)
    {
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnReceiveCoinBtnHide);
    }
    public void OnLoadNextLevelEvent(string jsonData)
    {
        User.Instance.OnReceiveLoadNextLevelDataEvent(jsonData);
    }
    public void OnShowCollectAnimEvent(string jsonData)
    {
        User.Instance.OnReceiveCollectAnimDataEvent(jsonData);
    }
    public void OnShowRedPacketRainEvent(string jsonData)
    {
        User.Instance.OnReceiveRedPacketRainDataEvent(jsonData);
    }
    public void OnHideRedPacketRainEvent(string jsonData)
    {
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_HideRedPacketRain);
    }
    public void OnShowLotteryEvent(string jsonData)
    {
        // Show and hide share one event name and differ only in the bool argument (true here,
        // false below), so a listener must branch on that value.
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_ShowLotteryState, true);
    }

    public void OnHideLotteryEvent(string jsonData)
    {
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_ShowLotteryState, false);
    }
    public void OnShowChessMatchGuideEvent(string jsonData)
    {
        // jsonData is dropped, and control passes to LevelManager.TryShowGuide with no arguments.
        LevelManager.Instance.TryShowGuide();
    }
    /// <summary>
    /// Takes no parameter, unlike most handlers here. Unity lets a receiver ignore the message
    /// argument, so a name-based sender can still reach it. OnShowIngotsWithdrawGuideEvent and
    /// OnShowGoldCardGuideEvent have the same shape.
    /// </summary>
    public void OnShowDailyTaskGuideEvent()
    {
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_ShowDailyTaskGuide);
    }
    public void OnRefreshTaskCountEvent(string jsonData)
    {
        User.Instance.OnReceiveRefreshTaskCountDataEvent(jsonData);
    }
    public void OnShowHandGuideEvent(string jsonData)
    {
        User.Instance.OnShowHandGuideDataEvent(jsonData);
    }

    public void OnAddBubbleEvent(string jsonData)
    {
        User.Instance.OnReceiveAddBubbleEvent(jsonData);
    }

    public void OnRefreshUpgradeLuckyBagEvent(string jsonData)
    {
        User.Instance.OnRefreshUpgradeLuckyBagEvent(jsonData);
    }

    public void OnShowWithdrawTipEvent(string jsonData)
    {
        User.Instance.OnShowWithdrawTipEvent(jsonData);
    }

    public void OnShowMultipleEnterEvent(string jsonData)
    {
        User.Instance.OnShowMultipleEnterEvent(jsonData);
    }

    /// <summary>
    /// 音乐配置
    /// </summary>
    public void OnGetSoundConfigEvent(string jsonData)
    {
        User.Instance.OnGetSoundConfigEvent(jsonData);
    }

    public void OnRefreshRankInfoEvent(string jsonData)
    {
        User.Instance.OnRefreshRankInfoEvent(jsonData);
    }

    public void OnRefreshDailyChestEntryEvent(string jsonData)
    {
        User.Instance.OnRefreshDailyChestEntryEvent(jsonData);
    }
    
    public void OnRefreshLimitTimePassActivityEnterEvent(string jsonData)
    {
        User.Instance.OnRefreshLimitTimePassActivityEnterEvent(jsonData);
    }

    public void OnShowStorageCoinBubbleEvent(string jsonData)
    {
        User.Instance.OnShowStorageCoinBubbleEvent(jsonData);
    }

    public void OnShowCollectStorageCoinAnimEvent(string jsonData)
    {
       User.Instance.OnShowCollectStorageCoinAnimEvent(jsonData);
    }

    public void OnHideCoinBubbleGuideEvent(string jsonData)
    {
        // The message name mentions hiding the coin bubble guide, but it forwards to
        // User.OnReceiveBackCloseBubbleGuide, so trace it by that name.
        User.Instance.OnReceiveBackCloseBubbleGuide(jsonData);
    }

    public void OnShowGestureGuidanceEvent(string jsonData)
    {
        User.Instance.OnShowGestureGuidance(jsonData);
    }

    public void OnHideGestureGuidanceEvent(string jsonData)
    {
        User.Instance.OnHideGestureGuidance(jsonData);
    }

    public void OnSendQuickCoinEnterInfoEvent(string jsonData)
    {
        User.Instance.OnSendQuickCoinEnterInfoEvent(jsonData);
    }

    public void OnShowQuickCoinRewardAnimEvent(string jsonData)
    {
        User.Instance.OnShowQuickCoinRewardAnimEvent(jsonData);
    }

    public void OnSetIngotsValueEvent(string jsonData)
    {
        // The names differ between the two sides: this forwards to User.OnSetIngotsValue, without
        // the Event suffix.
        User.Instance.OnSetIngotsValue(jsonData);
    }

    public void OnShowStorageRewardGuideEvent(string jsonData)
    {
        // Another payload-free broadcast, and jsonData is dropped.
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnShowStorageRewardGuide);
    }

    public void OnShowIngotsWithdrawGuideEvent()
    {
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnShowIngotsWithdrawGuideEvent);
    }

    public void OnRefreshChipEnterEvent(string jsonData)
    {
        User.Instance.OnRefreshChipEnterEvent(jsonData);
    }

    public void OnShowChipsRewardAnimEvent(string jsonData)
    {
        User.Instance.OnShowChipsRewardAnimEvent(jsonData);
    }

    public void OnSetGameSoundEnableEvent(string jsonData)
    {
        User.Instance.OnSetGameSoundEnableEvent(jsonData);
    }

    public void OnRefreshGoldCardEnterEvent(string jsonData)
    {
        User.Instance.OnRefreshGoldCardEnterEvent(jsonData);
    }

    public void OnShowGoldCardGuideEvent()
    {
        // Neither this handler nor its call to User takes data, so nothing from the sender reaches
        // the gold card guide.
        User.Instance.OnShowGoldCardGuideEvent();
    }

    public void OnRefreshCheckInEnterEvent(string jsonData)
    {
        User.Instance.OnRefreshCheckInEnterEvent(jsonData);
    }

    public void OnSetUserLevelEvent(string jsonData)
    {
        // The level arrives as text and is forwarded without converting it to a number.
        User.Instance.OnSetUserLevelEvent(jsonData);
    }
}

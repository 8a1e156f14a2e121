/// <summary>
/// Holds the string keys used with EventDispatcher. EffectSquare passes Events_OnSquareBang to
/// Notify&lt;int&gt;, so senders and listeners match on the string value, not on the field name. No
/// two fields share a value, so two keys never reach the same listeners. The fields are static but
/// neither const nor readonly: they are read at run time, any assignment changes the key for every
/// later sender and subscriber, and they cannot serve as switch case labels.
/// </summary>
public class GlobalEventsName
{
    /// <summary>
    /// The constructor sets nothing. Every member is static, so callers read keys as
    /// GlobalEventsName.Name without an instance.
    /// </summary>
    public GlobalEventsName()
    {

    }


    /// <summary>
    /// Up to Events_OnSquareBang, each value repeats its field name, except for
    /// Events_DestroyBlocker.
    /// </summary>
    public static string Events_ShowHint = "Events_ShowHint";
    public static string Events_ShowSuccessHint = "Events_ShowSuccessHint";
    public static string Events_EnterGame = "Events_EnterGame";
    public static string Events_ReLoadingGame = "Events_ReLoadingGame";                 //通知重新加载游戏
    public static string Events_ShowGuide = "Events_ShowGuide";
    public static string Events_CloseGuide = "Events_CloseGuide";
    public static string Events_StartLoading = "Events_StartLoading";
    public static string Events_EndLoading = "Events_EndLoading";
    /// <summary>
    /// The value's spelling differs from the field name. A sender and a listener match only if both
    /// read this field; a literal retyped from the field name would not match.
    /// </summary>
    public static string Events_DestroyBlocker = "Events_DestroyBlokcer";
    /// <summary>
    /// EffectSquare.OnArrivedTargetTiled sends this once for each flyer that arrives, with the
    /// target tile's Guid as the int payload.
    /// </summary>
    public static string Events_OnSquareBang = "Events_OnSquareBang";
    /// <summary>
    /// From here on, most values drop the Events_ prefix that the field names carry, so a search
    /// for the value text will not find the field.
    /// </summary>
    public static string Events_OnGoldCardChangeLayer = "OnGoldCardChangeLayer";
    public static string Events_OnClickGoldCardEntry = "OnClickGoldCardEntry";
    public static string Events_ShowEndScoreTips = "Events_ShowEndScoreTips";
    public static string Events_ShowEffectGuide = "Events_ShowEffectGuide";

    public static string Events_GuideReceiveBtnClick = "GuideReceiveBtnClick";
    public static string Events_GuideDailyMissionBtnClick = "GuideDailyMissionBtnClick";
    public static string Events_OnWeakGuideChecked = "OnWeakGuideChecked";

    /// <summary>
    /// The start and check keys of the piggy and money-group guides are separate values, so a start
    /// notification does not reach a check listener.
    /// </summary>
    public static string Events_OnPiggyFlyEndDone = "OnPiggyFlyEndDone";
    public static string Events_OnGetMoneyBtnAniStop = "OnGetMoneyBtnAniStop";
    public static string Events_OnBubbleGuideChangeSorting = "OnBubbleGuideChangeSorting";
    public static string Events_OnBubbleGuideResetSorting = "OnBubbleGuideResetSorting";
    public static string Events_OnGestureGuidanceCheck = "OnGestureGuidanceCheck";

    public static string Events_OnQuickCoinClicked = "OnQuickCoinClicked";
    public static string Events_OnQuickFlyEffectDone = "OnQuickFlyEffectDone";
    public static string Events_OnTurnStateContinue = "OnTurnStateContinue";
    public static string Events_OnPiggyGuideStart = "OnPiggyGuideStart";
    public static string Events_OnPiggyGuideCheck = "OnPiggyGuideCheck";
    public static string Events_OnGetMoneyGroupGuideStart = "OnGetMoneyGroupGuideStart";
    public static string Events_OnGetMoneyGroupGuideCheck = "OnGetMoneyGroupGuideCheck";

    /// <summary>
    /// This key and OnSetIngotsValue in the Receive group are different values, so refreshing and
    /// setting ingots reach different listeners.
    /// </summary>
    public static string Events_OnRefreshIngotsValue = "OnRefreshIngotsValue";
    public static string Events_OnFragmentsShopShack = "OnFragmentsShopShack";
    public static string Events_OnFragmentsCollectAniDone = "OnFragmentsCollectAniDone";
    /// <summary>
    /// The value does not follow the field name; OnGetLastDestroyTildsPos is the text a listener is
    /// keyed on.
    /// </summary>
    public static string Events_OnFragmentsGetTiledInfo = "OnGetLastDestroyTildsPos";
    public static string Events_OnCardArrive = "OnCardArrive";






    /// <summary>
    /// Receive entries keep the full field name as their value, apart from the cases noted below,
    /// until the storage-coin animation entry.
    /// </summary>
    public static string Events_Receive_GameStatus = "Events_Receive_GameStatus";                                       //接收游戏状态数据成功
    public static string Events_Receive_CashRedPacket = "Events_Receive_CashRedPacket";                                 //接收待兑换红包数据成功
    public static string Events_Receive_RefreshCoinValue = "Events_Receive_RefreshCoinValue";                           //接收刷新金币数据
    /// <summary>
    /// The value is not this field's name. It also differs from Events_Receive_GameStatus's value,
    /// so the two remain separate events.
    /// </summary>
    public static string Events_Receive_NewUserWelfare = "Events_Receive_ReceiveGameStatus";  //接收新手寸放数据成功
    public static string Events_Receive_RemoveNewUserWelfare = "Events_Receive_RemoveNewUserWelfare";  //接收关闭新手寸放数据成功
    public static string Events_Receive_ShowFloatTreasureBox = "Events_Receive_ShowFloatTreasureBox";  
    public static string Events_Receive_GameStatusFailure = "Events_Receive_GameStatusFailure";
    public static string Events_Receive_OnLoadNextLevel = "Events_Receive_OnLoadNextLevel";  //加载下一关
                                                                                            
    /// <summary>
    /// The show and hide rain entries have different values, so each reaches its own listeners.
    /// </summary>
    public static string Events_Receive_OnRedPacketRain = "Events_Receive_OnRedPacketRain";  //红包雨显示隐藏
    public static string Events_Receive_HideRedPacketRain = "Events_Receive_HideRedPacketRain";  //红包雨显示隐藏
                                                                                               

    public static string Events_Receive_ShowLotteryState = "Events_Receive_ShowLotteryState";  //转盘显示隐藏
    public static string Events_Receive_OnReceiveCoinBtnShow = "Events_Receive_OnReceiveCoinBtnShow";  //重定向领取活动显示
    public static string Events_Receive_OnReceiveCoinBtnHide = "Events_Receive_OnReceiveCoinBtnHide";  //重定向领取活动显示
    public static string Events_Receive_OnBonusDogsEntrance = "Events_Receive_OnBonusDogsEntrance";  //接收福犬通知
    public static string Events_Receive_OnBonusDogsCollectAni = "Events_Receive_OnBonusDogsCollectAni";  //接收福犬通知
    /// <summary>
    /// This value, like the add-bubble key further down, uses Recerve where the field has Receive;
    /// it still matches as long as both sides read the field.
    /// </summary>
    public static string Events_Receive_OnHideBonusDogsEntrance = "Events_Recerve_OnHideBonusDogsEntrance";  //隐藏福犬通知

    public static string Events_Receive_OnRefreshTaskCount = "Events_Receive_OnRefreshTaskCount";  //刷新每日任务任务数量
    public static string Events_Receive_OnShowHandGuide = "Events_Receive_OnShowHandGuide";  //显示引导状态信号
    public static string Events_Receive_ShowDailyTaskGuide = "Events_Receive_ShowDailyTaskGuide"; //显示每日任务引导
    public static string Events_Receive_OnAddBubbleEvent = "Events_Recerve_OnAddBubbleEvent"; //红包气泡添加
    public static string Events_Receive_OnLuckyBagEvent = "Events_Receive_OnLuckyBagEvent"; //红包气泡显示
    public static string Events_Receive_RefreshRedPacketValue = "Events_Receive_RefreshRedPacketValue"; //刷新红包数据
    public static string Events_Receive_OnShowWithdrawTipEvent = "Events_Receive_OnShowWithdrawTipEvent";  //显示兑换界面及提示
    public static string Events_Receive_OnGetSoundConfigEvent = "Events_Receive_OnGetSoundConfigEvent"; //声音设置事件
    public static string Events_Receive_OnMultipleEnterEvent = "Events_Receive_OnMultipleEnterEvent"; //倍率更新事件
    public static string Events_Receive_OnGetRankInfoEvent = "Events_Receive_OnGetRankInfoEvent";  //获取排位信息
    public static string Events_Receive_OnRefreshDailyChestEvent = "Events_Receive_OnRefreshDailyChestEvent"; //刷新每日宝箱
    public static string Events_Receive_OnReceiveUpgradeRedPacket = "Events_Receive_OnReceiveUpgradeRedPacket";  //接收升级红包成功

    public static string Events_Receive_OnLimitTimeActivityEvent = "Events_Receive_OnLimitTimeActivityEvent";  //限时领金币活动
    public static string Events_Receive_OnShowStorageCoinBubbleEvent = "Events_Receive_OnShowStorageCoinBubbleEvent";  //存金活动开启气泡
    /// <summary>
    /// From here to the end, values drop the Events_Receive_ prefix and keep only the On... part of
    /// the field name.
    /// </summary>
    public static string Events_Receive_OnShowCollectStorageCoinAnimEventData = "OnShowCollectStorageCoinAnimEventData"; //存金活动活动动画
    public static string Events_Receive_OnReceiveAndroidBackCloseBubbleGuide = "OnReceiveAndroidBackCloseBubbleGuide";//收到安卓返回，回到气泡引导界面
    public static string Events_Receive_OnShowGestureGuidanceEvent = "OnShowGestureGuidanceEvent";//手势引导
    public static string Events_Receive_OnHideGestureGuidanceEvent = "OnHideGestureGuidanceEvent";//手势引导隐藏

    
    public static string Events_Receive_OnSendQuickCoinEnterInfoEvent = "OnSendQuickCoinEnterInfoEvent"; //通知界面显示快速金币活动
    public static string Events_Receive_OnShowQuickCoinRewardAnimEvent = "OnShowQuickCoinRewardAnimEvent"; //通知界面显示金币弹出奖励动画


    public static string Events_Receive_OnSetIngotsValue = "OnSetIngotsValue"; //设置元宝
    public static string Events_Receive_OnShowStorageRewardGuide = "OnShowStorageRewardGuide";

    
    public static string Events_Receive_OnShowIngotsWithdrawGuideEvent = "OnShowIngotsWithdrawGuideEvent"; //兑换引导


    
    public static string Events_Receive_OnRefreshChipEnterEvent = "OnRefreshChipEnterEvent"; //通知界面显示集齐碎片活动
    public static string Events_Receive_OnShowChipsRewardAnimEvent = "OnShowChipsRewardAnimEvent"; //通知界面显示集齐碎片奖励动画



    public static string Events_Receive_OnCoinCardCountChangeEvent = "OnCoinCardCountChangeEvent";    //卡片触发变更消息，主要用于结算界面特殊处理

    
    public static string Events_Receive_OnSetGameSoundEnableEvent = "OnSetGameSoundEnableEvent";
    
    public static string Events_Receive_OnRefreshGoldCardEnterEvent = "OnRefreshGoldCardEnterEvent"; //通知界面显示金卡活动
    public static string Events_Receive_OnShowGoldCardGuideEvent = "OnShowGoldCardGuideEvent";   //通知界面显示金卡活动
    public static string Events_Receive_OnSetUserLevelEvent = "OnSetUserLevelEvent";    //设置用户段位
    /// <summary>
    /// Any key added after this one must have a value distinct from every key above, since a
    /// repeated value would merge two events.
    /// </summary>
    public static string Events_Receive_OnRefreshCheckInEnterEvent = "OnRefreshCheckInEnterEvent"; //通知界面显示赛段签到

}

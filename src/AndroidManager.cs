/*
 * Sends game events from C# to one static Java class and reads settings back from it, through
 * Unity's AndroidJavaClass.CallStatic. Every method wraps one call. Void methods pass their
 * arguments on and get nothing back. Typed methods block until the Java method returns, then hand
 * its value to the caller without caching or checking it. Java methods are found by name and by a
 * signature built from the C# argument and return types, so each name and parameter type must
 * match the Java declaration.
 */
using UnityEngine;

public static class AndroidManager
{
    /// <summary>
    /// One JNI handle, created during static initialization and shared by every wrapper. If
    /// creating it throws, type initialization fails and every later call to any method here throws
    /// TypeInitializationException.
    /// </summary>
    private static readonly AndroidJavaClass PluginClass = new AndroidJavaClass("com.unity.plugin.ReceiveManager");
    /// <summary>
    /// With no arguments, each navigation call looks up a Java method with signature ()V. Nothing
    /// comes back, so the caller cannot tell what the Java side did.
    /// </summary>
    public static void GoToProfilePage()
    {
        PluginClass.CallStatic("goToProfilePage");
    }
    public static void GoToCashRedPacketPage()
    {    
        PluginClass.CallStatic("goToCashRedPacketPage");
    }
    public static void GoToTaskPage()
    {
        PluginClass.CallStatic("goToTaskPage");
    }
    public static void GoToNewUserWelfarePage()
    {
        PluginClass.CallStatic("goToNewUserWelfarePage");
    }
    public static void GoToBonusDog()
    {
        // The Java name here is gotoBonusDog with a lowercase t, unlike the other go-to names. The
        // lookup is case-sensitive, so this must match the Java declaration letter for letter.
        PluginClass.CallStatic("gotoBonusDog");
    }

    /// <summary>
    /// Both ints go out as Java int, giving signature (II)V. For example, UpgradeLevel(5, 1200)
    /// delivers 5 and then 1200. Because both parameters are int, swapping them would still find
    /// the method but would pass the wrong values.
    /// </summary>
    public static void UpgradeLevel(int level, int currentLevelScore)
    {
        PluginClass.CallStatic("upgradeLevel", level, currentLevelScore);
    }

    /// <summary>
    /// A C# bool is sent as a Java primitive boolean, so the Java method must take boolean
    /// (signature (Z)V), not a Boolean object.
    /// </summary>
    public static void ClickCashRedPacket(bool isUserActiveClick)
    {
        PluginClass.CallStatic("onClickCashRedPacket", isUserActiveClick);
    }

    public static void ClickUpgradeRedPacket(int redPacketCount)
    {
        PluginClass.CallStatic("onClickUpgradeRedPacket", redPacketCount);
    }

    /// <summary>
    /// 点击浮动宝箱
    /// </summary>
    public static void ClickFloatTreasureBox()
    {
        PluginClass.CallStatic("onClickFloatTreasureBox");
    }

    /// <summary>
    /// 点击翻倍卡片入口
    /// </summary>
    /// <param name="lastTimeSecond"></param>
    public static void ClickMultipleEnter(int lastTimeSecond)
    {
        // lastTimeSecond is passed on with no range check, so zero or negative values reach Java
        // as they are.
        PluginClass.CallStatic("onClickMultipleEnter", lastTimeSecond);
    }

    /// <summary>
    /// 多倍卡片过期
    /// </summary>
    public static void MultipleCardTimeOver()
    {
        PluginClass.CallStatic("onMultipleCardTimeOver");
    }

    /// <summary>
    /// 点击金币道具
    /// </summary>
    public static void ClickCoinProp()
    {
        PluginClass.CallStatic("onClickCoinProp");
    }
    
    /// <summary>
    /// 点击每日宝箱
    /// </summary>
    public static void ClickDailyChest(bool isUserActiveClick)
    {
        PluginClass.CallStatic("onClickDailyChest", isUserActiveClick);
    }
    
    /// <summary>
    /// 点击每日宝箱入口
    /// </summary>
    public static void ClickDailyChestEntry()
    {
        PluginClass.CallStatic("onClickDailyChestEntry");
    }

    /// <summary>
    /// 开始游戏(isRestartGame:是否是重新开始游戏)
    /// </summary>
    public static void OnStartGame(bool isRestartGame)
    {
        PluginClass.CallStatic("onStartGame", isRestartGame);
    }

    /// <summary>
    /// 游戏初始化完成
    /// </summary>
    public static void InitFinished()
    {
        PluginClass.CallStatic("onUnityInitFinished");
    }
    
    /// <summary>
    /// 游戏中是否点击了金币区域
    /// </summary>
    /// <param name="isShowingGuide"></param>
    public static void ClickCoinValue(bool isShowingGuide)
    {
        PluginClass.CallStatic("onClickCoinValue", isShowingGuide);
    }
    
    /// <summary>
    /// 点击道具消除
    /// </summary>
    /// <param name="count"></param>
    /// <param name="isNeedShowOtherDialog"></param>
    public static void ClickDisappear(int count, bool isNeedShowOtherDialog)
    {
        // The signature is (IZ)V: count first, then the bool, in the same order as the Java
        // parameters.
        PluginClass.CallStatic("onClickDisappear", count, isNeedShowOtherDialog);
    }

    /// <summary>
    /// CallStatic&lt;int&gt; takes the return part of the signature from the generic type, so the
    /// Java method must return a primitive int.
    /// </summary>
    public static int GetTopOffsetValue()
    {
        return PluginClass.CallStatic<int>("getTopOffsetValue");
    }

    public static void ClickRightAgeIcon()
    {
        PluginClass.CallStatic("onClickRightAgeIcon");
    }
    /// <summary>
    /// Nothing here caches answers: each call to a getter in this class makes a fresh JNI round
    /// trip, so callers that poll often pay that cost every time.
    /// </summary>
    public static bool IsLastChessRewardEnable()
    {
        return PluginClass.CallStatic<bool>("isLastChessRewardEnable");
    }
    public static int GetLastChessRewardValue(int lastCount)
    {
        return PluginClass.CallStatic<int>("getLastChessRewardValue", lastCount);
    }

    public static bool IsCoinCardEnable()
    {
        return PluginClass.CallStatic<bool>("isCoinCardEnable");
    }
    public static int GetCurrentCoinCardCount()
    {
        return PluginClass.CallStatic<int>("getCurrentCoinCardCount");
    }

    public static void RestartAlertShow()
    {
        PluginClass.CallStatic("onRestartAlertShow");
    }

    public static void ClickRestartGame()
    {
        PluginClass.CallStatic("onClickRestartGame");
    }
    
    public static void ClickContinueGame()
    {
        PluginClass.CallStatic("onClickContinueGame");
    }

    public static void LoadingFinished()
    {
        PluginClass.CallStatic("onLoadingFinished");
    }

    public static void NewUserWelfareGuideHide()
    {
        PluginClass.CallStatic("onNewUserWelfareGuideHide");
    }

    public static void GameClickDisappearFinished(int lastCount,int remainProps){
        PluginClass.CallStatic("onGameClickDisappearFinished",lastCount,remainProps);
    }

    public static void StartLoading()
    {
        PluginClass.CallStatic("onStartLoading");
    }

    /// <summary>
    /// This method does not throw anything itself. It only forwards errorMsg as a Java String to
    /// onUnityCrash.
    /// </summary>
    public static void ThrowException(string errorMsg)
    {
        PluginClass.CallStatic("onUnityCrash",errorMsg);
    }

    public static void AdTaskEnterClick()
    {
        PluginClass.CallStatic("onAdTaskEnterClick");
    }

    /// <summary>
    /// x and y go out as two Java ints. Because both have the same type, swapped arguments still
    /// match the signature and would not be caught.
    /// </summary>
    public static void SetCoinIconPosition(int x, int y)
    {
        PluginClass.CallStatic("setCoinIconPosition", x, y);
    }

    public static void LotteryClick()
    {
        PluginClass.CallStatic("onLotteryClick");
    }

    public static void RedPacketRainClick(bool ready)
    {
        PluginClass.CallStatic("onRedPacketRainClick",ready);
    }

    public static void RedPacketRainComplete()
    {
        PluginClass.CallStatic("onRedPacketRainComplete");
    }

    /// <summary>
    /// This and the other string getters (color combination, loading UI config, star targets,
    /// optimize info, bubble guide, chip info, treasure box switch) return the Java string
    /// untouched. Any parsing is up to the caller.
    /// </summary>
    public static string GetAdData()
    {
        return PluginClass.CallStatic<string>("getAdData");
    }

    public static string GetThreeColorCombination()
    {
        return PluginClass.CallStatic<string>("getThreeColorCombination");
    }

    public static bool hasSoundEffect()
    {
        return PluginClass.CallStatic<bool>("hasSoundEffect");
    }

    public static bool HasLevelUpgradeVoice()
    {
        return PluginClass.CallStatic<bool>("hasLevelUpgradeVoice");
    }


    /// <summary>
    /// The bomb, same-color and missile props each have their own set of getters. Each getter is a
    /// separate blocking call, so reading a whole set costs several round trips.
    /// </summary>
    public static bool HasBombEffect()
    {
        return PluginClass.CallStatic<bool>("hasBombEffect");
    }
    
    /// <summary>
    /// The Java int[] comes back as a C# int[]. Its length and what each entry means are not
    /// checked here.
    /// </summary>
    public static int[] GetBombCondition()
    {
        return PluginClass.CallStatic<int[]>("getBombCondition");
    }

    public static int GetBombActivateLevel()
    {
        return PluginClass.CallStatic<int>("getBombActivateLevel");
    }
    
    public static int GetBombRange()
    {
        return PluginClass.CallStatic<int>("getBombRange");
    }
    public static int GetBombScoreReward()
    {
        return PluginClass.CallStatic<int>("getBombScoreReward");
    }

    public static bool HasSameColorProp()
    {
        return PluginClass.CallStatic<bool>("hasSameColorProp");
    }

    public static int GetSameColorActivateLevel()
    {
        return PluginClass.CallStatic<int>("getSameColorActivateLevel");
    }

    public static int[] GetSameColorCondition()
    {
        return PluginClass.CallStatic<int[]>("getSameColorCondition");
    }

    public static int GetSameColorThresholdValue()
    {
        return PluginClass.CallStatic<int>("getSameColorThresholdValue");
    }

    public static float GetSameColorClearPercent()
    {
        // Typed as float, so the signature is ()F and the Java method must return a primitive
        // float. A Java method that returns double would not match, and the call fails.
        return PluginClass.CallStatic<float>("getSameColorClearPercent");
    }

    public static int GetSameColorMaxValue()
    {
        return PluginClass.CallStatic<int>("getSameColorMaxValue");
    }

    public static int GetSameColorScoreReward()
    {
        return PluginClass.CallStatic<int>("getSameColorScoreReward");
    }

    public static bool HasMissileProp()
    {
        return PluginClass.CallStatic<bool>("hasMissileProp");
    }

    public static int GetMissileActivateLevel()
    {
        return PluginClass.CallStatic<int>("getMissileActivateLevel");
    }

    public static int[] GetMissileCondition()
    {
        return PluginClass.CallStatic<int[]>("getMissileCondition");
    }

    public static int GetMissileClearNumber()
    {
        return PluginClass.CallStatic<int>("getMissileClearNumber");
    }

    public static int GetMissileScoreReward()
    {
        return PluginClass.CallStatic<int>("getMissileScoreReward");
    }

    public static string[] GetPropGuideText(int propType)
    {
        return PluginClass.CallStatic<string[]>("getPropGuideText", propType);
    }


    public static void PropCreate(int propType, int propId, int remainPieces)
    {
        // remainPieces is the number of pieces left when the prop was made.
        PluginClass.CallStatic("onPropCreate", propType, propId, remainPieces);
    }


    /// <summary>
    /// The signature is six ints, (IIIIII)V. Because every parameter is int, transposed arguments
    /// still find the method, so the C# order must follow the Java declaration.
    /// </summary>
    public static void PropClick(int clearType, int propType, int clearValue, int propId, int remainPieces, int createClickOffset)
    {
        PluginClass.CallStatic("onPropClick", clearType, propType, clearValue, propId, remainPieces, createClickOffset);
    }

    public static void PropGuideShow(int propType)
    {
        PluginClass.CallStatic("onPropGuideShow", propType);
    }

    public static string GetLoadingUiConfig()
    {
        return PluginClass.CallStatic<string>("getLoadingUiConfig");
    }

    /// <summary>
    /// The result is a single string, not an array, so the caller must split it.
    /// </summary>
    public static string GetStarTargetScoreValueList(int level)
    {
        return PluginClass.CallStatic<string>("getStarTargetScoreValueList",level);
    }

    public static void ShowHandGuideSuccess(int type)
    {
        PluginClass.CallStatic("onShowHandGuideSuccess", type);
    }

    public static void HideHandGuide()
    {
        PluginClass.CallStatic("onHideHandGuide");
    }

    public static void ShowChessMatchGuideSuccess()
    {
        PluginClass.CallStatic("onShowChessMatchGuideSuccess");
    }

    public static void ShowWithdrawGuideSuccess()
    {
        PluginClass.CallStatic("onShowWithdrawGuideSuccess");
    }

    public static void ShowDailyTaskGuideSuccess()
    {
        PluginClass.CallStatic("onShowDailyTaskGuideSuccess");
    }

    public static void ShowRedPacketPropGuideSuccess()
    {
        PluginClass.CallStatic("onShowRedPacketPropGuideSuccess");
    }

    public static void ClickChessMatchGuide()
    {
        PluginClass.CallStatic("onClickChessMatchGuide");
    }

    public static void ClickWithdrawGuide()
    {
        PluginClass.CallStatic("onClickWithdrawGuide");
    }

    public static void ClickDailyTaskGuide()
    {
        PluginClass.CallStatic("onClickDailyTaskGuide");
    }

    public static void ClickRedPacketPropGuide()
    {
        PluginClass.CallStatic("onClickRedPacketPropGuide");
    }

    public static void ShowHomePageCashTipView(int type)
    {
        PluginClass.CallStatic("onShowHomePageCashTipView",type);
    }

    public static void ClickHomePageCashTipView(int type)
    {
        PluginClass.CallStatic("onClickHomePageCashTipView", type);
    }

    public static void NoTouchActionLittleSecond()
    {
        PluginClass.CallStatic("noTouchActionLittleSecond");
    }

    public static string GetFlavorId()
    {
        return PluginClass.CallStatic<string>("getFlavorId");
    }

    public static int GetNoTouchIntervalTime()
    {
        return PluginClass.CallStatic<int>("getNoTouchIntervalTime");
    }

    public static bool isBubbleShowValue()
    {
        return PluginClass.CallStatic<bool>("isBubbleShowValue");
    }

    public static void BubbleClick(int value)
    {
        PluginClass.CallStatic("onBubbleClick", value);
    }

    public static void UpgradeLuckyBagClick()
    {
        // This Java name starts with a capital U and has no on prefix, unlike the other event
        // names. It must match the Java declaration exactly.
        PluginClass.CallStatic("UpgradeLuckyBagClick");
    }

    public static int GetBubbleShowCount()
    {
        return PluginClass.CallStatic<int>("getBubbleShowCount");
    }

    // 点击音乐配置
    public static void OnSoundConfigClick(int type,bool enable)
    {
        PluginClass.CallStatic("onSoundConfigClick", type, enable);
    }

    public static bool GetShouldPlaySoundWhenPropConflict()
    {
        return PluginClass.CallStatic<bool>("getShouldPlaySoundWhenPropConflict");
    }

    public static bool GetGoldToScoreSwitch()
    {
        return PluginClass.CallStatic<bool>("getGoldToScoreSwitch");
    }

    public static void ClickRankSystem()
    {
        // The C# and Java names put the words in a different order (RankSystemClick). The same
        // happens elsewhere, such as ShowBubbleGuideTip and onBubbleGuideTipShow, so search for
        // the Java string, not the C# name.
        PluginClass.CallStatic("onRankSystemClick");
    }

    public static void RedPacketCreateResult(int status)
    {
        PluginClass.CallStatic("onRedPacketCreateResult",status);
    }

    public static int GetLimitRuleOfRedPacket()
    {
        return PluginClass.CallStatic<int>("getLimitRuleOfRedPacket");
    }
    public static string GetPropOptimizeInfo()
    {
        return PluginClass.CallStatic<string>("getPropOptimizeInfo");
    }

    public static void OnLimitTimePassActivityEnterClick()
    {
        PluginClass.CallStatic("onLimitTimePassActivityEnterClick");
    }

    public static string GetEffectOptimizeInfo()
    {
        return PluginClass.CallStatic<string>("getEffectOptimizeInfo");
    }

    public static void onClickPieceProp()
    {
        PluginClass.CallStatic("onClickPieceProp");
    }

    public static void ClickStorageCoin()
    {
        PluginClass.CallStatic("onClickStorageCoin");
    }

    public static void SetStorageIconPosition(int x, int y)
    {
        PluginClass.CallStatic("setStorageIconPosition", x, y);
    }

    public static string GetBubbleGuide()
    {
        return PluginClass.CallStatic<string>("getBubbleGuide");
    }

    public static void HideBubbleGuide()
    {
        PluginClass.CallStatic("onHideBubbleGuide");
    }

    public static void ShowBubbleGuideTip()
    {
        PluginClass.CallStatic("onBubbleGuideTipShow");
    }

    public static void OnShowGestureGuidanceSuccess(int type)
    {
        PluginClass.CallStatic("onShowGestureGuidanceSuccess", type);
    }

    public static void OnHideGestureGuidance(bool fromUser)
    {
        PluginClass.CallStatic("onHideGestureGuidance", fromUser);
    }

    /// <summary>
    /// This is the only click wrapper that returns a value. Java receives clickResultType, answers
    /// with a boolean, and the call blocks until it does.
    /// </summary>
    public static bool ClickQuickCoinEnter(int clickResultType)
    {
        return PluginClass.CallStatic<bool>("onQuickCoinEnterClick",clickResultType);
    }

    public static bool GetHasDialog()
    {
        return PluginClass.CallStatic<bool>("getHasDialog");
    }

    public static bool HasChipAnimInfo()
    {
        return PluginClass.CallStatic<bool>("hasChipAnimInfo");
    }
    
    public static string GetChipCollectAnimInfo()
    {
        return PluginClass.CallStatic<string>("getChipCollectAnimInfo");
    }

    public static void ClickChipEnter()
    {
        PluginClass.CallStatic("onChipEnterClick");
    }

    /// <summary>
    /// Returns a string, not a bool, so the caller has to read the switch value from the text.
    /// </summary>
    public static string getTreasureBoxSwitch()
    {
        return PluginClass.CallStatic<string>("getTreasureBoxSwitch");
    }

    public static void ClickGoldCardEnter()
    {
        PluginClass.CallStatic("onClickGoldCardEnter");
    }

    public static void ClickCheckInEnter()
    {
        PluginClass.CallStatic("onClickCheckInEnter");
    }
}

/// <summary>
/// Piece kinds; UICtrlEffectGuid indexes its sprites with type - 2 and asks the host for guide text
/// with type - 1.
/// </summary>
public enum ENBlockerType
{
    enNone = 0,
    enBase = 1,
    enArea = 2,
    enSameColor = 3,
    enSquare = 4,
    enBomber = 5,
}

public enum ENBlockerId
{
    enBase1 = 1,
    enBase2 = 2,
    enBase3 = 3,
    enBase4 = 4,
    enBase5 = 5,
    enEffectArea = 101,
    enEffectSameColor = 102,
    enEffectSquare = 103,
}

public enum ENBlockerAnima
{
    enReset,
    enTips,
}

public enum ENCollectType
{
    enNone,
    enRedPacket,
    enCoin,
    enDailyChest,
    enPiggyStorage,
    enPiggy_Ingots,
    enTop_Ingots,
}

/// <summary>
/// The host's collection_effect_type values, and ShowScore for the end-of-level bonus.
/// </summary>
public enum ENCollectEffect
{
    Normal = 0,
    Fly = 1,
    Float = 2,
    ShowScore = 3,
}

/// <summary>
/// In-game guides sit below 100; the host's hand guides are 100 + show_type.
/// </summary>
public enum ENGuideType
{
    enNone = -1,
    enLevel = 0,
    enRedPacket,
    enCoin,
    enGetMoney,
    enDailyMission,
    enNewuerWelfare,
    enEffect,
    enPiggy,
    enGetMoneyIngots,
    en_GetMoneyBtn = 101,
    en_Bubble,
    en_QuickCoin,
    en_GoldCard,
}

public enum ENPlayState
{
    enPerpare,
    enFlayAnim,
    enPlay,
    enEnd,
}

public enum ENState
{
    enLoading,
    enGamePlay,
}

public enum FSStateType
{
    none,
    FSDestroyBlockers,
    FSFalling,
    FSCheckEnd,
    FSGameEnd,
    FSBomber,
    FSFinish,
}

/// <summary>
/// The host's auto_clear_type; 0 leaves only the rule that no group is left.
/// </summary>
public enum ENGameEndCondition
{
    enOnlyEffect = 1,
    enOnlyEffectAndBlocker = 2,
}

public enum ENSound
{
    enSelectFirst = 1,
    enSelectSecond,
    enSelectThird,
    enSelectMax,
    enDestroy,
    enSquareStart,
    enSquareBang,
    enSameColor,
    enBomber,
    enCool,
    enPerfect,
    enGreat,
    enHot,
    enGood,
    enHint1,
    enHint2,
    enHint3,
    enWonderful,
    enCongratulations,
}

public enum ENSoundType
{
    enBackGround,
    enGameSound,
    enShock,
    enPromptSound,
}

/// <summary>
/// Each tier's value is its index in UICtrlPopupHints' hint arrays.
/// </summary>
public enum ENDestroyHints
{
    enNone = -1,
    enGreat = 0,
    enFabulous = 1,
    enAwesome = 2,
    enIncredible = 3,
    enGood = 4,
}

public enum ENFontType
{
    enOld,
    enNew,
}

public enum ENPlayerPrefs
{
    enInt,
}

/// <summary>
/// Icon ids of the attachments in the icon table.
/// </summary>
public enum EntryUnit
{
    RewardEntry = 201,
    RandomCoin = 202,
    CoinEntry = 203,
    DailyChestEntry = 204,
}

public enum LoadingBarType
{
    Old,
    New,
}

public enum FlyCoinType
{
    Normal,
}

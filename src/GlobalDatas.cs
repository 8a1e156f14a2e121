/*
 * Plain data holders: classes filled from the host's JSON payloads, the compose rule read by the
 * effect and destroy states, and small records for collection flights, the click counter and coin
 * flights. They hold no logic beyond the two constructors.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Host payloads parsed by JsonConvertHelper; field names follow the host's JSON keys.
/// </summary>
public class GameStatusData
{
    public int color_count_type;
    public bool is_guide_level;
    public bool fireworks_switch;
    public bool change_color_type_switch;
    public int three_color_level_count;
    public int four_color_level_count;
    public bool three_color_random_switch;
    public bool special_level_switch;
    public bool is_first_three_level_special;
    public int special_level_start_level;
    public int special_level_interval_level;
}

public class EffectOptimizeInfoData
{
    public bool click_effect_sound_same;
    public int click_effect_type;
    public bool click_number_switch;
    public int collection_effect_type;
    public bool fireworks_switch;
    public int font_type;
    public bool pass_effect_switch;
    public bool props_same_color_clear_switch;
    /// <summary>
    /// An array, so the JSON value must be a list of integers.
    /// </summary>
    public int[] props_same_color_appear_time;
}

public class PropOptimizeInfoData
{
    public int auto_clear_type;
    public bool prop_count_optimize_enable;
}

public class BubbleGuideInfoData
{
    public float tip_show_delay;
    public float show_during;
    public bool tip_text_switch;
    public int guide_tip_text_type;
}

public class GetSoundConfigData
{
    public bool game_sound_status;
    public bool multi_sound_switch;
    public int font_type;
}

public class LoadingUIData
{
    public int text_style;
    public string text;
    public int loading_bar_style;
}

public class RefreshCoinData
{
    /// <summary>
    /// A long, so totals past the int limit still fit.
    /// </summary>
    public long coin_value;
}

public class ShowCashRedPacketPropData
{
    public bool is_need_guide;
}

public class ShowCoinPropData
{
    public bool is_need_guide;
}

public class CollectAnimData
{
    public int type;
    public double totalCoin;
}

public class LoadNextLevelData
{
    public bool is_need_withdraw_guide;
    public double total_coin;
}

public class RedPacketRainData
{
    public int count_down_sec;
}

public class BonusDogsEntranceData
{
    public float today_bonus_value;
}

public class BounsDogsCollectAniData
{
    public float bonus_dog_progress;
}

public class RefreshTaskCountData
{
    public int task_count;
}

public class ShowHandGuideData
{
    public int show_type;
}

/// <summary>
/// These payload types declare no fields, so they carry no values.
/// </summary>
public class CashRedPacketData { }

public class NewUserWelfarData { }

public class LuckyBagData { }

public class GetMoneyOptimizeData { }

public class GetMultipleEnterData { }

public class RankSystemData { }

public class RefreshDailyChestData { }

public class LimitTimeActivityData { }

/// <summary>
/// Group sizes from MinCount to MaxCount make the effect piece; CrushInfo is its reach.
/// </summary>
public class ComposeData
{
    /// <summary>
    /// Both bounds are inclusive in GetComposeType: MinCount 5 and MaxCount 7 take groups of 5, 6
    /// or 7.
    /// </summary>
    public int MinCount;
    public int MaxCount;
    /// <summary>
    /// EffectArea walks this many steps in each direction from the origin.
    /// </summary>
    public int CrushInfo;

    public ComposeData(int minCount, int maxCount, int crushInfo)
    {
        MinCount = minCount;
        MaxCount = maxCount;
        CrushInfo = crushInfo;
    }
}

public class CollectData
{
    public Vector3 StartPos;
    public Vector3 EndPos;
    public float WaitFly;
    public bool NeedArrive;
    /// <summary>
    /// Nothing here sets CallBack, so it stays null unless the caller assigns it.
    /// </summary>
    public Action CallBack;
}

/// <summary>
/// Two-digit click counter: NumA shows the tens, NumB the units.
/// </summary>
[Serializable]
public class NumInfo
{
    /// <summary>
    /// Unity serializes the class because of [Serializable], so these fields are set in the
    /// Inspector wherever a component holds a NumInfo.
    /// </summary>
    public GameObject NumObj;
    public Image NumA;
    public Image NumB;
}

public struct FlyCoinsAniStruct
{
    /// <summary>
    /// A struct, so each copy carries its own Id and EndPos, while the CallBack delegate is shared
    /// by reference.
    /// </summary>
    public int Id;
    public Vector3 EndPos;
    public FlyCoinType FlyType;
    public Action CallBack;

    public FlyCoinsAniStruct(int id, Vector3 endPos, FlyCoinType flyType, Action callBack)
    {
        Id = id;
        EndPos = endPos;
        FlyType = flyType;
        CallBack = callBack;
    }
}

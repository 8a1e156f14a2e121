/*
 * Plain value-type payload structs, each holding public mutable fields that its constructor fills
 * in declaration order. Because they are structs they are passed by copy, and default leaves every
 * int at zero, every bool false and every string null.
 */
using UnityEngine;

public struct BubbleValueData
{
    public string text;
    public int value;

    public BubbleValueData(string text, int value)
    {
        this.text = text;
        this.value = value;
    }
}

public struct UpgradeRedPacketData
{
    public int red_packet_count;

    /// <summary>
    /// count fills red_packet_count.
    /// </summary>
    public UpgradeRedPacketData(int count)
    {
        red_packet_count = count;
    }
}

public struct StorageCoinBubbleData
{
    public int totalCoin;
    public int interval;
    public int during;
    public int style;

    /// <summary>
    /// All four parameters are int, so swapping two arguments compiles and silently mixes up the
    /// values; keep the order totalCoin, interval, during, style.
    /// </summary>
    public StorageCoinBubbleData(int totalCoin, int interval,int during,int style)
    {
        this.totalCoin = totalCoin;
        this.interval = interval;
        this.during = during;
        this.style = style;
    }
}

public struct ShowCollectStorageCoinAnimEventData
{
    public int totalCoin;
    public int addCoin;

    /// <summary>
    /// Both arguments are int, with totalCoin first and addCoin second, so a swap compiles
    /// unnoticed.
    /// </summary>
    public ShowCollectStorageCoinAnimEventData(int totalCoin, int addCoin)
    {
        this.totalCoin = totalCoin;
        this.addCoin = addCoin;
    }
}

//gesture guidance
public struct ShowGestureGuidanceEventData
{
    public int type;
    public int duration;
    public bool withFlash;

    /// <summary>
    /// type and duration are both int and come before withFlash, so mixing them up still compiles.
    /// </summary>
    public ShowGestureGuidanceEventData(int type, int duration, bool withFlash)
    {
        this.type = type;
        this.duration = duration;
        this.withFlash = withFlash;
    }
}

public struct HideGestureGuidanceEventData
{
    public int type;

    public HideGestureGuidanceEventData(int type)
    {
        this.type = type;
    }
}

//quick coin
public struct SendQuickCoinEnterInfoEventData
{
    public bool feature_switch;
    public int ui_type;
    public int last_could_get_times;
    public int max_progress;
    public bool show_guide;
    public int guide_duration;

    /// <summary>
    /// Six positional parameters, three of them int and two of them bool; mixing up the order of
    /// the ints or of the bools still compiles, so match the declared field order.
    /// </summary>
    public SendQuickCoinEnterInfoEventData(bool feature_switch, int ui_type, int last_could_get_times, int max_progress, bool show_guide,int guide_duration)
    {
        this.feature_switch = feature_switch;
        this.ui_type = ui_type;
        this.last_could_get_times = last_could_get_times;
        this.max_progress = max_progress;
        this.show_guide = show_guide;
        this.guide_duration = guide_duration;
    }
}

public struct ShowQuickCoinRewardAnimEventData
{
    public int reward_value;
    public int last_could_get_times;

    /// <summary>
    /// reward_value comes before last_could_get_times, and both are int.
    /// </summary>
    public ShowQuickCoinRewardAnimEventData(int reward_value, int last_could_get_times)
    {
        this.reward_value = reward_value;
        this.last_could_get_times = last_could_get_times;
    }
}

public struct SetIngotsValueEventData
{
    public int ingots_value;
    
    /// <summary>
    /// value fills ingots_value.
    /// </summary>
    public SetIngotsValueEventData(int value)
    {
        ingots_value = value;
    }
}

public struct CoinCardCountChangeEventData
{
    public int coin_card_count;
    public int coin_card_rate;

    /// <summary>
    /// The parameter names differ from the fields: value fills coin_card_count and rate fills
    /// coin_card_rate.
    /// </summary>
    public CoinCardCountChangeEventData(int value,int rate)
    {
        coin_card_count = value;
        coin_card_rate = rate;
    }
}

public struct SetGameSoundEnableEventData
{
    public bool enable;

    /// <summary>
    /// value fills enable.
    /// </summary>
    public SetGameSoundEnableEventData(bool value)
    {
        enable = value;
    }
}

public struct PleasantBoxSwitchData
{
    public bool bubble_switch;
    public bool random_coin_switch;

    /// <summary>
    /// value1 goes to bubble_switch and value2 to random_coin_switch; the parameter names don't
    /// show this, so position is the only link.
    /// </summary>
    public PleasantBoxSwitchData(bool value1, bool value2)
    {
        bubble_switch = value1;
        random_coin_switch = value2;
    }
}

public struct BubbleFragmentSenderData
{
    public int chip_type;
    public int chip_count;   //count
    public bool could_get;
    
    /// <summary>
    /// chip_type and chip_count are both int, so their order matters.
    /// </summary>
    public BubbleFragmentSenderData(int chip_type, int chip_count, bool could_get)
    {
        this.chip_type = chip_type;
        this.chip_count = chip_count;
        this.could_get = could_get;
    }
}

public struct RefreshChipEnterEventData
{
    public bool visible;
    public bool could_get;

    /// <summary>
    /// visible comes first and could_get second, and both are bool.
    /// </summary>
    public RefreshChipEnterEventData(bool visible, bool could_get)
    {
        this.visible = visible;
        this.could_get = could_get;
    }
}

public struct ShowChipsRewardAnimEventData
{
    public string reward_info;
    public bool could_get;

    /// <summary>
    /// txt fills reward_info and boolValue fills could_get.
    /// </summary>
    public ShowChipsRewardAnimEventData(string txt, bool boolValue)
    {
        reward_info = txt;
        could_get = boolValue;
    }
}

public struct GetClickFeedBackCountEventData
{
    public int cool_start;
    public int cool_end;
    public int bucuo_start;
    public int bucuo_end;
    public int geili_start;
    public int geili_end;
    public int shuai_start;
    public int shuai_end;
    public int taibang_start;
    public int taibang_end;

    /// <summary>
    /// Ten ints taken as five start/end pairs in the order cool, bucuo, geili, shuai, taibang; each
    /// start argument comes before its end argument, and any swap compiles unnoticed.
    /// </summary>
    public GetClickFeedBackCountEventData(int coolStart, int coolEnd, int bucuoStart, int bucuoEnd, int geiliStart, int geiliEnd, int shuaiStart, int shuaiEnd, int taibangStart, int taibangEnd)
    {
        cool_start = coolStart;
        cool_end = coolEnd;
        bucuo_start = bucuoStart;
        bucuo_end = bucuoEnd;
        geili_start = geiliStart;
        geili_end = geiliEnd;
        shuai_start = shuaiStart;
        shuai_end = shuaiEnd;
        taibang_start = taibangStart;
        taibang_end = taibangEnd;
    }
}

public struct SetUserLevelEventData
{
    public int level;

    /// <summary>
    /// level is stored as given, with no range check.
    /// </summary>
    public SetUserLevelEventData(int level)
    {
        this.level = level;
    }
}

public struct RefreshGoldCardEnterEventData
{
    public bool visible;
    public bool could_get;
    public int last_seconds;

    /// <summary>
    /// last_seconds is the only int here and follows the two bools, visible and could_get.
    /// </summary>
    public RefreshGoldCardEnterEventData(bool visible, bool could_get, int last_seconds)
    {
        this.visible = visible;
        this.could_get = could_get;
        this.last_seconds = last_seconds;
    }
}

public struct OnRefreshCheckInEnterEventData
{
    public bool visible;
    public bool dot_enable;
    public string content;

    /// <summary>
    /// dotEnable fills dot_enable, and content is stored as given, null included.
    /// </summary>
    public OnRefreshCheckInEnterEventData(bool visible, bool dotEnable, string content)
    {
        this.visible = visible;
        this.dot_enable = dotEnable;
        this.content = content;
    }
}

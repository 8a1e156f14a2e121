/*
 * Holds the player's shared state: a few integer progress and guide flags, kept in an in-memory
 * dictionary and mirrored to PlayerPrefs, plus the latest parsed payload of each message that
 * arrives as a JSON string. Init loads each flag from PlayerPrefs with a default, writes it back
 * and caches it. After that, MaxLevel, AllScore and the effect guide values change only in the
 * cache until OnGameEnd, OnShowEffectGuide or ClearPlayerPrefs save them. The bubble and ingots
 * guide flags skip the cache and go straight through PlayerPrefs. Most receivers parse their JSON
 * into a typed field and then either notify EventDispatcher listeners or call a manager directly,
 * and most guide-starting receivers take the shared GuideType slot only while it is enNone.
 */
using UnityEngine;
using System.Collections.Generic;

public class User
{
    /// <summary>
    /// Created lazily by Instance, but the constructor also assigns it, so the most recently
    /// constructed User becomes the shared one.
    /// </summary>
    private static User m_Instance;

    public static User Instance
    {
        get
        {
            if (null == m_Instance)
            {
                m_Instance = new User();
            }

            return m_Instance;
        }
    }
    /// <summary>
    /// Each key below is both a PlayerPrefs key and an m_Data key. Init registers all seven, but
    /// only the first five are read back from m_Data; the bubble and ingots flags are read from
    /// PlayerPrefs.
    /// </summary>
    private const string s_maxLevel = "MaxLevel";//当前已通过最大关卡 
    /// <summary>
    /// The saved key string differs from the constant's name, and existing saves are stored under
    /// that string. Changing it would make GetInt miss the old value and fall back to the default.
    /// </summary>
    private const string s_allScore = "AllCore";//当前总积分
    private const string s_showAreaGuide = "ShowAreaGuide";//是否已经引导显示静态范围
    private const string s_showSameColorGuide = "ShowSameColorGuide";//是否已经引导显示泡泡同色范围
    private const string s_showSquareGuide = "ShowSquareGuide";//是否已经引导显示锁定四方范围
    private const string s_showBubbleGuide = "ShowBubbleGuide";//是否已经引导弹窗不再退出
    private const string s_ingotsGuideSymbol = "IngotsGuideSymbol";//碎银兑换是否引导


    /// <summary>
    /// Cache of the registered integer flags, filled by Init. MaxLevel, AllScore and the effect
    /// guide values are read only from here, never from PlayerPrefs.
    /// </summary>
    private Dictionary<string, int> m_Data = new Dictionary<string, int>();
    private PleasantBoxSwitchData m_PleasantBoxSwitchData;
    public PleasantBoxSwitchData PleasantBoxSwitchData
    {
        get { return m_PleasantBoxSwitchData; }
        set { m_PleasantBoxSwitchData = value; }
    }
    #region 气泡获取后是否隐藏未引导
    /// <summary>
    /// Stores the flag inverted: setting true writes 0 and false writes 1, and the getter returns
    /// true only for 0. A key that was never written therefore reads as true, because GetInt
    /// defaults to 0. Each set is saved at once and does not touch m_Data.
    /// </summary>
    public bool GetBubbleGuideSymbol
    {
        set
        {
            if (value)
            {
                UpdatePlayerPrefs(s_showBubbleGuide, 0, ENPlayerPrefs.enInt);
            }
            else
            {
                UpdatePlayerPrefs(s_showBubbleGuide, 1, ENPlayerPrefs.enInt);
            }
        }
        get
        {
            int showbubbleGuide = PlayerPrefs.GetInt(s_showBubbleGuide);
            if (showbubbleGuide == 0)
            {
                return true;
            }
            return false;
        }
    }
    #endregion
    #region 碎银兑换是否引导
    /// <summary>
    /// Uses the same inverted encoding as GetBubbleGuideSymbol, with 0 meaning true, and reads and
    /// writes straight through PlayerPrefs.
    /// </summary>
    public bool GetIngotsGuideSymbol
    {
        set
        {
            if (value)
            {
                UpdatePlayerPrefs(s_ingotsGuideSymbol, 0, ENPlayerPrefs.enInt);
            }
            else
            {
                UpdatePlayerPrefs(s_ingotsGuideSymbol, 1, ENPlayerPrefs.enInt);
            }
        }
        get
        {
            int ingotsGuide = PlayerPrefs.GetInt(s_ingotsGuideSymbol);
            if (ingotsGuide == 0)
            {
                return true;
            }
            return false;
        }
    }
    #endregion
    /// <summary>
    /// The single guide slot, where enNone means no guide is running. The receivers below assign
    /// this field directly, so they skip the countdown reset that the GuideType setter performs.
    /// </summary>
    private ENGuideType m_GuideType = ENGuideType.enNone;

    /// <summary>
    /// Set in the constructor from AndroidManager; nothing in this class refreshes it later.
    /// </summary>
    public int TopOffset { get; set; }//距离顶部的偏移量
    #region 游戏关键数据
    /// <summary>
    /// 当前最大关卡
    /// </summary>
    public int MaxLevel
    {
        // Returns 0 only when Init has not registered the key. After Init, a fresh install reads
        // the registered default of 1.
        get
        {
            int _value;
            if (m_Data.TryGetValue(s_maxLevel, out _value))
            {
                return _value;
            }

            return 0;
        }
        // Changes only the cache. The new value reaches PlayerPrefs only when OnGameEnd or
        // ClearPlayerPrefs writes it.
        set
        {
            int _value;
            if (m_Data.TryGetValue(s_maxLevel, out _value))
            {
                m_Data[s_maxLevel] = value;
            }
            else
            {
                m_Data.Add(s_maxLevel, value);
            }

        }
    }

    /// <summary>
    /// 当前总积分
    /// </summary>
    public int AllScore
    {
        // Follows the same cache-only pattern as MaxLevel, with a registered default of 0.
        get
        {
            int _value;
            if (m_Data.TryGetValue(s_allScore, out _value))
            {
                return _value;
            }

            return 0;

        }
        set
        {
            int _value;
            if (m_Data.TryGetValue(s_allScore, out _value))
            {
                m_Data[s_allScore] = value;
            }
            else
            {
                m_Data.Add(s_allScore, value);
            }
        }
    }
    #endregion

    #region 游戏指引状态值
    /// <summary>
    /// 是否引导显示特效操作
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public int GetShowEffectGuide(ENBlockerType type)
    {
        // An unlisted blocker type or a missing key both yield 0: the local starts at 0, and
        // TryGetValue sets its out value to 0 on a miss.
        int _value = 0;
        switch (type)
        {
            case ENBlockerType.enArea:
                m_Data.TryGetValue(s_showAreaGuide, out _value);
                return _value;
            case ENBlockerType.enSameColor:
                m_Data.TryGetValue(s_showSameColorGuide, out _value);
                return _value;
            case ENBlockerType.enSquare:
                m_Data.TryGetValue(s_showSquareGuide, out _value);
                return _value;
        }

        return _value;
    }
    /// <summary>
    /// 设置是否显示特效操作引导
    /// </summary>
    /// <param name="type"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public void SetShowEffectGuide(ENBlockerType type, int value)
    {
        // Updates the cache only, and blocker types outside the three cases are ignored. Call
        // OnShowEffectGuide afterwards to save the chosen type's value.
        int _value;
        switch (type)
        {
            case ENBlockerType.enArea:
                if (m_Data.TryGetValue(s_showAreaGuide, out _value))
                {
                    m_Data[s_showAreaGuide] = value;
                }
                else
                {
                    m_Data.Add(s_showAreaGuide, value);
                }
                break;
            case ENBlockerType.enSameColor:
                if (m_Data.TryGetValue(s_showSameColorGuide, out _value))
                {
                    m_Data[s_showSameColorGuide] = value;
                }
                else
                {
                    m_Data.Add(s_showSameColorGuide, value);
                }
                break;
            case ENBlockerType.enSquare:
                if (m_Data.TryGetValue(s_showSquareGuide, out _value))
                {
                    m_Data[s_showSquareGuide] = value;
                }
                else
                {
                    m_Data.Add(s_showSquareGuide, value);
                }
                break;
        }
    }
    #endregion

    private bool m_guideAllowSwitch = false;//指引期间不能切换
    public bool GuideAllowSwitch { get { return m_guideAllowSwitch; } set { m_guideAllowSwitch = value; } }
    /// <summary>
    /// Starts false and is set true by OnReceiveGameStatusEvent. Apart from its public setter,
    /// nothing here sets it back.
    /// </summary>
    private bool m_IsReceivedData = false;//是否接收到过关卡数据
    public bool IsReceivedData { get { return m_IsReceivedData; } set { m_IsReceivedData = value; } }
    /// <summary>
    /// Starts at 3 and is replaced by color_count_type each time a game status payload arrives.
    /// </summary>
    private int m_ColorNum = 3;//泡泡颜色数量
    public int ColorNum { get { return m_ColorNum; } set { m_ColorNum = value; } }

    /// <summary>
    /// Constructing a User directly replaces the shared instance. Each construction queries
    /// TopOffset again and runs Init into a fresh cache read from PlayerPrefs.
    /// </summary>
    public User()
    {
        m_Instance = this;

        m_IsReceivedData = false;//未接收到关卡信息
        //获取距离顶部偏移量
        TopOffset = AndroidManager.GetTopOffsetValue();


        Init();
    }
    #region 初始化数据
    /// <summary>
    /// Must run only once per instance: Register uses Dictionary.Add, so a second call throws
    /// ArgumentException on the duplicate keys. The defaults give a fresh install MaxLevel 1 and 0
    /// for every other flag.
    /// </summary>
    public void Init()
    {
        Register(s_maxLevel, 1, ENPlayerPrefs.enInt);
        Register(s_allScore, 0, ENPlayerPrefs.enInt);
        Register(s_showAreaGuide, 0, ENPlayerPrefs.enInt);
        Register(s_showSameColorGuide, 0, ENPlayerPrefs.enInt);
        Register(s_showSquareGuide, 0, ENPlayerPrefs.enInt);
        Register(s_showBubbleGuide, 0, ENPlayerPrefs.enInt);
        Register(s_ingotsGuideSymbol, 0, ENPlayerPrefs.enInt);
    }
    //注册
    private void Register(string key, object defaultv, ENPlayerPrefs enType)
    {
        // Reads the saved value or the default, writes it back so the key exists in PlayerPrefs,
        // saves, and caches it. Only enInt is handled, and defaultv must be a boxed int or the
        // unboxing cast throws InvalidCastException. For example, with no saved MaxLevel, GetInt
        // returns the default 1, which is then stored and cached.
        if (enType == ENPlayerPrefs.enInt)
        {
            int _tv = PlayerPrefs.GetInt(key, (int)defaultv);
            PlayerPrefs.SetInt(key, _tv);
            PlayerPrefs.Save();
            m_Data.Add(key, _tv);

        }
    }
    //更新
    private void UpdatePlayerPrefs(string key, object v, ENPlayerPrefs enType)
    {
        // Writes a value only for enInt but saves in every case. v must be a boxed int for the
        // unboxing cast to succeed.
        if (enType == ENPlayerPrefs.enInt)
        {
            PlayerPrefs.SetInt(key, (int)v);
        }
        PlayerPrefs.Save();
    }
    #endregion 
    //达成引导
    public void OnShowEffectGuide(ENBlockerType type)
    {
        // Saves whatever the cache currently holds for the given type, so the value set earlier
        // through SetShowEffectGuide is the one that gets stored. Other types save nothing.
        if (ENBlockerType.enArea == type)
        {
            UpdatePlayerPrefs(s_showAreaGuide, GetShowEffectGuide(ENBlockerType.enArea), ENPlayerPrefs.enInt);
        }
        else if (ENBlockerType.enSameColor == type)
        {
            UpdatePlayerPrefs(s_showSameColorGuide, GetShowEffectGuide(ENBlockerType.enSameColor), ENPlayerPrefs.enInt);
        }
        else if (ENBlockerType.enSquare == type)
        {
            UpdatePlayerPrefs(s_showSquareGuide, GetShowEffectGuide(ENBlockerType.enSquare), ENPlayerPrefs.enInt);
        }
    }

    //游戏结束
    public void OnGameEnd()
    {
        // MaxLevel and AllScore only reach PlayerPrefs here or in ClearPlayerPrefs, so a crash
        // before this point loses in-memory progress.
        UpdatePlayerPrefs(s_maxLevel, MaxLevel, ENPlayerPrefs.enInt);
        UpdatePlayerPrefs(s_allScore, AllScore, ENPlayerPrefs.enInt);
    }

    //清除游戏数据
    public void ClearPlayerPrefs()
    {
        // Resets the cache first, so the UpdatePlayerPrefs calls below read MaxLevel 1 and
        // AllScore 0 back from it. The bubble and ingots flags are written as 0, which their
        // getters report as true.
        MaxLevel = 1;
        AllScore = 0;
        SetShowEffectGuide(ENBlockerType.enArea, 0);
        SetShowEffectGuide(ENBlockerType.enSameColor, 0);
        SetShowEffectGuide(ENBlockerType.enSquare, 0);

        UpdatePlayerPrefs(s_maxLevel, MaxLevel, ENPlayerPrefs.enInt);
        UpdatePlayerPrefs(s_allScore, AllScore, ENPlayerPrefs.enInt);
        UpdatePlayerPrefs(s_showAreaGuide, 0, ENPlayerPrefs.enInt);
        UpdatePlayerPrefs(s_showSameColorGuide, 0, ENPlayerPrefs.enInt);
        UpdatePlayerPrefs(s_showSquareGuide, 0, ENPlayerPrefs.enInt);
        UpdatePlayerPrefs(s_showBubbleGuide, 0, ENPlayerPrefs.enInt);
        UpdatePlayerPrefs(s_ingotsGuideSymbol, 0, ENPlayerPrefs.enInt);

    }
    #region 游戏启动
    //游戏新手指引类型 关卡过程中变化
    public ENGuideType GuideType
    {
        get
        {
            return m_GuideType;
        }
        // Only this setter resets TiledMapTouchHelper's countdown, and only for values other than
        // enNone. Setting enNone just stores it.
        set
        {
            //游戏显示到关卡页面之后
            //引导类型不为None则代表到游戏页面了，自动消除引导计时器
            if (value != ENGuideType.enNone)
            {
                TiledMapTouchHelper.Instance.ResetTimeCountDown();
            }

            m_GuideType = value;
        }
    }
    #endregion
    //////////////////////////////////后台数据接收//////////////////////////////////
    //游戏状态数据
    public GameStatusData GameStatusData { get { return m_GameStatusData; } }
    private GameStatusData m_GameStatusData;
    /// <summary>
    /// Updates ColorNum and IsReceivedData before notifying, so listeners of the game status event
    /// already see the new values. A guide level sets enLevel regardless of any guide already in
    /// the slot, and because it assigns the field directly the countdown is not reset.
    /// </summary>
    public void OnReceiveGameStatusEvent(string jsonData)
    {
        m_GameStatusData = JsonConvertHelper.Convert<GameStatusData>(jsonData);
        m_ColorNum = m_GameStatusData.color_count_type;
        m_IsReceivedData = true;

        if (m_GameStatusData.is_guide_level)
        {
            m_GuideType = ENGuideType.enLevel;
        }

        EventDispatcher.Notify(GlobalEventsName.Events_Receive_GameStatus);

    }
    //现金红包数据
    public CashRedPacketData CashRedPacketData { get { return m_CashRedPacketData; } }
    private CashRedPacketData m_CashRedPacketData;
    public void OnReceiveCashRedPacketEvent(string jsonData)
    {
        m_CashRedPacketData = JsonConvertHelper.Convert<CashRedPacketData>(jsonData);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_CashRedPacket);
    }
    //刷新金币数据
    public RefreshCoinData RefreshCoinData { get { return m_RefreshCoinData; } }
    private RefreshCoinData m_RefreshCoinData;
    /// <summary>
    /// Passes coin_value as the event's long argument, so listeners don't need to read
    /// RefreshCoinData.
    /// </summary>
    public void OnReceiveRefreshCoinEvent(string jsonData)
    {
        m_RefreshCoinData = JsonConvertHelper.Convert<RefreshCoinData>(jsonData);
        EventDispatcher.Notify<long>(GlobalEventsName.Events_Receive_RefreshCoinValue, m_RefreshCoinData.coin_value);
    }

    //新手福利数据
    private NewUserWelfarData m_NewUserWelfarData;
    public NewUserWelfarData NewUserWelfarData { get { return m_NewUserWelfarData; } set { m_NewUserWelfarData = value; } }
    public void OnReceiveNewUserWelfarEvent(string jsonData)
    {
        m_NewUserWelfarData = JsonConvertHelper.Convert<NewUserWelfarData>(jsonData);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_NewUserWelfare);
    }

    //显示现金红包道具
    private ShowCashRedPacketPropData m_ShowCashRedPacketPropData;
    /// <summary>
    /// Takes the slot as enRedPacket only when the payload asks for a guide and no guide is
    /// running, then tells LevelManager whether it got the guide. For example, is_need_guide true
    /// while GuideType is enLevel leaves the slot unchanged and passes false.
    /// </summary>
    public void OnReceiveShowCashRedPacketPropEvent(string jsonData)
    {
        m_ShowCashRedPacketPropData = JsonConvertHelper.Convert<ShowCashRedPacketPropData>(jsonData);
        bool _isNeedGuide = false;
        if (m_ShowCashRedPacketPropData.is_need_guide)
        {
            if (m_GuideType == ENGuideType.enNone)//当前是否有正在进行的引导
            {
                _isNeedGuide = true;
                m_GuideType = ENGuideType.enRedPacket;
            }
        }
        LevelManager.Instance.OnCheckCreateRedPacket(_isNeedGuide);
    }
    //显示金币道具
    private ShowCoinPropData m_ShowCoinPropData;
    /// <summary>
    /// Uses the same claim pattern as the red packet handler, but with enCoin, and reports the
    /// result to LevelManager.OnCheckCreateCoin.
    /// </summary>
    public void OnReceiveShowCoinPropEvent(string jsonData)
    {
        m_ShowCoinPropData = JsonConvertHelper.Convert<ShowCoinPropData>(jsonData);
        bool _isNeedGuide = false;
        if (m_ShowCoinPropData.is_need_guide)
        {
            if (m_GuideType == ENGuideType.enNone)//当前是否有正在进行的引导
            {
                _isNeedGuide = true;
                m_GuideType = ENGuideType.enCoin;
            }
        }
        LevelManager.Instance.OnCheckCreateCoin(_isNeedGuide);
    }

    //收集动画数据
    private CollectAnimData m_CollectAnimData;
    /// <summary>
    /// Maps type 1, 2 and 3 to coin, red packet and top ingots; any other number, such as 0 or 4,
    /// falls back to enCoin. For example, type 2 with totalCoin 50 calls
    /// OnReceiveCollectAnim(enRedPacket, 50).
    /// </summary>
    public void OnReceiveCollectAnimDataEvent(string jsonData)
    {
        m_CollectAnimData = JsonConvertHelper.Convert<CollectAnimData>(jsonData);
        ENCollectType _tType = ENCollectType.enCoin;
        switch (m_CollectAnimData.type)
        {
            case 1:
                _tType = ENCollectType.enCoin;
                break;
            case 2:
                _tType = ENCollectType.enRedPacket;
                break;
            case 3:
                _tType = ENCollectType.enTop_Ingots;
                break;
            default:
                _tType = ENCollectType.enCoin;
                break;
        }

        LevelManager.Instance.OnReceiveCollectAnim(_tType, m_CollectAnimData.totalCoin);
    }
    //加载下一关卡数据
    public LoadNextLevelData LoadNextLevelData { get { return m_LoadNextLevelData; } }
    private LoadNextLevelData m_LoadNextLevelData;
    /// <summary>
    /// Takes the slot as enGetMoney when a withdraw guide is requested and the slot is free, then
    /// hands total_coin to AppFacade to load the next level. No event is raised here.
    /// </summary>
    public void OnReceiveLoadNextLevelDataEvent(string jsonData)
    {
        m_LoadNextLevelData = JsonConvertHelper.Convert<LoadNextLevelData>(jsonData);
        if (m_LoadNextLevelData.is_need_withdraw_guide)
        {
            if (m_GuideType == ENGuideType.enNone)//当前是否有正在进行的引导
            {
                m_GuideType = ENGuideType.enGetMoney;
            }
        }

        AppFacade.Instance.OnLoadNextLevel(m_LoadNextLevelData.total_coin);
    }

    //显示红包雨
    private RedPacketRainData m_RedPacketRainData;
    /// <summary>
    /// Sends count_down_sec as the event's int argument.
    /// </summary>
    public void OnReceiveRedPacketRainDataEvent(string jsonData)
    {
        m_RedPacketRainData = JsonConvertHelper.Convert<RedPacketRainData>(jsonData);
        EventDispatcher.Notify<int>(GlobalEventsName.Events_Receive_OnRedPacketRain, m_RedPacketRainData.count_down_sec);
    }
    //福利入口数据
    private BonusDogsEntranceData m_bonusDogsEntranceData;
    /// <summary>
    /// 福利入口数据
    /// </summary>
    /// <param name="jsonData"></param>
    public void OnReceiveBonusDogsEntranceDataEvent(string jsonData)
    {
        // Sends today_bonus_value as the event's float argument.
        m_bonusDogsEntranceData = JsonConvertHelper.Convert<BonusDogsEntranceData>(jsonData);
        EventDispatcher.Notify<float>(GlobalEventsName.Events_Receive_OnBonusDogsEntrance, m_bonusDogsEntranceData.today_bonus_value);
    }
    private BounsDogsCollectAniData m_bonusDogsCollectAniData;
    /// <summary>
    /// 收集激励
    /// </summary>
    /// <param name="jsonData"></param>
    public void OnReceiveBonusDogsCollectAniDataEvent(string jsonData)
    {
        // Sends bonus_dog_progress as the event's float argument.
        m_bonusDogsCollectAniData = JsonConvertHelper.Convert<BounsDogsCollectAniData>(jsonData);
        EventDispatcher.Notify<float>(GlobalEventsName.Events_Receive_OnBonusDogsCollectAni, m_bonusDogsCollectAniData.bonus_dog_progress);
    }

    //刷新任务数据
    public void OnReceiveRefreshTaskCountDataEvent(string jsonData)
    {
        // Sends task_count as the event's int argument. The backing field is declared just after
        // this method.
        m_RefreshTaskCountData = JsonConvertHelper.Convert<RefreshTaskCountData>(jsonData);
        EventDispatcher.Notify<int>(GlobalEventsName.Events_Receive_OnRefreshTaskCount, m_RefreshTaskCountData.task_count);
    }
    private RefreshTaskCountData m_RefreshTaskCountData;

    private ShowHandGuideData m_ShowHandGuideData;
    /// <summary>
    /// Builds the guide type by adding 100 to show_type and casting the sum. It does nothing while
    /// another guide runs or when the sum is 109, that is, show_type 9. For example, show_type 2
    /// with the slot at enNone stores (ENGuideType)102 and notifies. A cast to a number with no
    /// named enum member still succeeds in C#.
    /// </summary>
    public void OnShowHandGuideDataEvent(string jsonData)
    {
        m_ShowHandGuideData = JsonConvertHelper.Convert<ShowHandGuideData>(jsonData);
        if (this.m_GuideType == ENGuideType.enNone && 100 + m_ShowHandGuideData.show_type != 109)
        {
            this.m_GuideType = (ENGuideType)(100 + m_ShowHandGuideData.show_type);

            EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnShowHandGuide);
        }
    }

    public BubbleValueData BubbleValueData { get => m_bubbleValueData; set => m_bubbleValueData = value; }

    private BubbleValueData m_bubbleValueData;
    public void OnReceiveAddBubbleEvent(string jsonData)
    {
        // Sends text and value as the event's two arguments.
        m_bubbleValueData = JsonConvertHelper.Convert<BubbleValueData>(jsonData);
        EventDispatcher.Notify<string, int>(GlobalEventsName.Events_Receive_OnAddBubbleEvent,
            m_bubbleValueData.text, m_bubbleValueData.value);
    }

    public LuckyBagData LuckyBagData
    {
        get
        {
            return m_luckyBagData;
        }
    }
    /// <summary>
    /// 刷新幸运宝箱进度
    /// </summary>
    private LuckyBagData m_luckyBagData;
    /// <summary>
    /// Stores the payload before notifying, so listeners can read the new value through
    /// LuckyBagData.
    /// </summary>
    public void OnRefreshUpgradeLuckyBagEvent(string jsonData)
    {
        this.m_luckyBagData = JsonConvertHelper.Convert<LuckyBagData>(jsonData);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnLuckyBagEvent);

    }
    /// <summary>
    /// 显示提现提示战报
    /// </summary>
    private GetMoneyOptimizeData m_getmoneyoptimizeData;

    public GetMoneyOptimizeData GetMoneyOptimizeData
    {
        get
        {
            return m_getmoneyoptimizeData;
        }
    }
    /// <summary>
    /// Listeners read the new data back through GetMoneyOptimizeData after the notification.
    /// </summary>
    public void OnShowWithdrawTipEvent(string jsonData)
    {
        this.m_getmoneyoptimizeData = JsonConvertHelper.Convert<GetMoneyOptimizeData>(jsonData);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnShowWithdrawTipEvent);
    }
    /// <summary>
    /// 获取声音配置信息
    /// </summary>
    private GetSoundConfigData m_GetSoundConfigData;

    public GetSoundConfigData GetSoundConfigData
    {
        get
        {
            return m_GetSoundConfigData;
        }
    }
    /// <summary>
    /// Listeners are notified before the volume changes, so anything they read from AudioManager
    /// during the event still reflects the old volume. game_sound_status then maps to volume 1 when
    /// true and 0 when false.
    /// </summary>
    public void OnGetSoundConfigEvent(string jsonData)
    {
        this.m_GetSoundConfigData = JsonConvertHelper.Convert<GetSoundConfigData>(jsonData);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnGetSoundConfigEvent);
        //声音随之改变这里处理
        AudioManager.Instance.SetSoundVolume(this.m_GetSoundConfigData.game_sound_status ? 1:0);
    }

    private GetMultipleEnterData m_GetMultipleEnterData;

    public GetMultipleEnterData GetMultipleEnterData
    {
        get
        {
            return m_GetMultipleEnterData;
        }
    }
    /// <summary>
    /// Stores the payload before notifying; listeners read it through GetMultipleEnterData.
    /// </summary>
    public void OnShowMultipleEnterEvent(string jsonData)
    {
        this.m_GetMultipleEnterData = JsonConvertHelper.Convert<GetMultipleEnterData>(jsonData);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnMultipleEnterEvent);
    }

    //排行数据信息
    public RankSystemData RankSystemData
    {
        get
        {
            return m_RankSystemData;
        }
    }
    private RankSystemData m_RankSystemData;
    /// <summary>
    /// Stores the payload before notifying; listeners read it through RankSystemData.
    /// </summary>
    public void OnRefreshRankInfoEvent(string jsonStr)
    {
        m_RankSystemData = JsonConvertHelper.Convert<RankSystemData>(jsonStr);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnGetRankInfoEvent);

    }

    //刷新宝箱入口信息
    private RefreshDailyChestData m_refreshDailyChestData;

    public RefreshDailyChestData RefreshDailyChestData
    {
        get
        {
            return m_refreshDailyChestData;
        }
    }
    /// <summary>
    /// Stores the payload before notifying; listeners read it through RefreshDailyChestData.
    /// </summary>
    public void OnRefreshDailyChestEntryEvent(string jsonStr)
    {
        m_refreshDailyChestData = JsonConvertHelper.Convert<RefreshDailyChestData>(jsonStr);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnRefreshDailyChestEvent);
    }

    private LimitTimeActivityData m_limitTimeActData;
    public LimitTimeActivityData LimitTimeActivityData
    {
        get
        {
            return m_limitTimeActData;
        }
    }
    /// <summary>
    /// 接收限时通行证活动数据
    /// </summary>
    /// <param name="jsondata"></param>
    public void OnRefreshLimitTimePassActivityEnterEvent(string jsondata)
    {
        m_limitTimeActData = JsonConvertHelper.Convert<LimitTimeActivityData>(jsondata);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnLimitTimeActivityEvent);
    }

    private PropOptimizeInfoData m_PropOptimizeInfoData;
    public PropOptimizeInfoData PropOptimizeInfoData
    {
        get { return m_PropOptimizeInfoData; }
    }
    /// <summary>
    /// Fetches the data on demand from AndroidManager instead of receiving it, and raises no event.
    /// Callers read PropOptimizeInfoData after calling this.
    /// </summary>
    public void GetPropOptimizeInfo()
    {
        m_PropOptimizeInfoData = JsonConvertHelper.Convert<PropOptimizeInfoData>(AndroidManager.GetPropOptimizeInfo());
    }
    private EffectOptimizeInfoData m_EffectOptimizeInfoData;
    public EffectOptimizeInfoData EffectOptimizeInfoData
    {
        get { return m_EffectOptimizeInfoData; }
    }
    /// <summary>
    /// Like GetPropOptimizeInfo, this pulls from AndroidManager and raises no event.
    /// </summary>
    public void GetEffectOptimizeInfo()
    {
        m_EffectOptimizeInfoData = JsonConvertHelper.Convert<EffectOptimizeInfoData>(AndroidManager.GetEffectOptimizeInfo());
    }

    private BubbleGuideInfoData m_bubbleGuideInfoData;

    public BubbleGuideInfoData BubbleGuideInfoData
    {
        get { return m_bubbleGuideInfoData; }
    }

    /// <summary>
    /// Like GetPropOptimizeInfo, this pulls from AndroidManager and raises no event.
    /// </summary>
    public void GetBubbleInfoData()
    {
        m_bubbleGuideInfoData = JsonConvertHelper.Convert<BubbleGuideInfoData>(AndroidManager.GetBubbleGuide());
    }

    /// <summary>
    /// 元宵红包数据
    /// </summary>
    private UpgradeRedPacketData m_upgradeRedPacketdata;
    public UpgradeRedPacketData UpgradeRedPacketData
    {
        get
        {
            return m_upgradeRedPacketdata;
        }
    }

    /// <summary>
    /// 接受元宵节红包数据
    /// </summary>
    /// <param name="str"></param>
    public void OnReceiveUpgradeRedPacket(string str)
    {
        this.m_upgradeRedPacketdata = JsonConvertHelper.Convert<UpgradeRedPacketData>(str);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnReceiveUpgradeRedPacket);
    }

    /// <summary>
    /// 储蓄罐引导
    /// </summary>
    private StorageCoinBubbleData m_storageCoinBubbleData;

    public StorageCoinBubbleData StorageCoinBubbleData
    {
        get { return m_storageCoinBubbleData; }
        set { m_storageCoinBubbleData = value; }
    }
    /// <summary>
    /// 正式服储蓄罐弹窗数据
    /// </summary>
    /// <param name="str"></param>
    public void OnShowStorageCoinBubbleEvent(string str)
    {
        m_storageCoinBubbleData = JsonConvertHelper.Convert<StorageCoinBubbleData>(str);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnShowStorageCoinBubbleEvent);
    }

    /// <summary>
    /// 储蓄罐动画数据
    /// </summary>
    private ShowCollectStorageCoinAnimEventData m_showCollectStorageCoinAnimEventData;

    public ShowCollectStorageCoinAnimEventData ShowCollectStorageCoinAnimEventData
    {
        get { return m_showCollectStorageCoinAnimEventData; }
        set { m_showCollectStorageCoinAnimEventData = value; }
    }
    /// <summary>
    /// 接受储蓄罐动画数据
    /// </summary>
    /// <param name="str"></param>
    public void OnShowCollectStorageCoinAnimEvent(string str)
    {
        m_showCollectStorageCoinAnimEventData = JsonConvertHelper.Convert<ShowCollectStorageCoinAnimEventData>(str);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnShowCollectStorageCoinAnimEventData);
    }

    /// <summary>
    /// Ignores the payload and only raises the event.
    /// </summary>
    public void OnReceiveBackCloseBubbleGuide(string str)
    {
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnReceiveAndroidBackCloseBubbleGuide);
    }

    private ShowGestureGuidanceEventData m_showGestureGuidanceEventData;
    /// <summary>
    /// 双指手势指引数据
    /// </summary>
    public ShowGestureGuidanceEventData ShowGestureGuidanceEventData
    {
        get { return m_showGestureGuidanceEventData; }
        set { m_showGestureGuidanceEventData = value; }
    }
    /// <summary>
    /// 双指手势指引
    /// </summary>
    /// <param name="str"></param>
    public void OnShowGestureGuidance(string str)
    {
        m_showGestureGuidanceEventData = JsonConvertHelper.Convert<ShowGestureGuidanceEventData>(str);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnShowGestureGuidanceEvent);
    }

    private HideGestureGuidanceEventData m_hideGestureGuidanceEventData;
    /// <summary>
    /// 关闭双指提示数据
    /// </summary>
    public HideGestureGuidanceEventData OnHideGestureGuidanceEventData
    {
        get { return m_hideGestureGuidanceEventData; }
        set { m_hideGestureGuidanceEventData = value; }
    }
    /// <summary>
    /// Stores the payload before notifying; listeners read it through
    /// OnHideGestureGuidanceEventData.
    /// </summary>
    public void OnHideGestureGuidance(string str)
    {
        m_hideGestureGuidanceEventData = JsonConvertHelper.Convert<HideGestureGuidanceEventData>(str);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnHideGestureGuidanceEvent);

    }

    private SendQuickCoinEnterInfoEventData m_sendQuickCoinEnterInfoEventData;

    public SendQuickCoinEnterInfoEventData SendQuickCoinEnterInfoEventData
    {
        get { return m_sendQuickCoinEnterInfoEventData; }
        set { m_sendQuickCoinEnterInfoEventData = value; }
    }
    /// <summary>
    /// Stores the payload before notifying; listeners read it through
    /// SendQuickCoinEnterInfoEventData.
    /// </summary>
    public void OnSendQuickCoinEnterInfoEvent(string str)
    {
        m_sendQuickCoinEnterInfoEventData = JsonConvertHelper.Convert<SendQuickCoinEnterInfoEventData>(str);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnSendQuickCoinEnterInfoEvent);
    }
    private ShowQuickCoinRewardAnimEventData m_showQuickCoinRewardAnimEventData;
    /// <summary>
    /// 快速金币收集动效
    /// </summary>
    public ShowQuickCoinRewardAnimEventData ShowQuickCoinRewardAnimEventData
    {
        get { return m_showQuickCoinRewardAnimEventData; }
        set { m_showQuickCoinRewardAnimEventData = value; }
    }
    /// <summary>
    /// 快速金币收集动效数据
    /// </summary>
    /// <param name="str"></param>
    public void OnShowQuickCoinRewardAnimEvent(string str)
    {
        m_showQuickCoinRewardAnimEventData = JsonConvertHelper.Convert<ShowQuickCoinRewardAnimEventData>(str);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnShowQuickCoinRewardAnimEvent);
    }
    /// <summary>
    /// 碎银数据
    /// </summary>
    private SetIngotsValueEventData m_setIngotsValueEventData;

    public SetIngotsValueEventData SetIngotsValueEventData
    {
        get
        {
            return m_setIngotsValueEventData;
        }
        set { m_setIngotsValueEventData = value; }
    }
    /// <summary>
    /// 接收碎银数据
    /// </summary>
    /// <param name="jsonData"></param>
    public void OnSetIngotsValue(string jsonData)
    {

        // A null or empty payload keeps the previous ingots data, but the event still fires, so
        // listeners read the older value.
        if (!string.IsNullOrEmpty(jsonData))
        {
            m_setIngotsValueEventData = JsonConvertHelper.Convert<SetIngotsValueEventData>(jsonData);
        }
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnSetIngotsValue);

    }
    /// <summary>
    /// Ignores the payload and only raises the event.
    /// </summary>
    public void OnShowStorageRewardGuide(string jsonData)
    {
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnShowStorageRewardGuide);
    }
    /// <summary>
    /// 金币卡数据变化
    /// </summary>
    private CoinCardCountChangeEventData m_coinCardCountChangeEventData;

    public CoinCardCountChangeEventData CoinCardCountChangeEventData
    {
        get { return m_coinCardCountChangeEventData; }
        set { m_coinCardCountChangeEventData = value; }
    }
    /// <summary>
    /// 收到金币卡数据变化
    /// </summary>
    /// <param name="jsonData"></param>
    public void OnCoinCardCountChangeEvent(string jsonData)
    {
        m_coinCardCountChangeEventData = JsonConvertHelper.Convert<CoinCardCountChangeEventData>(jsonData);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnCoinCardCountChangeEvent);
    }
    private SetGameSoundEnableEventData m_setGameSoundEnableEventData;

    public SetGameSoundEnableEventData SetGameSoundEnableEventData
    {
        get
        {
            return m_setGameSoundEnableEventData;
        }
        set { m_setGameSoundEnableEventData = value; }
    }
    /// <summary>
    /// 收到游戏内是否开启音频数据
    /// </summary>
    /// <param name="jsonData"></param>
    public void OnSetGameSoundEnableEvent(string jsonData)
    {
        m_setGameSoundEnableEventData = JsonConvertHelper.Convert<SetGameSoundEnableEventData>(jsonData);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnSetGameSoundEnableEvent);
    }


    /// <summary>
    /// This default is used until OnGetClickFeedBackCountEvent replaces it.
    /// </summary>
    private GetClickFeedBackCountEventData m_GetClickFeedBackCountEventData = new GetClickFeedBackCountEventData(5, 5, 6, 6, 7, 7, 8, 8, 9, 9);

    public GetClickFeedBackCountEventData GetClickFeedBackCountEventData
    {
        get { return m_GetClickFeedBackCountEventData; }
        set { m_GetClickFeedBackCountEventData = value; }
    }

    /// <summary>
    /// Raises no event, so readers only see the new counts the next time they read
    /// GetClickFeedBackCountEventData.
    /// </summary>
    public void OnGetClickFeedBackCountEvent(string json)
    {
        m_GetClickFeedBackCountEventData = JsonConvertHelper.Convert<GetClickFeedBackCountEventData>(json);
    }
    private RefreshChipEnterEventData m_refreshChipEnterEventData;
    public RefreshChipEnterEventData RefreshChipEnterEventData
    {
        get
        {
            return m_refreshChipEnterEventData;
        }
        set { m_refreshChipEnterEventData = value; }
    }
    /// <summary>
    /// 收到碎银兑换入口数据
    /// </summary>
    /// <param name="json"></param>
    public void OnRefreshChipEnterEvent(string json)
    {
        m_refreshChipEnterEventData = JsonConvertHelper.Convert<RefreshChipEnterEventData>(json);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnRefreshChipEnterEvent);
    }
    private ShowChipsRewardAnimEventData m_ShowChipsRewardAnimEventData;
    public ShowChipsRewardAnimEventData ShowChipsRewardAnimEventData
    {
        get
        {
            return m_ShowChipsRewardAnimEventData;
        }
        set { m_ShowChipsRewardAnimEventData = value; }
    }
    /// <summary>
    /// 收到碎银收集数据
    /// </summary>
    /// <param name="json"></param>
    public void OnShowChipsRewardAnimEvent(string json)
    {
        m_ShowChipsRewardAnimEventData = JsonConvertHelper.Convert<ShowChipsRewardAnimEventData>(json);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnShowChipsRewardAnimEvent);

    }

    private RefreshGoldCardEnterEventData m_refreshGoldCardEnterEventData;

    public RefreshGoldCardEnterEventData RefreshGoldCardEnterEventData
    {
        get
        {
            return m_refreshGoldCardEnterEventData;
        }
        set { m_refreshGoldCardEnterEventData = value; }
    }
    /// <summary>
    /// Stores the payload before notifying; listeners read it through
    /// RefreshGoldCardEnterEventData.
    /// </summary>
    public void OnRefreshGoldCardEnterEvent(string json)
    {
        m_refreshGoldCardEnterEventData = JsonConvertHelper.Convert<RefreshGoldCardEnterEventData>(json);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnRefreshGoldCardEnterEvent);

    }

    /// <summary>
    /// Takes no payload and only raises the event.
    /// </summary>
    public void OnShowGoldCardGuideEvent()
    {
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnShowGoldCardGuideEvent);
    }

    /// <summary>
    /// 设置用户活动信息
    /// </summary>
    private SetUserLevelEventData m_SetUserLevelEventData;

    public SetUserLevelEventData SetUserLevelEventData
    {
        get { return m_SetUserLevelEventData; }
        set { m_SetUserLevelEventData = value; }
    }
    /// <summary>
    /// Stores the payload before notifying; listeners read it through SetUserLevelEventData.
    /// </summary>
    public void OnSetUserLevelEvent(string json)
    {
        m_SetUserLevelEventData = JsonConvertHelper.Convert<SetUserLevelEventData>(json);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnSetUserLevelEvent);
    }
    /// <summary>
    /// 刷新签到入口状态
    /// </summary>
    private OnRefreshCheckInEnterEventData m_OnRefreshCheckInEnterEventData;

    public OnRefreshCheckInEnterEventData OnRefreshCheckInEnterEventData
    {
        get { return m_OnRefreshCheckInEnterEventData; }
        set { m_OnRefreshCheckInEnterEventData = value; }
    }
    /// <summary>
    /// Stores the payload before notifying; listeners read it through
    /// OnRefreshCheckInEnterEventData.
    /// </summary>
    public void OnRefreshCheckInEnterEvent(string json)
    {
        m_OnRefreshCheckInEnterEventData = JsonConvertHelper.Convert<OnRefreshCheckInEnterEventData>(json);
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnRefreshCheckInEnterEvent);
    }
}

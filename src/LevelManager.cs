/*
 * Runs one level of a tap-to-clear block game through a lazily created singleton. It picks the
 * level layout and target score, then drives a prepare → camera fly-in → play → end state sequence
 * and handles taps on the board. A tap either collects an attached red packet, coin or chest, or
 * flood-fills same-ID neighbours into m_DestroyBaseTileds and m_DestroyCols, orders them column by
 * column and starts FSManager's destroy state; the lists stay readable through public properties.
 * Fixed-update hooks tick the fly-in, falling, hint and effect systems, while score, star
 * thresholds and fly-to-HUD animations report progress. InitLevelData has to run before
 * OnPrepareGame, because it resets the counters and builds the map that PrepareGame creates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class LevelManager
{
    /// <summary>
    /// Set both by the Instance getter and by the constructor, so whichever instance was
    /// constructed last is the one Instance returns.
    /// </summary>
    private static LevelManager m_Instance;
    //默认每个方块基础分数
    public const int DES_BASE_SCORE = 5;
    //达到这个级数，使用另外一套公式计算
    private const int LEVEL_LINE = 25;
    //25级之前的系数
    private const int LEVEL_BASE_SCORE1 = 800;
    //25级之后的系数
    private const int LEVEL_BASE_SCORE2 = 35000;
    //当前随机数
    private System.Random m_Random;
    //当前关卡数据
    private int m_LevelDataIdx;

    //飞行屏蔽输入的时间     此处暂定1.25s
    private float m_DelayFlyTime = 1.25f;
    //是否正在飞向中心
    private bool m_IsFlyMap;
    //飞行方向
    private Vector3 m_FlyDir;
    //重玩
    private bool m_IsRePlay;
    //屏蔽飞行输入计时开关
    private bool m_DelayFlySwitch;
    //飞行计时
    private float m_DelayFlyTimer;
    //记录红包
    private Blocker m_RedPacketBlocker;
    //记录金币
    private Blocker m_CoinBlocker;
    //记录礼物
    private Blocker m_DailyChestBlocker;

    //当前关卡分数
    private int m_CurLevelScore;
    //当前关卡步数
    private int m_CurLevelStep;
    //当前关卡目标
    private int m_CurLevelTargetScore;
    //当前关卡是否完成
    private bool m_CurLevelTargetSuccess;
    //表示最近一关是否三色（true：三色，false：四色）
    private bool m_IsCurThreeColor;
    //当前关卡状态
    private ENPlayState m_PlayState;
    //方块地图
    private TiledMap m_Map;
    //旧分数飞行结束位置
    private Vector3 m_OldScoreFlyEnd;
    //新分数飞行结束位置
    private Vector3 m_NewScoreFlyEnd;
    //炸弹使用提示起始位置
    private Vector3 m_BomberStart;
    //小猪飞行结束位置
    private Vector3 m_piggyFlyEnd;
    //钻石飞行起始位置(金币飞行)
    private Vector3 m_FlyCoinStart;
    //钻石飞行结束位置
    private Vector3 m_FlyCoinEnd;
    //红包飞行结束位置
    private Vector3 m_FlyRedPacketEnd;
    //当前点击方块
    private Tiled m_ClickTiled;
    //当前销毁方块类型
    private ENBlockerType m_DestroyType;
    //当前附加方块类型
    private ENCollectType m_AttachmentType;
    //记录附加效果方块
    private List<EffectBase> m_Effects = new List<EffectBase>();
    //是否显示道具提示弹窗
    private bool m_IsShowPropTips;
    //是否点击到任意方块
    private bool m_IsShowEffectGuide;
    //分数阶段
    private List<int> m_starScoreList = new List<int>();

    //分数飞行新版
    private bool m_isFlyEffectNew = true;
    /// <summary>
    /// Creates the manager on first access, which also runs the constructor's side effects: touch
    /// helper, map, random seed and the fly-effect switch query.
    /// </summary>
    public static LevelManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new LevelManager();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Read from AndroidManager once in the constructor and never reassigned, so it stays fixed for
    /// the life of this instance.
    /// </summary>
    public bool IsFlyEffectNew
    {
        get { return m_isFlyEffectNew;}
    }
    
    /// <summary>
    /// Non-null while a red packet is attached to a blocker. OnCheckCreateRedPacket refuses to
    /// place a second one until TryDestroy, RebornGame or InitLevelData clears it.
    /// </summary>
    public Blocker RedPacketBlocker
    {
        get
        {
            return m_RedPacketBlocker;
        }
        set
        {
            m_RedPacketBlocker = value;
        }
    }

    public Blocker CoinBlocker
    {
        get
        {
            return m_CoinBlocker;
        }
        set
        {
            m_CoinBlocker = value;
        }
    }

    public Blocker DailyChestBlocker
    {
        get
        {
            return m_DailyChestBlocker;
        }
        set
        {
            m_DailyChestBlocker = value;
        }
    }

    public int CurLevelScore
    {
        get
        {
            return m_CurLevelScore;
        }
        set
        {
            m_CurLevelScore = value;
        }
    }

    /// <summary>
    /// Incremented only when a tap starts a destruction; attachment taps, taps on empty tiles and
    /// taps on single blocks leave it unchanged.
    /// </summary>
    public int CurLevelStep
    {
        get
        {
            return m_CurLevelStep;
        }
    }

    /// <summary>
    /// Computed in InitLevelData from User.Instance.MaxLevel, with a two-part formula split at
    /// LEVEL_LINE.
    /// </summary>
    public int CurLevelTargetScore
    {
        get
        {
            return m_CurLevelTargetScore;
        }
    }

    public bool CurLevelTargetSuccess
    {
        get
        {
            return m_CurLevelTargetSuccess;
        }
        set
        {
            m_CurLevelTargetSuccess = value;
        }
    }

    public ENPlayState PlayState
    {
        get
        {
            return m_PlayState;
        }
    }

    public TiledMap Map
    {
        get
        {
            return m_Map;
        }
    }

    /// <summary>
    /// Distinct column numbers in the order the flood fill reached them; Sort does not reorder this
    /// list.
    /// </summary>
    public List<int> DestroyCols
    {
        get
        {
            return m_DestroyCols;
        }
        set
        {
            m_DestroyCols = value;
        }
    }

    /// <summary>
    /// After Sort, tiles are grouped by column key, and within each column they run from the
    /// highest Row to the lowest.
    /// </summary>
    public List<Tiled> DestroyBaseTileds
    {
        get
        {
            return m_DestroyBaseTileds;
        }
        set
        {
            m_DestroyBaseTileds = value;
        }
    }

    public List<Tiled> DestroyEffectTileds
    {
        get
        {
            return m_DestroyEffectTileds;
        }
        set
        {
            m_DestroyEffectTileds = value;
        }
    }

    /// <summary>
    /// Returns the new-style score target, which stays Vector3.zero until OnReceiveSliderRectPos
    /// supplies HUD positions.
    /// </summary>
    public Vector3 FlyEnd
    {
        get
        {
            return m_NewScoreFlyEnd;
        }
    }

    public Vector3 BomberStart
    {
        get
        {
            return m_BomberStart;
        }
    }

    public Vector3 PiggyFlyEnd
    {
        get { return m_piggyFlyEnd; }
    }

    public Vector3 FlyCoinStart
    {
        get
        {
            return m_FlyCoinStart;
        }
    }

    public Vector3 FlyCoinEnd
    {
        get
        {
            return m_FlyCoinEnd;
        }
    }

    public Vector3 FlyRedPacketEnd
    {
        get
        {
            return m_FlyRedPacketEnd;
        }
    }

    public Tiled ClickTiled
    {
        get
        {
            return m_ClickTiled;
        }
    }

    public ENBlockerType DestroyType
    {
        get
        {
            return m_DestroyType;
        }
    }

    public ENCollectType AttachmentType
    {
        get
        {
            return m_AttachmentType;
        }
        set
        {
            m_AttachmentType = value;
        }
    }

    public List<EffectBase> Effects
    {
        get
        {
            return m_Effects;
        }
        set
        {
            m_Effects = value;
        }
    }

    public bool IsShowPropTips
    {
        get
        {
            return m_IsShowPropTips;
        }
        set
        {
            m_IsShowPropTips = value;
        }
    }

    public bool IsShowEffectGuide
    {
        get
        {
            return m_IsShowEffectGuide;
        }
        set
        {
            m_IsShowEffectGuide = value;
        }
    }

    public List<int> StarScoreList
    {
        get
        {
            return m_starScoreList;
        }
    }

    public int DesEffectScore = 100;
    public int SameCrushMax = 13;
    public int SameCrushRange = 30;
    public float SameCrushPer = 0.5f;
    private List<Blocker> m_AllBlockers = new List<Blocker>();
    /// <summary>
    /// A red packet is placed only when GetLastBlockerNum() is strictly greater than this value,
    /// for example 16 or more blocks with the default 15.
    /// </summary>
    public int RedPacketLimitRule = 15;
    private List<int> m_DestroyCols = new List<int>();
    private List<Tiled> m_DestroyBaseTileds = new List<Tiled>();
    private List<Tiled> m_DestroyEffectTileds = new List<Tiled>();
    public Dictionary<int, ComposeData> ComposeDatas = new Dictionary<int, ComposeData>();
    private Blocker m_CurComposeEffect;
    public Blocker CurComposeEffect
    {
        get { return m_CurComposeEffect; }
        set { m_CurComposeEffect = value; }
    }
    private int m_CurEffectCount;
    private int m_CurSameColorCount;
    public int CurEffectCount
    {
        get { return m_CurEffectCount; }
        set { m_CurEffectCount = value; }
    }

    public int CurSameColorCount
    {
        get { return m_CurSameColorCount; }
        set { m_CurSameColorCount = value; }
    }
    /// <summary>
    /// Keyed by the three effect blocker IDs added in the constructor and zeroed by InitLevelData
    /// at every level start.
    /// </summary>
    public Dictionary<int, int> CurComposeCounts = new Dictionary<int, int>();
    /// <summary>
    /// When non-empty and the level comes from the random layout list, LoadLevelData passes one
    /// group index from here to m_Map.Init; otherwise it passes -1.
    /// </summary>
    public List<List<int>> ColorGroups = new List<List<int>>();
    /// <summary>
    /// -1 means no index has been chosen yet. InitLevelData does not reset these three, so colour
    /// alternation carries on from level to level.
    /// </summary>
    private int m_ThreeColorIdx = -1;
    private int m_FourColorIdx = -1;
    private int m_ColorGroup = -1;

    private List<int> m_BomberFly = new List<int>();

    //按列分组的待销毁方块
    private Dictionary<int, List<Tiled>> m_colsGroup = new Dictionary<int, List<Tiled>>();
    //列号排序表
    private List<int> m_keys = new List<int>();

    public List<int> BomberFly
    {
        get { return m_BomberFly; }
    }

    public bool IsShowPopHint { get => m_IsShowPopHint; set => m_IsShowPopHint = value; }

    private bool m_IsShowPopHint = false;

    #region 公共接口

    /// <summary>
    /// 构造函数
    /// </summary>
    public LevelManager()
    {
        // Assigning here means that constructing a LevelManager directly also replaces the
        // instance returned by Instance.
        m_Instance = this;
        // The created object is not kept here; later code reaches the helper through
        // TiledMapTouchHelper.Instance.
        new TiledMapTouchHelper();
        m_Map = new TiledMap();
        // -1 marks that no layout index has been used yet, so the plain path in LoadLevelData
        // starts from a random index.
        m_LevelDataIdx = -1;
        m_IsRePlay = false;
        // Must come before any RandomRange call, because every random choice in this class goes
        // through m_Random.
        ResetRandom();

        m_isFlyEffectNew = AndroidManager.GetGoldToScoreSwitch();
		// Seeds the three counters so that reads by key find them before any level starts.
		CurComposeCounts.Add((int)ENBlockerId.enEffectArea, 0);
        CurComposeCounts.Add((int)ENBlockerId.enEffectSameColor, 0);
        CurComposeCounts.Add((int)ENBlockerId.enEffectSquare, 0);
    }

	#region help function
    //初始化关卡数据
    public void InitLevelData()
    {
        m_CurLevelTargetSuccess = false;
        m_CurLevelScore = 0;
        m_CurLevelStep = 0;
        m_RedPacketBlocker = null;
        m_CoinBlocker = null;
        m_DailyChestBlocker = null;
        m_IsShowEffectGuide = false;
        
        m_CurEffectCount = 0;
        m_CurSameColorCount = 0;

        m_BomberFly.Clear();
        CurComposeCounts[(int)ENBlockerId.enEffectArea] = 0;
        CurComposeCounts[(int)ENBlockerId.enEffectSameColor] = 0;
        CurComposeCounts[(int)ENBlockerId.enEffectSquare] = 0;

        m_starScoreList.Clear();
        // Editor runs use fixed 1000/2000/3000 star thresholds; device builds ask AndroidManager
        // for a comma-separated list for the current MaxLevel.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
			//test
			m_starScoreList.Add(1000);
			m_starScoreList.Add(2000);
			m_starScoreList.Add(3000);
        }
        else
        {
            try
            {
                // Fewer than three comma-separated parts, a non-numeric part or a null string
                // throws inside the try, which sends control to the fallback below.
                string[] starScoreValues = AndroidManager.GetStarTargetScoreValueList(User.Instance.MaxLevel).Split(',');
                m_starScoreList.Add(int.Parse(starScoreValues[0]));
                m_starScoreList.Add(int.Parse(starScoreValues[1]));
                m_starScoreList.Add(int.Parse(starScoreValues[2]));
            }
            catch (Exception e)
            {
                //Android数据解析有误
                m_starScoreList.Clear();
                m_starScoreList.Add(1000);
                m_starScoreList.Add(2000);
                m_starScoreList.Add(3000);
                Debug.LogError("InitLevelData error msg = " + e.Message + " stackTrace = " + e.StackTrace);
            }
        }

        // Up to LEVEL_LINE the target grows quadratically. Level 1 gives 800; level 10 gives 8000
        // + 9·25·10 = 10250; level 25 gives 20000 + 24·25·25 = 35000, which matches
        // LEVEL_BASE_SCORE2, so the two formulas meet at level 25.
        if (User.Instance.MaxLevel <= LEVEL_LINE)
        {
            m_CurLevelTargetScore = LEVEL_BASE_SCORE1 * User.Instance.MaxLevel + (User.Instance.MaxLevel - 1) * LEVEL_LINE * User.Instance.MaxLevel;
        }
        else
        {
            // Past level 25 the target adds 2000 per level plus a small quadratic term: level 26
            // gives 35000 + 2000 + 0 = 37000, and level 30 gives 35000 + 10000 + 10·5·4 = 45200.
            m_CurLevelTargetScore = LEVEL_BASE_SCORE2 + (User.Instance.MaxLevel - LEVEL_LINE) * 2000 + 10 * (User.Instance.MaxLevel - LEVEL_LINE) * (User.Instance.MaxLevel - LEVEL_LINE - 1);
        }
        // Runs last, after the counters are reset, because it also initialises m_Map with the
        // chosen layout.
        LoadLevelData();
    }

    /// <summary>
    /// Decides whether a level uses the special ("eggs") layouts. When the switch is on, levels 1–3
    /// qualify if the first-three flag is set, and so does the start level. Later levels qualify
    /// every (interval + 1) levels while the slot index still has layout data. Example with start
    /// 10 and interval 4: levels 10, 15, 20… qualify, and with 12 layouts, three of them reserved,
    /// slot 9 (level 55) fails the count check.
    /// </summary>
    bool IsEggs(int curLv) {
        var gameStatusData = User.Instance.GameStatusData;
        if (!gameStatusData.special_level_switch) {
            return false;
        }
        if (gameStatusData.is_first_three_level_special && curLv <= 3) {
            return true;
        }
        if (curLv == gameStatusData.special_level_start_level) {
            return true;
        }
        if (curLv > gameStatusData.special_level_start_level) {
            int index = (curLv - gameStatusData.special_level_start_level) / (gameStatusData.special_level_interval_level + 1);
            if (index < (gameStatusData.is_first_three_level_special ? ResourceManager.Instance.EggsLevelDatas.Count - 3 : ResourceManager.Instance.EggsLevelDatas.Count)) {
                return (curLv - gameStatusData.special_level_start_level) % (gameStatusData.special_level_interval_level + 1) == 0;
            }
        }
        return false;
    }

    /// <summary>
    /// Counts how many levels in a row have used the current colour count; SetColorIdx advances it
    /// and resets it to 1 when the colour switches.
    /// </summary>
    int m_TmpTimes = 0;
    /// <summary>
    /// Advances the current colour's layout index, wrapping to 0, until curColorTimes levels have
    /// been played. After that it flips m_IsCurThreeColor and advances the other colour's index.
    /// Example with three-colour count 2 and four-colour count 3: the levels run 3, 3, 4, 4, 4, 3.
    /// If the dictionary lookup fails, leveldatas ends up null and neither index nor counter moves,
    /// but the flip has already happened.
    /// </summary>
    void SetColorIdx(ref int curColorIdx, ref int otherColorIdx, int curColor, int curColorTimes, int otherColor, bool isthree, ref List<LevelData> leveldatas) {
        if(m_TmpTimes < curColorTimes) {
            if(ResourceManager.Instance.AllLevelDatas.TryGetValue(curColor, out leveldatas)) {
                curColorIdx++;
                if(curColorIdx >= leveldatas.Count) {
                    curColorIdx = 0;
                }
                m_TmpTimes++;
            }
        } else {
            m_IsCurThreeColor = isthree;
            if(ResourceManager.Instance.AllLevelDatas.TryGetValue(otherColor, out leveldatas)) {
                otherColorIdx++;
                if(otherColorIdx >= leveldatas.Count) {
                    otherColorIdx = 0;
                }
                m_TmpTimes = 1;
            }
        }
    }

    //加载关卡数据
    void LoadLevelData()
    {
        List<LevelData> alldatas = null;
        int curLevel = User.Instance.MaxLevel;
        bool israndom = false;
        var gameStatusData = User.Instance.GameStatusData;
        // Special levels: levels 1–3 map to layouts 0–2, and later special levels map to their
        // slot number, shifted by 3 when those first entries are reserved. Example with start 10,
        // interval 4 and the flag set: level 15 gives 5/5 = 1, plus 3, which is layout 4.
        if (IsEggs(curLevel)) {
            if (gameStatusData.is_first_three_level_special && curLevel <= 3) {
                m_LevelDataIdx = curLevel - 1;
            } else {
                m_LevelDataIdx = (curLevel - gameStatusData.special_level_start_level) / (gameStatusData.special_level_interval_level + 1);
                if (gameStatusData.is_first_three_level_special) {
                    m_LevelDataIdx += 3;
                }
            }
            alldatas = ResourceManager.Instance.EggsLevelDatas;
            if (alldatas != null && alldatas.Count > 0) {
                // Wraps the index into the special layout list when it has entries, so the bounds
                // reset below is not triggered.
                m_LevelDataIdx %= alldatas.Count;
            }
        } else if (gameStatusData.change_color_type_switch) {
            // First level in alternation mode: start on three colours at a random index. The
            // four-colour index is set one lower so its first advance lands on the same slot, for
            // example 0 becomes -1 and then 0 again.
            if (m_ThreeColorIdx == -1) {
                User.Instance.ColorNum = 3;
                if (gameStatusData.three_color_random_switch) {
                    alldatas = ResourceManager.Instance.RandomLevelDatas;
                    israndom = true;
                } else {
                    ResourceManager.Instance.AllLevelDatas.TryGetValue(3, out alldatas);
                }
                if (alldatas != null) {
                    m_ThreeColorIdx = RandomRange(0, alldatas.Count);
                    m_IsCurThreeColor = true;
                    m_TmpTimes = 1;
                    m_LevelDataIdx = m_ThreeColorIdx;
                    m_FourColorIdx = m_ThreeColorIdx - 1;
                }
            } else {
                if (m_IsCurThreeColor) {
                    SetColorIdx(ref m_ThreeColorIdx, ref m_FourColorIdx, 3, gameStatusData.three_color_level_count, 4, false, ref alldatas);
                } else {
                    SetColorIdx(ref m_FourColorIdx, ref m_ThreeColorIdx, 4, gameStatusData.four_color_level_count, 3, true, ref alldatas);
                }
                User.Instance.ColorNum = m_IsCurThreeColor ? 3 : 4;
                m_LevelDataIdx = m_IsCurThreeColor ? m_ThreeColorIdx : m_FourColorIdx;
                // With the random switch on, three-colour levels read RandomLevelDatas while the
                // index was wrapped against the fixed three-colour list. An index past the random
                // list's end is caught by the bounds reset below.
                if (gameStatusData.three_color_random_switch && m_IsCurThreeColor) {
                    alldatas = ResourceManager.Instance.RandomLevelDatas;
                    israndom = true;
                }
            }
        } else {
            // Plain mode keeps User.Instance.ColorNum as it is. It starts at a random index and
            // then steps by one per level, with no wrap of its own; the reset below sends an
            // overflow back to 0.
            if (gameStatusData.three_color_random_switch && User.Instance.ColorNum == 3) {
                alldatas = ResourceManager.Instance.RandomLevelDatas;
                israndom = true;
            } else {
                ResourceManager.Instance.AllLevelDatas.TryGetValue(User.Instance.ColorNum, out alldatas);
            }
            if (alldatas != null) {
                if (m_LevelDataIdx == -1) {
                    m_LevelDataIdx = RandomRange(0, alldatas.Count);
                } else {
                    m_LevelDataIdx++;
                }
            }
        }
        // Falls back to the four-colour layouts; the dictionary indexer throws
        // KeyNotFoundException if key 4 is missing.
        if (alldatas == null) {
            alldatas = ResourceManager.Instance.AllLevelDatas[4];
        }
        // Out-of-range indexes reset to 0 rather than wrapping; with 20 layouts, index 20 becomes
        // 0 and 25 becomes 0 as well.
        if (m_LevelDataIdx < 0 || m_LevelDataIdx >= alldatas.Count) {
            m_LevelDataIdx = 0;
        }

        int colorgroup = -1;
        // The colour group only advances for random layouts. It is chosen at random the first
        // time, then moves up by one per such level and wraps to 0 at ColorGroups.Count.
        if (israndom && ColorGroups.Count > 0) {
            if (m_ColorGroup == -1) {
                m_ColorGroup = RandomRange(0, ColorGroups.Count);
            } else {
                m_ColorGroup++;
                if (m_ColorGroup >= ColorGroups.Count) {
                    m_ColorGroup = 0;
                }
            }
            colorgroup = m_ColorGroup;
        }

        Debug.Log("colornum:" + User.Instance.ColorNum + " m_LevelDataIdx:" + m_LevelDataIdx);
        m_Map.Init(alldatas[m_LevelDataIdx], colorgroup);
    }
    
    /// <summary>
    /// 重置随机表
    /// </summary>
    private void ResetRandom()
    {
        // The seed comes from Unity's global random, so each manager instance gets a different
        // board sequence.
        int seed = UnityEngine.Random.Range(566, int.MaxValue);
        m_Random = new System.Random(seed);
    }

    /// <summary>
    /// 根据范围获取随机数
    /// </summary>
    /// <param name="min">最小范围</param>
    /// <param name="max">最大范围</param>
    /// <returns></returns>
    public int RandomRange(int min, int max)
    {
        // Upper bound is exclusive, as in System.Random.Next, so RandomRange(0, count) yields a
        // valid list index when count is positive.
        return m_Random.Next(min, max);
    }

	#endregion

    /// <summary>
    /// 准备游戏
    /// </summary>
    public void OnPrepareGame()
    {
        SwitchState(ENPlayState.enPerpare);
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    public void OnStartGame()
    {
        SwitchState(ENPlayState.enPlay);
    }

    /// <summary>
    /// 结束游戏
    /// </summary>
    public void OnEndGame()
    {
        SwitchState(ENPlayState.enEnd);
    }

    /// <summary>
    /// 状态切换
    /// </summary>
    /// <param name="state"></param>
    private void SwitchState(ENPlayState state)
    {
        // The state is stored before its handler runs, so a handler that switches again
        // (PrepareGame to enFlayAnim) leaves the later state in place.
        m_PlayState = state;
        switch (state)
        {
            case ENPlayState.enPerpare:
                PrepareGame();
                break;
            case ENPlayState.enFlayAnim:
                FlyAnima();
                break;
            case ENPlayState.enPlay:
                StartGame();
                break;
            case ENPlayState.enEnd:
                EndGame();
                break;
        }
    }
	
    /// <summary>
    /// 准备游戏
    /// </summary>
    private void PrepareGame()
    {
        // Offsets the camera along x; FlyAnima derives its direction from this position, and
        // CheckFly moves the camera back to the origin.
        CameraManager.Instance.Camera2D.transform.localPosition = Vector3.right * 10.8f;
        m_Map.Create();
        EventDispatcher.Notify(GlobalEventsName.Events_EnterGame);
        // The fly-in state only arms flags; play starts later when CheckFly, driven from
        // OnFixedUpdate, brings the camera to the origin.
        SwitchState(ENPlayState.enFlayAnim);
    }

    /// <summary>
    /// 飞行动画
    /// </summary>
    private void FlyAnima()
    {
        m_IsFlyMap = true;
        m_DelayFlyTimer = 0f;
        // Unit vector from the camera to the origin; from (10.8, 0, 0) this is (-1, 0, 0).
        m_FlyDir = (Vector3.zero - CameraManager.Instance.Camera2D.transform.localPosition).normalized;
    }

    /// <summary>
    /// 游戏开始
    /// </summary>
    private void StartGame()
    {
        FSManager.Instance.Init();
        TiledMapTouchHelper.Instance.Init();
        // In the level guide mode, tips are not started here and the guide check is deferred by a
        // coroutine instead.
        if (User.Instance.GuideType == ENGuideType.enLevel)
        {
            //游戏开始时不能立即消除方块
            AppFacade.Instance.StartCoroutine(WaitShowGuide());
        }
        else
        {
            MatchTipsManager.Instance.Start();
        }
        // The replay flag is reported and then cleared, so only the first start after RebornGame
        // is flagged as a replay.
        AndroidManager.OnStartGame(m_IsRePlay);
        m_IsRePlay = false;
        //获取无操作倒计时时间
        AskForGuideWaitTime();
    }

    /// <summary>
    /// 向安卓获取弱引导倒计时时间
    /// </summary>
    private void AskForGuideWaitTime()
    {
        try
        {
            // A throwing call falls back to 5 seconds; the countdown starts whichever value was
            // set.
            TiledMapTouchHelper.Instance.GuideWaitTime = AndroidManager.GetNoTouchIntervalTime();
        }
        catch (Exception e)
        {
            Debug.LogError("获取弱引导等待时间失败，赋值为默认值5s," + e);
            TiledMapTouchHelper.Instance.GuideWaitTime = 5.0f;
        }
        TiledMapTouchHelper.Instance.StartTimeCountDown();
    }

    /// <summary>
    /// 游戏开始后直接检测引导
    /// </summary>
    /// <returns></returns>
    private IEnumerator WaitShowGuide()
    {
        // Waits a fraction of a second before checking for a guide, so the check does not run in
        // the same frame as StartGame.
        yield return new WaitForSeconds(0.01f);
        TryShowGuide();
    }

    /// <summary>
    /// 游戏结束
    /// </summary>
    private void EndGame()
    {
        // Gathers every tile that still holds a blocker into the shared destroy list and orders it
        // by column and row; no further state change happens here.
        Tiled[] tileds = m_Map.TiledArray;
        m_DestroyBaseTileds.Clear();
        for (int i = 0; i < tileds.Length; i++)
        {
            if (tileds[i] == null || tileds[i].Blocker == null)
            {
                continue;
            }
            m_DestroyBaseTileds.Add(tileds[i]);
        }
        Sort();
    }

    /// <summary>
    /// 检测入场动画
    /// </summary>
    private void CheckFly()
    {
        if (m_IsFlyMap)
        {
            // Input stays blocked for m_DelayFlyTime (1.25 s) before the camera moves. Nothing
            // shown here sets the switch, so this wait only runs when it is turned on.
            if (m_DelayFlySwitch)
            {
                if (m_DelayFlyTimer >= m_DelayFlyTime)
                {
                    m_DelayFlySwitch = false;
                }
                else
                {
                    m_DelayFlyTimer += Time.deltaTime;
                    return;
                }
            }

            // Speed is in units per second. With a 0.02 s step the camera moves 0.3 units per
            // tick, so from 10.8 it arrives in 36 ticks. A step that reaches or passes the
            // remaining distance snaps the camera to the origin instead of overshooting.
            float speed = 15f;
            Vector3 curmpos = CameraManager.Instance.Camera2D.transform.localPosition;
            // Vector2.Distance drops z through the implicit conversion, so only the x/y offset
            // decides when the fly-in is done.
            float distance = Vector2.Distance(curmpos, Vector3.zero);
            if (!Utils.IsZero(distance))
            {
                float tmpdis = speed * Time.deltaTime;
                Vector3 pos = curmpos + m_FlyDir * tmpdis;
                if (tmpdis >= distance)
                {
                    pos = Vector3.zero;
                }
                CameraManager.Instance.Camera2D.transform.localPosition = pos;
            }
            distance = Vector2.Distance(CameraManager.Instance.Camera2D.transform.localPosition, Vector3.zero);
            if (Utils.IsZero(distance))
            {
                CameraManager.Instance.Camera2D.transform.localPosition = Vector3.zero;
                // The flag is cleared before OnStartGame so that later ticks skip this block and
                // play starts only once.
                m_IsFlyMap = false;
                OnStartGame();
            }
        }
    }

    /// <summary>
    /// 每帧更新
    /// </summary>
    public void OnUpdate()
    {
        // Touch input is polled only while playing, which keeps taps out during the prepare and
        // fly-in phases.
        if (m_PlayState == ENPlayState.enPlay)
        {
            TiledMapTouchHelper.Instance.OnUpdate();
        }
    }

    /// <summary>
    /// 固定更新
    /// </summary>
    public void OnFixedUpdate()
    {
        // These ticks run in every play state, including the fly-in, unlike OnUpdate's touch
        // handling.
        CheckFly();
        FallingManager.Instance.Tick();
        MatchTipsManager.Instance.Tick();
        for(int i = 0; i < m_Effects.Count; i++) {
            m_Effects[i].Tick();
        }
    }

    /// <summary>
    /// 尝试引导
    /// </summary>
    public void TryShowGuide()
    {
        //用于处理弱引导缺省问题
        User.Instance.GuideType = ENGuideType.enLevel;
        // The guide type is set even when not playing, because that assignment comes before this
        // check.
        if (m_PlayState != ENPlayState.enPlay)
        {
            return;
        }
        // The result is treated as a tile index, with -1 meaning no tile to point at.
        int tilenum = m_Map.CheckEnd();
        if (tilenum != -1)
        {
            Tiled tiled = m_Map.GetTiled(tilenum);
            if (tiled == null || tiled.Blocker == null)
            {
                return;
            }
            m_DestroyBaseTileds.Clear();
            m_DestroyCols.Clear();
            // Reuses the shared destroy lists, so whatever an earlier tap left in them is
            // overwritten.
            CheckSameTiled(tiled, m_DestroyBaseTileds, m_DestroyCols);
            // A group needs at least two matching blocks to be clearable, the same rule
            // CheckDestroyTileds applies.
            if (m_DestroyBaseTileds.Count < 2)
            {
                return;
            }

            // 贴一个新的settinglayer
			for (int i=0; i< m_DestroyBaseTileds.Count; i++) {
				// Moves the group's blockers to the "UI" sorting layer before the guide opens at
				// the first blocker's position.
				m_DestroyBaseTileds[i].Blocker.SetSortingLayer("UI");
			}

            UIManager.Instance.OpenUI<UICtrlGuide>(new object[]{ m_DestroyBaseTileds[0].Blocker.Position, ENGuideType.enLevel, false});
            AndroidManager.ShowChessMatchGuideSuccess();

        }
    }

    /// <summary>
    /// 尝试销毁方块
    /// </summary>
    /// <param name="tiled"></param>
    public void TryDestroy(Tiled tiled)
    {
        // Hints stop on every tap, including taps that do nothing further.
        MatchTipsManager.Instance.Stop();
        if (tiled == null || tiled.Blocker == null)
        {
            return;
        }
        // Attachment taps collect the attachment and return: the reference is cleared first, no
        // blocks are destroyed and no step is counted. Red packet is checked first, then coin,
        // then chest.
        if(tiled.Blocker.AttachmentType == ENCollectType.enRedPacket)
        {
            m_RedPacketBlocker = null;
            tiled.Blocker.DestroyAttachment(ENCollectType.enRedPacket, true);
            return;
        }
        if (tiled.Blocker.AttachmentType == ENCollectType.enCoin)
        {
            m_CoinBlocker = null;
            tiled.Blocker.DestroyAttachment(ENCollectType.enCoin, true);
            return;
        }
        if(tiled.Blocker.AttachmentType == ENCollectType.enDailyChest)
        {
            m_DailyChestBlocker = null;
            tiled.Blocker.DestroyAttachment(ENCollectType.enDailyChest, true);
            return;
        }
        // Per-tap state is reset before classifying, because CheckDestroyTileds appends to these
        // lists and expects them empty.
        m_DestroyBaseTileds.Clear();
        m_DestroyEffectTileds.Clear();
        m_DestroyCols.Clear();
        m_ClickTiled = null;
        m_AttachmentType = ENCollectType.enNone;
        m_Effects.Clear();
        m_CurComposeEffect = null;
        m_IsShowPropTips = false;
        m_IsShowPopHint = false;
        m_DestroyType = CheckDestroyTileds(tiled);
        if (m_DestroyType == ENBlockerType.enNone)
        {
            return;
        }
        m_ClickTiled = tiled;
        // A step counts only after the tap is known to destroy something.
        ++m_CurLevelStep;
        DestroyBlockers();
    }

    /// <summary>
    /// 检测待销毁的方块类型
    /// </summary>
    /// <param name="tiled"></param>
    /// <returns></returns>
    private ENBlockerType CheckDestroyTileds(Tiled tiled)
    {
        // Effect blockers skip the flood fill and return their own type with the destroy lists
        // left empty.
        if(tiled.Blocker.IsEffectBlocker())
        {
            return tiled.Blocker.BlockerType;
        }
        CheckSameTiled(tiled, m_DestroyBaseTileds, m_DestroyCols);
        // A lone block is not destroyed; the lists are emptied so nothing partial remains for
        // other readers.
        if (m_DestroyBaseTileds.Count < 2)
        {
            //移除方块
            m_DestroyBaseTileds.Clear();
            m_DestroyCols.Clear();
            return ENBlockerType.enNone;
        }
        for(int i = 0; i < m_DestroyBaseTileds.Count; i++)
        {
            // Marks each group member before sorting, so later scans such as the attachment
            // placement checks skip these blockers through IsMarkDestroy.
            m_DestroyBaseTileds[i].Blocker.MarkDestroy(ENBlockerType.enBase);
        }
        Sort();
        return ENBlockerType.enBase;
    }

    /// <summary>
    /// Flood-fills four-way from the seed tile, matching Blocker.ID, into tileds, and records each
    /// new column once in cols. The seed's Blocker must be non-null. tileds.Contains stops
    /// revisits, so each tile is added at most once. Example: in a row of A A B with the seed on
    /// the first A, right adds the second A, B differs and stops the fill, which gives 2 tiles and
    /// cols [c, c+1].
    /// </summary>
    public void CheckSameTiled(Tiled tiled, List<Tiled> tileds, List<int> cols)
    {
        tileds.Add(tiled);
        cols.Add(tiled.Col);
        int blockerid = tiled.Blocker.ID;
        CheckLeft(tiled, blockerid, tileds, cols);
        CheckRight(tiled, blockerid, tileds, cols);
        CheckBottom(tiled, blockerid, tileds, cols);
        CheckTop(tiled, blockerid, tileds, cols);
    }

    /// <summary>
    /// 左边检测
    /// </summary>
    private void CheckLeft(Tiled tiled, int blockerid, List<Tiled> tileds, List<int> cols)
    {
        // Each directional check stops on an empty tile, a tile already collected or a different
        // ID. It then recurses in every direction except the one it came from, since that tile is
        // already in the list.
        Tiled target = tiled.GetNeighborLeft();
        if (target == null || target.Blocker == null)
        {
            return;
        }
        if (tileds.Contains(target))
        {
            return;
        }
        int tmpblockerid = target.Blocker.ID;
        if (tmpblockerid != blockerid)
        {
            return;
        }
        tileds.Add(target);
        if (!cols.Contains(target.Col))
        {
            cols.Add(target.Col);
        }
        CheckLeft(target, tmpblockerid, tileds, cols);
        CheckBottom(target, tmpblockerid, tileds, cols);
        CheckTop(target, tmpblockerid, tileds, cols);
    }

    /// <summary>
    /// 右边检测
    /// </summary>
    private void CheckRight(Tiled tiled, int blockerid, List<Tiled> tileds, List<int> cols)
    {
        Tiled target = tiled.GetNeighborRight();
        if (target == null || target.Blocker == null)
        {
            return;
        }
        if (tileds.Contains(target))
        {
            return;
        }
        int tmpblockerid = target.Blocker.ID;
        if (tmpblockerid != blockerid)
        {
            return;
        }
        tileds.Add(target);
        if (!cols.Contains(target.Col))
        {
            cols.Add(target.Col);
        }
        CheckRight(target, tmpblockerid, tileds, cols);
        CheckBottom(target, tmpblockerid, tileds, cols);
        CheckTop(target, tmpblockerid, tileds, cols);
    }

    /// <summary>
    /// 底部检测
    /// </summary>
    private void CheckBottom(Tiled tiled, int blockerid, List<Tiled> tileds, List<int> cols)
    {
        Tiled target = tiled.GetNeighborBottom();
        if (target == null || target.Blocker == null)
        {
            return;
        }
        if (tileds.Contains(target))
        {
            return;
        }
        int tmpblockerid = target.Blocker.ID;
        if (tmpblockerid != blockerid)
        {
            return;
        }
        tileds.Add(target);
        if (!cols.Contains(target.Col))
        {
            cols.Add(target.Col);
        }
        CheckLeft(target, tmpblockerid, tileds, cols);
        CheckRight(target, tmpblockerid, tileds, cols);
        CheckBottom(target, tmpblockerid, tileds, cols);
    }

    /// <summary>
    /// 上方检测
    /// </summary>
    private void CheckTop(Tiled tiled, int blockerid, List<Tiled> tileds, List<int> cols)
    {
        Tiled target = tiled.GetNeighborTop();
        if (target == null || target.Blocker == null)
        {
            return;
        }
        if (tileds.Contains(target))
        {
            return;
        }
        int tmpblockerid = target.Blocker.ID;
        if (tmpblockerid != blockerid)
        {
            return;
        }
        tileds.Add(target);
        if (!cols.Contains(target.Col))
        {
            cols.Add(target.Col);
        }
        CheckLeft(target, tmpblockerid, tileds, cols);
        CheckRight(target, tmpblockerid, tileds, cols);
        CheckTop(target, tmpblockerid, tileds, cols);
    }

    /// <summary>
    /// 销毁方块
    /// </summary>
    private void DestroyBlockers()
    {
        // Hands the prepared destroy lists over to FSManager's destroy-blockers state.
        FSManager.Instance.Start(FSStateType.FSDestroyBlockers);
    }

    /// <summary>
    /// 增加分数
    /// </summary>
    /// <param name="add">数量</param>
    public void AddScore(int add)
    {
        // Adds to both the lifetime total and the current level score, which GetCurrentStarLevel
        // reads.
        User.Instance.AllScore += add;
        m_CurLevelScore += add;
    }

    /// <summary>
    /// 分数飞行表现
    /// </summary>
    /// <param name="pos">飞行起始点</param>
    /// <param name="score">分数</param>
    public void ShowScoreEffect(Vector3 pos, int score, bool showScore = false)
    {
        // Each flying score takes a pooled object and returns it to the same pool path in the
        // arrival callback.
        GameObject obj = ResourcePool.Instance.Pop(GlobalResPath.FlyScorePath);
        FlyAnimationBase anima = obj.GetComponent<FlyAnimationBase>();
        obj.transform.position = pos;
        obj.SetActive(true);
        anima.InitAnimation(score, new CollectData()
        {
            StartPos = pos, EndPos = FlyEnd, WaitFly = 0.0f, NeedArrive = true, CallBack = () =>
            {
                ResourcePool.Instance.Push(GlobalResPath.FlyScorePath, obj);
            }
        });
        if (anima is FlyAnimationNum)
        {
            // showScore forces the ShowScore display; otherwise the display mode comes from the
            // configured collection effect type.
            ENCollectEffect type = showScore ? ENCollectEffect.ShowScore : (ENCollectEffect)User.Instance.EffectOptimizeInfoData.collection_effect_type;
            (anima as FlyAnimationNum).ChangeState(type);
        }
    }

    public void ShowScoreEffect(List<Tiled> tileds, int score)
    {
        for (int i = 0; i < tileds.Count; i++)
        {
            // obj is declared inside the loop, so each callback pushes back its own pooled object.
            GameObject obj = ResourcePool.Instance.Pop(GlobalResPath.FlyScorePath);
            FlyAnimationBase anima = obj.GetComponent<FlyAnimationBase>();
            obj.transform.position = tileds[i].Position;
            obj.SetActive(true);
            anima.InitAnimation(score, new CollectData()
            {
                StartPos = tileds[i].Position, EndPos = FlyEnd, WaitFly = 0.150f + i * 0.05f, NeedArrive = true, CallBack = () =>
                {
                    ResourcePool.Instance.Push(GlobalResPath.FlyScorePath, obj);
                }
            });
            if (anima is FlyAnimationNum)
            {
                (anima as FlyAnimationNum).ChangeState((ENCollectEffect)User.Instance.EffectOptimizeInfoData.collection_effect_type);
            }
        }
    }

    /// <summary>
    /// 分数飞行表现
    /// </summary>
    /// <param name="baseTileds">基础方块列表</param>
    /// <param name="effectTileds">效果方块列表</param>
    /// <param name="baseScore">基础方块表现分数</param>
    /// <param name="effectScore">效果方块表现分数</param>
    public void ShowScore(List<Tiled> baseTileds, List<Tiled> effectTileds, int baseScore, int effectScore)
    {
        // Null lists and non-positive scores are skipped, so callers can pass either part alone.
        if (baseTileds != null)
        {
            if (baseScore > 0)
            {
                ShowScoreEffect(baseTileds, baseScore);
            }
        }
        if (effectTileds != null)
        {
            if(effectScore > 0)
            {
                ShowScoreEffect(effectTileds, effectScore);
            }
        }
    }

    /// <summary>
    /// 重生游戏
    /// </summary>
    public void RebornGame()
    {
        // Tears down the map and the attachment references but not the score counters;
        // InitLevelData resets those. The replay flag is later reported by StartGame.
        m_IsRePlay = true;
        m_Map.OnDestroy();
        m_RedPacketBlocker = null;
        m_CoinBlocker = null;
        m_DailyChestBlocker = null;
        AppFacade.Instance.IsInGame = false;
    }

    //重玩关卡
    public void ReplayGame()
    {
        RebornGame();
        AppFacade.Instance.SwitchState(ENState.enGamePlay);
    }

    #endregion

    #region 私有接口

    /// <summary>
    /// 排序
    /// </summary>
    private void Sort()
    {
        // Groups the destroy list by column, keeping discovery order inside each group and
        // dropping null entries. It sorts the column keys with Utils.QuickSort, orders each column
        // from high Row to low, and rebuilds the list column by column.
        m_keys.Clear();
        m_colsGroup.Clear();
        for (int i = 0; i < m_DestroyBaseTileds.Count; i++)
        {
            if (m_DestroyBaseTileds[i] == null)
            {
                continue;
            }
            int col = m_DestroyBaseTileds[i].Col;
            List<Tiled> tiles = null;
            if (!m_colsGroup.TryGetValue(col, out tiles))
            {
                tiles = new List<Tiled>();
                m_colsGroup.Add(col, tiles);
                m_keys.Add(col);
            }
            tiles.Add(m_DestroyBaseTileds[i]);
        }
        Utils.QuickSort(m_keys, 0, m_keys.Count - 1);
        m_DestroyBaseTileds.Clear();
        for (int i = 0; i < m_keys.Count; i++)
        {
            List<Tiled> tiles = null;
            if (m_colsGroup.TryGetValue(m_keys[i], out tiles))
            {
                QuickSortByRow(tiles, 0, tiles.Count - 1);
                m_DestroyBaseTileds.AddRange(tiles);
            }
        }
    }

    /// <summary>
    /// 排序
    /// </summary>
    private void QuickSortByRow(List<Tiled> list, int low, int high)
    {
        // Partitions around the first element's Row so that larger rows move left, which gives a
        // descending order. Example: rows [2, 5, 1] with pivot 2 stop the scans at i = 2 and j =
        // 1; swapping the pivot into j gives [5, 2, 1].
        if (high <= low)
        {
            return;
        }
        int i = low;
        int j = high + 1;
        int x = list[low].Row;
        while (true)
        {
            while (list[++i].Row > x)
            {
                if (i == high)
                {
                    break;
                }
            }
            while (list[--j].Row < x)
            {
                if (j == low)
                {
                    break;
                }
            }
            if (i >= j)
            {
                break;
            }
            Tiled temp = list[i];
            list[i] = list[j];
            list[j] = temp;
        }
        Tiled t = list[low];
        list[low] = list[j];
        list[j] = t;
        QuickSortByRow(list, low, j - 1);
        QuickSortByRow(list, j + 1, high);
    }
    #endregion


    #region 附加方块相关

    /// <summary>
    /// 接受飞行坐标
    /// </summary>
    public void OnReceiveSliderRectPos(Vector3 scorepos, Vector3 coinStart, Vector3 coinFlyEnd, Vector3 redPacketEnd, Vector3 newScoreFlyEnd, Vector3 piggyFlyEnd, Vector3 bomberStart)
    {
        // Stores the HUD anchor points; fly animations started before this call target
        // Vector3.zero.
        m_OldScoreFlyEnd = scorepos;
        m_FlyCoinStart = coinStart;
        m_FlyCoinEnd = coinFlyEnd;
        m_FlyRedPacketEnd = redPacketEnd;
        m_NewScoreFlyEnd = newScoreFlyEnd;
        m_piggyFlyEnd = piggyFlyEnd;
        m_BomberStart = bomberStart;
    }

    /// <summary>
    /// 检测红包产生
    /// </summary>
    /// <param name="needGuide">是否需要引导</param>
    public void OnCheckCreateRedPacket(bool needGuide)
    {
        // Each outcome reports its own result code to AndroidManager, matching the comments on
        // each branch.
        if (m_RedPacketBlocker != null)
        {
            //已产生红包
            AndroidManager.RedPacketCreateResult(3);
            return;
        }
        if (m_Map.GetLastBlockerNum() <= RedPacketLimitRule)
        {
            //方块数量不足
            AndroidManager.RedPacketCreateResult(2);
            return;
        }
        int excludeid = -1;
        if (m_CoinBlocker != null)
        {
            excludeid = m_CoinBlocker.ID;
        }
        int excludeid2 = -1;
        if (m_DailyChestBlocker != null)
        {
            excludeid2 = m_DailyChestBlocker.ID;
        }
        Tiled[] tileds = m_Map.TiledArray;
        m_AllBlockers.Clear();
        for (int i = 0; i < tileds.Length; i++)
        {
            Tiled tmp = tileds[i];
            // Excluding by ID skips every blocker that shares the coin's or chest's ID, not just
            // those two blockers; marked and non-base blockers are skipped as well.
            if (tmp == null || tmp.Blocker == null || tmp.Blocker.IsMarkDestroy || tmp.Blocker.ID == excludeid || tmp.Blocker.ID == excludeid2 || !tmp.Blocker.IsBaseBlocker())
            {
                continue;
            }
            m_AllBlockers.Add(tmp.Blocker);
        }
        if (m_AllBlockers.Count == 0)
        {
            //无可分配方块
            AndroidManager.RedPacketCreateResult(4);
            return;
        }
        int randomIndex = RandomRange(0, m_AllBlockers.Count);
        m_RedPacketBlocker = m_AllBlockers[randomIndex];
        m_RedPacketBlocker.CreateAttachment(ENCollectType.enRedPacket);
        AndroidManager.RedPacketCreateResult(1);
        if (needGuide)
        {
            User.Instance.GuideType = ENGuideType.enRedPacket;
            // The final argument tells the guide whether the red packet lies in column 5 or lower.
            UIManager.Instance.OpenUI<UICtrlGuide>(new object[] { m_RedPacketBlocker.Position, ENGuideType.enRedPacket, m_RedPacketBlocker.SelfTiled.Col <= 5 });
            AndroidManager.ShowRedPacketPropGuideSuccess();
        }
    }

    /// <summary>
    /// 检测金币产生
    /// </summary>
    /// <param name="needGuide">是否需要引导</param>
    public void OnCheckCreateCoin(bool needGuide)
    {
        // Unlike the red packet path, the coin path returns without reporting any result.
        if (m_CoinBlocker != null)
        {
            //不允许金币重复产生
            return;
        }
        int excludeid1 = -1;
        if (m_RedPacketBlocker != null)
        {
            excludeid1 = m_RedPacketBlocker.ID;
        }
        int excludeid2 = -1;
        if (m_DailyChestBlocker != null)
        {
            excludeid2 = m_DailyChestBlocker.ID;
        }
        Tiled[] tileds = m_Map.TiledArray;
        m_AllBlockers.Clear();
        for (int i = 0; i < tileds.Length; i++)
        {
            Tiled tmp = tileds[i];
            if (tmp == null || tmp.Blocker == null || tmp.Blocker.IsMarkDestroy || tmp.Blocker.ID == excludeid1 || tmp.Blocker.ID == excludeid2 || !tmp.Blocker.IsBaseBlocker())
            {
                continue;
            }
            m_AllBlockers.Add(tmp.Blocker);
        }
        if (m_AllBlockers.Count == 0)
        {
            //无可分配方块
            return;
        }
        int randomIndex = RandomRange(0, m_AllBlockers.Count);
        m_CoinBlocker = m_AllBlockers[randomIndex];
        m_CoinBlocker.CreateAttachment(ENCollectType.enCoin);
    }

    /// <summary>
    /// 检测宝箱
    /// </summary>
    /// <param name="needGuide">是否需要引导</param>
    public void OnCheckDailyChest(bool needGuide) {
        // Same selection as the coin path: one chest at a time, placed on a random eligible base
        // blocker whose ID differs from the red packet's and the coin's.
        if (m_DailyChestBlocker != null) {
            return;
        }
        int excludeid1 = -1;
        if(m_RedPacketBlocker != null)
        {
            excludeid1 = m_RedPacketBlocker.ID;
        }
        int excludeid2 = -1;
        if (m_CoinBlocker != null)
        {
            excludeid2 = m_CoinBlocker.ID;
        }
        Tiled[] tileds = m_Map.TiledArray;
        m_AllBlockers.Clear();
        for (int i = 0; i < tileds.Length; i++)
        {
            Tiled tmp = tileds[i];
            if (tmp == null || tmp.Blocker == null || tmp.Blocker.IsMarkDestroy || tmp.Blocker.ID == excludeid1 || tmp.Blocker.ID == excludeid2 || !tmp.Blocker.IsBaseBlocker())
            {
                continue;
            }
            m_AllBlockers.Add(tmp.Blocker);
        }
        if (m_AllBlockers.Count == 0)
        {
            //无可分配方块
            return;
        }
        int randomIndex = RandomRange(0, m_AllBlockers.Count);
        m_DailyChestBlocker = m_AllBlockers[randomIndex];
        m_DailyChestBlocker.CreateAttachment(ENCollectType.enDailyChest);
    }

    /// <summary>
    /// 衔接金币动画接收处理
    /// </summary>
    /// <param name="totalCoin">最终钻石</param>
    public void OnReceiveCollectAnim(ENCollectType type, double totalCoin)
    {
        GameObject obj = ResourcePool.Instance.Pop(GlobalResPath.FlyCoinPath);
        FlyCoins anima = obj.GetComponent<FlyCoins>();
        obj.SetActive(true);
        obj.transform.position = m_FlyCoinStart;
        // Defaults make unlisted collect types fly with id 7 to the coin end point with no
        // callback; enPiggyStorage also keeps id 7.
        int id = 7;
        Vector3 endpos = m_FlyCoinEnd;
        Action callback = null;
        switch (type)
        {
            case ENCollectType.enCoin:
                {
                    id = 7;
                    endpos = m_FlyCoinEnd;
                    // totalCoin is narrowed per event: to long for coin and top ingots, to int for
                    // piggy, and kept as double for red packets.
                    callback = () => { EventDispatcher.Notify(GlobalEventsName.Events_Receive_RefreshCoinValue, (long)totalCoin); };
                    break;
                }
            case ENCollectType.enRedPacket:
                {
                    id = 8;
                    endpos = m_FlyRedPacketEnd;
                    callback = () => { EventDispatcher.Notify(GlobalEventsName.Events_Receive_RefreshRedPacketValue, totalCoin); };
                    break;
                }
            case ENCollectType.enPiggyStorage:
                {
                    endpos = m_piggyFlyEnd;
                    callback = () => { EventDispatcher.Notify(GlobalEventsName.Events_OnPiggyFlyEndDone, (int)totalCoin);};
                    break;
                }
            case ENCollectType.enPiggy_Ingots: {
                    id = 12;
                    endpos = m_piggyFlyEnd;
                    callback = () => { EventDispatcher.Notify(GlobalEventsName.Events_OnPiggyFlyEndDone, (int)totalCoin); };
                    break;
                }
            case ENCollectType.enTop_Ingots: {
                    id = 12;
                    endpos = m_FlyCoinEnd;
                    callback = () => { EventDispatcher.Notify(GlobalEventsName.Events_OnRefreshIngotsValue, (long)totalCoin); };
                    break;
                }
        }
        FlyCoinsAniStruct flyCoinsAniStruct = new FlyCoinsAniStruct(id, endpos, FlyCoinType.Normal, callback);
        anima.InitAnimation(flyCoinsAniStruct);
    }
    #endregion

    /// <summary>
    /// Needs the three thresholds set by InitLevelData. With 1000/2000/3000, a score of 2500 gives
    /// 2 stars, 3000 gives 3 and 999 gives 0.
    /// </summary>
    public int GetCurrentStarLevel()
    {
        int starlevel = 0;
        if (m_CurLevelScore >= StarScoreList[2])
        {
            starlevel = 3;
        }
        else if (m_CurLevelScore >= StarScoreList[1])
        {
            starlevel = 2;
        }
        else if (m_CurLevelScore >= StarScoreList[0])
        {
            starlevel = 1;
        }
        return starlevel;
    }
}

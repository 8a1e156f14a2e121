/*
 * Central singleton that the Launch component drives: Launch forwards its Unity lifecycle calls
 * here. This class sets up the camera, UI and audio, then moves the game between a loading state
 * and a gameplay state. SwitchState is the only place those state objects are created or entered,
 * and the IsLoading and IsInGame flags guard it so repeated requests are ignored while a state is
 * active. Handlers such as OnShowLoading, OnGameStatusFailure, OnLoadNextLevel and
 * OnReLoadingDataEvent broadcast events and request state changes. Coroutines run on the Launch
 * component passed to OnStart, so OnStart must run before anything starts or stops them.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 项目Facade
/// </summary>
public class AppFacade {
    /// <summary>
    /// Created on the first read of Instance and kept for the rest of the run.
    /// </summary>
    private static AppFacade m_Instance;

    /// <summary>
    /// Launch的物体
    /// </summary>
    private GameObject m_LaunchObj;

    private Launch m_Launch;

    /// <summary>
    /// 表示是否在Loading场景, 做一些逻辑判断,避免多次调用
    /// </summary>
    private bool m_IsLoading = false;
    /// <summary>
    /// Once set, OnShowLoading stops re-entering loading, and OnGameStatusFailure stops resetting
    /// loading and cancelling coroutines.
    /// </summary>
    private bool m_IsLoadingEnd = false;
    /// <summary>
    /// While true, it blocks SwitchState(enGamePlay) and OnLoadNextLevel; within this class, only
    /// OnStart sets it back to false.
    /// </summary>
    private bool m_IsInGame = false;

    private string m_FlavorId = "";
    public static AppFacade Instance {
        get {
            if(m_Instance == null) {
                m_Instance = new AppFacade();
            }
            return m_Instance;
        }
    }

    public bool IsLoading {
        get {
            return m_IsLoading;
        }
        set {
            m_IsLoading = value;
        }
    }

    public bool IsLoadingEnd
    {
        get
        {
            return m_IsLoadingEnd;
        }
        set
        {
            m_IsLoadingEnd = value;
        }
    }

    public bool IsInGame {
        get {
            return m_IsInGame;
        }
        set {
            m_IsInGame = value;
        }
    }

    public string FlavorId {
        get {
            return m_FlavorId;
        }
        set {
            // A null assignment keeps the previous value, so with the empty-string start the
            // property never becomes null.
            m_FlavorId = (value == null) ? m_FlavorId : value;
        }
    }


    LoadingState m_LoadingState;
    StartGameState m_StartGameState;

    /// <summary>
    /// Each manager is built once, here, before Init or OnStart runs; this class keeps no reference
    /// to any of them.
    /// </summary>
    private AppFacade() {
        new User();
        new ResourceManager();
        new LevelManager();
        new BlockerManager();
        new FSManager();
        new FallingManager();
        new MatchTipsManager();
        new CameraManager();
        new ResourcePool();
        new AudioManager();
        new EffectFactory();
        new UIManager();
    }

    public void Init() {
    }

    /// <summary>
    /// Expects a scene object named 2DCamera with a Camera, plus children UIRoot and
    /// AudioRoot/Sound under obj; if any is missing, the call fails with a null reference.
    /// </summary>
    public void OnStart(GameObject obj, Launch launch) {
        m_LaunchObj = obj;
        m_Launch = launch;
        m_IsLoading = false;
        m_IsLoadingEnd = false;
        m_IsInGame = false;
        //游戏开始状态
        GameObject cameraRoot = GameObject.Find("2DCamera");
        CameraManager.Instance.Attach(cameraRoot.GetComponent<Camera>());
        //初始化UIRoot
        UIManager.Instance.Init(obj.transform.Find("UIRoot"));
        //初始化声音
        AudioSource[] sources = obj.transform.Find("AudioRoot").transform.Find("Sound").GetComponents<AudioSource>();
        // Sound must carry at least three AudioSource components, which are passed in the order
        // GetComponents returns them.
        AudioManager.Instance.Init(sources[0], sources[1], sources[2]);
        // 读取配置
        AndroidManager.InitFinished();
        // 读取宝箱参数
        GetPleasantBoxData();
        // 进入到游戏状态
        SwitchState(ENState.enLoading);
    }

    /// <summary>
    ///  处理开心宝箱设置
    /// </summary>
    public void GetPleasantBoxData()
    {
        string pleasantBoxConfigData = AndroidManager.getTreasureBoxSwitch();
        // A null or empty switch string leaves PleasantBoxSwitchData as it was.
        if (!string.IsNullOrEmpty(pleasantBoxConfigData))
        {
            User.Instance.PleasantBoxSwitchData = JsonConvertHelper.Convert<PleasantBoxSwitchData>(pleasantBoxConfigData);
        }
    }

    public void OnUpdate() {
        //数据更新
        LevelManager.Instance.OnUpdate();
    }

    public void OnFixedUpdate() {
        LevelManager.Instance.OnFixedUpdate();
    }
    public void OnLateUpdate() {
    }

    public void OnDestroy() {
    }


    /// <summary>
    /// A request for the current state is ignored: loading starts only when IsLoading is false, and
    /// gameplay only when IsInGame is false. Each state object is created once and then reused.
    /// </summary>
    public void SwitchState(ENState state) {
        switch(state) {
            case ENState.enLoading:
                if(!IsLoading) {
                    if(m_LoadingState == null) {
                        m_LoadingState = new LoadingState();
                    }
                    IsLoading = true;
                    m_LoadingState.OnEnter();
                }
                break;
            case ENState.enGamePlay:
                if (!IsInGame) {
                    // The first gameplay entry calls OnEnter; a later entry, after IsInGame was
                    // cleared, calls OnReenter on the same object.
                    if(m_StartGameState == null) {
                        m_StartGameState = new StartGameState();
                        m_StartGameState.OnEnter();
                    }
                    else {
                        m_StartGameState.OnReenter();
                    }
                    IsInGame = true;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Runs the coroutine on the Launch component because this class is not a MonoBehaviour;
    /// m_Launch is null until OnStart runs.
    /// </summary>
    public Coroutine StartCoroutine(IEnumerator enumerator) {
        return m_Launch.StartCoroutine(enumerator);
    }

    /// <summary> 游戏状态码失败 </summary>
    public void OnGameStatusFailure() {
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_GameStatusFailure);

        // Before loading has ended, a failure clears IsLoading so a later SwitchState(enLoading)
        // can run again. It also stops every coroutine on Launch, including pending WaitNext
        // calls.
        if (!m_IsLoadingEnd)
        {
            m_IsLoading = false;
            m_Launch.StopAllCoroutines();
        }
    }

    /// <summary> 显示加载 </summary>
    public void OnShowLoading() {
        if (!m_IsLoadingEnd)
        {
            SwitchState(ENState.enLoading);
        }
    }

    public void OnLoadNextLevel(double totalCoin) {
        EventDispatcher.Notify(GlobalEventsName.Events_Receive_OnLoadNextLevel);

        // Ignored while in gameplay. With coins, the fly-coin animation gets 1.2 s before gameplay
        // starts; with no coins, the wait is 0.2 s.
        if(!m_IsInGame) {
            if(totalCoin > 0) {
                var obj = ResourcePool.Instance.Pop(GlobalResPath.FlyCoinPath);
                FlyCoins flyCoins = obj.GetComponent<FlyCoins>();
                obj.SetActive(true);
                obj.transform.position = LevelManager.Instance.FlyCoinStart;

                FlyCoinsAniStruct aniStruct = new FlyCoinsAniStruct(
                    7,
                    LevelManager.Instance.FlyCoinEnd,
                    FlyCoinType.Normal,
                    () => {
                        // The event carries the total truncated to long, so 12.9 becomes 12.
                        EventDispatcher.Notify<long>(GlobalEventsName.Events_Receive_RefreshCoinValue, (long)totalCoin);
                    }
                );

                flyCoins.InitAnimation(aniStruct);
                StartCoroutine(WaitNext(1.2f));
            }
            else {
                StartCoroutine(WaitNext(0.2f));
            }
        }
    }

    private IEnumerator WaitNext(float time) {
        yield return new WaitForSeconds(time);
        SwitchState(ENState.enGamePlay);
    }

    public void OnReLoadingDataEvent()
    {
        EventDispatcher.Notify(GlobalEventsName.Events_ReLoadingGame);
        User.Instance.IsReceivedData = false;
        LevelManager.Instance.RebornGame();
        // Loading is entered only if IsLoading is already false; otherwise the notify and resets
        // still happen, but the state does not change.
        SwitchState(ENState.enLoading);
    }
}

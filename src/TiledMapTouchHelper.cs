/*
 * Turns the first touch or left click of a frame into a tile destruction request, and runs an idle
 * timer that notifies AndroidManager after a period without input. OnUpdate must be called every
 * frame, after Init has set the Block layer mask. A click passes a chain of gates: the level intro
 * and FSManager readiness, then the current User.Instance.GuideType, which can close a guide,
 * limit which tile may be hit, or stop the click outright. Only clicks that get through all of
 * these reach LevelManager.TryDestroy.
 */
using UnityEngine;

public class TiledMapTouchHelper
{
    private static TiledMapTouchHelper m_Instance;
    public static TiledMapTouchHelper Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new TiledMapTouchHelper();
            }
            return m_Instance;
        }
    }

    public float GuideWaitTime { get { return m_guideWaitTime; } set { m_guideWaitTime = value; } }
    /// <summary>
    /// Seconds without input before the idle notification; a value set through GuideWaitTime only
    /// applies at the next start or reset of the timer.
    /// </summary>
    private float m_guideWaitTime = 5;

    private int m_ItemLayer = -1;
    private float m_guideWaitTimer;
    private int m_LayerMask;
    private bool m_timeCountDownSwitch;
 
    public TiledMapTouchHelper()
    {
        m_Instance = this;
    }

    public void Init()
    {
        m_ItemLayer = LayerMask.NameToLayer("Block");
        // Until Init runs the mask is 0, so the overlap test in CheckClickedTiled finds nothing
        // and every click is ignored.
        m_LayerMask = 1 << m_ItemLayer;//only need sprite layer do mouse raycast
    }

    /// <summary>
    /// Input is handled first, so a click in this frame resets the timer before it is decreased.
    /// </summary>
    public void OnUpdate()
    {
        HandleMouseInput();
        CountDownGuideTime();
    }

    /// <summary>
    /// A wait of zero or less leaves the countdown off entirely.
    /// </summary>
    public void StartTimeCountDown() {
        m_guideWaitTimer = m_guideWaitTime;
        m_timeCountDownSwitch = m_guideWaitTime > 0;
    }

    public void ResetTimeCountDown()
    {
        m_guideWaitTimer = m_guideWaitTime;
    }

    /// <summary>
    /// Runs only while no guide is active. With the default 5 seconds at 60 frames a second, about
    /// 300 frames without input bring the timer to zero, fire the notification and restart the
    /// wait, so the notification repeats every 5 seconds until a touch.
    /// </summary>
    public void CountDownGuideTime()
    {
        if (m_timeCountDownSwitch && User.Instance.GuideType == ENGuideType.enNone)
        {
            m_guideWaitTimer -= Time.deltaTime;
            if (m_guideWaitTimer <= 0)
            {
                AndroidManager.NoTouchActionLittleSecond();
                ResetTimeCountDown();
            }
        }
    }

    private void HandleMouseInput()
    {
        //We only want to do this at the moment of the mouse down, because it gives a much better response;
        if (Application.platform == RuntimePlatform.Android)
        {
            // Only the Began phase of the first touch counts, so a held finger or a second finger
            // does nothing.
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    CheckClickedTiled();
                    ResetTimeCountDown();
                }
            }
        }
        else
        {
            //WINDOWS--handle touch
            if (Input.GetMouseButtonDown(0))
            {
                CheckClickedTiled();
                ResetTimeCountDown();
            }
        }

    }

    /// <summary>
    /// While either of these guides is active, taps on the map are dropped entirely.
    /// </summary>
    private bool IsOutMapStrongGuide() {
       return  User.Instance.GuideType == ENGuideType.enGetMoney || User.Instance.GuideType == ENGuideType.enDailyMission;
    }

    private bool IsInMapStrongGuide() {
        return User.Instance.GuideType == ENGuideType.enLevel || User.Instance.GuideType == ENGuideType.enRedPacket || User.Instance.GuideType == ENGuideType.enCoin;
    }

    private void CheckClickedTiled()
    {
        //未完成开始前的动画播放 以及不为可点击状态点击
        if (!UICtrlBeginLevel.IsShowLevelNumEnd || !FSManager.Instance.IsFinish() || IsOutMapStrongGuide())
        {
            return;
        }
        
        var guideType = User.Instance.GuideType;

        if (guideType == ENGuideType.enNewuerWelfare)
        {
            // guideType was captured before TryCloseGuide cleared User.Instance.GuideType, so the
            // check below still sees enNewuerWelfare and the hide call runs; this click never
            // destroys a tile.
            TryCloseGuide();
            if (guideType == ENGuideType.enNewuerWelfare)
            {
                AndroidManager.NewUserWelfareGuideHide();
            }

            return;
        }
        
        // During the effect guide a click never destroys a tile; it only closes the guide once
        // UICtrlEffectGuid reports that the guide has finished showing.
        if (User.Instance.GuideType == ENGuideType.enEffect)
        {         
            if (UICtrlEffectGuid.IsShowEffectGuideEnd)
            {
                TryCloseGuide();
            }
            return;
        }
        
        //抽卡引导时限制点击
        if (guideType == ENGuideType.enPiggy || guideType == ENGuideType.enGetMoneyIngots)
        {
            if (!User.Instance.GuideAllowSwitch)
            {
                return;
            }
        }
        else if (guideType >= ENGuideType.en_GetMoneyBtn)
        {
            if (guideType == ENGuideType.en_GetMoneyBtn || guideType == ENGuideType.en_Bubble || guideType == ENGuideType.en_QuickCoin || guideType == ENGuideType.en_GoldCard)
            {
                if (guideType == ENGuideType.en_Bubble && User.Instance.GetBubbleGuideSymbol)
                {
                    return;
                }
            }
            else
            {
                //点击关闭其他主界面引导
                EventDispatcher.Notify(GlobalEventsName.Events_OnWeakGuideChecked);
                User.Instance.GuideType = ENGuideType.enNone;
            }
        }

        //引导状态限制点击区域
        Collider2D hitCollider = Physics2D.OverlapPoint(CameraManager.Instance.Camera2D.ScreenToWorldPoint(Input.mousePosition), m_LayerMask);
        // Clicks that miss every Block-layer collider stop here, before the grid lookup.
        if (null == hitCollider) return;

        int row, col;
        MousePos2Tiled(Input.mousePosition, out row, out col);
        var tiled = LevelManager.Instance.Map.GetTiled(row, col);
        // A cell with no tile, or a tile with no blocker, ends the click here.
        if (tiled == null || tiled.Blocker == null)
        {
            return;
        }

        if (User.Instance.GuideType == ENGuideType.enLevel)
        {
            //新手引导 限制必须点中基础方块
            var guideDestroyList = LevelManager.Instance.DestroyBaseTileds;
            // An empty list puts no limit on the tap, so any tile closes the guide and is
            // destroyed.
            if (guideDestroyList.Count > 0)
            {
                bool canDestroy = false;
                for (int i = 0; i < guideDestroyList.Count; i++)
                {
                    if (guideDestroyList[i].Blocker != null && tiled.Blocker == guideDestroyList[i].Blocker)
                    {
                        canDestroy = true;
                        AndroidManager.ClickChessMatchGuide();
                        break ;
                    }
                }
                //关卡新手引导中只允许点击匹配 
                if (!canDestroy)
                {
                    return;
                }
            }

            TryCloseGuide();
        }
        else if (User.Instance.GuideType == ENGuideType.enRedPacket)
        {
            //如果存在红红引导区域 则只允许摧毁红包
            if (LevelManager.Instance.RedPacketBlocker != null && tiled.Blocker.AttachmentType != ENCollectType.enRedPacket)
            {
                return;
            }

            TryCloseGuide();
            AndroidManager.ClickRedPacketPropGuide();
        }
        else if (User.Instance.GuideType == ENGuideType.enCoin)
        {
            //如果存在金币引导区域 则只允许摧毁金币
            if (LevelManager.Instance.CoinBlocker != null && tiled.Blocker.AttachmentType != ENCollectType.enCoin)
            {
                return;
            }

            TryCloseGuide();
        }

        //尝试摧毁Tiled
        LevelManager.Instance.TryDestroy(tiled);
    }

    /// <summary>
    /// Rounds to the nearest cell, taking distance from the map origin with the sign dropped: a
    /// point 2.4 widths right and 1.6 heights below the origin gives col 2 and row 2.
    /// </summary>
    private void MousePos2Tiled(Vector3 pos, out int row, out int col)
    {
        var _mousePos = CameraManager.Instance.Camera2D.ScreenToWorldPoint(pos);
        _mousePos.x -= LevelManager.Instance.Map.Position.x;
        _mousePos.y -= LevelManager.Instance.Map.Position.y;
        row = Mathf.RoundToInt(Mathf.Abs(_mousePos.y / Tiled.HEIGHT));//up to down
        col = Mathf.RoundToInt(Mathf.Abs(_mousePos.x / Tiled.WIDTH));//left to right
    }

    //尝试关闭引导
    private void TryCloseGuide()
    {
        EventDispatcher.Notify(GlobalEventsName.Events_CloseGuide);
        User.Instance.GuideType = ENGuideType.enNone;
    }
}

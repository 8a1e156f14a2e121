/*
 * Shows a loading screen whose progress bar eases toward 0.98 on its own until the end-loading
 * event closes it. ShowUI resets the bar and calls StartLoading, which turns on the loading
 * objects. When AndroidManager returns a JSON config, StartLoading also picks the tip text layout
 * and whether a red-packet marker rides along the bar. Tick eases the fill each frame while
 * m_IsStart is set and, for the New bar type, moves the marker to match. EndLoading closes the UI,
 * while GameStatusFailure only stops the fill and hides the bar parts.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICtrlLoading : UICtrlBase
{
    public GameObject Root;
    public GameObject ProgressRoot;
    public GameObject Loading;
    public Image Progress;
    public RectTransform MainRect;
    public RectTransform RedPack_rect;
    public GameObject RedPackGroup_obj;
    public GameObject State1;
    public GameObject State2;
    public Text State1_Tip_txt;
    public Text State2_Tip_txt;
    public GameObject Launch_text;
    public Button RightAgeBtn;
    /// <summary>
    /// Marker x position at full fill; Tick scales it by fillAmount, so a fill of 0.5 puts the
    /// marker at 475.
    /// </summary>
    private const float REDPACKET_MOVE_MAX_DIS = 950f;//进度上的移动最大距离
    private bool m_IsStart = false;
    private float m_lastFillAmount = 0f;//记录进度的改变
    /// <summary>
    /// Only New makes Tick move the red-packet marker; EndLoading resets it to Old.
    /// </summary>
    private LoadingBarType m_type = LoadingBarType.Old;
    private LoadingUIData m_loadingUIData;

    protected override void AddEvents()
    {
        //右上角年龄按钮
        RightAgeBtn.onClick.AddListener(OnClickRightAge);
        EventDispatcher.AddListener(GlobalEventsName.Events_EndLoading, EndLoading);
        //收到游戏退出
        EventDispatcher.AddListener(GlobalEventsName.Events_Receive_GameStatusFailure, GameStatusFailure);
    }
    protected override void RemoveEvents()
    {
        RightAgeBtn.onClick.RemoveListener(OnClickRightAge);
        EventDispatcher.RemoveListener(GlobalEventsName.Events_EndLoading, EndLoading);
        EventDispatcher.RemoveListener(GlobalEventsName.Events_Receive_GameStatusFailure, GameStatusFailure);
    }
    public override void ShowUI(object[] args)
    {
        base.ShowUI(args);
        m_IsStart = false;//加载进度停一会儿
        Progress.fillAmount = 0f; //加载进度条
        // StartLoading sets m_IsStart back to true, so the false set above lasts only until this
        // call.
        StartLoading();
    }
    private void OnClickRightAge()
    {
        AndroidManager.ClickRightAgeIcon();
    }
    //开始加载
    private void StartLoading()
    {
        m_IsStart = true;
        Progress.fillAmount = 0f;

        Root.SetActive(true);
        Loading.SetActive(true);
        Progress.gameObject.SetActive(true);
        ProgressRoot.SetActive(true);
        Launch_text.SetActive(true);

        // When the string is null or empty, the tip states, marker and bar type keep whatever they
        // held from the previous show.
        string confData = AndroidManager.GetLoadingUiConfig();
        if(!string.IsNullOrEmpty(confData))
        {
            // Deserialized again on each start; text_style 1 selects State1, and any other value
            // selects State2.
            m_loadingUIData = JsonConvertHelper.Convert<LoadingUIData>(confData);
            //提示文字
            if(m_loadingUIData.text_style == 1)
            {
                State1.SetActive(true);
                State2.SetActive(false);
                State1_Tip_txt.text = m_loadingUIData.text;
            }
            else
            {
                State1.SetActive(false);
                State2.SetActive(true);
                State2_Tip_txt.text = m_loadingUIData.text;
            }

            // Style 1 hides the marker and keeps the plain bar; any other value puts the marker
            // back at the bar start and lets Tick move it.
            if(m_loadingUIData.loading_bar_style == 1)
            {
                RedPackGroup_obj.SetActive(false);
                ChangeType(LoadingBarType.Old);
            }
            else
            {
                //重置红包位置
                RedPack_rect.anchoredPosition = new Vector2(0f, 0f);
                RedPackGroup_obj.SetActive(true);
                ChangeType(LoadingBarType.New);
            }
        }        
    }
    public void ChangeType(LoadingBarType type)
    {
        m_type = type;
    }
    //进度走满，关闭
    public void EndLoading()
    {
        m_IsStart = false;//加载进度停一会儿
        m_type = LoadingBarType.Old;
        // Because m_type is reset, a later show without config starts with the plain bar.
        UIManager.Instance.CloseUI<UICtrlLoading>();
    }
    //游戏状态回调下来为启动失败，就关闭loading相关
    public void GameStatusFailure()
    {
        m_IsStart = false;//加载进度停一会儿
        // Unlike EndLoading, the UI stays open, and Root and Launch_text stay active.
        Loading.SetActive(false);
        Progress.gameObject.SetActive(false);
        ProgressRoot.SetActive(false);
    }

    protected override void Tick()
    {
        //开始加载才走这里
        if (m_IsStart)
        {
            // Each frame covers deltaTime*2 of the remaining gap to 0.98, so the bar slows down
            // and never reaches full. At 60 fps from 0, the first frame gives about 0.98*0.033 ≈
            // 0.033.
            Progress.fillAmount = Mathf.Lerp(Progress.fillAmount, 0.98f, Time.deltaTime * 2f);
        }

        if(m_type == LoadingBarType.New)
        {
            //判断改变来移动红包，不管有没有改变，每帧都拿
            if(m_lastFillAmount != Progress.fillAmount)
            {
                // Only x follows the fill; y is forced to 0, and the position is written only on
                // frames where the fill moved.
                RedPack_rect.anchoredPosition = new Vector2(REDPACKET_MOVE_MAX_DIS * Progress.fillAmount,0);
            }
            m_lastFillAmount = Progress.fillAmount;
        }
    }
}

/*
 * Shows a guide panel for a compose effect type. ShowUI reads the type from args[0], picks a
 * picture, an icon and texts for it, and plays an opening clip. One second later
 * IsShowEffectGuideEnd turns true. A close-guide event then plays the closing clip and resumes the
 * current compose effect. Once that clip's length has passed in Tick, the panel is hidden and this
 * UI closes. Two independent timers in Tick drive these stages.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICtrlEffectGuid : UICtrlBase
{
    /// <summary>
    /// Cleared on each show and set again by Tick after SHOW_EFFECT_TIME.
    /// </summary>
    public static bool IsShowEffectGuideEnd;

    public Animation AreaGuide;
    public Image EffectGuideImg;
    public Image EffectIconImg;
    public Text EffectGuideTitle;
    public Text EffectGuideTips;
    public Text EffectGuideAllCounts;
    public Sprite[] EffectAreaGuideSprites;
    public Sprite[] EffectSameColorGuideSprites;
    public Sprite[] EffectSquareGuideSprites;
    public Sprite[] EffectGuideSprites;
    public Sprite[] EffectIconSprites;

    private const string AREA_GUIDE_OPEN_ANI = "Anim_UI_AreaGuide_open";
    private const string AREA_GUIDE_CLOSE_ANI = "Anim_UI_AreaGuide_close";

    private const float SHOW_EFFECT_TIME = 1;
    private bool m_ShowEffectGuideSwitch;
    private float m_ShowEffectGuideTimer;

    private bool m_AreaGuideTimerSwitch;
    private float m_AreaGuideTime;
    private float m_AreaGuideTimer;

    public override void ShowUI(object[] args)
    {
        base.ShowUI(args);
        OnShowEffectGuide((ENBlockerType)args[0]);
    }

    protected override void AddEvents()
    {
        // CloseGuide is driven by the global close-guide event, not by this class.
        EventDispatcher.AddListener(GlobalEventsName.Events_CloseGuide, CloseGuide);
    }

    protected override void RemoveEvents()
    {
        EventDispatcher.RemoveListener(GlobalEventsName.Events_CloseGuide, CloseGuide);
    }

    /// <summary>
    /// 处理道具说明
    /// </summary>
    private void OnShowEffectGuide(ENBlockerType type)
    {
        IsShowEffectGuideEnd = false;
        m_ShowEffectGuideSwitch = true;
        m_ShowEffectGuideTimer = 0;
        AreaGuide.gameObject.SetActive(true);

        // The type's MinCount selects which sprite in that type's array is shown.
        int minCount = LevelManager.Instance.ComposeDatas[(int)type].MinCount;
        if (type == ENBlockerType.enArea)
        {
            int index = 0;
            // The case of 8 with MaxCount over 100 must be tested before plain 8, since plain 8
            // maps to 3 instead of 4. A MinCount outside 5 to 10 keeps index 0.
            if (minCount == 8 && LevelManager.Instance.ComposeDatas[(int)type].MaxCount > 100) index = 4;
            else if (minCount == 5) index = 0;
            else if (minCount == 6) index = 1;
            else if (minCount == 7) index = 2;
            else if (minCount == 8) index = 3;
            else if (minCount == 9) index = 5;
            else if (minCount == 10) index = 6;

            EffectGuideImg.sprite = EffectAreaGuideSprites[index];
        }
        else if (type == ENBlockerType.enSameColor)
        {
            int index = 0;
            // Here 9 to 12 map to 0 to 3 and 7 maps to 4. Any other value keeps 0.
            if (minCount == 9) index = 0;
            else if (minCount == 10) index = 1;
            else if (minCount == 11) index = 2;
            else if (minCount == 12) index = 3;
            else if (minCount == 7) index = 4;

            EffectGuideImg.sprite = EffectSameColorGuideSprites[index];
        }
        else if (type == ENBlockerType.enSquare)
        {
            int index = 0;
            // Values 6 to 10 map to 0 to 4 in order. Other values keep 0.
            if (minCount == 6) index = 0;
            else if (minCount == 7) index = 1;
            else if (minCount == 8) index = 2;
            else if (minCount == 9) index = 3;
            else if (minCount == 10) index = 4;

            EffectGuideImg.sprite = EffectSquareGuideSprites[index];
        }

        // Icons are indexed by type minus 2, while the text and report calls use type minus 1. The
        // enum's numbering therefore fixes both offsets.
        EffectIconImg.sprite = EffectIconSprites[(int)type - 2];
        string[] tips = AndroidManager.GetPropGuideText((int)type - 1);
        EffectGuideTitle.text = tips[0];
        EffectGuideTips.text = tips[1];
        if (User.Instance.PropOptimizeInfoData.prop_count_optimize_enable)
        {
            // The last tips entry holds the count text. It is shown only when the prop-count
            // option is enabled; otherwise the field is blanked.
            EffectGuideAllCounts.text = tips[tips.Length - 1];
        }
        else
        {
            EffectGuideAllCounts.text = "";
        }

        AreaGuide.Play(AREA_GUIDE_OPEN_ANI);
        AndroidManager.PropGuideShow((int)type - 1);
    }

    public void CloseGuide()
    {
        // Does nothing when the panel is already hidden, as it is after Tick has finished closing
        // it.
        if (AreaGuide.gameObject.activeSelf)
        {
            AreaGuide.Play(AREA_GUIDE_CLOSE_ANI);
            m_AreaGuideTimerSwitch = true;
            // The close timer's length comes from the clip, so the UI closes when the closing
            // animation ends.
            m_AreaGuideTime = AreaGuide.GetClip(AREA_GUIDE_CLOSE_ANI).length;
            m_AreaGuideTimer = 0;
            if (LevelManager.Instance.CurComposeEffect != null)
            {
                LevelManager.Instance.CurComposeEffect.OnPlayCompose();
            }
        }
    }

    protected override void Tick()
    {
        if (m_ShowEffectGuideSwitch)
        {
            if (m_ShowEffectGuideTimer >= SHOW_EFFECT_TIME)
            {
                m_ShowEffectGuideSwitch = false;
                m_ShowEffectGuideTimer = 0;
                IsShowEffectGuideEnd = true;
            }
            else
            {
                m_ShowEffectGuideTimer += Time.fixedDeltaTime;
            }
        }

        // Runs only after CloseGuide. The panel is hidden before the UI closes, so a later
        // CloseGuide finds it inactive.
        if (m_AreaGuideTimerSwitch)
        {
            if (m_AreaGuideTimer >= m_AreaGuideTime)
            {
                AreaGuide.gameObject.SetActive(false);
                m_AreaGuideTimerSwitch = false;
                m_AreaGuideTimer = 0;
                UIManager.Instance.CloseUI<UICtrlEffectGuid>();
            }
            else
            {
                m_AreaGuideTimer += Time.fixedDeltaTime;
            }
        }
    }
}

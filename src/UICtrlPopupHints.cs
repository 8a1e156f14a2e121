/*
 * Shows the click-count praise popups and the level-passed popup, each started by an event and
 * timed down in Tick. ShowHint maps a click count onto a hint tier through configured ranges and
 * may play a tier sound. OnShowHint then activates the matching image from one of three sets,
 * updates a two-digit counter, plays the hint animation and raises LevelManager's IsShowPopHint
 * flag. ShowSuccessHint picks the wonderful or congratulations look from whether its argument is
 * zero, plays the pass animation and may spawn pooled fireworks. Tick counts each timer up to its
 * clip length, then clears the flag or hides the pass animation objects.
 */
using UnityEngine;
using UnityEngine.UI;

//好/厉害/牛掰！
public class UICtrlPopupHints : UICtrlBase
{
    /// <summary>
    /// Hints, OldHints and Hints_b are indexed by the ENDestroyHints value, so their order must
    /// follow that enum.
    /// </summary>
    public GameObject[] Hints;
    public GameObject[] OldHints;
    public Animation HintsAnimation;
    public Animation SuccessAnimation;

    public GameObject WonderfulImg_obj;
    public GameObject CongratulationsImg_obj;//再次闯关大师

    public Animation HintsAnimation_b;//点击提示动画
    public Animation SuccessAnimation_b;//通关成功动画
    public Image SucImg0_b;
    public Image SucImg1_b;
    public Sprite[] SucSprites_b;
    public GameObject[] Hints_b;

    /// <summary>
    /// Element 0 serves the classic hint style and element 1 the font_type 2 style.
    /// </summary>
    public NumInfo[] NumInfos;//点击计数图样
    /// <summary>
    /// Digit sprites, indexed by each counter digit from 0 to 9.
    /// </summary>
    public Sprite[] SucSprites_Num;

    private const string ANIMA_NAME = "Anim_PopupHints";
    private const string ANIMA_NAME_B = "Anim_PopupHints_b";
    private const string SUCC_ANIMA_NAME = "Anim_PopWonderfulHints";
    private const string SUCC_ANIMA_NAME_B = "Anim_PopWonderfulHints_b";

    /// <summary>
    /// The hint object on screen now, kept so the next hint can stop and hide it first.
    /// </summary>
    private GameObject m_CurShow;
    private bool m_HintSwitch;//提示开关
    private float m_HintTime;//提示计时
    private float m_HintTimer;//提示计时器
    private bool m_SuccessSwitch;//成功提示开关
    private float m_SuccessTime;//成功提示计时
    private float m_SuccessTimer;//成功提示计时器

    /// <summary>
    /// Starts with every classic and old hint image hidden.
    /// </summary>
    public override void ShowUI(object[] args)
    {
        for (int i = 0; i < OldHints.Length; ++i)
            OldHints[i].SetActive(false);
        for (int i = 0; i < Hints.Length; ++i)
            Hints[i].SetActive(false);
    }

    protected override void AddEvents()
    {
        EventDispatcher.AddListener<int, bool>(GlobalEventsName.Events_ShowHint, ShowHint);
        EventDispatcher.AddListener<int>(GlobalEventsName.Events_ShowSuccessHint, ShowSuccessHint);
    }

    /// <summary>
    /// Tiers are tested from the highest down. Any count at or above taibang_start is enGood with
    /// no upper bound, and the other tiers need start ≤ count ≤ end. For example, with
    /// taibang_start 20, a count of 25 becomes enGood before any other range is checked. A count in
    /// no range, such as one below cool_start, leaves enNone and shows nothing. With
    /// multi_sound_switch each tier plays its own sound, otherwise one of the shared enHint sounds.
    /// </summary>
    public void ShowHint(int desCount, bool isPlaySound)
    {
        var data = User.Instance.GetClickFeedBackCountEventData;
        bool isMulti = User.Instance.GetSoundConfigData.multi_sound_switch;
        ENDestroyHints hint = ENDestroyHints.enNone;
        if (desCount >= data.taibang_start)
        {
            if (isPlaySound)
                AudioManager.Instance.PlayCoreSound(isMulti ? ENSound.enGood : ENSound.enHint3);
            hint = ENDestroyHints.enGood;
        }
        else if (desCount >= data.shuai_start && desCount <= data.shuai_end)
        {
            if (isPlaySound)
                AudioManager.Instance.PlayCoreSound(isMulti ? ENSound.enHot : ENSound.enHint3);
            hint = ENDestroyHints.enIncredible;
        }
        else if (desCount >= data.geili_start && desCount <= data.geili_end)
        {
            if (isPlaySound)
                AudioManager.Instance.PlayCoreSound(isMulti ? ENSound.enGreat : ENSound.enHint3);
            hint = ENDestroyHints.enAwesome;
        }
        else if (desCount >= data.bucuo_start && desCount <= data.bucuo_end)
        {
            if (isPlaySound)
                AudioManager.Instance.PlayCoreSound(isMulti ? ENSound.enPerfect : ENSound.enHint1);
            hint = ENDestroyHints.enFabulous;
        }
        else if (desCount >= data.cool_start && desCount <= data.cool_end)
        {
            if (isPlaySound)
                AudioManager.Instance.PlayCoreSound(isMulti ? ENSound.enCool : ENSound.enHint2);
            hint = ENDestroyHints.enGreat;
        }
        if (hint != ENDestroyHints.enNone)
            OnShowHint(hint, desCount);
    }
    void OnShowHint(ENDestroyHints hint, int desCount)
    {
        // font_type 2 selects the _b image set, the second counter and the _b animation.
        bool isNew = User.Instance.EffectOptimizeInfoData.font_type == 2;
        // A still-visible earlier hint is stopped, rewound and hidden first, so the new one
        // restarts its animation from the start.
        if (m_CurShow != null && m_CurShow.activeSelf)
        {
            if (isNew)
            {
                HintsAnimation_b.Stop();
                HintsAnimation_b.Rewind();
            }
            else
            {
                HintsAnimation.Stop();
                HintsAnimation.Rewind();
            }
            m_CurShow.SetActive(false);
            m_CurShow = null;
        }
        int index = (int)hint;
        // Defaults to the classic set and first counter; in the classic style, a sound-config
        // font_type that is neither enOld nor enNew keeps Hints.
        GameObject[] items = Hints;
        NumInfo info = NumInfos[0];
        if (isNew)
        {
            info = NumInfos[1];
            items = Hints_b;
        }
        else
        {
            switch ((ENFontType)User.Instance.GetSoundConfigData.font_type)
            {
                case ENFontType.enOld:
                    items = OldHints;
                    break;
                case ENFontType.enNew:
                    {
                        items = Hints;
                    }
                    break;
            }
        }
        // A tier value past the end of the chosen set shows no image, but the counter and the
        // animation still run.
        if (index < items.Length)
        {
            m_CurShow = items[index];
            m_CurShow.SetActive(true);
        }
        //点击计数Icon显示 
        if (User.Instance.EffectOptimizeInfoData.click_number_switch)
        {
            // The counter objects are turned on only once; later hints just swap their sprites.
            if (!info.NumObj.activeSelf)
            {
                info.NumObj.SetActive(true);
                info.NumB.gameObject.SetActive(true);
            }
            // The counter has two digits; 37 gives tens 3 and units 7. From 100 on it shows 99.
            int shown = desCount > 99 ? 99 : desCount;
            int unit = shown % 10;
            info.NumB.sprite = SucSprites_Num[unit];
            // desCount and shown are above 9 together, so the tens digit appears only for counts
            // of 10 or more.
            if (desCount > 9)
            {
                int decade = shown / 10;
                info.NumA.sprite = SucSprites_Num[decade];
                info.NumA.gameObject.SetActive(true);
            }
            else
            {
                info.NumA.gameObject.SetActive(false);
            }
        }
        else if (info.NumObj.activeSelf)
        {
            info.NumObj.SetActive(false);
            info.NumB.gameObject.SetActive(false);
            info.NumA.gameObject.SetActive(false);
        }
        if (isNew)
        {
            //当 “点击计数图样_开关=开” 并且 “点击数量≥10 时才会播放。
            if (User.Instance.EffectOptimizeInfoData.click_number_switch && desCount >= 10)
            {
                string fireworkPath = GlobalResPath.FireworkPath;
                // The firework is popped from ResourcePool, shown and pushed back at once with 1.8
                // passed along; ShowSuccessHint passes the pass clip length in that same place.
                GameObject firework = ResourcePool.Instance.Pop(fireworkPath);
                firework.SetActive(true);
                ResourcePool.Instance.Push(fireworkPath, firework, 1.8f);
            }
            HintsAnimation_b.Play(ANIMA_NAME_B);
            // The clip length becomes the limit that Tick counts m_HintTimer toward.
            m_HintTime = HintsAnimation_b.GetClip(ANIMA_NAME_B).length;
        }
        else
        {
            HintsAnimation.Play(ANIMA_NAME);
            m_HintTime = HintsAnimation.GetClip(ANIMA_NAME).length;
        }
        // Stays true until Tick sees the timer reach m_HintTime. A new hint resets the timer, so
        // the flag then holds for a full clip again.
        LevelManager.Instance.IsShowPopHint = true;
        m_HintSwitch = true;
        m_HintTimer = 0f;
    }
    /// <summary>
    /// last == 0 selects the wonderful look and voice, SucSprites_b[1] in the _b style, and allows
    /// the fireworks; any other value selects congratulations.
    /// </summary>
    public void ShowSuccessHint(int last)
    {
        // pass_effect_switch, not font_type, chooses between the _b and classic pass animations.
        bool isNew = User.Instance.EffectOptimizeInfoData.pass_effect_switch;
        //通关成功 烟花大小不变
        if (isNew)
        {
            SuccessAnimation_b.gameObject.SetActive(true);
            //过关语音开关
            bool hasVoice = AndroidManager.HasLevelUpgradeVoice();
            if (last == 0)
            {
                SucImg0_b.sprite = SucSprites_b[1];
                SucImg1_b.sprite = SucSprites_b[1];
                if (hasVoice)
                {
                    AudioManager.Instance.PlayCoreSound(ENSound.enWonderful);
                }
            }
            else
            {
                SucImg0_b.sprite = SucSprites_b[0];
                SucImg1_b.sprite = SucSprites_b[0];
                if (hasVoice)
                {
                    AudioManager.Instance.PlayCoreSound(ENSound.enCongratulations);
                }
            }

            SuccessAnimation_b.Play(SUCC_ANIMA_NAME_B);
            m_SuccessTime = SuccessAnimation_b.GetClip(SUCC_ANIMA_NAME_B).length;
        }
        else
        {
            SuccessAnimation.gameObject.SetActive(true);
            //过关语音开关
            bool hasVoice = AndroidManager.HasLevelUpgradeVoice();

            if (last == 0)
            {
                WonderfulImg_obj.SetActive(true);
                CongratulationsImg_obj.SetActive(false);
                if (hasVoice)
                {
                    AudioManager.Instance.PlayCoreSound(ENSound.enWonderful);
                }
            }
            else
            {
                WonderfulImg_obj.SetActive(false);
                CongratulationsImg_obj.SetActive(true);
                if (hasVoice)
                {
                    AudioManager.Instance.PlayCoreSound(ENSound.enCongratulations);
                }
            }

            SuccessAnimation.Play(SUCC_ANIMA_NAME);
            m_SuccessTime = SuccessAnimation.GetClip(SUCC_ANIMA_NAME).length;
        }

        //好牛啊文本动效弹窗关键帧烟花特效
        if (User.Instance.EffectOptimizeInfoData.fireworks_switch && last == 0)
        {
            // Two separate switches can each spawn a firework, one from FireworkPath and one from
            // WonderfulFireworkPath, so both may play together.
            string fireworkPath = GlobalResPath.FireworkPath;
            GameObject firework = ResourcePool.Instance.Pop(fireworkPath);
            firework.SetActive(true);
            ResourcePool.Instance.Push(fireworkPath, firework, m_SuccessTime);
        }
        if (User.Instance.GameStatusData.fireworks_switch && last == 0)
        {
            string fireworkPath = GlobalResPath.WonderfulFireworkPath;
            GameObject firework = ResourcePool.Instance.Pop(fireworkPath);
            firework.SetActive(true);
            ResourcePool.Instance.Push(fireworkPath, firework, m_SuccessTime);
        }
        m_SuccessSwitch = true;
        m_SuccessTimer = 0f;
    }

    /// <summary>
    /// Each timer is compared before deltaTime is added, so it finishes one tick after reaching its
    /// limit. For example, a 1.0 s clip at 60 fps ends on roughly the 61st tick.
    /// </summary>
    protected override void Tick()
    {
        if (m_SuccessSwitch)
        {
            if (m_SuccessTimer >= m_SuccessTime)
            {
                m_SuccessSwitch = false;
                m_SuccessTimer = 0f;

                // Both pass animation objects are hidden, whichever style was shown.
                SuccessAnimation.gameObject.SetActive(false);
                SuccessAnimation_b.gameObject.SetActive(false);
            }
            else
            {
                m_SuccessTimer += Time.deltaTime;
            }
        }

        if (m_HintSwitch)
        {
            if (m_HintTimer >= m_HintTime)
            {
                m_HintSwitch = false;
                m_HintTimer = 0f;

                LevelManager.Instance.IsShowPopHint = false;
            }
            else
            {
                m_HintTimer += Time.deltaTime;
            }
        }
    }

    protected override void RemoveEvents()
    {
        EventDispatcher.RemoveListener<int, bool>(GlobalEventsName.Events_ShowHint, ShowHint);
        EventDispatcher.RemoveListener<int>(GlobalEventsName.Events_ShowSuccessHint, ShowSuccessHint);
    }
}

/*
 * Shows the player's MaxLevel in a one-shot animation and then closes itself. ShowUI starts the
 * clip and records its length, and Tick adds frame time until that length is reached. The static
 * IsShowLevelNumEnd stays false for the whole run, so other code can poll it to wait for the
 * display to end.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICtrlBeginLevel : UICtrlBase
{
    /// <summary>
    /// Starts true, so code that polls it before the first ShowUI sees nothing pending.
    /// </summary>
    public static bool IsShowLevelNumEnd = true;
    public Animation LevelNumAni;
    public Text LevelTxt;

    private const string LEVEL_NUM_ANI = "Anim_UI_LevelNum";

    private float m_ShowLevelNumTime = 2;
    private bool m_ShowLevelNumAniSwitch;
    private float m_ShowLevelNumTimer;

    public override void ShowUI(object[] args)
    {
        base.ShowUI(args);
        ShowBeginLevel();
    }

    private void ShowBeginLevel()
    {
        m_ShowLevelNumAniSwitch = true;
        IsShowLevelNumEnd = false;
        LevelNumAni.gameObject.SetActive(true);
        LevelTxt.text = User.Instance.MaxLevel.ToString();
        LevelNumAni.Play(LEVEL_NUM_ANI);
        // The default of 2 seconds is replaced by the clip's real length, so closing follows the
        // animation.
        m_ShowLevelNumTime = LevelNumAni.GetClip(LEVEL_NUM_ANI).length;
    }

    protected override void Tick()
    {
        if (m_ShowLevelNumAniSwitch)
        {
            if (m_ShowLevelNumTimer >= m_ShowLevelNumTime)
            {
                m_ShowLevelNumAniSwitch = false;
                m_ShowLevelNumTimer = 0;
                IsShowLevelNumEnd = true;
                UIManager.Instance.CloseUI<UICtrlBeginLevel>();
            }
            else
            {
                m_ShowLevelNumTimer += Time.deltaTime;
            }
        }
    }
}

/*
 * Shows the end-of-game bonus. ShowUI passes the remaining piece count (args[0]) and the bonus
 * score (args[1]), writes them into two labels and uses the score to pick one of two clips. For a
 * positive score, Tick launches a flying score effect from the score label half a second in. Tick
 * closes the UI once the chosen clip's length has passed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class UICtrlEndScoreTips : UICtrlBase
{
    public Animation GameEndTips_ani;
    public Text GameEndScoreText;
    public Text GameEndNumText;

    private const string SCORE_TIPS_ANI1 = "Anim_UI_ScoreTips_1";
    private const string SCORE_TIPS_ANI2 = "Anim_UI_ScoreTips_2";

    private bool m_ScoreTipsSwitch;
    private bool m_FlyScoreSwitch;
    private float m_ScoreTipsTimer;
    private float m_ScoreTipsTime;
    private int m_Score;

    /// <summary>
    /// These builders are reused across shows and cleared before each use.
    /// </summary>
    StringBuilder m_ScoreBuilder = new StringBuilder();
    StringBuilder m_NumBuilder = new StringBuilder();

    public override void ShowUI(object[] args)
    {
        base.ShowUI(args);
        OnShowEndScoreTips((int)args[0], (int)args[1]);
    }

    private void OnShowEndScoreTips(int count, int score)
    {
        m_ScoreTipsSwitch = true;
        m_FlyScoreSwitch = false;
        m_ScoreTipsTimer = 0;

        m_ScoreBuilder.Clear();
        m_ScoreBuilder.Append("奖励");
        m_ScoreBuilder.Append(score);
        m_ScoreBuilder.Append("分");
        GameEndScoreText.text = m_ScoreBuilder.ToString();

        m_NumBuilder.Clear();
        m_NumBuilder.Append("剩余");
        m_NumBuilder.Append(count);
        m_NumBuilder.Append("个棋子");
        GameEndNumText.text = m_NumBuilder.ToString();

        m_Score = score;

        // A score of zero or less is shown in pale violet with the second clip, and the fly effect
        // never launches.
        if (score > 0)
        {
            GameEndScoreText.color = Color.yellow;
            GameEndTips_ani.Play(SCORE_TIPS_ANI1);
            m_ScoreTipsTime = GameEndTips_ani.GetClip(SCORE_TIPS_ANI1).length;
        }
        else
        {
            GameEndScoreText.color = new Color(0.746f, 0.698f, 0.949f, 1);
            GameEndTips_ani.Play(SCORE_TIPS_ANI2);
            m_ScoreTipsTime = GameEndTips_ani.GetClip(SCORE_TIPS_ANI2).length;
        }
    }

    protected override void Tick()
    {
        if (m_ScoreTipsSwitch)
        {
            // m_FlyScoreSwitch makes the effect fire once per show, even though the timer stays
            // past 0.5 on later ticks.
            if (!m_FlyScoreSwitch && m_Score > 0 && m_ScoreTipsTimer >= 0.5f)
            {
                m_FlyScoreSwitch = true;
                LevelManager.Instance.ShowScoreEffect(GameEndScoreText.transform.position, m_Score, true);
            }

            // If the clip is shorter than 0.5 seconds, the UI closes before any effect fires.
            if (m_ScoreTipsTimer >= m_ScoreTipsTime)
            {
                m_ScoreTipsSwitch = false;
                m_ScoreTipsTimer = 0;
                UIManager.Instance.CloseUI<UICtrlEndScoreTips>();
            }
            else
            {
                m_ScoreTipsTimer += Time.fixedDeltaTime;
            }
        }
    }
}

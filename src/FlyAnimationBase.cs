using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A flying score: shows the number, waits WaitFly, flies from StartPos to EndPos and calls back.
/// </summary>
public class FlyAnimationBase : MonoBehaviour
{
    private const float FLY_TIME = 0.5f;

    public Text ScoreText;

    protected CollectData m_Data;
    private float m_Timer;
    private bool m_IsFly;

    public virtual void InitAnimation(int score, CollectData data)
    {
        m_Data = data;
        m_Timer = 0f;
        m_IsFly = true;
        ScoreText.text = "+" + score;
        transform.position = data.StartPos;
    }

    void Update()
    {
        if (!m_IsFly)
        {
            return;
        }
        m_Timer += Time.deltaTime;
        if (m_Timer < m_Data.WaitFly)
        {
            return;
        }
        float t = Mathf.Lerp(0f, 1f, (m_Timer - m_Data.WaitFly) / FLY_TIME);
        transform.position = m_Data.StartPos + (m_Data.EndPos - m_Data.StartPos) * t;
        // A score that need not arrive calls back as soon as it sets off.
        if (t >= 1f || !m_Data.NeedArrive)
        {
            m_IsFly = false;
            m_Data.CallBack?.Invoke();
        }
    }
}

using UnityEngine;

/// <summary>
/// A flying coin, red packet or ingot icon: flies to the end, calls back and goes back to the pool.
/// </summary>
public class FlyCoins : MonoBehaviour
{
    private const float FLY_TIME = 1f;

    public SpriteRenderer Icon;

    private FlyCoinsAniStruct m_Data;
    private Vector3 m_Start;
    private float m_Timer;
    private bool m_IsFly;

    public void InitAnimation(FlyCoinsAniStruct data)
    {
        m_Data = data;
        m_Start = transform.position;
        m_Timer = 0f;
        m_IsFly = true;
        Icon.sprite = ResourceManager.Instance.IconTableAsset.GetIcon(data.Id);
    }

    void Update()
    {
        if (!m_IsFly)
        {
            return;
        }
        m_Timer += Time.deltaTime;
        float t = Mathf.Lerp(0f, 1f, m_Timer / FLY_TIME);
        transform.position = m_Start + (m_Data.EndPos - m_Start) * t;
        if (t >= 1f)
        {
            m_IsFly = false;
            m_Data.CallBack?.Invoke();
            ResourcePool.Instance.Push(GlobalResPath.FlyCoinPath, gameObject);
        }
    }
}

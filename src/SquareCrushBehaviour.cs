using System;
using UnityEngine;

/// <summary>
/// One flight of the square effect: leaves the origin after index * FLY_INTERVAL, calls onBang as it
/// leaves and onArrived with the target's guid on arrival.
/// </summary>
public class SquareCrushBehaviour : MonoBehaviour
{
    private const float FLY_TIME = 0.6f;
    private const float FLY_INTERVAL = 0.1f;

    public bool IsLeftCenter { get; set; }

    private Tiled m_Target;
    private Action<int> m_OnArrived;
    private Action m_OnBang;
    private Vector3 m_Start;
    private float m_Delay;
    private float m_Timer;
    private bool m_IsFly;
    private bool m_IsBang;

    public void InitSquareData(Tiled target, Action<int> onArrived, int index, Action onBang)
    {
        m_Target = target;
        m_OnArrived = onArrived;
        m_OnBang = onBang;
        m_Start = transform.position;
        m_Delay = index * FLY_INTERVAL;
        m_Timer = 0f;
        m_IsFly = true;
        m_IsBang = false;
        // Left of the board's middle column.
        IsLeftCenter = target.Position.x < LevelManager.Instance.Map.Position.x + (TiledMap.COLS - 1) * Tiled.WIDTH / 2;
    }

    void Update()
    {
        if (!m_IsFly)
        {
            return;
        }
        m_Timer += Time.deltaTime;
        if (m_Timer < m_Delay)
        {
            return;
        }
        if (!m_IsBang)
        {
            m_IsBang = true;
            m_OnBang?.Invoke();
        }
        float t = Mathf.Lerp(0f, 1f, (m_Timer - m_Delay) / FLY_TIME);
        transform.position = m_Start + (m_Target.Position - m_Start) * t;
        if (t >= 1f)
        {
            m_IsFly = false;
            m_OnArrived?.Invoke(m_Target.Guid);
        }
    }
}

/*
 * Holds one Camera reference behind a lazily created singleton: Attach stores it and Camera2D
 * returns it, which is null until Attach has run; constructing a manager directly also replaces
 * the instance.
 */
using UnityEngine;

/// <summary>
/// Camera管理器
/// </summary>
public class CameraManager
{
    static CameraManager m_Instance;
    public static CameraManager Instance {
        get {
            if (m_Instance == null) {
                m_Instance = new CameraManager();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// 惯用实例化
    /// </summary>
    public CameraManager()
    {
        m_Instance = this;
    }

    Camera m_2d;
    public Camera Camera2D
    {
        get
        {
            return m_2d;
        }
    }

    public void Attach(Camera camera)
    {
        m_2d = camera;
    }
}

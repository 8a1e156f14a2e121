/*
 * Widens the orthographic map camera at startup so that at least 10.8 world units fit across the
 * screen, and stores the extra half-height in OffsetY.
 */
using UnityEngine;

public class CameraAdapter : MonoBehaviour
{
    /// <summary>
    /// 基准宽度
    /// </summary>
    private const float BaseWidth = 10.8f;

    /// <summary>
    /// 基准高度
    /// </summary>
    private const float BaseHeight = 19.2f;

    /// <summary>
    /// Y轴偏移
    /// </summary>
    public float OffsetY = 0f;

    /// <summary>
    /// 地图相机
    /// </summary>
    public Camera MapCamera;

    void Start()
    {
        float orthographicSize = MapCamera.orthographicSize;
        float backOrthographicSize = orthographicSize;
        float screenScale = Screen.width * 1f / Screen.height;
        
        // On a 1080x2400 screen (aspect 0.45) with size 9.6, the visible width is 8.64, so size
        // becomes 12 and OffsetY 2.4; wider screens leave both unchanged.
        if(orthographicSize * 2 * screenScale < BaseWidth)
        {
            orthographicSize = BaseWidth / (2 * screenScale);
            MapCamera.orthographicSize = orthographicSize;
            OffsetY = orthographicSize - backOrthographicSize;
        }
    }
}

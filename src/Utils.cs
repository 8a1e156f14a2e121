/*
 * Stateless helpers: a near-zero test for floats, an in-place integer quicksort, and conversions
 * from world points to UI-local coordinates and to top-left screen coordinates.
 */
using UnityEngine;
using System.Collections.Generic;

public class Utils
{
    /// <summary>
    /// True within 0.01 of zero, inclusive: 0.01 passes and 0.011 does not.
    /// </summary>
    public static bool IsZero(float val) {
        if (val >= -0.01 && val <= 0.01)
        {
            return true;
        }
        else {
            return false;
        }
    }

    /// <summary>
    /// Sorts list[low..high] inclusive and in place, so a whole list is QuickSort(list, 0,
    /// list.Count - 1); an empty list gives high -1 and returns at once.
    /// </summary>
    public static void QuickSort(List<int> list, int low , int high) {
        if (high <= low) return;
       
        int start = low;
        int end = high + 1;
        int pivot = list[low];
        // A Hoare partition around list[low]. For [3, 1, 2], start runs to 2 and stops at high,
        // end stops at 2 and the indexes meet, so 3 swaps with list[2] to give [2, 1, 3], and the
        // ranges 0..1 and 3..2 recurse.
        while (true)
        {
            while (list[++start] < pivot) if (start == high) break;
            while (list[--end] > pivot) if (end == low) break;
            if (start < end)
            {
                int temp = list[start];
                list[start] = list[end];
                list[end] = temp;
            }
            else
            {
                int temp = list[low];
                list[low] = list[end];
                list[end] = temp;
                QuickSort(list, low, end - 1);
                QuickSort(list, end + 1, high);
                break;
            }
        }
    }

    /// <summary>
    /// 2dui 坐标变换
    /// </summary>
    /// <param name="rootRect"></param>
    /// <param name="rect"></param>
    /// <returns></returns>
    public static Vector3 Get2DRectPos(RectTransform rootRect, RectTransform rect)
    {
        Vector3 rPos = CameraManager.Instance.Camera2D.WorldToScreenPoint(rect.position);
        Vector2 p;
        // If the screen point can't be mapped into rootRect the result is Vector3.zero, which
        // looks the same as a point on rootRect's pivot.
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(rootRect, rPos, CameraManager.Instance.Camera2D, out p))
        {
            return p;
        }
        return Vector3.zero;
    }

    /// <summary>
    /// 2dui 坐标变换
    /// </summary>
    /// <param name="rootRect"></param>
    /// <param name="pos"></param>
    /// <returns></returns>
    public static Vector3 Get2DRectPos(RectTransform rootRect, Vector3 pos)
    {
        // The same conversion as the overload above, starting from a world position instead of a
        // RectTransform.
        Vector3 rPos = CameraManager.Instance.Camera2D.WorldToScreenPoint(pos);
        Vector2 p;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(rootRect, rPos, CameraManager.Instance.Camera2D, out p))
        {
            return p;
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Moves a center-origin, y-up point to a top-left origin with y pointing down: on a 1080x1920
    /// screen, (100, 200) becomes (640, 760). The halving uses integer division, so odd screen
    /// sizes round down.
    /// </summary>
    public static Vector2 GetAndroidScreenPos(Vector2 unityV3) {
        unityV3.x = unityV3.x + Screen.width / 2;
        unityV3.y = -(unityV3.y  - Screen.height / 2);
        return unityV3;
    }  
}

// Stand-in for the Unity engine: touch input fed by the host's part, 2D point physics on layers,
// the orthographic camera's maths and UI rectangles. Not the engine; only what the game calls.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        private static bool s_Touched;
        private static Touch s_Touch;

        public static int touchCount { get { return s_Touched ? 1 : 0; } }
        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// The phone's touch at a screen pixel (y up, as Unity counts it), for the next frame only.
        /// </summary>
        public static void Tap(float x, float y)
        {
            s_Touched = true;
            s_Touch = new Touch { position = new Vector2(x, y), phase = TouchPhase.Began };
            mousePosition = new Vector3(x, y, 0);
        }

        public static Touch GetTouch(int index)
        {
            return s_Touch;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return s_Touched;
        }

        internal static void EndFrame()
        {
            s_Touched = false;
        }
    }

    public static class LayerMask
    {
        private static readonly Dictionary<string, int> s_Layers = new Dictionary<string, int> { { "Default", 0 }, { "UI", 5 }, { "Block", 8 } };

        public static int NameToLayer(string layerName)
        {
            int layer;
            return s_Layers.TryGetValue(layerName, out layer) ? layer : -1;
        }
    }

    public class Collider2D : Behaviour
    {
        internal virtual bool OverlapPoint(Vector2 point)
        {
            return false;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override bool OverlapPoint(Vector2 point)
        {
            Vector3 center = transform.position;
            return Mathf.Abs(point.x - center.x) <= size.x / 2 && Mathf.Abs(point.y - center.y) <= size.y / 2;
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// The first active collider on a layer in the mask that holds the point.
        /// </summary>
        public static Collider2D OverlapPoint(Vector2 point, int layerMask)
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
                {
                    continue;
                }
                foreach (Collider2D collider in go.GetComponents<Collider2D>())
                {
                    if (collider.enabled && collider.OverlapPoint(point))
                    {
                        return collider;
                    }
                }
            }
            return null;
        }
    }

    /// <summary>
    /// An orthographic camera looking down at its transform's position.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        private float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 center = transform.position;
            return new Vector3(center.x + (position.x - Screen.width / 2f) * UnitsPerPixel, center.y + (position.y - Screen.height / 2f) * UnitsPerPixel, 0);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 center = transform.position;
            return new Vector3((position.x - center.x) / UnitsPerPixel + Screen.width / 2f, (position.y - center.y) / UnitsPerPixel + Screen.height / 2f, 0);
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// The UI spans the screen with its origin at the centre; the point is made relative to
        /// the rectangle's position there.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 origin = rect.position;
            localPoint = new Vector2(screenPoint.x - Screen.width / 2f - origin.x, screenPoint.y - Screen.height / 2f - origin.y);
            return true;
        }
    }
}

// Stand-in for the Unity engine: objects, components and transforms, with Unity's activation and
// life-cycle calls. Not the engine; only what the game calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        protected string m_Name = "";

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Engine.Clone(original);
        }

        public static void DontDestroyOnLoad(Object target)
        {
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_IsAsset;
        private bool m_Active = true;
        private Transform m_Transform;

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool isAsset)
        {
            m_Name = name;
            m_IsAsset = isAsset;
            m_Transform = new Transform();
            Attach(m_Transform);
            if (!isAsset)
            {
                Engine.Register(this);
            }
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public int layer { get; set; }
        public bool activeSelf { get { return m_Active; } }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = m_Transform.parent;
                return m_Active && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (m_Active == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            m_Active = value;
            Engine.ActivationChanged(this, was);
        }

        internal void SetActiveQuiet(bool value)
        {
            m_Active = value;
        }

        internal void ReplaceTransform(Transform transform)
        {
            m_Components.Remove(m_Transform);
            transform.m_GameObject = this;
            m_Components.Insert(0, transform);
            m_Transform = transform;
        }

        internal void Attach(Component component)
        {
            component.m_GameObject = this;
            m_Components.Add(component);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            if (component is Transform transform)
            {
                // A RectTransform takes the place of the plain Transform, as in Unity.
                transform.CopyFrom(m_Transform);
                ReplaceTransform(transform);
                return transform;
            }
            Attach(component);
            if (!m_IsAsset && activeInHierarchy)
            {
                Engine.Wake(component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in m_Components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component component in m_Components)
            {
                if (component is T item)
                {
                    found.Add(item);
                }
            }
            return found.ToArray();
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        /// <summary>
        /// Calls the named method on every component that has it, as the host's UnitySendMessage does.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in m_Components.ToArray())
            {
                var method = Engine.FindMethod(component.GetType(), methodName);
                if (method != null)
                {
                    object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
                    Engine.Call(component, method, args);
                }
            }
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

        public T[] GetComponents<T>()
        {
            return m_GameObject.GetComponents<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this);
        }
    }

    public class Transform : Component
    {
        private Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        /// <summary>
        /// World position: no rotation or scale, so the parent's position plus the local one.
        /// </summary>
        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
            set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            m_Parent?.m_Children.Remove(this);
            m_Parent = parent;
            parent?.m_Children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
            Engine.ActivationChanged(gameObject, was);
        }

        internal void SetParentQuiet(Transform parent)
        {
            m_Parent = parent;
            parent.m_Children.Add(this);
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.m_Children.Find(child => child.name == part);
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        internal void CopyFrom(Transform other)
        {
            localPosition = other.localPosition;
            localScale = other.localScale;
            m_Parent = other.m_Parent;
            if (m_Parent != null)
            {
                m_Parent.m_Children[m_Parent.m_Children.IndexOf(other)] = this;
            }
            m_Children.AddRange(other.m_Children);
            foreach (Transform child in m_Children)
            {
                child.m_Parent = this;
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
    }
}

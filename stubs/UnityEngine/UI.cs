// Stand-in for Unity's UI: Text, Image and Button with its click event. Not the engine.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> m_Listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            m_Listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            m_Listeners.Remove(call);
        }

        public void RemoveAllListeners()
        {
            m_Listeners.Clear();
        }

        public void Invoke()
        {
            foreach (UnityAction call in m_Listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour, IShown
    {
        public string text = "";
        public Color color = Color.white;

        public string Shown()
        {
            return string.IsNullOrEmpty(text) ? null : "text \"" + text + "\"";
        }
    }

    public class Image : Behaviour, IShown
    {
        public Sprite sprite;
        public float fillAmount = 1f;

        public string Shown()
        {
            if (sprite == null && fillAmount >= 1f)
            {
                return null;
            }
            string fill = fillAmount < 1f ? string.Format(CultureInfo.InvariantCulture, " fill {0:0.00}", fillAmount) : "";
            return "image" + (sprite == null ? "" : " " + sprite.name) + fill;
        }
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        private readonly ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public bool interactable = true;

        public ButtonClickedEvent onClick { get { return m_OnClick; } }
    }
}

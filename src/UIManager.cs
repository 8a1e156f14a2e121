/*
 * Opens and hides UI panels. Each panel type is instantiated once under the root given to Init and
 * cached by type, and later opens show it again with new arguments.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI管理器
/// </summary>
public class UIManager
{
    private const string UI_PATH = "prefabs/ui/";

    static UIManager m_Instance;
    public static UIManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new UIManager();
            }
            return m_Instance;
        }
    }

    private Transform m_UIRoot;
    private Dictionary<Type, UICtrlBase> m_UIs = new Dictionary<Type, UICtrlBase>();

    public UIManager()
    {
        m_Instance = this;
    }

    public void Init(Transform uiRoot)
    {
        m_UIRoot = uiRoot;
    }

    /// <summary>
    /// Each panel is loaded once, from prefabs/ui/ and its class name, and reused afterwards.
    /// </summary>
    public T OpenUI<T>(object[] args = null) where T : UICtrlBase
    {
        UICtrlBase ui;
        if (!m_UIs.TryGetValue(typeof(T), out ui))
        {
            GameObject obj = GameObject.Instantiate(ResourceManager.Instance.LoadAsset<GameObject>(UI_PATH + typeof(T).Name));
            // false keeps the prefab's local layout instead of its world position.
            obj.transform.SetParent(m_UIRoot, false);
            ui = obj.GetComponent<T>();
            m_UIs.Add(typeof(T), ui);
        }
        ui.gameObject.SetActive(true);
        // ShowUI runs on every open, including when a cached panel is reopened.
        ui.ShowUI(args);
        return (T)ui;
    }

    public void CloseUI<T>() where T : UICtrlBase
    {
        UICtrlBase ui;
        if (m_UIs.TryGetValue(typeof(T), out ui))
        {
            // Closing only hides the panel; it stays cached, and a type never opened is ignored.
            ui.gameObject.SetActive(false);
        }
    }
}

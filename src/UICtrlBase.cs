using UnityEngine;

/// <summary>
/// Base of every panel: events are added while the panel is open and removed when it closes, and
/// Tick runs every frame while it is open.
/// </summary>
public class UICtrlBase : MonoBehaviour
{
    public virtual void ShowUI(params object[] args)
    {
    }

    protected virtual void AddEvents()
    {
    }

    protected virtual void RemoveEvents()
    {
    }

    protected virtual void Tick()
    {
    }

    void OnEnable()
    {
        AddEvents();
    }

    void OnDisable()
    {
        RemoveEvents();
    }

    void Update()
    {
        Tick();
    }
}

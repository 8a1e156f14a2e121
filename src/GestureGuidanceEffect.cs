using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A gesture guidance hand with its optional flash.
/// </summary>
public class GestureGuidanceEffect : MonoBehaviour
{
    public Image Hand;
    public GameObject Flash;

    /// <summary>
    /// The hand sits on its new parent and follows it.
    /// </summary>
    public void SetParent(RectTransform parent)
    {
        transform.SetParent(parent, false);
        transform.localPosition = Vector3.zero;
    }

    public void SetPos(Vector3 pos)
    {
        transform.localPosition = pos;
    }

    public void SetEffectActive(bool active)
    {
        Flash.SetActive(active);
    }

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }
}

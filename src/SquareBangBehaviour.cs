using UnityEngine;

/// <summary>
/// The bang on a square effect's target: plays when Events_OnSquareBang names its tile.
/// </summary>
public class SquareBangBehaviour : MonoBehaviour
{
    private const string BANG_ANIMA = "Anim_SquareBang";

    public Animation Animation;

    private int m_Guid = -1;

    public void OnInitData(int guid)
    {
        m_Guid = guid;
    }

    void OnEnable()
    {
        EventDispatcher.AddListener<int>(GlobalEventsName.Events_OnSquareBang, OnSquareBang);
    }

    void OnDisable()
    {
        EventDispatcher.RemoveListener<int>(GlobalEventsName.Events_OnSquareBang, OnSquareBang);
    }

    private void OnSquareBang(int guid)
    {
        if (guid == m_Guid)
        {
            Animation.Play(BANG_ANIMA);
        }
    }
}

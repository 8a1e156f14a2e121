using UnityEngine;

/// <summary>
/// Flying score whose look follows the host's collection effect: States holds one object per
/// ENCollectEffect value.
/// </summary>
public class FlyAnimationNum : FlyAnimationBase
{
    public GameObject[] States;

    public void ChangeState(ENCollectEffect type)
    {
        for (int i = 0; i < States.Length; i++)
        {
            States[i].SetActive(i == (int)type);
        }
    }
}

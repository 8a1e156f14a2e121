/*
 * An area blocker that plays its idle clip when it is created and, the first time tips are
 * requested, attaches a pooled hint effect to its block.
 */
using UnityEngine;

public class AreaBlocker : Blocker
{
    /// <summary>
    /// Name of the clip that the reset case plays on the view's Animation component.
    /// </summary>
    private const string RESET_ANIMA = "Anim_area_idle";

    private AreaBlocerMono m_SelfMono;

    public override ENBlockerType BlockerType
    {
        get
        {
            return ENBlockerType.enArea;
        }
    }

    public override void OnCreate()
    {
        // OnCreate requires the view to be an AreaBlocerMono, because the reset call just below
        // dereferences m_SelfMono.
        m_SelfMono = m_Mono as AreaBlocerMono;

        PlayAnimation(ENBlockerAnima.enReset);
    }

    public override void PlayAnimation(ENBlockerAnima anima)
    {
        switch (anima)
        {
            case ENBlockerAnima.enReset:
                {
                    m_SelfMono.Animation.Play(RESET_ANIMA);
                }
                break;
            case ENBlockerAnima.enTips:
                {
                    // Only the first tips request pops a hint, and later requests leave the
                    // existing effect in place.
                    if (m_Hint == null)
                    {
                        m_Hint = ResourcePool.Instance.Pop(GlobalResPath.EffectHint);

                        // A pooled object may come back inactive and parented under the pool root,
                        // so the hint is reparented without keeping its world position, centered
                        // on the block and switched on.
                        m_Hint.transform.SetParent(m_Block.transform, false);
                        m_Hint.transform.localPosition = Vector3.zero;
                        m_Hint.SetActive(true);
                    }
                }
                break;
            default:
                break;
        }
    }
}

/*
 * Holds the sprite and Animation references that blocker logic drives on a block view.
 */
using UnityEngine;

public class BlocerMono : MonoBehaviour
{
    public SpriteRenderer Icon;
    public Animation Animation;
}

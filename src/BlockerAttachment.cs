/*
 * Sets its sprite from the shared icon table, looked up by iconId.
 */
using UnityEngine;

public class BlockerAttachment : MonoBehaviour
{
    public SpriteRenderer sprRenderer;

    public void Init(int iconId)
    {
        sprRenderer.sprite = ResourceManager.Instance.IconTableAsset.GetIcon(iconId);
    }
}

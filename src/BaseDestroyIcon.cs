/*
 * Swaps the renderer's material texture for Textures[color], indexed directly by color.
 */
using UnityEngine;

public class BaseDestroyIcon : MonoBehaviour
{
    public Renderer Renderer;
    public Texture[] Textures;

    public void ChangeIconByColor(int color)
    {
        Renderer.material.mainTexture = Textures[color];
    }
}

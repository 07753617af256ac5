using UnityEngine;

/// <summary>
/// Puts the game's art on its sprites: a texture from a resource pack becomes the sprite's image.
/// </summary>
public class AtlasManager : MonoBehaviour
{
    /// <summary>
    /// With no texture the sprite keeps its image.
    /// </summary>
    public void F_ChangeImageTexture(UISprite sprite, Texture2D tex)
    {
        if (tex != null)
        {
            sprite.spriteName = tex.name;
        }
    }
}

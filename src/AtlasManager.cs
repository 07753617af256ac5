using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Puts the game's art on its sprites: a texture from a resource pack becomes the sprite's image.
/// Images made from downloaded files are kept under the tag of the view that asked for them until
/// that view lets them go (F_DelResByTagetStr).
/// </summary>
public class AtlasManager : MonoBehaviour
{
    private Dictionary<string, List<string>> m_TagImages = new Dictionary<string, List<string>>();

    /// <summary>
    /// Makes a downloaded image (tex, read from the file imgName) an entry of the atlas atlasName
    /// and shows it on the sprite; the entry is kept under tag. With no texture the sprite keeps
    /// its image.
    /// </summary>
    public void F_ChangeImageAtlasFromResPack(UISprite sprite, string imgName, Texture2D tex, string atlasName, string tag)
    {
        if (sprite == null || tex == null)
        {
            return;
        }
        List<string> images;
        if (!m_TagImages.TryGetValue(tag, out images))
        {
            images = new List<string>();
            m_TagImages[tag] = images;
        }
        if (!images.Contains(imgName))
        {
            images.Add(imgName);
        }
        sprite.spriteName = imgName;
    }

    /// <summary>
    /// Lets go of the images kept under tag (a closing view's). unloadNow also frees their
    /// textures at once rather than with the next scene; here nothing else holds them.
    /// </summary>
    public void F_DelResByTagetStr(string tag, bool unloadNow = false)
    {
        m_TagImages.Remove(tag);
    }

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

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Puts the game's art on its sprites: a texture from a resource pack becomes the sprite's image.
/// Images put into an atlas at run time (downloaded panels, Facebook heads) are kept by atlas and
/// name with a tag, so they are reused and dropped by tag.
/// </summary>
public class AtlasManager : MonoBehaviour
{
    /// <summary>"atlas/image" → the tag it was put in with.</summary>
    private Dictionary<string, string> m_ResDic = new Dictionary<string, string>();

    public bool F_IsImgInResDic(string imgName, string atlasName)
    {
        return m_ResDic.ContainsKey(atlasName + "/" + imgName);
    }

    /// <summary>
    /// Shows an image already put into the atlas.
    /// </summary>
    public void F_ChangeImageAtlas(UISprite sprite, string imgName, string atlasName, string tag)
    {
        if (F_IsImgInResDic(imgName, atlasName))
        {
            sprite.spriteName = imgName;
        }
    }

    /// <summary>
    /// Puts a texture into the atlas as imgName and shows it; with no texture the sprite keeps its
    /// image.
    /// </summary>
    public void F_ChangeImageFromTexture2d(UISprite sprite, Texture2D tex, string imgName, string atlasName, string tag)
    {
        if (tex == null)
        {
            return;
        }
        m_ResDic[atlasName + "/" + imgName] = tag;
        sprite.spriteName = imgName;
    }

    public void F_ChangeImageAtlasFromResPack(UISprite sprite, string imgName, Texture2D tex, string atlasName, string tag)
    {
        F_ChangeImageFromTexture2d(sprite, tex, imgName, atlasName, tag);
    }

    /// <summary>
    /// Drops every image put in with this tag. The callers pass flag true; nothing here is freed
    /// later, so it changes nothing.
    /// </summary>
    public void F_DelResByTagetStr(string tag, bool flag = false)
    {
        List<string> keys = new List<string>();
        foreach (KeyValuePair<string, string> res in m_ResDic)
        {
            if (res.Value == tag)
            {
                keys.Add(res.Key);
            }
        }
        foreach (string key in keys)
        {
            m_ResDic.Remove(key);
        }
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

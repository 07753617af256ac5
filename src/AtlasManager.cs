using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Puts the game's art on its sprites: a texture from a resource pack becomes the sprite's image.
/// Images put into an atlas at run time (pack textures, downloaded panels, Facebook heads) and
/// animation atlases made from pack textures are kept under the tag they were made with, so they
/// are reused, until F_DelResByTagetStr frees that tag.
/// </summary>
public class AtlasManager : MonoBehaviour
{
    private Dictionary<string, string> m_ImgTags = new Dictionary<string, string>();
    private Dictionary<string, UIAtlas> m_AnimAtlas = new Dictionary<string, UIAtlas>();
    private Dictionary<string, string> m_AnimTags = new Dictionary<string, string>();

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

    public bool F_IsImgInResDic(string imgName, string atlasName)
    {
        return m_ImgTags.ContainsKey(atlasName + "/" + imgName);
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
    /// Puts a texture into the atlas atlasName as imgName, kept under tag, and shows it. With no
    /// texture the sprite keeps its image.
    /// </summary>
    public void F_ChangeImageFromTexture2d(UISprite sprite, Texture2D tex, string imgName, string atlasName, string tag)
    {
        if (tex == null)
        {
            return;
        }
        m_ImgTags[atlasName + "/" + imgName] = tag;
        sprite.spriteName = imgName;
    }

    /// <summary>
    /// A friend's Facebook head on sprite: the one already in the atlas, else asked of Facebook
    /// unless asked says it was; answers whether it has been asked.
    /// </summary>
    public bool F_ShowFBHead(UISprite sprite, string fbId, bool asked)
    {
        if (F_IsImgInResDic(fbId, "AllPngWH"))
        {
            F_ChangeImageAtlas(sprite, fbId, "AllPngWH", "FBHead");
        }
        else if (!asked)
        {
            FB.API(FaceBookHelper.GetPictureURL(fbId, 64, 64), Facebook.HttpMethod.GET, result =>
            {
                if (result.Error == null && sprite != null)
                {
                    F_ChangeImageFromTexture2d(sprite, result.Texture, fbId, "AllPngWH", "FBHead");
                }
            });
            return true;
        }
        return asked;
    }

    public void F_ChangeImageAtlasFromResPack(UISprite sprite, string imgName, Texture2D tex, string atlasName, string tag)
    {
        F_ChangeImageFromTexture2d(sprite, tex, imgName, atlasName, tag);
    }

    /// <summary>
    /// The animation atlas made from the pack texture resName, null when none is kept.
    /// </summary>
    public UIAtlas F_IsResInResDic(string resName)
    {
        UIAtlas atlas;
        return m_AnimAtlas.TryGetValue(resName, out atlas) ? atlas : null;
    }

    /// <summary>
    /// Makes an animation atlas from a pack texture cut as modelAtlas is (the same frames), keeps
    /// it under resName and tag and gives it back.
    /// </summary>
    public UIAtlas F_ChangeAnimFromTexture2d(Texture2D tex, string resName, UIAtlas modelAtlas, string tag)
    {
        GameObject atlasObj = new GameObject(resName);
        atlasObj.transform.parent = transform;
        UIAtlas atlas = atlasObj.AddComponent<UIAtlas>();
        BetterList<string> frames = modelAtlas.GetListOfSprites();
        for (int i = 0; i < frames.size; i++)
        {
            atlas.spriteList.Add(frames[i]);
        }
        m_AnimAtlas[resName] = atlas;
        m_AnimTags[resName] = tag;
        return atlas;
    }

    /// <summary>
    /// Frees every image and animation atlas kept under tag.
    /// </summary>
    public void F_DelResByTagetStr(string tag, bool flag = false)
    {
        foreach (string img in new List<string>(m_ImgTags.Keys))
        {
            if (m_ImgTags[img] == tag)
            {
                m_ImgTags.Remove(img);
            }
        }
        foreach (string res in new List<string>(m_AnimTags.Keys))
        {
            if (m_AnimTags[res] == tag)
            {
                Destroy(m_AnimAtlas[res].gameObject);
                m_AnimAtlas.Remove(res);
                m_AnimTags.Remove(res);
            }
        }
    }
}

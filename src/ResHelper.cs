using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using NetManager;
using UnityEngine;

/// <summary>
/// Resource packs: each level's art, sounds and config live in a pack named after the level,
/// shipped (Resources/&lt;pack&gt;/&lt;name&gt;) or downloaded into the resource folder; what is read
/// once is kept until F_CleanAllLoadResPack.
/// </summary>
public class ResHelper : MonoBehaviour
{
    private Dictionary<string, Object> m_LoadRes = new Dictionary<string, Object>();

    private Object LoadInResPack(string packName, string resName, System.Type type)
    {
        string path = packName + "/" + resName;
        Object res;
        if (!m_LoadRes.TryGetValue(path, out res))
        {
            string dir = ResFile(packName);
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, resName + ".*").FirstOrDefault() : null;
            if (file == null)
            {
                res = Resources.Load(path, type);
            }
            else
            {
                res = type == typeof(TextAsset) ? new TextAsset(File.ReadAllText(file)) : (Object)System.Activator.CreateInstance(type);
                res.name = resName;
            }
            m_LoadRes[path] = res;
        }
        return res;
    }

    /// <summary>
    /// The text of a pack's file, null when the pack has none.
    /// </summary>
    public string F_GetStringInResPack(string packName, string resName)
    {
        TextAsset text = LoadInResPack(packName, resName, typeof(TextAsset)) as TextAsset;
        return text == null ? null : text.text;
    }

    public void F_CleanAllLoadResPack()
    {
        m_LoadRes.Clear();
    }

    /// <summary>
    /// A level's pack is there when it has its machine settings.
    /// </summary>
    public bool F_IsExitsResPackFile(string missionName)
    {
        return F_GetStringInResPack(missionName, "SlotsSet") != null;
    }

    /// <summary>
    /// Gets a level's pack: at once when it is there, else downloaded from url (a zip of the pack's
    /// files) into the resource folder. The callback gets "0" when the pack is ready, "1" when the
    /// download failed.
    /// </summary>
    public void F_StartDownLoadResPack(string url, string savePath, string missionName, RequestCallbackStringTable callBack)
    {
        if (F_IsExitsResPackFile(missionName))
        {
            callBack("0");
            return;
        }
        V_IsDownFile = true;
        StartCoroutine(DownLoad(url, savePath, ok =>
        {
            V_IsDownFile = false;
            m_IfDownLoadNExtLevel = false;
            if (ok)
            {
                ZipFile.ExtractToDirectory(ResFile(savePath), ResFile(missionName), true);
            }
            callBack(ok ? "0" : "1");
        }));
    }

    /// <summary>
    /// Downloads url into the resource folder as savePath; the callback, if any, gets "0" when the
    /// file is there, "1" when the download failed.
    /// </summary>
    public void F_DownLoadFile(string url, string savePath, RequestCallbackStringTable callBack)
    {
        StartCoroutine(DownLoad(url, savePath, ok =>
        {
            if (callBack != null)
            {
                callBack(ok ? "0" : "1");
            }
        }));
    }

    private IEnumerator DownLoad(string url, string savePath, System.Action<bool> done)
    {
        WWW down = new WWW(url);
        yield return down;
        if (down.error != null)
        {
            Debuger.LogError("Download of " + url + " failed: " + down.error);
            done(false);
            yield break;
        }
        string file = ResFile(savePath);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllBytes(file, down.bytes);
        done(true);
    }

    private string ResFile(string path)
    {
        return Path.Combine(ViewBase.m_ControlMgr.m_DBMgr.V_ResPath, path);
    }

    public bool F_IsExitsFileInRes(string path)
    {
        return File.Exists(ResFile(path));
    }

    /// <summary>
    /// An image of the resource folder (a path as F_IsExitsFileInRes takes), null when it is not there.
    /// </summary>
    public Texture2D F_LoadImgFromResFile(string path)
    {
        if (!F_IsExitsFileInRes(path))
        {
            return null;
        }
        Texture2D tex = new Texture2D();
        tex.name = Path.GetFileNameWithoutExtension(path);
        return tex;
    }

    /// <summary>
    /// Deletes every file in the folder (a full path), which stays; a missing folder is left be.
    /// </summary>
    public void F_DelPathAllFile(string path)
    {
        if (!Directory.Exists(path))
        {
            return;
        }
        foreach (string file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
        {
            File.Delete(file);
        }
    }

    /// <summary>
    /// Whether a level's pack has been read from since the last F_CleanAllLoadResPack.
    /// </summary>
    public bool F_IsHasMissionRes(string missionName)
    {
        foreach (string path in m_LoadRes.Keys)
        {
            if (path.StartsWith(missionName + "/"))
            {
                return true;
            }
        }
        return false;
    }

    public Texture2D F_GetTextureInResPack(string packName, string resName)
    {
        return LoadInResPack(packName, resName, typeof(Texture2D)) as Texture2D;
    }

    public AudioClip F_GetAudioClipInResPack(string packName, string resName)
    {
        return LoadInResPack(packName, resName, typeof(AudioClip)) as AudioClip;
    }

    public bool V_IsDownFile { get; private set; }
    public long V_DownFileSize { get; set; }
    public bool m_IfDownLoadNExtLevel;

    /// <summary>
    /// Makes sure the folder for downloaded resources is there.
    /// </summary>
    public void F_CheckResFileNoWrite()
    {
        Directory.CreateDirectory(ViewBase.m_ControlMgr.m_DBMgr.V_ResPath);
    }
}

using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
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
            string file = Path.Combine(ViewBase.m_ControlMgr.m_DBMgr.V_ResPath, packName, resName + ".xml");
            res = type == typeof(TextAsset) && File.Exists(file) ? new TextAsset(File.ReadAllText(file)) : Resources.Load(path, type);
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
        }
        else
        {
            StartCoroutine(DownLoadResPack(url, savePath, missionName, callBack));
        }
    }

    private IEnumerator DownLoadResPack(string url, string savePath, string missionName, RequestCallbackStringTable callBack)
    {
        WWW down = new WWW(url);
        yield return down;
        if (down.error != null)
        {
            Debuger.LogError("Download of " + missionName + " failed: " + down.error);
            callBack("1");
            yield break;
        }
        string file = Path.Combine(ViewBase.m_ControlMgr.m_DBMgr.V_ResPath, savePath);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllBytes(file, down.bytes);
        ZipFile.ExtractToDirectory(file, Path.Combine(ViewBase.m_ControlMgr.m_DBMgr.V_ResPath, missionName), true);
        callBack("0");
    }

    /// <summary>
    /// Makes sure the folder for downloaded resources is there.
    /// </summary>
    public void F_CheckResFileNoWrite()
    {
        Directory.CreateDirectory(ViewBase.m_ControlMgr.m_DBMgr.V_ResPath);
    }
}

using System.Collections;
using System.Xml;
using UnityEngine;

/// <summary>
/// The mini game (the MiniGame scene, entered from a full collect bar): the player opens the prize
/// (OnClickPlay) and the server draws it (action miniGame with the level's id and mini game type;
/// reply &lt;root&gt;&lt;result win="5000" plg="12000"/&gt;&lt;/root&gt;, plg the balance with the prize).
/// The prize shows and waits in V_PlayMiniGameGet for the reel screen to count it up; OnClickBack
/// goes back to the level (Game).
/// </summary>
public class MiniGame_pre : ViewBase
{
    public UILabel TitleLab;
    public UILabel WinLab;

    private bool m_IfPlayed;

    void Start()
    {
        safeUseDB();
        TitleLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(81013);
        WinLab.text = string.Empty;
    }

    void OnClickPlay()
    {
        if (m_IfPlayed)
        {
            return;
        }
        m_IfPlayed = true;
        SlotsMachineDB slots = m_ControlMgr.m_DBMgr.m_slotsDB;
        Hashtable hashAll = new Hashtable();
        hashAll.Add("sid", slots.V_NowMission.Id);
        hashAll.Add("type", slots.V_MiniGameType);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("miniGame", hashAll, MiniGame_CallBack, true);
    }

    private void MiniGame_CallBack(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(xml);
        XmlNode node = doc.SelectSingleNode("root/result");
        if (node == null || node.Attributes["win"] == null)
        {
            // A failed draw may be tried again.
            m_IfPlayed = false;
            return;
        }
        long win = long.Parse(node.Attributes["win"].Value);
        if (node.Attributes["plg"] != null)
        {
            m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(long.Parse(node.Attributes["plg"].Value));
        }
        m_ControlMgr.m_DBMgr.m_RedoubleDB.V_PlayMiniGameGet = win;
        WinLab.text = "$" + win.ToString("n0");
    }

    void OnClickBack()
    {
        m_ControlMgr.m_DBMgr.F_ChangeScence("Game");
    }
}

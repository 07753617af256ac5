using UnityEngine;

/// <summary>
/// The level's information board: its pages are the level's PlayTable pages (BG, comma
/// separated), turned with Left and Right. While it is open GameConsole's buttons are locked;
/// closing it takes its background away and unlocks them.
/// </summary>
public class PlayTablePanel_pre : ViewBase
{
    public UISprite Page;
    private GameObject m_BG;
    private string[] m_Pages = new string[0];
    private int m_PageIndex;

    public void F_InitPlayTable(GameObject bg, string backGroundName)
    {
        safeUseDB();
        m_BG = bg;
        m_Pages = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayerTable.BG.Split(',');
        m_PageIndex = 0;
        Page.spriteName = m_Pages[0];
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PlayTableInfo, false, null);
    }

    void OnClickLeft()
    {
        m_PageIndex = (m_PageIndex + m_Pages.Length - 1) % m_Pages.Length;
        Page.spriteName = m_Pages[m_PageIndex];
    }

    void OnClickRight()
    {
        m_PageIndex = (m_PageIndex + 1) % m_Pages.Length;
        Page.spriteName = m_Pages[m_PageIndex];
    }

    void OnClickClose()
    {
        gameObject.SetActive(false);
        Destroy(m_BG);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PlayTableInfo, true, null);
    }
}

using UnityEngine;

/// <summary>
/// One friend in the friends system's gift list (FriendSystem_pre): name, Facebook head and a
/// tick. Ticking and unticking tell the system (OnAddGifts / OnRemoveGifts with the player id);
/// no more friends are ticked than the day's sends left (m_nowSendNum).
/// </summary>
public class GiftsInfo_pre : ViewBase
{
    public UISprite Icon;
    public UILabel NameLab;
    public UISprite AddBtn;     // shown while not ticked
    public UISprite YesBtn;     // shown while ticked

    private string m_PlayerId = string.Empty;
    private string m_FBId = string.Empty;
    private FriendSystem_pre m_Parent;
    private bool m_IsTicked = false;
    private bool m_IsDownLoadIcon = false;

    /// <summary>
    /// The system ticks the first friends of its list up to the day's sends left, so a new row
    /// starts ticked while the rows before it leave room.
    /// </summary>
    public void F_initGiftsInfo(string playerId, string fbId, string name, GameObject parent)
    {
        safeUseDB();
        m_PlayerId = playerId;
        m_FBId = fbId;
        m_Parent = parent.GetComponent<FriendSystem_pre>();
        NameLab.text = name;
        int ticked = 0;
        foreach (GiftsInfo_pre row in transform.parent.GetComponentsInChildren<GiftsInfo_pre>())
        {
            if (row != this && row.m_IsTicked)
            {
                ticked++;
            }
        }
        ShowTicked(ticked < m_Parent.m_nowSendNum);
    }

    public void F_StartGetIcon()
    {
        m_IsDownLoadIcon = m_ControlMgr.m_AtlasMgr.F_ShowFBHead(Icon, m_FBId, m_IsDownLoadIcon);
    }

    /// <summary>
    /// Ticks the friend while the day's sends left allow it. The add button shows only while the
    /// row is not ticked, and select-all calls it on rows whose ticks it has just cleared, so it
    /// does not look at the tick it shows.
    /// </summary>
    public void OnClickAdd()
    {
        if (m_Parent.m_nowSendNumGo >= m_Parent.m_nowSendNum)
        {
            return;
        }
        ShowTicked(true);
        m_Parent.OnAddGifts(m_PlayerId);
    }

    public void OnClickYes()
    {
        if (!m_IsTicked)
        {
            return;
        }
        ShowTicked(false);
        m_Parent.OnRemoveGifts(m_PlayerId);
    }

    private void ShowTicked(bool ticked)
    {
        m_IsTicked = ticked;
        YesBtn.gameObject.SetActive(ticked);
        AddBtn.gameObject.SetActive(!ticked);
    }
}

using UnityEngine;

/// <summary>
/// One Facebook friend in the friends system's invite list (FriendSystem_pre): name, head and a
/// tick. Every friend starts ticked, as the system starts with all of them chosen; ticking and
/// unticking tell the system (OnAddInvite / OnRemoveInvite with the Facebook id).
/// </summary>
public class InviteInfo_pre : ViewBase
{
    public UISprite Icon;
    public UILabel NameLab;
    public UISprite AddBtn;     // shown while not ticked
    public UISprite YesBtn;     // shown while ticked

    private string m_FBId = string.Empty;
    private FriendSystem_pre m_Parent;
    private bool m_IsTicked = false;
    private bool m_IsDownLoadIcon = false;

    /// <summary>
    /// name2 is a second form of the name; the system passes the same one twice.
    /// </summary>
    public void F_initInviteInfo(string fbId, string name, string name2, GameObject parent)
    {
        safeUseDB();
        m_FBId = fbId;
        m_Parent = parent.GetComponent<FriendSystem_pre>();
        NameLab.text = name;
        ShowTicked(true);
    }

    public void F_StartGetIcon()
    {
        m_IsDownLoadIcon = m_ControlMgr.m_AtlasMgr.F_ShowFBHead(Icon, m_FBId, m_IsDownLoadIcon);
    }

    /// <summary>
    /// The add button shows only while the row is not ticked, and select-all calls it on every row
    /// after clearing the system's list, so it does not look at the tick it shows.
    /// </summary>
    public void OnClickAdd()
    {
        ShowTicked(true);
        m_Parent.OnAddInvite(m_FBId);
    }

    public void OnClickYes()
    {
        if (!m_IsTicked)
        {
            return;
        }
        ShowTicked(false);
        m_Parent.OnRemoveInvite(m_FBId);
    }

    private void ShowTicked(bool ticked)
    {
        m_IsTicked = ticked;
        YesBtn.gameObject.SetActive(ticked);
        AddBtn.gameObject.SetActive(!ticked);
    }
}

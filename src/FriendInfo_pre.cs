using UnityEngine;

/// <summary>
/// One reward of the bag in the friends system (FriendSystem_pre): its amount, sender, time and
/// the sender's Facebook head. Its collect button claims it through the system's GetBouns.
/// </summary>
public class FriendInfo_pre : ViewBase
{
    public UISprite BagIcon;
    public UILabel BagNums;
    public UILabel BagSendName;
    public UILabel BagSendTime;

    private BagDB.BagBonus m_BagInfo;
    private FriendSystem_pre m_Parent;
    private bool m_IsDownLoadIcon = false;

    public void F_initBagInfo(int index, GameObject parent)
    {
        safeUseDB();
        m_Parent = parent.GetComponent<FriendSystem_pre>();
        m_BagInfo = m_ControlMgr.m_DBMgr.m_BagDB.F_GetRankByIndex(index);
        if (m_BagInfo != null)
        {
            BagNums.text = m_BagInfo.NumID;
            BagSendName.text = m_BagInfo.SendName;
            BagSendTime.text = m_BagInfo.Time;
        }
    }

    /// <summary>
    /// An FBId of "0" means no head; a head already in the atlas is reused, else asked once.
    /// </summary>
    public void F_StartGetIcon()
    {
        if (m_BagInfo == null || m_BagInfo.FBId == "0")
        {
            return;
        }
        m_IsDownLoadIcon = m_ControlMgr.m_AtlasMgr.F_ShowFBHead(BagIcon, m_BagInfo.FBId, m_IsDownLoadIcon);
    }

    void OnClickYes()
    {
        m_Parent.GetBouns(m_BagInfo.Id, 0);
    }
}

/*
 * Shows the player's Facebook friends as a grid of invite cards inside an alert. Start registers
 * for events, asks the level data to sort the Facebook friends, and picks the button background by
 * login state. When FriendListSortOk arrives, the wait animation gives way to either the friend
 * grid or an empty-list panel. Each card is cloned from a template, placed by its index and filled
 * by its own FriendListBox_pre component. Closing plays the close sound if effects are on, drops
 * the event registration, frees resources tagged "FBHead" and reports Cancel to the alert manager.
 */
using UnityEngine;

public class InviteFriend_pre : ViewBase , AlertHandler , EventHandler
{

    public GameObject BtnBGFB;
    public GameObject BtnBGNoFB;
    public Transform FriendListRoot;

    public GameObject WaitAnim;
    public GameObject NoFriendPanel;
    public GameObject FriendListPanel;
    public GameObject FriendItemObj;
    public UIDraggablePanel DragPanel;

    public AudioClip CloseSound;


    /// <summary>
    /// Row and column of the card being placed; CreateInfo overwrites both for each index.
    /// </summary>
    private int m_RowIndex = 0;
    private int m_ColIndex = 0;
    
    /// <summary>
    /// Local position of the first, top-left card; later cards step right by m_ItemW and down by
    /// m_ItemH.
    /// </summary>
    private float m_ListStartX = -344f;
    private float m_ListStartY = 88f;
    
    private float m_ItemW = 140f;
    private float m_ItemH = 180f;
    
    /// <summary>
    /// Cards per row.
    /// </summary>
    private int m_RowMaxNum = 6;
    
    public void F_ShowAlert(string Parameter)
    {
    }
    
    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }
    
    public void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
        switch(EventId)
        {
            case EM_GAMEEVENT.FriendListSortOk:
                ShowInviteFriendInfo();
                break;
            case EM_GAMEEVENT.EscCloseAlert:
                OnClickClose();
                break;
        }
    }
    
    private void Start()
    {
        safeUseDB();
        
        RegisterEventHandle(EM_GAMEEVENT.FriendListSortOk,this);
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert,this);
        // The sorted list comes back later through the FriendListSortOk event, which triggers
        // ShowInviteFriendInfo.
        m_ControlMgr.m_DBMgr.m_LvDB.F_GetFBFriendSort();
        
        if(m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin ==true)
        {
            BtnBGFB.SetActive(false);
            BtnBGNoFB.SetActive(true);
        }
        else
        {
            BtnBGFB.SetActive(true);
            BtnBGNoFB.SetActive(false);
        }
        
    }

    private void OnClickInvite()
    {

        // Starts the Facebook login with no callback when not logged in; when logged in, this
        // method does nothing.
        if(m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin == true)
        {
        }
        else
        {
            m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
        }
    }
    
    private void OnClickClose()
    {
        if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect !=0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(CloseSound,false);
        }
        UnregisterObjEvent(this);
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("FBHead" , true);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel , string.Empty, string.Empty );
    }

    private void ShowInviteFriendInfo()
    {
        safeUseDB();
        // With zero friends the empty-list panel is shown instead; either way the wait animation
        // is hidden afterwards.
        if(m_ControlMgr.m_DBMgr.m_LvDB.V_FBFriendSortNum>0)
        {
            NoFriendPanel.SetActive(false);
            FriendListPanel.SetActive(true);
            ShowFriendList();
        }
        else
        {
            NoFriendPanel.SetActive(true);
            FriendListPanel.SetActive(false);
        }
        WaitAnim.SetActive(false);
    }
    
    private void ShowFriendList()
    {
        for(int tmpIndex = 0 ; tmpIndex < m_ControlMgr.m_DBMgr.m_LvDB.V_FBFriendSortNum ; tmpIndex ++)
        {
            CreateInfo(tmpIndex);
        }
        // Dragging is enabled only past 12 cards, that is, more than two full rows of six.
        if(m_ControlMgr.m_DBMgr.m_LvDB.V_FBFriendSortNum>12)
        {
            DragPanel.enabled = true;
        }
        else
        {
            DragPanel.enabled = false;
        }
    }
    
    private void CreateInfo(int index)
    {
        // Example: index 7 gives row 1, column 1, so x = 1 * 140 - 344 = -204 and y = 88 - 1 * 180
        // = -92.
        m_RowIndex = index / m_RowMaxNum;
        m_ColIndex = index % m_RowMaxNum;
        
        float tmpX = m_ColIndex * m_ItemW + m_ListStartX;
        float tmpY = m_ListStartY - m_RowIndex * m_ItemH;    
                
        GameObject tmpItemObj = Object.Instantiate(FriendItemObj) as GameObject;
        // Cards are named "sort_" plus their index.
        tmpItemObj.name = "sort_" + index.ToString();
        tmpItemObj.transform.parent = FriendListRoot;
        tmpItemObj.transform.localPosition = new Vector3(tmpX, tmpY , -1f);
        tmpItemObj.transform.localScale = new Vector3(1f,1f,1f);
        
        FriendListBox_pre tmpItemObjPre = tmpItemObj.GetComponent<FriendListBox_pre>();
        if(tmpItemObjPre != null)
        {
            tmpItemObjPre.F_CreatFriendBox(index);
        }
        else
        {
            Debug.LogError("没有找到sort脚本");
        }
    }

}

/*
 * Drives a Unity alert panel that shows a player's reward bag and, for Facebook-linked players, a
 * friend invitation grid and a gift-sending grid. Start chooses the path from the Facebook login
 * state (or ifTest): linked players first request a friend sort, whose result event leads to
 * ShowInviteFriendInfo, while unlinked players request the bag directly. Results arrive as events
 * in HandleEventMsg after calls on the bag and level stores of m_DBMgr, and each handled event
 * switches panels or builds a list. The bag, invite and gift lists are laid out by index, load
 * icons for a window of ten rows after each drag, and are torn down by their Clean methods, which
 * OnClickClose runs together. m_BagListType decides which bag root, drag panel and empty notice
 * are used.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
///  获取奖励UI
/// </summary>
public class FriendSystem_pre : ViewBase, AlertHandler, EventHandler
{
#region UI组件

    /// <summary>
    /// Shown while a bag, gift or friend request is pending and hidden again by the matching result
    /// event in HandleEventMsg.
    /// </summary>
    public GameObject WaitAnim;

    public GameObject NoFBPanel;
    /// <summary>
    /// Exactly one of NoFBPanel and FBPanel is activated in Start; FBPanel is also hidden before
    /// inviting or sending gifts and shown again when those flows fail or close.
    /// </summary>
    public GameObject FBPanel;
    public GameObject NoFriendPanel;
    public GameObject FriendListPanel;

    public GameObject InvitePanel;
    public GameObject InviteEndPanel;
    public GameObject GiftsStartPanel;
    public GameObject GiftsPanel;
    public GameObject GiftsEndPanel;

    public Transform InviteListRoot;
    public GameObject InviteItemObj;

    /// <summary>
    /// Its enabled flag is the select-all state that OnClickInviteSelectAll reads and flips;
    /// GetFBFriendOK sets it on.
    /// </summary>
    public UISprite InviteSelectAll;

    public UIDraggablePanel InviteDragPanel;

    /// <summary>
    /// One notice per m_BagListType value, shown by bagListNotOK when the bag is empty and hidden
    /// again by the button handlers.
    /// </summary>
    public GameObject NoBagNotice;
    public GameObject NoBagNoticeNoFriend;
    public GameObject NoBagNoticeNoFb;


    public Transform GiftsListRoot;
    public GameObject GiftsItemObj;

    /// <summary>
    /// Its enabled flag is the gift select-all state; OnClickSendGifts sets it on before the gift
    /// list is built.
    /// </summary>
    public UISprite GiftsSelectAll;

    public UIDraggablePanel GiftsDragPanel;

    public UILabel GiftStartMsg;

    public GameObject GiftStartBtn;
    public UILabel GiftMsg;
    public GameObject SendGiftsBtn;

    public Transform BagListRoot;
    public GameObject BagItemObj;

    public UIDraggablePanel BagDragPanel;

    public AudioClip CloseSound;

    //非fb用户查看的背包
    public Transform NoFbBagListRoot;
    public UIDraggablePanel NoFbBagDragPanel;

    //fb用户，但是没有朋友的背包
    public Transform NoFriendBagListRoot;
    public UIDraggablePanel NoFriendBagDragPanel;

#endregion

    //显示背包时，以下参数根据点击打开背包的方式而变
    private Transform m_BagListRoot;
    /// <summary>
    /// Together with m_BagListRoot, points at one of the three root and panel pairs chosen on
    /// bagListOK; CleanAllObjAndRes tests it because it stays null until a bag has been shown.
    /// </summary>
    private UIDraggablePanel m_BagDragPanel;

    /// <summary>
    /// When true, forces the Facebook path in Start and the has-friends branch in
    /// ShowInviteFriendInfo whatever the real login and friend state.
    /// </summary>
    public bool ifTest = false;
    /// <summary>
    /// Bag rows run downward from y = 150 in steps of 100, so index 3 sits at 150 - 300 = -150.
    /// </summary>
    private float m_BagListStartY = 150;
    private float m_BagItemH = 100;
    /// <summary>
    /// Dragging the bag list is enabled only when it has more than this many rows.
    /// </summary>
    private int m_BagMaxnum = 4;
    private List<FriendInfo_pre> m_BagInfoList = new List<FriendInfo_pre>();

    /// <summary>
    /// Invite grid has two columns 414 apart starting at x = -207, so column 0 sits at -207 and
    /// column 1 at 207; rows drop by 100 from y = 150.
    /// </summary>
    private float m_InviteListStartX = -207f;
    private float m_InviteListStartY = 150;
    private float m_InviteItemW = 414;
    private float m_InviteItemH = 100;
    private int m_InviteRowMaxNum = 2;
    /// <summary>
    /// Invite dragging is enabled only when there are more than 8 candidates.
    /// </summary>
    private int m_InviteMaxNum = 8;
    /// <summary>
    /// Every invitable id shown as a row; the next list holds only the ids currently selected,
    /// edited by OnAddInvite, OnRemoveInvite and select-all.
    /// </summary>
    private List<string> m_FBIDInviteList = new List<string>();
    private List<string> m_FBIDRealInviteList = new List<string>();
    private List<InviteInfo_pre> m_inviteInfoScr = new List<InviteInfo_pre>();

    /// <summary>
    /// Copied from BagDB on GetSendGiftsOK; ShowGiftsList turns them into the remaining daily
    /// allowance.
    /// </summary>
    private int m_dayNowNum;
    private int m_dayMaxNum;
    /// <summary>
    /// m_nowSendNum is the remaining allowance (max minus already sent) and m_nowSendNumGo the
    /// number currently selected; GiftMsg shows their difference.
    /// </summary>
    public int m_nowSendNum;
    public int m_nowSendNumGo;

    private float m_GiftsListStartX = -207f;
    private float m_GiftsListStartY = 150;
    private float m_GiftsItemW = 414;
    private float m_GiftsItemH = 100;
    private int m_GiftsRowMaxNum = 2;
    /// <summary>
    /// Gift dragging is enabled only when there are more than 8 friends; layout numbers match the
    /// invite grid.
    /// </summary>
    private int m_GiftsMaxNum = 8;
    private List<string> m_FBIDGiftsList = new List<string>();       //给予fb用户的道具列表
    private List<string> m_FBIDRealGiftsList = new List<string>();   //实际发送的Fb用户
    /// <summary>
    /// Gift row components in creation order; OnDragStopGifts and gift select-all index into this
    /// list.
    /// </summary>
    private List<GiftsInfo_pre> m_GiftsInfoScr = new List<GiftsInfo_pre>();

    /// <summary>
    /// Set by OnClickCoin from the first GiftsMsg entry and sent with F_SendGiftsFriend.
    /// </summary>
    private int m_giftID;

    // 背包唯一ID，礼物类型，
    private BagDB.GiftsMsg m_giftsMsg;
    /// <summary>
    /// Reused as scratch for each friend record while ShowGiftsList walks BagDB.
    /// </summary>
    private BagDB.GiftsFriendsMsg m_giftFriendMsg;

    /// <summary>
    ///显示不同的背包机制
    /// </summary>
    private int m_BagListType = 0;          // 0 未绑定fb 1 绑定fb，没有朋友 2 绑定fb，有朋友

    private int m_InviteRowIndex;           // 当前进行初始化的邀请行索引
    private int m_InviteColIndex;           // 当前进行初始化的邀请列索引
    /// <summary>
    /// Reset to 0 only by CleanAllInviteScr, so grid positions continue from the last count until
    /// the list is cleaned.
    /// </summary>
    private int m_Inviteindex = 0;          // 当前进行初始化的邀请数量

    private int m_GiftsRowIndex;           // 当前进行初始化的礼物行索引
    private int m_GiftsColIndex;           // 当前进行初始化的礼物列索引
    /// <summary>
    /// Reset to 0 only by CleanAllGiftsScr, which restarts the gift grid at its top-left cell.
    /// </summary>
    private int m_Giftsindex = 0;          // 当前进行初始化的礼物数量

#region 背包
    /// <summary>
    /// Ignores its parameter; the panel sets itself up in Start.
    /// </summary>
    public void F_ShowAlert(string Parameter)
    {
    }

    /// <summary>
    /// Calls safeUseDB first because OnClickClose reads several m_ControlMgr stores.
    /// </summary>
    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

    // Use this for initialization
    private void Start()
    {
        // Events are registered before the requests below are made, so their result events can
        // reach HandleEventMsg.
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        RegisterEventHandle(EM_GAMEEVENT.FriendListSortOk, this);
        RegisterEventHandle(EM_GAMEEVENT.FriendListSortNotOk, this);

        RegisterEventHandle(EM_GAMEEVENT.SendGiftButtenOn, this);

        RegisterEventHandle(EM_GAMEEVENT.bagListOK, this);
        RegisterEventHandle(EM_GAMEEVENT.bagListNotOK, this);
        RegisterEventHandle(EM_GAMEEVENT.GetBagOK, this);

        // Invite and gift result events are registered only on this branch, so unlinked players
        // never handle them.
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin || ifTest)   //查看绑定fb背包
        {
            NoFBPanel.SetActive(false);
            FBPanel.SetActive(true);

            //注册-显示背包的时候需要
            RegisterEventHandle(EM_GAMEEVENT.InviteSuccessOk, this);
            RegisterEventHandle(EM_GAMEEVENT.InviteSuccessNotOk, this);

            RegisterEventHandle(EM_GAMEEVENT.GetSendGiftsOK, this);
            RegisterEventHandle(EM_GAMEEVENT.GetSendGiftsNotOK, this);

            RegisterEventHandle(EM_GAMEEVENT.SendGiftsFriendOK, this);
            RegisterEventHandle(EM_GAMEEVENT.SendGiftsFriendNotOK, this);

            RegisterEventHandle(EM_GAMEEVENT.GetFBFriendOK, this);
            RegisterEventHandle(EM_GAMEEVENT.GetFBFriendNotOK, this);
          
            // The sort result comes back as FriendListSortOk, which builds the bag and invite
            // views, or FriendListSortNotOk, which closes the panel.
            m_ControlMgr.m_DBMgr.m_LvDB.F_GetFBFriendSort();

        }
        else  //查看未绑定fb背包
        {
            // Unlinked players get bag type NoFbBag and the bag request goes out at once; its
            // answer is bagListOK or bagListNotOK.
            m_BagListType = (int)EM_BagPanelType.NoFbBag;
            NoFBPanel.SetActive(true);
            FBPanel.SetActive(false);
            m_ControlMgr.m_DBMgr.m_BagDB.F_GetALLGift();
        }
    }

    /// <summary>
    /// Central dispatcher for every event registered in Start; ids not listed here are ignored.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId,object Parameter1,object Parameter2)
    {
        switch (EventId)
        {
            case EM_GAMEEVENT.EscCloseAlert:
                OnClickClose();
                break;
            case EM_GAMEEVENT.FriendListSortOk:        //显示礼物接受邀请界面
                ShowInviteFriendInfo();
                break;
            case EM_GAMEEVENT.FriendListSortNotOk:     //直接关闭界面
                OnClickClose();
                break;
            case EM_GAMEEVENT.InviteSuccessOk:        //邀请好友成功界面
                InviteEndPanel.SetActive(true);
                break;

            // On invite failure the panel returns to FBPanel and asks BagDB again for the
            // send-gifts button state.
            case EM_GAMEEVENT.InviteSuccessNotOk:        //邀请好友失败界面
                FBPanel.SetActive(true);
                m_ControlMgr.m_DBMgr.m_BagDB.F_GetSendGiftsBtn();
                break;
            case EM_GAMEEVENT.GetSendGiftsOK:
                WaitAnim.SetActive(false);
                GiftsStartPanel.SetActive(true);
                // The start message is formatted with the daily maximum first and the already-sent
                // count second, then OnClickCoin picks the gift to send.
                m_dayNowNum = m_ControlMgr.m_DBMgr.m_BagDB.V_DayNowSendGifts;
                m_dayMaxNum = m_ControlMgr.m_DBMgr.m_BagDB.V_DayMaxSendGifts;
                GiftStartMsg.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10100), m_dayMaxNum, m_dayNowNum);
                OnClickCoin();
                break;
            case EM_GAMEEVENT.GetSendGiftsNotOK:
                FBPanel.SetActive(true);
                m_ControlMgr.m_DBMgr.m_BagDB.F_GetSendGiftsBtn();
                WaitAnim.SetActive(false);
                break;
            case EM_GAMEEVENT.SendGiftsFriendOK:
                GiftsEndPanel.SetActive(true);
                WaitAnim.SetActive(false);
                break;
            case EM_GAMEEVENT.SendGiftsFriendNotOK:
                FBPanel.SetActive(true);
                m_ControlMgr.m_DBMgr.m_BagDB.F_GetSendGiftsBtn();
                WaitAnim.SetActive(false);
                break;
            case EM_GAMEEVENT.bagListOK:                //背包有物品
              // Picks the root and drag panel for the current bag type before building rows; an
              // unknown type builds nothing but WaitAnim is still hidden.
              switch ((EM_BagPanelType)m_BagListType)
              {
                  case EM_BagPanelType.NoFbBag:        //未绑定fb
                    m_BagListRoot = NoFbBagListRoot;
                    m_BagDragPanel = NoFbBagDragPanel;
                    ShowCheckBagInfo();
                    break;
                  case EM_BagPanelType.HasFbNoFriendBag:        //绑定fb但,没有朋友
                    m_BagListRoot = NoFriendBagListRoot;
                    m_BagDragPanel = NoFriendBagDragPanel;
                    ShowCheckBagInfo();
                    break;
                  case EM_BagPanelType.HasFbHasFriendBag:        //绑定fb但,有朋友
                    m_BagListRoot = BagListRoot;
                    m_BagDragPanel = BagDragPanel;
                    ShowCheckBagInfo();
                    break;
                  default:
                    break;
              }
              WaitAnim.SetActive(false);
              break;
            case EM_GAMEEVENT.bagListNotOK:             //背包无物品
              WaitAnim.SetActive(false);
              if (m_BagListType == (int)EM_BagPanelType.NoFbBag)
              {
                  NoBagNoticeNoFb.SetActive(true);
              }
              else if (m_BagListType == (int)EM_BagPanelType.HasFbNoFriendBag)
              {
                  NoBagNoticeNoFriend.SetActive(true);
              }
              else if (m_BagListType == (int)EM_BagPanelType.HasFbHasFriendBag)
              {
                  NoBagNotice.SetActive(true);
              }
              break;
            case EM_GAMEEVENT.GetBagOK:                 //点击获得奖励后，刷新背包
              // After a reward is claimed through GetBouns the whole bag is fetched again, which
              // raises bagListOK or bagListNotOK once more.
              m_ControlMgr.m_DBMgr.m_BagDB.F_GetALLGift();
              break;
            case EM_GAMEEVENT.GetFBFriendOK:            //邀请界面成功显示
              WaitAnim.SetActive(false);
              InviteSelectAll.enabled = true;
              InvitePanel.SetActive(true);
              ShowFriendList();
              break;
            // Without a friend list the Facebook invite dialog opens with null ids and any invite
            // rows are cleared.
            case EM_GAMEEVENT.GetFBFriendNotOK:         //邀请界面直接调用facebook界面，没有显示邀请界面
              WaitAnim.SetActive(false);
              InvitePanel.SetActive(false);
              m_ControlMgr.m_PhoneHelper.F_FBInvitFriend(null);
              CleanAllInviteScr();
              break;
          case EM_GAMEEVENT.SendGiftButtenOn:             //点击准备发送礼物按钮亮起
                SendGiftsBtn.SetActive(true);
              break;
        }
    }

	// Update is called once per frame
	void Update () {
	
	}

    // 显示邀请界面
    private void ShowInviteFriendInfo()
    {
      safeUseDB();
      // A positive friend sort count (or ifTest) gives bag type HasFbHasFriendBag and requests the
      // send-gifts button; otherwise the type is HasFbNoFriendBag. Both branches then request the
      // bag.
      if (m_ControlMgr.m_DBMgr.m_LvDB.V_FBFriendSortNum > 0 || ifTest)  //有没有fb 绑定fb，并且有没有本地好友，选择背包
      {
          m_BagListType = (int)EM_BagPanelType.HasFbHasFriendBag;
          NoFriendPanel.SetActive(false);
          FriendListPanel.SetActive(true);
          m_ControlMgr.m_DBMgr.m_BagDB.F_GetSendGiftsBtn();
      }
      else  //绑定fb，没有朋友，选择背包
      {
          m_BagListType = (int)EM_BagPanelType.HasFbNoFriendBag;
          NoFriendPanel.SetActive(true);
          FriendListPanel.SetActive(false);
      }
        m_ControlMgr.m_DBMgr.m_BagDB.F_GetALLGift();
    }

    // 客户点击或得奖励 删除道具
    public void GetBouns(int bagID,int Single)
    {
        // Clears tracked rows, then destroys every other child of the current root; the loop
        // starts at 1 because GetComponentsInChildren returns the root's own Transform first.
        CleanAllObjAndRes();
        Transform[] children =m_BagListRoot.GetComponentsInChildren<Transform>();
        for (int i = 1; i < children.Length; i ++ )
        {
            Destroy(children[i].gameObject);
        }
        // Claims item bagID with Single and shows WaitAnim until the refreshed bag arrives through
        // GetBagOK.
        m_ControlMgr.m_DBMgr.m_BagDB.F_GetGiftById(bagID, Single);
        WaitAnim.SetActive(true);
    }

    // 显示背包
    private void ShowCheckBagInfo()
    {
        // Builds one row per V_BagInfoNum entry, enables dragging only above m_BagMaxnum rows,
        // resets the scroll to the top, hooks drag end and loads the first window of icons at
        // once.
        CleanAllObjAndRes();
        int nLength = m_ControlMgr.m_DBMgr.m_BagDB.V_BagInfoNum;
         if (nLength > m_BagMaxnum)
         {
             m_BagDragPanel.enabled = true;
         }
         else
         {
             m_BagDragPanel.enabled = false;
         }
         for (int i = 0; i < nLength; i++)
         {
             CreateOneBag(i);
         }
        m_BagDragPanel.verticalScrollBar.scrollValue = 0;
        m_BagDragPanel.onDragFinished = OnDragStopBag;
        OnDragStopBag();
    }

    private void CreateOneBag(int index)
    {
        // Rows without a FriendInfo_pre component stay in the scene but are not tracked, so
        // CleanAllObjAndRes does not destroy them.
        GameObject row = (GameObject)Instantiate(BagItemObj);
        row.name = "bag_" + index;
        row.transform.parent = m_BagListRoot.transform;
        row.transform.localScale = new Vector3(1, 1, 1);

        row.transform.localPosition = new Vector3(0, m_BagListStartY - (m_BagItemH * index), -1);
        FriendInfo_pre info = row.GetComponent<FriendInfo_pre>();
        if (info != null)
        {
            info.F_initBagInfo(index, gameObject);
            m_BagInfoList.Add(info);
        }
    }

    private void OnDragStopBag()
    {
        // Loads icons for a ten-row window from the scroll position. With 25 rows, scroll 0.5
        // gives ceil(12.5) = 13 and rows 13 to 22; scroll 1.0 gives 25, clamped to 15, so rows 15
        // to 24. With 4 rows the clamp yields -6, the second check raises it to 0 and nEnd is cut
        // to 4.
        int nStart = Mathf.CeilToInt(m_BagDragPanel.verticalScrollBar.scrollValue * m_BagInfoList.Count);
        if (nStart < 0)
        {
            nStart = 0;
        }
        else if (nStart > (m_BagInfoList.Count - 10))
        {
            nStart = m_BagInfoList.Count - 10;
        }
        int nEnd = nStart + 10;
        if (nStart < 0)
        {
            nStart = 0;
        }
        if (nEnd >= m_BagInfoList.Count)
        {
            nEnd = m_BagInfoList.Count;
        }
        for (int i = nStart; i < nEnd; i++)
        {
            m_BagInfoList[i].F_StartGetIcon();
        }
    }

    //切换展现面板时需要执行，可以清楚不需要线程
    private void CleanAllObjAndRes()
    {
        // Unhooks the drag callback before the rows go, then destroys tracked rows and frees the
        // FBHead atlas resources.
        if (m_BagDragPanel)
        {
            m_BagDragPanel.onDragFinished -= OnDragStopBag;
        }

        int nLength = m_BagInfoList.Count;
        for (int i = 0; i < nLength; i++)
        {
            Destroy(m_BagInfoList[i].gameObject);
        }
        m_BagInfoList.Clear();
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("FBHead", true);
    }
#endregion


#region 礼物好友邀请
    /// <summary>
    /// Candidates are V_Friend keys minus V_FBFriend keys, each shown with the first string of its
    /// V_Friend entry; the list is not cleared here, so a repeat call without CleanAllInviteScr
    /// appends again.
    /// </summary>
    private void ShowFriendList()
    {
        //将运行时用户，去除关系好的fb用户，关系好的fb用户不允许邀请
        //每次邀请好友都是，从运行时中去除刚刚发送过邀请fb的好友
        foreach (string str in m_ControlMgr.m_DBMgr.m_LvDB.V_Friend.Keys)
        {
            m_FBIDInviteList.Add(str);
            Debug.LogError(str);
        }
        foreach (string str in m_ControlMgr.m_DBMgr.m_LvDB.V_FBFriend.Keys)
        {
            m_FBIDInviteList.Remove(str);
            Debug.LogError(str);
        }

        foreach (string str in m_FBIDInviteList)
        {
            CreateInfo(str, m_ControlMgr.m_DBMgr.m_LvDB.V_Friend[str][0], gameObject);
            //邀请信息创建完毕
        }

        if (m_FBIDInviteList.Count > m_InviteMaxNum)
        {
            InviteDragPanel.enabled = true;
        }
        else
        {
            InviteDragPanel.enabled = false;
        }
        InviteDragPanel.verticalScrollBar.scrollValue = 0;
        InviteDragPanel.onDragFinished = OnDragStopInvite;
        OnDragStopInvite();

        // Every candidate starts selected, matching InviteSelectAll being switched on by
        // GetFBFriendOK.
        foreach (string str in m_FBIDInviteList)
        {
            m_FBIDRealInviteList.Add(str);
        }
    }

    //创建邀请信息
    private void CreateInfo(string key, string name, GameObject parent)
    {
        // Grid cell from the running count: index 5 gives row 2 and column 1, so x = 414 - 207 =
        // 207 and y = 150 - 200 = -50.
        m_InviteRowIndex = m_Inviteindex / m_InviteRowMaxNum;                 //显示邀请信息所在行
        m_InviteColIndex = m_Inviteindex % m_InviteRowMaxNum;                 //显示邀请信息所在列
        float startX = m_InviteColIndex * m_InviteItemW + m_InviteListStartX; //计算开始X坐标
        float startY = m_InviteListStartY - m_InviteRowIndex * m_InviteItemH; //计算开始Y坐标

        GameObject cell = (GameObject)Instantiate(InviteItemObj);
        cell.name = "Invite_" + m_Inviteindex;
        cell.transform.parent = InviteListRoot;
        cell.transform.localPosition = new Vector3(startX, startY, -1);
        cell.transform.localScale = new Vector3(1, 1, 1);


        InviteInfo_pre info = cell.GetComponent<InviteInfo_pre>();
        // Only rows with an InviteInfo_pre are tracked; others stay on screen without icon loading
        // or cleanup.
        if (info != null)
        {
            info.F_initInviteInfo(key,name,  name, parent);
            m_inviteInfoScr.Add(info);
        }
        else
        {
            Debug.LogError("没有找到sort脚本");
        }
        //邀请个数+1 表示
        m_Inviteindex += 1;
    }

    //拖动结束后方法
    private void OnDragStopInvite()
    {
        // Same ten-row icon window as OnDragStopBag, measured over the invite rows.
        int nStart = Mathf.CeilToInt(InviteDragPanel.verticalScrollBar.scrollValue * m_inviteInfoScr.Count);
        if (nStart < 0)
        {
            nStart = 0;
        }
        else if (nStart > (m_inviteInfoScr.Count - 10))
        {
            nStart = m_inviteInfoScr.Count - 10;
        }
        int nEnd = nStart + 10;
        if (nStart < 0)
        {
            nStart = 0;
        }
        if (nEnd >= m_inviteInfoScr.Count)
        {
            nEnd = m_inviteInfoScr.Count;
        }
        for (int i = nStart; i < nEnd; i++)
        {
            m_inviteInfoScr[i].F_StartGetIcon();
        }
    }

    //去除所有好友邀请
    private void CleanAllInviteScr()
    {
       // Clears ids, selection and rows and resets the index, so the next invite list starts again
       // at the top-left cell.
       InviteDragPanel.onDragFinished -= OnDragStopInvite;

        m_Inviteindex = 0;
        m_FBIDInviteList.Clear();
        m_FBIDRealInviteList.Clear();

        int nLength = m_inviteInfoScr.Count;
        for (int i = 0; i < nLength; i++)
        {
            Destroy(m_inviteInfoScr[i].gameObject);
        }
        m_inviteInfoScr.Clear();
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("FBHead", true);
    }

    //移除邀请好友
    public void OnRemoveInvite(string key)
    {
        // Remove drops only the first matching id; nothing is done if the id is absent.
        m_FBIDRealInviteList.Remove(key);
    }

    //增加邀请好友
    public void OnAddInvite(string key)
    {
        // Appends without checking whether the id is already selected.
        m_FBIDRealInviteList.Add(key);
    }

    //-----------------------------------礼物好友赠送
    private void ShowGiftsList()
    {
        // Remaining allowance: with a maximum of 10 and 3 already sent, m_nowSendNum is 7.
        m_nowSendNum = m_dayMaxNum - m_dayNowNum;

        //显示fb用户
        //****************************************
        int friendCount = m_ControlMgr.m_DBMgr.m_BagDB.V_GiftsFriendsMsgNum;
        for (int i = 0; i < friendCount; i++)
        {
            m_giftFriendMsg = m_ControlMgr.m_DBMgr.m_BagDB.F_GetGiftsFriendByIndex(i);
            // The gift list stores PlayerID, not the Facebook id, and those are the ids joined and
            // sent by OnClickGifts.
            m_FBIDGiftsList.Add(m_giftFriendMsg.PlayerID);
            CreateGiftsInfo(m_giftFriendMsg.PlayerID,m_giftFriendMsg.PlayerFBID, m_giftFriendMsg.PlayerName, gameObject);
            //邀请信息创建完毕
        }
        //****************************************
        //显示fb用户,并将最大发送数量填入
        int nMaxnum = m_nowSendNum < m_FBIDGiftsList.Count ? m_nowSendNum : m_FBIDGiftsList.Count;
        m_nowSendNumGo = 0;
        while (m_nowSendNumGo < nMaxnum)
        {
            m_FBIDRealGiftsList.Add(m_FBIDGiftsList[m_nowSendNumGo]);
            m_nowSendNumGo += 1;
        }
        // If the allowance is negative nothing is preselected and this else branch shows 0 instead
        // of a negative count.
        if (m_nowSendNum >= m_FBIDRealGiftsList.Count)
        {
            GiftMsg.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10101), m_nowSendNum - m_FBIDRealGiftsList.Count);
        }
        else
        {
            GiftMsg.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10101), 0);
        }

        //拖动条显示
        if (m_FBIDGiftsList.Count > m_GiftsMaxNum)
        {
            GiftsDragPanel.enabled = true;
        }
        else
        {
            GiftsDragPanel.enabled = false;
        }
        GiftsDragPanel.verticalScrollBar.scrollValue = 0;
        GiftsDragPanel.onDragFinished = OnDragStopGifts;
        OnDragStopGifts();
    }

    //创建礼物信息
    private void CreateGiftsInfo(string PlayerID, string key, string name, GameObject parent)
    {
        // Same two-column grid arithmetic as CreateInfo, driven by m_Giftsindex; the cells are
        // also named with the "Invite_" prefix.
        m_GiftsRowIndex = m_Giftsindex / m_GiftsRowMaxNum;                    //显示邀请信息所在行
        m_GiftsColIndex = m_Giftsindex % m_GiftsRowMaxNum;                    //显示邀请信息所在列
        float startX = m_GiftsColIndex * m_GiftsItemW + m_GiftsListStartX;    //计算开始X坐标
        float startY = m_GiftsListStartY - m_GiftsRowIndex * m_GiftsItemH;    //计算开始Y坐标

        GameObject cell = (GameObject)Instantiate(GiftsItemObj);
        cell.name = "Invite_" + m_Giftsindex;
        cell.transform.parent = GiftsListRoot;
        cell.transform.localPosition = new Vector3(startX, startY, -1);
        cell.transform.localScale = new Vector3(1, 1, 1);


        GiftsInfo_pre info = cell.GetComponent<GiftsInfo_pre>();
        if (info != null)
        {
            info.F_initGiftsInfo(PlayerID, key, name, parent);
            m_GiftsInfoScr.Add(info);
        }
        else
        {
            Debug.LogError("没有找到sort脚本");
        }
        //礼物个数+1
        m_Giftsindex += 1;
    }

    //拖动结束后方法
    private void OnDragStopGifts()
    {
        // Same ten-row icon window as the other lists, measured over the gift rows.
        int nStart = Mathf.CeilToInt(GiftsDragPanel.verticalScrollBar.scrollValue * m_GiftsInfoScr.Count);
        if (nStart < 0)
        {
            nStart = 0;
        }
        else if (nStart > (m_GiftsInfoScr.Count - 10))
        {
            nStart = m_GiftsInfoScr.Count - 10;
        }
        int nEnd = nStart + 10;
        if (nStart < 0)
        {
            nStart = 0;
        }
        if (nEnd >= m_GiftsInfoScr.Count)
        {
            nEnd = m_GiftsInfoScr.Count;
        }
        for (int i = nStart; i < nEnd; i++)
        {
            m_GiftsInfoScr[i].F_StartGetIcon();
        }
    }

    //去除所有好友礼物
    private void CleanAllGiftsScr()
    {
        // Clears ids, selection and rows and resets the index so a rebuilt gift list starts at the
        // top-left cell.
        GiftsDragPanel.onDragFinished -= OnDragStopGifts;

        m_Giftsindex = 0;
        m_FBIDGiftsList.Clear();
        m_FBIDRealGiftsList.Clear();

        int nLength = m_GiftsInfoScr.Count;
        for (int i = 0; i < nLength; i++)
        {
            Destroy(m_GiftsInfoScr[i].gameObject);
        }
        m_GiftsInfoScr.Clear();
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("FBHead", true);
    }

    //移除赠送好友
    public void OnRemoveGifts(string key)
    {
        // Keeps m_nowSendNumGo in step with the selection and shows the remaining count; there is
        // no bound check against the allowance here.
        m_FBIDRealGiftsList.Remove(key);
        m_nowSendNumGo -= 1;
        GiftMsg.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10101), m_nowSendNum - m_nowSendNumGo);
    }

    //增加赠送好友
    public void OnAddGifts(string key)
    {
        // Example: allowance 7 with 6 selected, one more add shows 7 - 7 = 0 remaining.
        m_FBIDRealGiftsList.Add(key);
        m_nowSendNumGo += 1;
        GiftMsg.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10101), m_nowSendNum-m_nowSendNumGo);
    }

#endregion


    
    /// <summary>
    /// 点击开始赠送礼物界面-金币按钮
    /// </summary>
    private void OnClickCoin()
    {
      // Always takes the first GiftsMsg entry, so V_GiftsMsg must hold at least one element when
      // GetSendGiftsOK arrives.
      m_giftsMsg = m_ControlMgr.m_DBMgr.m_BagDB.V_GiftsMsg[0];
      m_giftID = m_giftsMsg.GiftsOnlyID;
      GiftStartBtn.SetActive(true);
    }
#region 背包按钮事件
    /// <summary>
    /// 点击关闭界面
    /// </summary>
    private void OnClickClose()
    {
      // Plays the close sound only when the effects setting is non-zero.
      if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
      {
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(CloseSound, false);
      }
      // Unregisters before cleanup so late result events no longer reach this panel, reports
      // Cancel to the alert manager, then clears all three lists.
      UnregisterObjEvent(this);
      m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("FBHead", true);
      m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
      CleanAllInviteScr();
      CleanAllGiftsScr();
      CleanAllObjAndRes();               //切换部件之前调用，清除线程防止出现问题
    }

    /// <summary>
    /// 点击-邀请好友按钮
    /// </summary>
    private void OnClickInviteFriend()
    {        //没有绑定fb，先进行绑定，
      // Linked players get the notice for their bag type hidden, FBPanel and the send button
      // hidden, and the Facebook invite dialog with no preselected ids; unlinked players start a
      // Facebook login instead.
      if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
      {
        switch ((EM_BagPanelType)m_BagListType)
        {
          case EM_BagPanelType.NoFbBag:        //未绑定fb
            NoBagNoticeNoFb.SetActive(false);
            break;
          case EM_BagPanelType.HasFbNoFriendBag:        //绑定fb但,没有朋友
            NoBagNoticeNoFriend.SetActive(false);
            break;
          case EM_BagPanelType.HasFbHasFriendBag:        //绑定fb但,有朋友
            NoBagNotice.SetActive(false);
            break;
          default:
            break;
        }
#region bug修复
        FBPanel.SetActive(false);
        SendGiftsBtn.SetActive(false);
#endregion
        m_ControlMgr.m_PhoneHelper.F_FBInvitFriend(null);
      }
      else
      {
        switch ((EM_BagPanelType)m_BagListType)
        {
          case EM_BagPanelType.NoFbBag:        //未绑定fb
            break;
          case EM_BagPanelType.HasFbNoFriendBag:        //绑定fb但,没有朋友
            NoBagNoticeNoFriend.SetActive(false);
            break;
          case EM_BagPanelType.HasFbHasFriendBag:        //绑定fb但,有朋友
            NoBagNotice.SetActive(false);
            break;
          default:
            break;
        }
        m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);

      }
    }
#endregion

#region  邀请好友按钮事件
    /// <summary>
    /// 点击发送礼物按钮
    /// </summary>
    private void OnClickSendGifts()
    {
        // Select-all starts on; the gift list itself is built later in OnClickGiftsStart after
        // GetSendGiftsOK.
        GiftsSelectAll.enabled = true;
#region bug修复
        FBPanel.SetActive(false);
        SendGiftsBtn.SetActive(false);
#endregion
      WaitAnim.SetActive(true);
        m_ControlMgr.m_DBMgr.m_BagDB.F_GetSendGifts();
    }

    /// <summary>
    /// 点击全选邀请列表
    /// </summary>
    private void OnClickInviteSelectAll()
    {
        // Deselect calls OnClickYes on every row and then empties the selection; select empties
        // the selection first and then calls OnClickAdd on every row.
        bool allSelected = InviteSelectAll.enabled;
        //如果目前是被选中状态，将停止全选
        if (allSelected)         //取消全选
        {
            InviteSelectAll.enabled = false;
            foreach (InviteInfo_pre info in m_inviteInfoScr)
            {
                info.OnClickYes();
            }
            m_FBIDRealInviteList.Clear();
        }
        else              //开始全选
        {
            m_FBIDRealInviteList.Clear();
            InviteSelectAll.enabled = true;
            foreach (InviteInfo_pre info in m_inviteInfoScr)
            {
                info.OnClickAdd();
            }
        }
    }

    /// <summary>
    /// 点击-邀请
    /// </summary>
    private void OnClickInvite()
    {
        // Does nothing when no one is selected; otherwise the selected ids go to the Facebook
        // invite call and the rows are cleared.
        if (m_FBIDRealInviteList.Count > 0)
        {
            InvitePanel.SetActive(false);
            string[] ids = m_FBIDRealInviteList.ToArray();
            Debug.LogError("发送到facebook的:" + ids);
            m_ControlMgr.m_PhoneHelper.F_FBInvitFriend(ids);
            CleanAllInviteScr();
        }
    }

    /// <summary>
    /// 点击-返回邀请成功界面  此界面已废弃调用
    /// </summary>
    private void OnClickInviteOK()
    {
        InviteEndPanel.SetActive(false);
        OnClickInviteFriend();
    }

    /// <summary>
    /// Returns from the invite result view to FBPanel and asks again for the send-gifts button
    /// state.
    /// </summary>
    private void OnClickInviteClose()
    {
      InviteEndPanel.SetActive(false);
      FBPanel.SetActive(true);
      m_ControlMgr.m_DBMgr.m_BagDB.F_GetSendGiftsBtn();
    }
#endregion

#region 赠送礼物按钮事件

    /// <summary>
    /// 点击-全选
    /// </summary>
    private void OnClickGiftsSelectAll()
    {
      // Hides the empty-bag notice for the current type, then toggles selection by the
      // GiftsSelectAll flag.
      switch ((EM_BagPanelType)m_BagListType)
      {
        case EM_BagPanelType.NoFbBag:        //未绑定fb
          NoBagNoticeNoFb.SetActive(false);
          break;
        case EM_BagPanelType.HasFbNoFriendBag:        //绑定fb但,没有朋友
          NoBagNoticeNoFriend.SetActive(false);
          break;
        case EM_BagPanelType.HasFbHasFriendBag:        //绑定fb但,有朋友
          NoBagNotice.SetActive(false);
          break;
        default:
          break;
      }
      bool allSelected = GiftsSelectAll.enabled;
      //如果目前是被选中状态，将停止全选
      if (allSelected)         //取消全选
      {
        GiftsSelectAll.enabled = false;
        foreach (GiftsInfo_pre info in m_GiftsInfoScr)
        {
          info.OnClickYes();
        }
        m_FBIDRealGiftsList.Clear();
        // Deselecting resets the selected count to 0, so the message shows the full remaining
        // allowance.
        m_nowSendNumGo = 0;
        GiftMsg.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10101), m_nowSendNum - m_nowSendNumGo);
      }
      else              //开始全选
      {
        GiftsSelectAll.enabled = true;
        m_FBIDRealGiftsList.Clear();
        // Selecting targets the first min(allowance, friends) rows by index from 0, the same cap
        // ShowGiftsList uses.
        int nMaxnum = m_nowSendNum < m_FBIDGiftsList.Count ? m_nowSendNum : m_FBIDGiftsList.Count;
        m_nowSendNumGo = 0;
        while (m_nowSendNumGo < nMaxnum)
        {
          m_GiftsInfoScr[m_nowSendNumGo].OnClickAdd();
        }

        GiftMsg.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10101), m_nowSendNum - m_nowSendNumGo);
      }
    }

    /// <summary>
    /// 显示赠送礼物
    /// </summary>
    private void OnClickGiftsStart()
    {
      // Opens the gift list view and builds it from the friend records BagDB already holds.
      GiftsStartPanel.SetActive(false);
      GiftsPanel.SetActive(true);
      ShowGiftsList();
    }

    /// <summary>
    /// 点击-赠送
    /// </summary>
    private void OnClickGifts()
    {
      // Does nothing when no friend is selected; the result comes back as SendGiftsFriendOK or
      // SendGiftsFriendNotOK.
      if (m_FBIDRealGiftsList.Count > 0)
      {
        GiftsPanel.SetActive(false);
        WaitAnim.SetActive(true);
        string ids = string.Empty;
        // Joins ids with commas and no trailing comma, so a, b and c become "a,b,c".
        for (int i = 0; i < m_FBIDRealGiftsList.Count;i++)
        {
          ids += m_FBIDRealGiftsList[i];
          if (i < m_FBIDRealGiftsList.Count - 1)
          {
            ids += ",";
          }
        }
        m_ControlMgr.m_DBMgr.m_BagDB.F_SendGiftsFriend(ids, m_giftID);
        CleanAllGiftsScr();
      }
    }

    /// <summary>
    /// 点击-关闭赠送成功界面
    /// </summary>
    private void OnClickGiftsClose()
    {
      // Returns from the gift result view to FBPanel and asks again for the send-gifts button
      // state.
      GiftsEndPanel.SetActive(false);
      FBPanel.SetActive(true);
      m_ControlMgr.m_DBMgr.m_BagDB.F_GetSendGiftsBtn();
    }

    /// <summary>
    /// 点击-返回赠送界面  此界面已废弃调用
    /// </summary>
    private void OnClickGiftsOK()
    {
      GiftsEndPanel.SetActive(false);
      OnClickInviteFriend();
    }


#endregion
}

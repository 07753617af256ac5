/*
 * Shows a scrollable popup list of bag entries and rebuilds it each time the bag data reports a
 * sorted list. Start subscribes to three events and requests every gift. BagListSortOK hides the
 * spinners, destroys the old rows and creates one row per entry. GetBagOK, which follows the
 * single-gift request made by GetBouns, asks for the full list again. Closing unsubscribes,
 * returns Cancel to the alert manager and frees the "FBHead" atlas resources.
 */
using UnityEngine;

public class CheckBag_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject BagRoot;
    public GameObject BagInfoPre;
    public GameObject WaitAnimObj;
    public GameObject WaitAnimObj2;
    public GameObject CheckBagObj;
    public UIDraggablePanel ScrollBar;
    public int BagOnlyID;
    int m_countSize = 3;
	float m_topHeight = 165;
	float m_ListTopY = 136;
	/// <summary>
	/// ShowCheckBagInfo sets this before any row is created. When it is true, each new row's drag
	/// contents are disabled so that a short list cannot scroll.
	/// </summary>
	bool ifCountLess = true; 
    System.Collections.Generic.List<BagInfo_pre> m_BagInfoList=new System.Collections.Generic.List<BagInfo_pre>();
    void Start()
    {
        RegisterEventHandle(EM_GAMEEVENT.BagListSortOK, this);
        RegisterEventHandle(EM_GAMEEVENT.GetBagOK, this);
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert,this);
        m_ControlMgr.m_DBMgr.m_BagDB.F_GetALLGift();
    }
    public void F_ShowAlert(string Parameter)
    {
    }
    public void F_ClosedAlert()
    {    
           safeUseDB();         
            OnClickClose(); 
    }

    public void GetBouns()
    {      
        CleanAllObjAndRes();

        Transform[] children = BagRoot.GetComponentsInChildren<Transform>();
        // GetComponentsInChildren also returns BagRoot's own transform, so the loop starts at 1
        // and destroys only the descendants.
        for (int i=1;i<children.Length; i++)
            Destroy(children[i].gameObject);
        m_ControlMgr.m_DBMgr.m_BagDB.F_GetGiftById(BagOnlyID, 0);

        // This spinner stays visible until BagListSortOK arrives.
        WaitAnimObj2.SetActive(true);
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
        if (EventId == EM_GAMEEVENT.BagListSortOK)
        {
            WaitAnimObj.SetActive(false);
            WaitAnimObj2.SetActive(false);
            ShowCheckBagInfo();           
        }
        else if (EventId == EM_GAMEEVENT.GetBagOK)
        {
            m_ControlMgr.m_DBMgr.m_BagDB.F_GetALLGift();
        }
        else if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }
    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("FBHead",true);

    }
	void CreateOneBag(int index)
    {
        GameObject tmpObj = (GameObject)GameObject.Instantiate(BagInfoPre );
        tmpObj.name = "bag_" + index;
        tmpObj.transform.parent = BagRoot.transform;
        tmpObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		// Rows stack downward from m_ListTopY in steps of m_topHeight, so row 2 sits at 136 -
		// 165*2 = -194.
		tmpObj.transform.localPosition = new Vector3(0, m_ListTopY - m_topHeight*index, -1.0f);
        BagInfo_pre tmpBagInfo = tmpObj.GetComponent<BagInfo_pre>();
        if (tmpBagInfo != null)
        {
            tmpBagInfo.F_initBagInfo(index, gameObject);
			tmpBagInfo.F_StartGetIcon();
            m_BagInfoList.Add(tmpBagInfo); 
        }
		if(ifCountLess)
		{
			tmpObj.GetComponent<UIDragPanelContents>().enabled = false; 
		}
		
    }
    void ShowCheckBagInfo()
    {
         CleanAllObjAndRes();
        int tmpCount = m_ControlMgr.m_DBMgr.m_BagDB.V_BagInfoNum;
        
        // With 3 entries the flag stays true. With 4 it becomes false, and the rows remain
        // draggable.
        if (tmpCount <= m_countSize)
		{
			ifCountLess = true;
		}
		else 
		{
			ifCountLess = false;
		}
		
        for (int i = 0; i < tmpCount; i++)
        {
            CreateOneBag(i);
        }
        // After each rebuild the list scrolls back to the top.
        ScrollBar.verticalScrollBar.scrollValue = 0;
    }
    void CleanAllObjAndRes()
    {
        int tmpCount = m_BagInfoList.Count;
        for (int i = 0; i < tmpCount; i++)
        {
            Destroy( m_BagInfoList[i].gameObject);
        }

        m_BagInfoList.Clear();
        //清理图集
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("FBHead", true);
    }
}

/*
 * Opens the info board for the current slots table. Each click builds a new background object from
 * a prefab, activates the board panel and links the two. Start hides the info button when the
 * table has no background set.
 */
using UnityEngine;

public class PlayTableMgr : ViewBase {

	public GameObject InfoPre;

	public GameObject PlayTableBGPre;
	public Transform PlayTableBGPlane;
	private PlayTablePanel_pre m_PlayTableScr;
	private PlayTableSonBG_pre m_scenceBG;
	public GameObject PlayTable;
	public GameObject InfoNotice;
	private string m_BackGround = "PlayTable";

	void Start(){

		safeUseDB();
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayerTable.BG==string.Empty)
		{
			InfoPre.SetActive(false);
		}
		
	}
	//公告板
	private void OnClickPlayTable(){
		//关掉攻略提示
		if (InfoNotice && InfoNotice.activeSelf) {
			// The guide tip is destroyed on the first click, so later clicks skip this.
			Destroy(InfoNotice.gameObject);
		}
		// Order matters: InitPlayTable reads the m_scenceBG set by InitPlayTableBG, and the final
		// link needs both.
		InitPlayTableBG();
		InitPlayTable();
		m_scenceBG.F_InitPlayTableFather(m_PlayTableScr.gameObject);
		//埋点
		m_ControlMgr.m_PhoneHelper.GetEventTrack ("click_info", "CLICK", "UI", 1);

	}
	
	private void InitPlayTableBG()
	{
		//创建控件
		GameObject BgObj = (GameObject)GameObject.Instantiate(PlayTableBGPre);
		m_scenceBG = BgObj.GetComponent<PlayTableSonBG_pre>();
		if (m_scenceBG != null)
		{
			m_scenceBG.F_InitPlayTable(m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayerTable.BackGround,m_BackGround);
		}
		
		BgObj.name = "MissionGroup_BG";
		// Every call creates another background object under PlayTableBGPlane, reset to zero
		// position and unit scale.
		BgObj.transform.parent = PlayTableBGPlane;
		BgObj.transform.localPosition = new Vector3(0, 0, 0);
		BgObj.transform.localScale = new Vector3(1, 1, 1);
	}
	
	private void InitPlayTable()
	{
		PlayTable.SetActive(true);
		
		m_PlayTableScr = PlayTable.GetComponent<PlayTablePanel_pre>();
		if (m_PlayTableScr != null)
		{
			m_PlayTableScr.F_InitPlayTable(m_scenceBG.gameObject,m_BackGround);
		}
	}

}

/*
 * Shows a rank-up effect panel. An AddRank event picks a panel by rank, stores the rank in
 * settings and tweens that panel from a per-rank start position to the origin, while AddRankEff
 * toggles a separate effect from a settings flag. Update asks settings for all players' rank
 * effects on a 120-second cycle, and closing hides the panel and may show a top-rank info alert.
 */
using UnityEngine;

public class AddRank_pre :ViewBase,EventHandler {
	public GameObject RankEff;
	public GameObject []EffList;
	public TweenPosition []EffListPos;

	private int m_Type;
	void Start()
	{
		safeUseDB ();
		RegisterEventHandle (EM_GAMEEVENT.AddRank, this);
		RegisterEventHandle (EM_GAMEEVENT.AddRankEff, this);
	}
	public void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
	{
		if (EventId == EM_GAMEEVENT.AddRank) {
			// Parameter1 must be a boxed int; rank 1 maps to index 0 of EffList and EffListPos,
			// and V_ClickTop1 gets the rank back, e.g. 3 gives index 2 and V_ClickTop1 3. Any
			// index above 4 keeps Vector3.zero as the start.
			m_Type = (int)Parameter1 - 1;
			EffListPos [m_Type].Reset ();
			Vector3 tmpPosition=Vector3.zero;
			if (m_Type == 0) {
				tmpPosition=new Vector3(566,-266,0);
				m_ControlMgr.m_DBMgr.m_SettingDB.V_ClickTop1=1;
			} else if (m_Type == 1) {
				tmpPosition=new Vector3(10,-613,0);
				m_ControlMgr.m_DBMgr.m_SettingDB.V_ClickTop1=2;
			}else if (m_Type == 2) {
				tmpPosition=new Vector3(566,-263,0);
				m_ControlMgr.m_DBMgr.m_SettingDB.V_ClickTop1=3;
			}else if (m_Type == 3) {
				tmpPosition=new Vector3(566,-402,0);
				m_ControlMgr.m_DBMgr.m_SettingDB.V_ClickTop1=4;
			}else if (m_Type == 4) {
				tmpPosition=new Vector3(566,-402,0);
				m_ControlMgr.m_DBMgr.m_SettingDB.V_ClickTop1=5;
			}
			EffListPos [m_Type].from = tmpPosition;
			EffListPos [m_Type].to = new Vector3 (0, 0, 0);
			EffListPos [m_Type].enabled = true;
			EffList [m_Type].SetActive (true);
		} else if (EventId == EM_GAMEEVENT.AddRankEff) {
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_RankEff) {
				RankEff.SetActive (true);
			} else {
				RankEff.SetActive (false);
			}
		}
	}

	private bool m_IfDelayTop=true;
	/// <summary>
	/// Starts at 115 of a 120-second threshold, so the first refresh comes about 5 seconds after
	/// the view starts, then every 120 seconds after the reset to zero.
	/// </summary>
	private float m_DelayGoTop=115f;
	private float m_DelayTimeTop=120f;
	private void Update()
	{
		if(m_IfDelayTop)
		{
			m_DelayGoTop=m_DelayGoTop+Time.deltaTime;
			if(m_DelayGoTop>m_DelayTimeTop)
			{
				m_DelayGoTop=0.0f;
				m_ControlMgr.m_DBMgr.m_SettingDB.F_GetAllPlayerRankEff();
			}
		}
	}

	void OnClickClose()
	{
		
		EffList [m_Type].SetActive (false);
		// The flag is cleared before the alert, so the alert appears only on a close while it is
		// set; the alert receives the rank as m_Type+1.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfFirstTop!=0) {
			m_ControlMgr.m_DBMgr.m_slotsDB.V_IfFirstTop=0;
			m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.topRankInfo, (m_Type + 1).ToString ());
		}
	}
}

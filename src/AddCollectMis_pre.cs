/*
 * Runs a collect popup: when the alert opens it registers for the Esc-close event. A collect click
 * plays the close sound if effects are on, swaps the second panel for the third and starts a
 * timer, and Update closes the alert three seconds later. Both the Esc event and the timer end in
 * OnClickClose, which unregisters the handler and reports forgo to the alert manager.
 */
using UnityEngine;

public class AddCollectMis_pre : ViewBase,AlertHandler,EventHandler {
	public UISprite MySprite1;
	public UISprite MySprite2;
	public UISprite MySprite3;
	public GameObject First;
	public GameObject Second;
	public GameObject Third;
	public AudioClip CloseSound;

	/// <summary>
	/// Set by OnClickCollect; while true, Update adds frame time to m_DelayBonusEndGo until it
	/// passes m_DelayBonusEndTime.
	/// </summary>
	private bool m_EndDeLayBonus=false;
	private float m_DelayBonusEndGo=0f;
	private float m_DelayBonusEndTime=3.0f;
	public void F_ShowAlert(string Parameter)
	{
		safeUseDB ();
		RegisterEventHandle (EM_GAMEEVENT.EscCloseAlert, this);
	}
	
	public void F_ClosedAlert()
	{
		//do nothing
	}
	
	public void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
	{
		if(EventId==EM_GAMEEVENT.EscCloseAlert)
		{
			OnClickClose();
		}
	}
	
	private void OnClickClose()
	{
		this.UnregisterObjEvent (this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal (EM_AlertRetVal.forgo, string.Empty, string.Empty);
	}

	private void Start(){
		MySprite1.spriteName = m_ControlMgr.m_DBMgr.m_slotsDB.V_DropName;
		MySprite2.spriteName = m_ControlMgr.m_DBMgr.m_slotsDB.V_DropName;
		MySprite3.spriteName = m_ControlMgr.m_DBMgr.m_slotsDB.V_DropName;
	}

	private void Update () {
		if (m_EndDeLayBonus) {
			m_DelayBonusEndGo += Time.deltaTime;
			// The comparison is strictly greater than 3.0, so the close fires on the first frame
			// past three seconds; clearing the flag and counter keeps later frames from closing
			// again.
			if (m_DelayBonusEndGo>m_DelayBonusEndTime) {
				m_EndDeLayBonus=false;
				m_DelayBonusEndGo=0f;
				OnClickClose ();
			}
		}
	}

	private void OnClickCollect()
	{
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0) {
			m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(CloseSound,false);
		}	
		m_EndDeLayBonus=true;
		Second.SetActive (false);
		Third.SetActive (true);
	}

	private void OnStartCollect()
	{
		First.SetActive (false);
	}
}

/*
 * Shows the symbol of a winning line that matched five icons and closes as an alert. Its buttons
 * depend on the Facebook login state: logged-in players see a share button, the rest see a login
 * button.
 */
using System;
using UnityEngine;

public class AllIconSame_pre : ViewBase, AlertHandler, EventHandler
{
	public UISprite IconImg;
	public UISprite BtnBackImg;
	public GameObject FaceBookObj;
	public GameObject ShareObj;
	void Start(){
		safeUseDB ();
		RegisterEventHandle (EM_GAMEEVENT.EscCloseAlert, this);
		showIcon ();
		ShowBtnBack ();
	}
	void showIcon(){
		int lineNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_WinRuleNum;
		string iconid = string.Empty;
		for (int i = 0; i < lineNum; i++) {
			// The first line whose win count is exactly 5 is used. If no line has five, the sprite
			// name stays empty.
			if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetWinIconNumByLine (i) == 5) {
				iconid = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetWinIconIdByLine (i).ToString ();
				break;
			}
		}

		IconImg.spriteName = iconid;
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId,object Parameter1,object Parameter2){
		if (EventId == EM_GAMEEVENT.EscCloseAlert) {
			OnClickClose ();
		}
	}

	#region IAlert
	public void F_ShowAlert(string Parameter)
	{
	}
	public void F_ClosedAlert()
	{
		safeUseDB ();
		OnClickClose ();
	}
	#endregion

	void OnClickShare()
	{
		// When already logged in, sharing just dismisses the popup. Otherwise it starts a Facebook
		// login with a null callback and leaves the popup open.
		if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin == true) {
			OnClickClose ();
		} else {
			m_ControlMgr.m_FbHelper.FB_CallFBLogin (null);
		}
	}
	/// <summary>
	/// Both close paths run through here, so the Esc event handler is always removed before the
	/// forgo result is reported to the alert manager.
	/// </summary>
	void OnClickClose(){
		UnregisterObjEvent (this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal (EM_AlertRetVal.forgo,string.Empty,string.Empty);
	}

	void ShowBtnBack(){
		if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin == true) {
			ShareObj.SetActive (true);
			FaceBookObj.SetActive (false);
		} else {
			ShareObj.SetActive (false);
			FaceBookObj.SetActive (true);
		}
	}
}

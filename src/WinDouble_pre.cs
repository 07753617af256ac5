/*
 * Shows a countdown badge for the WinDouble activity. An ActiveOk event refetches the activity
 * and, when it has seconds left, shows the badge and starts the three-second swap between Title
 * and CoolDown. Each frame it counts the remaining seconds down once per elapsed second and
 * rewrites the hh:mm:ss label. Every ten seconds it enables the click collider if the activity's
 * background file is present. A missing activity or no time left hides everything, and a click
 * opens the activity alert.
 */
using UnityEngine;
using System;

public class WinDouble_pre : ViewBase, EventHandler
{
	public GameObject Father;
	public UILabel Title;
	public UILabel CoolDown;
	public BoxCollider CollBox;
	public GameObject Eff;
	private SettingDB.ActivityInfo m_LimitInfo;
	private float m_Refresh;
	private bool m_IfStartChange = false;
	private float m_ChangeTimeGo;
	/// <summary>
	/// Starts at the full period so the first frame with time left already checks for the file.
	/// </summary>
	private float m_checkPicTimeGo = 10;
	private float m_checkPicTime = 10;
	private string m_BackImg = string.Empty;
	private float m_ChangeTime = 3;
	
	void Start () 
	{
		safeUseDB();

		RegisterEventHandle(EM_GAMEEVENT.ActiveOk, this);

		m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble((int)EM_ActiveType.WinDouble);
	}
	
	void Update () 
	{
		if(m_IfStartChange)
		{
			m_ChangeTimeGo += Time.deltaTime;
			if(m_ChangeTimeGo > m_ChangeTime)
			{
				m_ChangeTimeGo = 0;
				if(Title.gameObject.activeSelf)
				{
					CoolDown.gameObject.SetActive(true);
					Title.gameObject.SetActive(false);
				}
				else
				{
					CoolDown.gameObject.SetActive(false);
					Title.gameObject.SetActive(true);
				}
			}
		}

		m_checkPicTimeGo += Time.deltaTime;
		if(m_LimitInfo != null)
		{
			if(m_LimitInfo.CountTime > 0)
			{
				m_Refresh += Time.deltaTime;
				if(m_Refresh >= 1)
				{
					// The leftover fraction of a second is kept: a 1.02-second frame leaves 0.02
					// toward the next tick.
					m_Refresh--;
					m_LimitInfo.CountTime--;
					SetInfoStr();
				}

				if(m_checkPicTimeGo > m_checkPicTime)
				{
					m_checkPicTimeGo = 0;
					m_BackImg = "active/" + m_LimitInfo.Id + "_back.png";
					if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
					{
						SetInfoOnBox();
					}
				}
			}
			else
			{
				SetInfoOff();
			}
		}
		else
		{
			SetInfoOff();
		}
	}
	
	public void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
		if (EventId == EM_GAMEEVENT.ActiveOk)
        {
			m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble((int)EM_ActiveType.WinDouble);

			if(m_LimitInfo != null && m_LimitInfo.CountTime > 0)
			{
				SetInfoOn();
			}
		}
	}
	
	private void SetInfoStr()
	{
		// Example: 3725 seconds shows 01:02:05, and 2 days and 3 hours shows 51:00:00 because days
		// are turned into hours.
		TimeSpan remaining = new TimeSpan(0, 0, m_LimitInfo.CountTime);
		if (remaining.Days > 0)
		{
			CoolDown.text = string.Format("{0:00}:{1:00}:{2:00}", remaining.Days * 24 + remaining.Hours, remaining.Minutes, remaining.Seconds);
		}
		else
		{
			CoolDown.text = string.Format("{0:00}:{1:00}:{2:00}", remaining.Hours, remaining.Minutes, remaining.Seconds);
		}
	}
	
	public void SetInfoOn()
	{
		m_IfStartChange = true;
		m_ChangeTimeGo = 0;
		Father.SetActive(true);
		Eff.SetActive(true);
		if(!CoolDown.gameObject.activeSelf && !Title.gameObject.activeSelf)
		{
			CoolDown.gameObject.SetActive(false);
			Title.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Only makes the badge clickable; the visible parts come from SetInfoOn.
	/// </summary>
	public void SetInfoOnBox()
	{
		CollBox.enabled = true;
	}
	
	public void SetInfoOff()
	{
		m_IfStartChange = false;
		Father.SetActive(false);
		Eff.SetActive(false);
		CoolDown.gameObject.SetActive(false);
		Title.gameObject.SetActive(false);
		CollBox.enabled = false;
	}

	//打开活动详情界面
	void OnClick()
	{
		m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ActiveInfo, 
		                                    m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDoubleIndex((int)EM_ActiveType.WinDouble), 
		                                    null, string.Empty, true);
	}
}

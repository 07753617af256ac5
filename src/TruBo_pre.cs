/*
 * Shows a countdown badge for the DoubleClaim activity. Each frame it counts the activity's
 * remaining seconds down once per elapsed second and updates the hh:mm:ss label, and while the
 * badge is on it swaps Title and CoolDown every three seconds. Every ten seconds it looks for the
 * activity's background file and turns the badge on when the file is present. A missing activity
 * or zero time turns everything off, an ActiveOk event refetches the activity info, and a click
 * opens the activity alert.
 */
using UnityEngine;
using System;

public class TruBo_pre : ViewBase, EventHandler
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
	/// Starts equal to the ten-second period so the file check runs on the first frame that has
	/// time left.
	/// </summary>
	private float m_checkPicTimeGo = 10;
	private float m_checkPicTime = 10;
	private string m_BackImg = string.Empty;
	private float m_ChangeTime = 3;
	
	void Start () 
	{
		safeUseDB();

		RegisterEventHandle(EM_GAMEEVENT.ActiveOk, this);

		m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble((int)EM_ActiveType.DoubleClaim);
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
					// Subtracting 1 instead of zeroing keeps the leftover fraction, so the count
					// stays in step with real time.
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
						SetInfoOn();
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
			m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble((int)EM_ActiveType.DoubleClaim);
		}
	}
	
	private void SetInfoStr()
	{
		// Days are folded into hours: 90000 seconds is 1 day and 1 hour and shows as 25:00:00.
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
		// When both labels are hidden, as after SetInfoOff, Title is the one shown first.
		if(!CoolDown.gameObject.activeSelf && !Title.gameObject.activeSelf)
		{
			CoolDown.gameObject.SetActive(false);
			Title.gameObject.SetActive(true);
		}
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
		                                    m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDoubleIndex((int)EM_ActiveType.DoubleClaim), 
		                                    null, string.Empty, true);
	}
}

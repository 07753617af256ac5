/*
 * Slides a free-spin counter panel in and out and keeps its labels in step with the slots
 * database, driven by spin events. Start registers for five events and, when novice tips are on
 * and V_IsNewFreeSpin2 is false, may show the panel at once. CanSpin, StartSpin and FreeSpin
 * refresh the counters, EndFreeSpin with Parameter1 of 1 may slide the panel out, and
 * EndFreeSpinStart refreshes the bonus total. m_isPanelShow stops repeated show or hide
 * animations.
 */
using UnityEngine;

public class ShowFreeSpin_pre : ViewBase ,EventHandler
{
	public TweenPosition MoveTOShowAnim;
	public UILabel FreeNumLab;
	public UILabel FreeNumAllLab;
	public UILabel FreeBonusAllLab;
	
	private bool m_isPanelShow = false;
	/// <summary>
	/// Cached totals start at -1 so a refresh after showing rewrites the labels; CheckNeedClose
	/// puts them back to -1 for the next round.
	/// </summary>
	private int m_FreeNumAll = -1;
	private float m_FreeBonusAll = -1;

    void Start()
    {
		RegisterEventHandle(EM_GAMEEVENT.CanSpin, this);
		RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
		RegisterEventHandle(EM_GAMEEVENT.FreeSpin, this);
		RegisterEventHandle(EM_GAMEEVENT.EndFreeSpin, this);
		RegisterEventHandle(EM_GAMEEVENT.EndFreeSpinStart, this);
		
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1 && !m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNewFreeSpin2)
		{
			CheckNeedShow();
		}
	}
	
	public void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
		if (EventId == EM_GAMEEVENT.CanSpin)
        {
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
			{
				CheckNeedShow();
				ShowFreeNumRestart();
			}
		}
		else if (EventId == EM_GAMEEVENT.StartSpin)
        {
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
			{
				ShowFreeNum();
			}
		}
		else if (EventId == EM_GAMEEVENT.FreeSpin)
        {
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
			{
				ShowFreeNumRestart();
			}
		}
		else if (EventId == EM_GAMEEVENT.EndFreeSpin)
        {
			// Parameter1 is unboxed as int, so a value of any other type here throws an
			// InvalidCastException.
			if ((int)Parameter1 == 1)
			{
				if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
				{
					CheckNeedClose();
				}
			}
		}
		else if (EventId == EM_GAMEEVENT.EndFreeSpinStart)
        {
			ShowFreeBonusAll();
		}
		
	}
	
    void Update()
    {	
	}
	
	private void CheckNeedShow()
	{
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 && !m_isPanelShow)
		{
			m_isPanelShow = true;
			MoveTOShowAnim.Play(m_isPanelShow);
			ShowFreeNum();
			ShowFreeNumRestart();
			ShowFreeNumStart();
		}
	}
	
	private void ShowFreeNum()
	{
		int NewFreeSpin = m_ControlMgr.m_DBMgr.m_slotsDB.V_NewFreeSpin;
		int FreeSpin = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum;
		
		// Shows the number of the current spin, which is spins used plus one. Example: 10 in all
		// with 7 left gives 4. When V_IsNewFreeSpin3 is set and fewer spins remain than
		// V_NewFreeSpin, the plus one is dropped.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNewFreeSpin3 && (FreeSpin - NewFreeSpin) < 0)
		{
			FreeNumLab.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll - m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum).ToString();
		}
		else
		{
			FreeNumLab.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll - m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum + 1).ToString();
		}
	}
	
	private void ShowFreeBonusAll()
	{
		// The label is only rewritten when the total changed; the float is truncated to an int
		// before being formatted with group separators.
		if (m_FreeBonusAll != m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBonusAll)
		{
			m_FreeBonusAll = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBonusAll;
			FreeBonusAllLab.text = ((int)m_FreeBonusAll).ToString("n0");
		}
	}
	
	private void ShowFreeNumRestart()
	{
		if (m_FreeNumAll != m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll)
		{
			m_FreeNumAll = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll;
			FreeNumAllLab.text = m_FreeNumAll.ToString();
		}
		
		if (m_FreeBonusAll != m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBonusAll)
		{
			m_FreeBonusAll = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBonusAll;
			FreeBonusAllLab.text = ((int)m_FreeBonusAll).ToString("n0");
		}
	}
	
	private void ShowFreeNumStart()
	{
		// A zero total is taken from the spins left, so the first round shown normally reads 1 of
		// that number.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll == 0)
		{
			m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum;
		}
		
		
		int NewFreeSpin = m_ControlMgr.m_DBMgr.m_slotsDB.V_NewFreeSpin;
		int FreeSpin = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum;
		
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNewFreeSpin3 && (FreeSpin - NewFreeSpin) < 0)
		{
			FreeNumLab.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll - m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum).ToString();
		}
		else
		{
			FreeNumLab.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll - m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum + 1).ToString();
		}
		
		
		
		FreeNumAllLab.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll.ToString();
	}
	
	private void CheckNeedClose()
	{
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0 && m_isPanelShow)
		{
			m_FreeNumAll = -1;
			m_FreeBonusAll = -1;
			m_FreeBonusAll = -1;
			m_isPanelShow = false;
			MoveTOShowAnim.Play(m_isPanelShow);
		}
	}
}

/// <summary>
///alert info of wild and doubleprize show
/// </summary>
public class PropTips_pre : ViewBase,AlertHandler
{
    #region CONST or ReadOnly fields

    #endregion

    #region inspector values

    public UnityEngine.GameObject WildObj;
    public UnityEngine.GameObject DoubleObj;

    public UISprite WildYes;
    public UISprite DoubleYes;

    #endregion

    #region fields
    /// <summary>
    /// 0 for wild, 1 for double. It stays 0 when F_ShowAlert gets any other value, so closing then
    /// acts as wild.
    /// </summary>
    private int m_PropTypeIndex;

    #endregion

	#region built-in fun
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	#endregion

	#region AlertHandler接口实现
    //0-wild  1:double
    public void F_ShowAlert(string Parameter)
	{
		if (Parameter == "0")
		{
			m_PropTypeIndex = 0;
       		WildObj.SetActive(true);
		} 
		else if (Parameter == "1")
		{
			m_PropTypeIndex = 1;
       		DoubleObj.SetActive(true);
		}
	}

    public void F_ClosedAlert()
    {
    	OnClickClose();
    }
    #endregion
    #region Private Fun

	void OnClickShow()
	{
		if (m_PropTypeIndex == 0)
		{
			// Toggles the tick for whichever tip is showing.
			if (WildYes.enabled)
			{
				WildYes.enabled = false;
			}
			else
			{
				WildYes.enabled = true;
			}
		} 
		else if (m_PropTypeIndex == 1)
		{
			if (DoubleYes.enabled)
			{
				DoubleYes.enabled = false;
			}
			else
			{
				DoubleYes.enabled = true;
			}
		}
	}

	void OnClickClose()
	{

		if (m_PropTypeIndex == 0)
		{
			// A ticked box moves the tip setting from 0 to 1. Nothing here sets it back to 0, so
			// unticking on a later showing has no effect.
			if (WildYes.enabled && m_ControlMgr.m_DBMgr.m_SettingDB.V_WildTips == 0)
			{
				m_ControlMgr.m_DBMgr.m_SettingDB.V_WildTips = 1;
			}
		} 
		else if (m_PropTypeIndex == 1)
		{
			if (DoubleYes.enabled && m_ControlMgr.m_DBMgr.m_SettingDB.V_DoubleTips == 0)
			{
				m_ControlMgr.m_DBMgr.m_SettingDB.V_DoubleTips = 1;
			}
		}
        // The alert returns Cancel whether or not the box was ticked.
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
	}
    

    #endregion
}

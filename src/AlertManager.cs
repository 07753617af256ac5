using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens the game's alerts, one view a style: F_ShowAlert makes the view from its prefab (the one
/// of m_AlertPrefabs named after the style; with a theme from the version check, the one named
/// after the style and the theme, "Shop2", where there is one) on top of the open ones and hands
/// it the parameter. An alert asked for opens at the end of the frame, so a view that asks for the
/// next alert and then closes itself (the shop's buy button, a shop closing on an offer) closes
/// itself, not the new one. The view closes itself through F_SetAlertRetVal, which keeps the
/// answer for V_getLastAlertRetVal and sends the callback the alert was opened with. Alerts still
/// open when a scene loads are closed from outside through their F_ClosedAlert; those not open yet
/// are dropped.
/// </summary>
public class AlertManager : MonoBehaviour
{
    public GameObject[] m_AlertPrefabs = new GameObject[0];
    public UIWidget m_AlertBack;

    private class OpenAlert
    {
        public GameObject View;
        public GameObject CallBackObj;
        public string CallBackFun;
    }

    private class AskedAlert
    {
        public EM_AlertStyle Style;
        public string Parameter;
        public GameObject CallBackObj;
        public string CallBackFun;
    }

    private List<OpenAlert> m_OpenAlerts = new List<OpenAlert>();
    private List<AskedAlert> m_AskedAlerts = new List<AskedAlert>();
    private EM_AlertRetVal m_LastRetVal = EM_AlertRetVal.forgo;

    public void F_ShowAlert(EM_AlertStyle style, string parameter = "", GameObject callBackObj = null, string callBackFun = "", bool flag = false)
    {
        m_AskedAlerts.Add(new AskedAlert { Style = style, Parameter = parameter, CallBackObj = callBackObj, CallBackFun = callBackFun });
    }

    void LateUpdate()
    {
        while (m_AskedAlerts.Count > 0)
        {
            AskedAlert asked = m_AskedAlerts[0];
            m_AskedAlerts.RemoveAt(0);
            Open(asked);
        }
    }

    private void Open(AskedAlert asked)
    {
        string name = asked.Style.ToString();
        int theme = ViewBase.m_ControlMgr != null ? ViewBase.m_ControlMgr.m_PhoneHelper.m_Theme : 0;
        GameObject prefab = (theme != 0 ? FindPrefab(name + theme) : null) ?? FindPrefab(name);
        if (prefab == null)
        {
            Debug.LogError("No alert view for " + asked.Style);
            return;
        }
        GameObject view = Object.Instantiate(prefab) as GameObject;
        view.name = name;
        view.transform.parent = transform;
        m_OpenAlerts.Add(new OpenAlert { View = view, CallBackObj = asked.CallBackObj, CallBackFun = asked.CallBackFun });
        m_AlertBack.gameObject.SetActive(true);
        foreach (AlertHandler handler in view.GetComponents<AlertHandler>())
        {
            handler.F_ShowAlert(asked.Parameter);
        }
    }

    private GameObject FindPrefab(string name)
    {
        return System.Array.Find(m_AlertPrefabs, p => p != null && p.name == name);
    }

    /// <summary>
    /// The top alert closes with this answer; with none open, only the answer is kept.
    /// </summary>
    public void F_SetAlertRetVal(EM_AlertRetVal retVal, string param1 = "", string param2 = "")
    {
        m_LastRetVal = retVal;
        if (m_OpenAlerts.Count == 0)
        {
            return;
        }
        OpenAlert alert = m_OpenAlerts[m_OpenAlerts.Count - 1];
        m_OpenAlerts.Remove(alert);
        Destroy(alert.View);
        m_AlertBack.gameObject.SetActive(m_OpenAlerts.Count > 0);
        if (alert.CallBackObj != null && !string.IsNullOrEmpty(alert.CallBackFun))
        {
            alert.CallBackObj.SendMessage(alert.CallBackFun, SendMessageOptions.DontRequireReceiver);
        }
    }

    public EM_AlertRetVal V_getLastAlertRetVal
    {
        get { return m_LastRetVal; }
    }

    /// <summary>
    /// True while an alert is open or asked for.
    /// </summary>
    public bool F_IsHasAlert()
    {
        return m_OpenAlerts.Count > 0 || m_AskedAlerts.Count > 0;
    }

    public void F_SetAlertBackAlpha(float alpha)
    {
        m_AlertBack.alpha = alpha;
    }

    void Start()
    {
        m_AlertBack.gameObject.SetActive(false);
    }

    void OnLevelWasLoaded(int level)
    {
        while (m_OpenAlerts.Count > 0)
        {
            OpenAlert alert = m_OpenAlerts[m_OpenAlerts.Count - 1];
            alert.View.SendMessage("F_ClosedAlert", SendMessageOptions.DontRequireReceiver);
            if (m_OpenAlerts.Contains(alert))
            {
                F_SetAlertRetVal(EM_AlertRetVal.forgo);
            }
        }
        m_AskedAlerts.Clear();
    }
}

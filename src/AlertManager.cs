using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens the game's alerts, one view a style: F_ShowAlert makes the view from its prefab (the one
/// of m_AlertPrefabs named after the style) on top of the open ones and hands it the parameter.
/// The view closes itself through F_SetAlertRetVal, which keeps the answer for
/// V_getLastAlertRetVal and sends the callback the alert was opened with. Alerts still open when a
/// scene loads are closed from outside through their F_ClosedAlert.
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

    private List<OpenAlert> m_OpenAlerts = new List<OpenAlert>();
    private EM_AlertRetVal m_LastRetVal = EM_AlertRetVal.forgo;

    public void F_ShowAlert(EM_AlertStyle style, string parameter = "", GameObject callBackObj = null, string callBackFun = "", bool flag = false)
    {
        GameObject prefab = System.Array.Find(m_AlertPrefabs, p => p != null && p.name == style.ToString());
        if (prefab == null)
        {
            Debug.LogError("No alert view for " + style);
            return;
        }
        GameObject view = Object.Instantiate(prefab) as GameObject;
        view.name = style.ToString();
        view.transform.parent = transform;
        m_OpenAlerts.Add(new OpenAlert { View = view, CallBackObj = callBackObj, CallBackFun = callBackFun });
        m_AlertBack.gameObject.SetActive(true);
        foreach (AlertHandler handler in view.GetComponents<AlertHandler>())
        {
            handler.F_ShowAlert(parameter);
        }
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

    public bool F_IsHasAlert()
    {
        return m_OpenAlerts.Count > 0;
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
    }
}

/*
 * Sends form POSTs and query-string GETs through Unity WWW coroutines, watches each one for a
 * timeout, and hands the caller's callback either the reply text or an empty "<root></root>"
 * document. POSTs carry extra device, user and game fields, and their replies are checked for a
 * root/error element. An error id from the reply goes to HandleErrInfo, which shows alerts. The
 * not-enough-coins id credits points and then chains shop, info and ad dialogs through callbacks
 * passed by name. Timeouts, network errors and error replies share the failure counter, the
 * not-enough values cached from the setting data, and the disconnect flag.
 */
using System;
using System.Collections;
using System.Xml;
using UnityEngine;

namespace NetManager
{
    public class WebHelper : ViewBase
    {
        /// <summary>
        /// Counts lost-connection reports, timeouts included; only a usable POST reply resets it to
        /// 0.
        /// </summary>
        private int m_TimeOutCount = 0;
        /// <summary>
        /// Threshold for the lost-connection alert; nothing in this class changes it from 0.
        /// </summary>
        private int m_TryMaxCount = 0;
        /// <summary>
        /// Cached from the setting data when a not-enough-coins reply arrives; the alert methods
        /// and callbacks below read them later, so they must be set before those run.
        /// </summary>
        private int m_notEnoughId = 0;
        private int m_ifShop = 0;
        private bool m_IfAd = false;
        private bool m_IfDisconnect = false;
        /// <summary>
        /// F_PostInfoGetResult appends the action name straight onto this, so any separator between
        /// the two has to be in one of them.
        /// </summary>
        private string m_ServerAdd = "http://c.slotserver.example/slot/";
        /// <summary>
        /// Both limits are in DateTime ticks of 100 ns: 28 * 10000000 ticks is 28 s and 50 *
        /// 10000000 is 50 s, compared with elapsed Ticks in the polling loops.
        /// </summary>
        private float m_TimeOutWait = 28 * 10000000;
        private float m_TimeOutReload = 50 * 10000000;
        
        
        private string m_SendCoinStr = string.Empty;
        public WebHelper()
        {
            
        }

        /// <summary>
        /// Write-only; replaces the base URL for later F_PostInfoGetResult calls.
        /// </summary>
        public string V_WebUrl
        {
            set
            {
                m_ServerAdd = value;
            }
        }

        public string V_SendCoinStr
        {
            get
            {
                return m_SendCoinStr;
            }
            set
            {
                m_SendCoinStr = value;
            }
        }

        /// <summary>
        /// Write-only; RetryNetQuest clears it once a request has been pending past the reload
        /// limit.
        /// </summary>
        public bool V_IfDisconnect
        {
            set
            {
                m_IfDisconnect = value;
            }
        }

        
        /// <summary>
        /// Unlike the other POST entry points, ActionName is used as the whole URL, with no base
        /// URL in front.
        /// </summary>
        public void F_PostInfoGetResultFirst(string ActionName, Hashtable Parameter, RequestCallbackStringTable callBackFun, bool NetLostAlert = true)
        {
            StartCoroutine(PostInfo(ActionName, Parameter, callBackFun,NetLostAlert));
        }

        public void F_PostInfoGetResult(string ActionName, Hashtable Parameter, RequestCallbackStringTable callBackFun, bool NetLostAlert = true)
        {
            F_PostInfoToUrlGetResult(m_ServerAdd, ActionName, Parameter, callBackFun, NetLostAlert);
        }

        /// <summary>
        /// Each POST runs as a coroutine on this component, so the call returns at once and the
        /// callback runs later.
        /// </summary>
        public void F_PostInfoToUrlGetResult(string url, string ActionName, Hashtable Parameter, RequestCallbackStringTable callBackFun,bool NetLostAlert)
        {
            StartCoroutine(PostInfo(url + ActionName, Parameter, callBackFun,NetLostAlert));
        }

        /// <summary>
        /// The callback gets the reply text only when it parses and has no root/error element; an
        /// error reply, a parse failure, a network error or a timeout each give it an empty root.
        /// </summary>
        private IEnumerator PostInfo(string url, Hashtable Parameter, RequestCallbackStringTable callBackFun,bool NetLostAlert)
        {
            WWWForm par = new WWWForm();
            if (Parameter != null)
            {
                // Keys and values are sent as text via ToString, so a null value throws before the
                // request starts.
                foreach (DictionaryEntry de in Parameter)
                {
                    par.AddField(de.Key.ToString(), de.Value.ToString());
                }
            }
            // These fields are added after the caller's fields, under the same names on every
            // request.
            par.AddField("uuid", m_ControlMgr.m_PhoneHelper.F_GetUUID());
            par.AddField("id", m_ControlMgr.m_DBMgr.m_LvDB.V_UserId);
            par.AddField("gameId", m_ControlMgr.m_PhoneHelper.V_GameId);

            // Start time in ticks; the watcher subtracts it from the current ticks and compares
            // the result with the two limits.
            long starttime = DateTime.Now.Ticks;
            WWW PostUrl = new WWW(url, par);

            // Returns once the WWW has finished, or at once when the timeout branch ran the callback;
            // then the WWW is not done and its reply is dropped.
            yield return StartCoroutine(IsNetTimeOut2(PostUrl, starttime, callBackFun,NetLostAlert));
            if (PostUrl.isDone)
            {
                if (PostUrl.error == null)
                {
                    // checkErrXml has already shown any alert; a false result means a usable
                    // reply, which also clears the failure count.
                    if (!checkErrXml(PostUrl.text, PostUrl.url, NetLostAlert))
                    {
                        m_TimeOutCount = 0;
                        if (callBackFun != null)
                        {
                            callBackFun(PostUrl.text);
                        }
                    } 
                    else
                    {
                        if (callBackFun != null)
                        {
                            // The error reply itself is never passed on, so an empty root is the
                            // only failure signal a callback sees.
                            callBackFun("<root></root>");
                        }
                    }
                    
                }
                else
                {
                    Debug.LogError("请求发生网络错误，url为：" + url + "\n错误信息为：" + PostUrl.error);
                    // A failure on the fixed loading address is event-tracked and raises the
                    // reconnect alert; any other URL counts as a lost connection.
                    if (PostUrl.url == "http://203.0.113.10/slot/loading")
                    {
                        m_ControlMgr.m_PhoneHelper.GetEventTrack(PostUrl.error,"Error","LoadErr",1);  
                        if (NetLostAlert)
                        {
                            HandleErrInfo((int)EM_ErrType.NetConnectAgain, string.Empty);
                        }
                    }
                    else
                    {
                        if(NetLostAlert)
                        {
                            HandleErrInfo((int)EM_ErrType.NetConnectLost, string.Empty);
                        }
                    }

                    // The empty root is sent even when NetLostAlert held back the alert.
                    if(callBackFun != null)
                    {
                        callBackFun("<root></root>");
                    }
                }
            }
        }

        /// <summary>
        /// Builds a GET query: the first pair follows '?', later ones '&amp;', and only values are
        /// escaped, e.g. {name: "a b"} gives Url?name=a%20b. Hashtable order is not fixed, so pair
        /// order may vary.
        /// </summary>
        public void F_PostInfoGetResultByUrl(string Url, Hashtable Parameter, RequestCallbackStringTable callBackFun)
        {
            if (Parameter != null)
            {
                bool ifFirst = true;
                foreach (DictionaryEntry de in Parameter)
                {
                    if (ifFirst == true)
                    {
                        ifFirst = false;
                        Url = Url + "?";
                    }
                    else
                    {
                        Url = Url + "&";
                    }
                    Url = Url + de.Key.ToString() + "=" + Uri.EscapeDataString(de.Value.ToString());
                }
            }
            Debuger.Log(Url);
            StartCoroutine(GetInfo(Url, callBackFun));
        }

        /// <summary>
        /// GET replies skip the root/error check, and the timeout watcher runs with NetLostAlert
        /// left at true.
        /// </summary>
        private IEnumerator GetInfo(string url, RequestCallbackStringTable callBackFun)
        {
            WWW GetUrl = new WWW(url);

            long starttime = DateTime.Now.Ticks;
            yield return StartCoroutine(IsNetTimeOut(GetUrl, starttime, callBackFun));
            // Not done here means the timeout watcher has already answered the callback.
            if (!GetUrl.isDone)
            {
                yield break;
            }

            if (GetUrl.error == null)
            {
                // This path has no null check, so a null callback throws once a reply arrives.
                callBackFun(GetUrl.text);
            }
            else
            {
                Debuger.LogError("请求发生网络错误，url为：" + url + "\n错误信息为：" + GetUrl.error);
                HandleErrInfo((int)EM_ErrType.NetConnectLost, string.Empty);
                if (callBackFun != null)
                {
                    callBackFun("<root></root>");
                }
            }
            yield break;

        }

        /// <summary>
        /// Returns true, after handling the alert, when the reply has root/error or fails to parse;
        /// false means the caller may use the text.
        /// </summary>
        private bool checkErrXml(string xml,string url,bool NetLostAlert)
        {
                XmlDocument doc = new XmlDocument();
                // With no resolver, LoadXml does not fetch external DTDs or entities named in the
                // reply.
                doc.XmlResolver = null;
                try
                {
                    doc.LoadXml(xml);
                    XmlNode node = doc.SelectSingleNode("root/error");
                    if (node != null)
                    {
                        // A missing or non-numeric id throws here and lands in the catch below, so
                        // it is reported as a network failure, not a server error.
                        int id = int.Parse(node.Attributes["id"].Value);
                        string val = string.Empty;
                        if (node.Attributes["msg"] != null)
                        {
                            val = node.Attributes["msg"].Value;
                        }

                        // The setting data must be loaded from this reply before HandleErrInfo
                        // runs, because it reads m_IfAd and m_notEnoughId.
                        if(id == (int)EM_ErrType.MontyNotEnought)
                        {
                            m_ControlMgr.m_DBMgr.m_SettingDB.NotEnoughCoinsInfo_CallBack(xml);
                            m_notEnoughId = m_ControlMgr.m_DBMgr.m_SettingDB.V_NotEnoughCoinId;
                            m_ifShop = m_ControlMgr.m_DBMgr.m_SettingDB.V_IfShopFirst;
                            m_IfAd = m_ControlMgr.m_DBMgr.m_SettingDB.V_IfAd;
                        }

                        // Exceptions inside HandleErrInfo, such as long.Parse on an empty msg for
                        // the not-enough id, also fall into the catch.
                        HandleErrInfo(id, val);
                        // Every error id returns true, even one HandleErrInfo has no case for.
                        return true;
                    }
                }
                catch (Exception e)
                {


                    if(url == "http://203.0.113.10/slot/loading")
                    {
                        if(NetLostAlert)
                        {
                            HandleErrInfo((int)EM_ErrType.NetConnectAgain, string.Empty);
                        }
                       
                    }
                    else
                    {
                        if(NetLostAlert)
                        {
                            HandleErrInfo((int)EM_ErrType.NetConnectLost, string.Empty);
                        }
                    }
                    if (url == "http://203.0.113.10/slot/loading")
                    {
                        m_ControlMgr.m_PhoneHelper.GetEventTrack(e.Message + ":" + xml, "XmlBug", "LoadErr", 1);
                    }
                    Debuger.LogError("网络解析发生错误，错误信息为：" + e.Message + "收到网络消息，内容是：" + xml);
                    // A parse failure counts as an error reply, so the caller sends an empty root.
                    return true;
                }
                return false;
        }

        /// <summary>
        /// Maps an error id to alerts; val is the server's msg text, and for the two network ids
        /// the alert shows only when val is empty.
        /// </summary>
        private void HandleErrInfo(int errId, string val)
        {
            switch ((EM_ErrType)errId)
            {
                case EM_ErrType.MontyNotEnought:
                    // For this id msg must hold a whole number of points; e.g. msg "500" credits
                    // 500 before any dialog.
                    long point = long.Parse(val);
                    m_ControlMgr.m_DBMgr.m_LvDB.F_CreditPlayerPoint(point);
                    // If rebate text is set, the ad alert shows at once; otherwise the info alert
                    // shows, and cancelling it reaches the ad alert through
                    // CallBack_GoldNotEnoughAD2, named here by string.
                    if (m_IfAd && m_ControlMgr.m_PhoneHelper.CheckAd(true))
                    {
                        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_ifRebate != string.Empty)
                        {
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NotEnoughCoinsAd, "0", null, string.Empty);
                        }
                        else
                        {
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NotEnoughCoinsInfo, m_notEnoughId.ToString(), gameObject, "CallBack_GoldNotEnoughAD2");
                        }
                    }
                    else
                    {
                        // Without ads, the shop opens first and CallBack_GoldNotEnough then shows
                        // the info alert.
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.Shop, "1", gameObject, "CallBack_GoldNotEnough");
                    }

                    break;
                case EM_ErrType.GameIsPlayed:
                case EM_ErrType.HadGetReward:
                    m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.errInfo, errId.ToString(), null, string.Empty);
                    break;
                case EM_ErrType.NetConnectLost:
                    // Example: with m_TryMaxCount at 0, the first report already brings the count
                    // to 1, so every report with an empty val shows the alert.
                    m_TimeOutCount++;
                    if (m_TimeOutCount >= m_TryMaxCount && val == string.Empty)
                    {
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.errInfo, errId.ToString(), null, string.Empty);
                    }
                    break;
                case EM_ErrType.NetConnectAgain://用户在线信息过期需要重新获取
                    if (val == string.Empty)
                    {
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.errInfo, errId.ToString(), null, string.Empty);
                    }
                    break;
            }

        }
        /// <summary>
        /// Only clears the disconnect flag; nothing is sent again.
        /// </summary>
        private void RetryNetQuest()
        {
            if (m_IfDisconnect)
            {
                m_IfDisconnect = false;
            }
        }

        /// <summary>
        /// Polls every 0.5 s. Between 28 s and 50 s, with the request still pending, it reports the
        /// timeout once, sends the empty root to the callback and returns before the request ends.
        /// </summary>
        private IEnumerator IsNetTimeOut2(WWW NetRequest, long startTime, RequestCallbackStringTable callBackFun,bool NetLostAlert=true)
        {
            while (!(NetRequest.isDone))
            {
                yield return new WaitForSeconds(0.5f);
                // The window is checked on each half-second poll, so the first poll past 28 s
                // fires while the request is still pending.
                if (!NetRequest.isDone && DateTime.Now.Ticks - startTime >= m_TimeOutWait && DateTime.Now.Ticks - startTime < m_TimeOutReload)
                {
                    if (NetRequest.url == "http://203.0.113.10/slot/loading")
                    {
                        // The event label joins upload and download progress, each to two
                        // decimals.
                        m_ControlMgr.m_PhoneHelper.GetEventTrack(NetRequest.uploadProgress.ToString("n2") 
                            + "_" + NetRequest.progress.ToString("n2"), "TimeOut", "LoadErr", 1);
                        if(NetLostAlert)
                        {
                            HandleErrInfo((int)EM_ErrType.NetConnectAgain, string.Empty);
                        }
                    }
                    else
                    {
                        if (NetLostAlert)
                        {
                            HandleErrInfo((int)EM_ErrType.NetConnectLost, string.Empty);
                        }
                    }
                    if (callBackFun != null)
                    {
                        callBackFun("<root></root>");
                    }
                    yield break;
                }
                // Past the reload limit the loop only clears the disconnect flag on each poll and
                // keeps waiting for the request.
                if (DateTime.Now.Ticks - startTime >= m_TimeOutReload)
                {
                    RetryNetQuest();
                }
            }
            // Reached only when the request finished before the timeout branch ran.
            yield return NetRequest;
        }

        /// <summary>
        /// Same watcher as IsNetTimeOut2 without the loading-address case; it also logs the
        /// timed-out URL.
        /// </summary>
        private IEnumerator IsNetTimeOut(WWW NetRequest, long startTime, RequestCallbackStringTable callBackFun,bool NetLostAlert=true)
        {
            while (!(NetRequest.isDone))
            {
                yield return new WaitForSeconds(0.5f);
                if (!NetRequest.isDone && DateTime.Now.Ticks - startTime >= m_TimeOutWait && DateTime.Now.Ticks - startTime < m_TimeOutReload)
                {
                    if(NetLostAlert)
                    {
                        HandleErrInfo((int)EM_ErrType.NetConnectLost, string.Empty);
                    }
                    Debug.LogError("网络超时"+ NetRequest.url);
                    if (callBackFun != null)
                    {
                        callBackFun("<root></root>");
                    }
                    yield break;
                }
                if (DateTime.Now.Ticks - startTime >= m_TimeOutReload)
                {
                    RetryNetQuest();
                }
            }
            yield return NetRequest;
        }
        /// <summary>
        /// Entry point for a not-enough-coins reply already in hand: it caches the same settings as
        /// checkErrXml but shows the dialogs without crediting points.
        /// </summary>
        public void MoneyNotEnoughEvent(string xml)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.NotEnoughCoinsInfo_CallBack(xml);
            m_notEnoughId = m_ControlMgr.m_DBMgr.m_SettingDB.V_NotEnoughCoinId;
            m_ifShop = m_ControlMgr.m_DBMgr.m_SettingDB.V_IfShopFirst;
            m_IfAd = m_ControlMgr.m_DBMgr.m_SettingDB.V_IfAd;
            EndMoneyNotEnoughEvent();
        }

        private void EndMoneyNotEnoughEvent()
        {
            // The ad offer comes first; cancelling it leads through CallBack_GoldNotEnoughAD to
            // the same shop or info choice as the else branch.
            if (m_IfAd)
            {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NotEnoughCoinsAd, "0", gameObject, "CallBack_GoldNotEnoughAD");

            }
            else
            {
                // An m_ifShop value outside these three cases shows no alert.
                switch ((EM_NotEnoughType)m_ifShop)
                {
                    case EM_NotEnoughType.ShopAndActive:
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.Shop, "1", gameObject, "CallBack_GoldNotEnough");
                        break;
                    case EM_NotEnoughType.OnlyActive:
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NotEnoughCoinsInfo, m_notEnoughId.ToString(), null, string.Empty);
                        break;
                    case EM_NotEnoughType.OnlyShop:
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.Shop, "1", null, string.Empty);
                        break;
                }
            }
        }

        /// <summary>
        /// Shows the info alert whatever button closed the shop.
        /// </summary>
        private void CallBack_GoldNotEnough()
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NotEnoughCoinsInfo, m_notEnoughId.ToString(), null, string.Empty);
        }

        /// <summary>
        /// Cancel on the info alert offers the ad alert; any other answer ends the flow.
        /// </summary>
        private void CallBack_GoldNotEnoughAD2()
        {
            if (m_ControlMgr.m_AlertMgr.V_getLastAlertRetVal == EM_AlertRetVal.Cancel)
            {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NotEnoughCoinsAd, "0", null, string.Empty);
            }
        }

        /// <summary>
        /// Runs only on Cancel; in the ShopAndActive case the shop then chains on to
        /// CallBack_GoldNotEnough.
        /// </summary>
        private void CallBack_GoldNotEnoughAD()
        {
            if (m_ControlMgr.m_AlertMgr.V_getLastAlertRetVal == EM_AlertRetVal.Cancel)
            {
                switch ((EM_NotEnoughType)m_ifShop)
                {
                    case EM_NotEnoughType.ShopAndActive:
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.Shop, "1", gameObject, "CallBack_GoldNotEnough");
                        break;
                    case EM_NotEnoughType.OnlyActive:
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NotEnoughCoinsInfo, m_notEnoughId.ToString(), null, string.Empty);
                        break;
                    case EM_NotEnoughType.OnlyShop:
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.Shop, "1", null, string.Empty);
                        break;
                }
            }
        }
    }
}

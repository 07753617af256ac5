using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using NetManager;

/// <summary>
/// The game's settings and the server's configuration: the sound switch, the tutorial and test
/// steps, the login state, activities and offers, the not-enough-coins offers, news, propaganda
/// boxes, the rate-us bonus and the ad / app-install markers. What the game keeps between runs
/// lives in PlayerPrefs under the property's own name (V_Effect, V_NoviceTips, …) and is written
/// as soon as it is set; the server's configuration lives in memory until the next reply.
/// </summary>
public class SettingDB : DataBase
{
    /// <summary>
    /// One activity or preferential offer: its art is downloaded as active/&lt;Id&gt;_back.png,
    /// _goto.png and _close.png, and CountTime counts its remaining seconds down.
    /// </summary>
    public class ActivityInfo
    {
        public int Id;
        public int CountTime;
        public string ActiveImgAdd = string.Empty;
        public string GotoImgAdd = string.Empty;
        public string CloseImgAdd = string.Empty;
    }

    /// <summary>
    /// The packs offered when the coins run out, one entry per pack: its product id (info), the
    /// points it adds, its coins and its price.
    /// </summary>
    public class NotEnoughCoinsInfo
    {
        public List<string> info = new List<string>();
        public List<string> points = new List<string>();
        public List<string> coins = new List<string>();
        public List<string> prices = new List<string>();
    }

    /// <summary>
    /// An activity with the type (an EM_ActiveType) and effect the views look it up by.
    /// </summary>
    private class ActivityEntry
    {
        public int Type;
        public int Eff;
        public ActivityInfo Info;
    }

    private List<ActivityEntry> m_ActivityList = new List<ActivityEntry>();
    private Dictionary<int, NotEnoughCoinsInfo> m_NotEnoughCoins = new Dictionary<int, NotEnoughCoinsInfo>();
    private int m_NotEnoughCoinId = 0;
    private int m_IfShopFirst = 0;
    private bool m_IfAd = false;
    private string m_ifRebate = string.Empty;
    private string m_tipsTitle = string.Empty;
    private string m_tipsContent = string.Empty;
    private bool m_RankEff = false;

    // Sections nothing reads yet: kept as the server sent them.
    private List<KeyValuePair<string, string>> m_NewsList = new List<KeyValuePair<string, string>>();
    private List<string[]> m_PropagandaList = new List<string[]>();   // id, type (EM_ActicityWinType), imgAdd, coins
    private string[] m_FirstPurch = null;                              // info, coins, prices, done

    /// <summary>
    /// PlayerPrefs key of the saved bets per mission; the redirected server keeps its own.
    /// </summary>
    private string m_MissionInfoKey = "V_MissionInfo";
    private Dictionary<int, float> m_MissionUseBet = new Dictionary<int, float>();

    public override void F_InitData()
    {
        LoadMissionInfo(m_MissionInfoKey);
    }

    #region Settings kept between runs

    /// <summary>Sound and effects switch: 0 off, on otherwise (on for a fresh install).</summary>
    public int V_Effect
    {
        get { return PlayerPrefs.GetInt("V_Effect", 1); }
    }

    /// <summary>The old tutorial: 0 until done (the version check's guide turns it to 1).</summary>
    public int V_NoviceTips
    {
        get { return PlayerPrefs.GetInt("V_NoviceTips", 0); }
        set { PlayerPrefs.SetInt("V_NoviceTips", value); }
    }

    /// <summary>The new tutorial: 0 while it runs, 1 once it is over.</summary>
    public int V_NewNoviceTips
    {
        get { return PlayerPrefs.GetInt("V_NewNoviceTips", 0); }
        set { PlayerPrefs.SetInt("V_NewNoviceTips", value); }
    }

    // The new tutorial's steps: each is 0 until its step has run (and been tracked) once.
    public int V_NewIfNoviceTips_0
    {
        get { return PlayerPrefs.GetInt("V_NewIfNoviceTips_0", 0); }
        set { PlayerPrefs.SetInt("V_NewIfNoviceTips_0", value); }
    }

    public int V_NewIfNoviceTips_00
    {
        get { return PlayerPrefs.GetInt("V_NewIfNoviceTips_00", 0); }
    }

    public int V_NewIfNoviceTips_000
    {
        get { return PlayerPrefs.GetInt("V_NewIfNoviceTips_000", 0); }
        set { PlayerPrefs.SetInt("V_NewIfNoviceTips_000", value); }
    }

    public int V_NewIfNoviceTips_1
    {
        get { return PlayerPrefs.GetInt("V_NewIfNoviceTips_1", 0); }
        set { PlayerPrefs.SetInt("V_NewIfNoviceTips_1", value); }
    }

    public int V_NewIfNoviceTips_3
    {
        get { return PlayerPrefs.GetInt("V_NewIfNoviceTips_3", 0); }
        set { PlayerPrefs.SetInt("V_NewIfNoviceTips_3", value); }
    }

    public int V_NewIfNoviceTips_4
    {
        get { return PlayerPrefs.GetInt("V_NewIfNoviceTips_4", 0); }
        set { PlayerPrefs.SetInt("V_NewIfNoviceTips_4", value); }
    }

    public int V_NewIfNoviceTips_5
    {
        get { return PlayerPrefs.GetInt("V_NewIfNoviceTips_5", 0); }
        set { PlayerPrefs.SetInt("V_NewIfNoviceTips_5", value); }
    }

    public int V_NewIfNoviceTips_6
    {
        get { return PlayerPrefs.GetInt("V_NewIfNoviceTips_6", 0); }
        set { PlayerPrefs.SetInt("V_NewIfNoviceTips_6", value); }
    }

    public int V_NewIfNoviceTips_10
    {
        get { return PlayerPrefs.GetInt("V_NewIfNoviceTips_10", 0); }
        set { PlayerPrefs.SetInt("V_NewIfNoviceTips_10", value); }
    }

    /// <summary>
    /// The setters write through already; this forces the tutorial state to disk at its
    /// checkpoints (the route into the first level, the first game scene), as Unity otherwise
    /// writes PlayerPrefs only on quit.
    /// </summary>
    public void SaveNewNoviceTipsInfo()
    {
        Debuger.Log("SaveNewNoviceTipsInfo:" + V_NewNoviceTips);
        PlayerPrefs.Save();
    }

    /// <summary>"0" while the tutorial test runs, "1" once its last step is done.</summary>
    public string V_TestInfo
    {
        get { return PlayerPrefs.GetString("V_TestInfo", "0"); }
        set { PlayerPrefs.SetString("V_TestInfo", value); }
    }

    // The tutorial test's tracked steps: true until the step has been tracked once.
    public bool V_TestSttep0
    {
        get { return GetFlag("V_TestSttep0"); }
        set { SetFlag("V_TestSttep0", value); }
    }

    public bool V_TestSttep1
    {
        get { return GetFlag("V_TestSttep1"); }
        set { SetFlag("V_TestSttep1", value); }
    }

    public bool V_TestSttep1D
    {
        get { return GetFlag("V_TestSttep1D"); }
        set { SetFlag("V_TestSttep1D", value); }
    }

    public bool V_TestSttep1E
    {
        get { return GetFlag("V_TestSttep1E"); }
        set { SetFlag("V_TestSttep1E", value); }
    }

    public bool V_TestSttep2
    {
        get { return GetFlag("V_TestSttep2"); }
        set { SetFlag("V_TestSttep2", value); }
    }

    public bool V_TestSttep5
    {
        get { return GetFlag("V_TestSttep5"); }
        set { SetFlag("V_TestSttep5", value); }
    }

    public bool V_TestSttep6
    {
        get { return GetFlag("V_TestSttep6"); }
        set { SetFlag("V_TestSttep6", value); }
    }

    /// <summary>The free-spin info notice: 0 until it has been shown once.</summary>
    public int V_InfoNotice
    {
        get { return PlayerPrefs.GetInt("V_InfoNotice", 0); }
        set { PlayerPrefs.SetInt("V_InfoNotice", value); }
    }

    /// <summary>The wild prop tip: 1 once the player ticked "do not show again".</summary>
    public int V_WildTips
    {
        get { return PlayerPrefs.GetInt("V_WildTips", 0); }
        set { PlayerPrefs.SetInt("V_WildTips", value); }
    }

    /// <summary>The double prop tip: 1 once the player ticked "do not show again".</summary>
    public int V_DoubleTips
    {
        get { return PlayerPrefs.GetInt("V_DoubleTips", 0); }
        set { PlayerPrefs.SetInt("V_DoubleTips", value); }
    }

    /// <summary>The last top list (1 to 5) the rank effect showed, 0 for none yet.</summary>
    public int V_ClickTop1
    {
        get { return PlayerPrefs.GetInt("V_ClickTop1", 0); }
        set { PlayerPrefs.SetInt("V_ClickTop1", value); }
    }

    /// <summary>
    /// Saves the welcome lines ('|'-separated) of the version check, so a run that cannot reach
    /// the server still has the last ones.
    /// </summary>
    public void F_SaveWel(string value)
    {
        PlayerPrefs.SetString("V_Wel", value);
    }

    #endregion

    #region Login state

    /// <summary>
    /// Records the account the player just chose: Facebook with its id, or guest with "0". A
    /// change of Facebook id forgets the old account's nickname.
    /// </summary>
    public void F_FBUserLogin(bool isLogin, string fbId)
    {
        if (string.IsNullOrEmpty(fbId))
        {
            fbId = "0";
        }
        if (fbId != V_UsedFBId)
        {
            PlayerPrefs.SetString("V_FBNickName", "0");
        }
        PlayerPrefs.SetString("V_UsedFBId", fbId);
        V_FBState = isLogin ? EM_AccoutStyle.FaceBook : EM_AccoutStyle.Guest;
        Debuger.Log("F_FBUserLogin:" + V_FBState + " " + fbId);
    }

    /// <summary>The kind of account last used; None until the player has chosen one.</summary>
    public EM_AccoutStyle V_FBState
    {
        get { return (EM_AccoutStyle)PlayerPrefs.GetInt("V_FBState", (int)EM_AccoutStyle.None); }
        set { PlayerPrefs.SetInt("V_FBState", (int)value); }
    }

    /// <summary>The Facebook id last logged in with, "0" for a guest or a fresh install.</summary>
    public string V_UsedFBId
    {
        get { return PlayerPrefs.GetString("V_UsedFBId", "0"); }
    }

    /// <summary>
    /// The server user id this device last played with, "0" before the first: remembered from
    /// LevelDB once the server has given one, and sent with the next version check.
    /// </summary>
    public string V_UsedUserId
    {
        get
        {
            RememberAccount();
            return PlayerPrefs.GetString("V_UsedUserId", "0");
        }
    }

    /// <summary>
    /// The nickname of the Facebook account last used, "0" when none is known: remembered from
    /// LevelDB while the player is logged in with Facebook.
    /// </summary>
    public string V_FBNickName
    {
        get
        {
            RememberAccount();
            return PlayerPrefs.GetString("V_FBNickName", "0");
        }
    }

    private void RememberAccount()
    {
        if (m_ControlMgr == null || m_ControlMgr.m_DBMgr == null)
        {
            return;
        }
        LevelDB lvDB = m_ControlMgr.m_DBMgr.m_LvDB;
        if (!string.IsNullOrEmpty(lvDB.V_UserId) && lvDB.V_UserId != "0")
        {
            PlayerPrefs.SetString("V_UsedUserId", lvDB.V_UserId);
        }
        if (lvDB.V_IsFbLogin && !string.IsNullOrEmpty(lvDB.V_UserNickName))
        {
            PlayerPrefs.SetString("V_FBNickName", lvDB.V_UserNickName);
        }
    }

    #endregion

    #region Markers of an ad, an app install or a rating, kept while the game is away

    /// <summary>Installed-app count when the ad left the game; 0 when no ad is pending.</summary>
    public int V_AppNum
    {
        get { return PlayerPrefs.GetInt("V_AppNum", 0); }
        set { PlayerPrefs.SetInt("V_AppNum", value); }
    }

    /// <summary>Internal-file count when the ad left the game.</summary>
    public int V_AppFileNum
    {
        get { return PlayerPrefs.GetInt("V_AppFileNum", 0); }
        set { PlayerPrefs.SetInt("V_AppFileNum", value); }
    }

    /// <summary>The ad's bag type to claim, empty for the plain one.</summary>
    public string V_AppNumType
    {
        get { return PlayerPrefs.GetString("V_AppNumType", string.Empty); }
    }

    /// <summary>1 when the pending ad was offered because the coins ran out.</summary>
    public int V_AppIfNotEnough
    {
        get { return PlayerPrefs.GetInt("V_AppIfNotEnough", 0); }
    }

    /// <summary>The app the Google bag asks to install, empty when none is pending.</summary>
    public string V_GoogleNum
    {
        get { return PlayerPrefs.GetString("V_GoogleNum", string.Empty); }
        set { PlayerPrefs.SetString("V_GoogleNum", value); }
    }

    /// <summary>The Google bag to claim once that app is installed.</summary>
    public string V_GoogleFileNum
    {
        get { return PlayerPrefs.GetString("V_GoogleFileNum", string.Empty); }
        set { PlayerPrefs.SetString("V_GoogleFileNum", value); }
    }

    /// <summary>"1" while an ad's coins are owed without an alert, else "0".</summary>
    public string V_NoAlertCoins
    {
        get { return PlayerPrefs.GetString("V_NoAlertCoins", "0"); }
        set { PlayerPrefs.SetString("V_NoAlertCoins", value); }
    }

    /// <summary>Non-empty while the player is away rating the game and the bonus is owed.</summary>
    public string RateBonus
    {
        get { return PlayerPrefs.GetString("RateBonus", string.Empty); }
        set { PlayerPrefs.SetString("RateBonus", value); }
    }

    /// <summary>
    /// Claims the rate-us bonus. Reply: &lt;root&gt;&lt;rate diam="5"/&gt;&lt;player …/&gt;&lt;/root&gt;.
    /// </summary>
    public void F_GetRateUsResult2()
    {
        RequestCallbackStringTable callBack = RateUsResult_CallBack;
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getRateUsResult", new Hashtable(), callBack, true);
    }

    /// <summary>
    /// Hands the updated player to LevelDB and shows the bonus: root/rate@diam is the number of
    /// diamonds given, root/player the player after it.
    /// </summary>
    private void RateUsResult_CallBack(string xml)
    {
        XmlDocument doc = LoadXml(xml);
        XmlNode node = doc.SelectSingleNode("root/player");
        if (node != null)
        {
            m_ControlMgr.m_DBMgr.m_LvDB.UserInfo_CallBack(node.OuterXml);
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PlayerInfoChange);
        }
        node = doc.SelectSingleNode("root/rate");
        int diam = node != null ? GetInt(node, "diam", 0) : 0;
        Debuger.Log("RateUsResult:" + diam);
        if (diam > 0)
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.RateUsGifts, diam.ToString());
        }
    }

    #endregion

    #region Missions

    /// <summary>
    /// The bet last used in a mission, 0 when none is saved.
    /// </summary>
    public float F_GetMissionUseBet(int missionId)
    {
        float bet;
        return m_MissionUseBet.TryGetValue(missionId, out bet) ? bet : 0f;
    }

    /// <summary>
    /// The version check moved the player to another server: its saved mission bets are used from
    /// now on.
    /// </summary>
    public void LoadMissionInfo2()
    {
        m_MissionInfoKey = "V_MissionInfo2";
        LoadMissionInfo(m_MissionInfoKey);
    }

    /// <summary>
    /// Reads the saved bets, kept as "missionId:bet|missionId:bet".
    /// </summary>
    private void LoadMissionInfo(string key)
    {
        m_MissionUseBet.Clear();
        foreach (string pair in PlayerPrefs.GetString(key, string.Empty).Split('|'))
        {
            string[] parts = pair.Split(':');
            int id;
            float bet;
            if (parts.Length == 2 && int.TryParse(parts[0], out id)
                && float.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out bet))
            {
                m_MissionUseBet[id] = bet;
            }
        }
    }

    #endregion

    #region Activities and offers

    /// <summary>
    /// Reads the activities from the loading document (or a refresh), replacing the old ones when
    /// the section is there. Section: &lt;preferential&gt;&lt;activity id="101" type="13" eff="2"
    /// countTime="3600" activeImgAdd="http://…/back.png" gotoImgAdd="http://…/goto.png"
    /// closeImgAdd="http://…/close.png"/&gt;…&lt;/preferential&gt;
    /// </summary>
    public void PreferentialInfo_CallBack(string xml)
    {
        XmlNode section = LoadXml(xml).SelectSingleNode("root/preferential");
        if (section == null)
        {
            return;
        }
        m_ActivityList.Clear();
        foreach (XmlNode node in section.SelectNodes("activity"))
        {
            ActivityEntry entry = new ActivityEntry();
            entry.Type = GetInt(node, "type", -1);
            entry.Eff = GetInt(node, "eff", 0);
            entry.Info = new ActivityInfo();
            entry.Info.Id = GetInt(node, "id", 0);
            entry.Info.CountTime = GetInt(node, "countTime", 0);
            entry.Info.ActiveImgAdd = Attr(node, "activeImgAdd", string.Empty);
            entry.Info.GotoImgAdd = Attr(node, "gotoImgAdd", string.Empty);
            entry.Info.CloseImgAdd = Attr(node, "closeImgAdd", string.Empty);
            m_ActivityList.Add(entry);
        }
        Debuger.Log("PreferentialInfo:" + m_ActivityList.Count);
    }

    /// <summary>
    /// Asks the server for the current activities; ActiveOk tells the views when they are in.
    /// </summary>
    public void F_GetAllPreferential()
    {
        RequestCallbackStringTable callBack = AllPreferential_CallBack;
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAllPreferential", new Hashtable(), callBack, true);
    }

    private void AllPreferential_CallBack(string xml)
    {
        PreferentialInfo_CallBack(xml);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ActiveOk);
    }

    public int V_ActivityInfoNum
    {
        get { return m_ActivityList.Count; }
    }

    public ActivityInfo F_GetActiveByIndex(int index)
    {
        return index >= 0 && index < m_ActivityList.Count ? m_ActivityList[index].Info : null;
    }

    /// <summary>
    /// The effect (rate or multiple) of the running activity of this EM_ActiveType, -1 when none
    /// runs.
    /// </summary>
    public int F_GetActiveEff(int activeType)
    {
        int index = FindActivity(activeType);
        return index >= 0 && m_ActivityList[index].Info.CountTime > 0 ? m_ActivityList[index].Eff : -1;
    }

    /// <summary>
    /// The activity of this EM_ActiveType (its countdown is shared with the views), null when there
    /// is none.
    /// </summary>
    public ActivityInfo F_GetDouble(int activeType)
    {
        int index = FindActivity(activeType);
        return index >= 0 ? m_ActivityList[index].Info : null;
    }

    /// <summary>
    /// The index of the activity of this EM_ActiveType (as the ActiveInfo alert's parameter, for
    /// F_GetActiveByIndex), "-1" when there is none.
    /// </summary>
    public string F_GetDoubleIndex(int activeType)
    {
        return FindActivity(activeType).ToString();
    }

    /// <summary>True while an activity of this EM_ActiveType has time left.</summary>
    public bool F_IsDouble(int activeType)
    {
        int index = FindActivity(activeType);
        return index >= 0 && m_ActivityList[index].Info.CountTime > 0;
    }

    private int FindActivity(int activeType)
    {
        return m_ActivityList.FindIndex(entry => entry.Type == activeType);
    }

    /// <summary>
    /// Reads the first-purchase offer from the version-check document. Section: &lt;firstpurch
    /// info="coins_first" coins="500000" prices="0.99" done="0"/&gt;
    /// </summary>
    public void FirstPurch_CallBack(string xml)
    {
        XmlNode node = LoadXml(xml).SelectSingleNode("root/firstpurch");
        if (node != null)
        {
            m_FirstPurch = new string[]
            {
                Attr(node, "info", string.Empty), Attr(node, "coins", "0"),
                Attr(node, "prices", string.Empty), Attr(node, "done", "0")
            };
            Debuger.Log("FirstPurch:" + m_FirstPurch[0] + " done " + m_FirstPurch[3]);
        }
    }

    #endregion

    #region Not enough coins

    /// <summary>
    /// Reads the not-enough-coins offer that comes with error 20001; the whole reply is given.
    /// Section: &lt;notenough id="3" ifShop="1" ifAd="1" ifRebate="" tipsTitle="…"
    /// tipsContent="…"&gt;&lt;item info="coins_pack_1" points="10" coins="150000" prices="1.99"/&gt;…&lt;/notenough&gt;.
    /// Without the section only the shop is offered.
    /// </summary>
    public void NotEnoughCoinsInfo_CallBack(string xml)
    {
        XmlNode section = LoadXml(xml).SelectSingleNode("root/notenough");
        if (section == null)
        {
            m_NotEnoughCoinId = 0;
            m_IfShopFirst = (int)EM_NotEnoughType.OnlyShop;
            m_IfAd = false;
            m_ifRebate = string.Empty;
            m_tipsTitle = string.Empty;
            m_tipsContent = string.Empty;
            return;
        }
        m_NotEnoughCoinId = GetInt(section, "id", 0);
        m_IfShopFirst = GetInt(section, "ifShop", (int)EM_NotEnoughType.OnlyShop);
        string ifAd = Attr(section, "ifAd", "0");
        m_IfAd = ifAd == "1" || ifAd.ToLower() == "true";
        m_ifRebate = Attr(section, "ifRebate", string.Empty);
        m_tipsTitle = Attr(section, "tipsTitle", string.Empty);
        m_tipsContent = Attr(section, "tipsContent", string.Empty);

        NotEnoughCoinsInfo offer = new NotEnoughCoinsInfo();
        foreach (XmlNode node in section.SelectNodes("item"))
        {
            offer.info.Add(Attr(node, "info", string.Empty));
            offer.points.Add(Attr(node, "points", "0"));
            offer.coins.Add(Attr(node, "coins", "0"));
            offer.prices.Add(Attr(node, "prices", string.Empty));
        }
        m_NotEnoughCoins[m_NotEnoughCoinId] = offer;
        Debuger.Log("NotEnoughCoinsInfo:" + m_NotEnoughCoinId + " packs " + offer.info.Count);
    }

    /// <summary>The offer of the last not-enough-coins reply, null when it had none.</summary>
    public NotEnoughCoinsInfo F_GetNotEnoughCoinsByIndex()
    {
        NotEnoughCoinsInfo offer;
        return m_NotEnoughCoins.TryGetValue(m_NotEnoughCoinId, out offer) ? offer : null;
    }

    public int V_NotEnoughCoinId
    {
        get { return m_NotEnoughCoinId; }
    }

    /// <summary>Which entries follow the coins running out, an EM_NotEnoughType.</summary>
    public int V_IfShopFirst
    {
        get { return m_IfShopFirst; }
    }

    /// <summary>True when a video ad may be offered for coins.</summary>
    public bool V_IfAd
    {
        get { return m_IfAd; }
    }

    /// <summary>Non-empty when the ad offer comes with a rebate and is shown at once.</summary>
    public string V_ifRebate
    {
        get { return m_ifRebate; }
    }

    public string V_tipsTitle
    {
        get { return m_tipsTitle; }
    }

    public string V_tipsContent
    {
        get { return m_tipsContent; }
    }

    #endregion

    #region News, propaganda boxes, rank effect

    /// <summary>
    /// Reads the news from the loading document. Section: &lt;news&gt;&lt;item title="…"
    /// content="…"/&gt;…&lt;/news&gt;
    /// </summary>
    public void newInfo_CallBack(string xml)
    {
        XmlNode section = LoadXml(xml).SelectSingleNode("root/news");
        if (section == null)
        {
            return;
        }
        m_NewsList.Clear();
        foreach (XmlNode node in section.SelectNodes("item"))
        {
            m_NewsList.Add(new KeyValuePair<string, string>(Attr(node, "title", string.Empty), Attr(node, "content", string.Empty)));
        }
        Debuger.Log("newInfo:" + m_NewsList.Count);
    }

    /// <summary>
    /// Reads the propaganda boxes the lobby shows; given root/propagandas itself:
    /// &lt;propagandas&gt;&lt;propaganda id="1" type="4" imgAdd="http://…/firstpurchase.png"
    /// coins="500000"/&gt;…&lt;/propagandas&gt; (type an EM_ActicityWinType, coins the offer, if any).
    /// </summary>
    public void Propaganda_CallBack(string xml)
    {
        m_PropagandaList.Clear();
        foreach (XmlNode node in LoadXml(xml).SelectNodes("propagandas/propaganda"))
        {
            m_PropagandaList.Add(new string[] { Attr(node, "id", "0"), Attr(node, "type", "0"), Attr(node, "imgAdd", string.Empty), Attr(node, "coins", string.Empty) });
        }
        Debuger.Log("Propaganda:" + m_PropagandaList.Count);
    }

    public int V_PropagandaNum
    {
        get { return m_PropagandaList.Count; }
    }

    /// <summary>The propaganda box at index: id, type, imgAdd and coins ("" when it offers none).</summary>
    public string[] F_GetPropagandaByIndex(int index)
    {
        return m_PropagandaList[index];
    }

    /// <summary>True when the rank button should glow: a top list has news for the player.</summary>
    public bool V_RankEff
    {
        get { return m_RankEff; }
    }

    /// <summary>
    /// Asks whether a top list has news for the player, telling the server which list was shown
    /// last (top); AddRankEff tells the rank view. Reply: &lt;root&gt;&lt;rank eff="1"/&gt;&lt;/root&gt;.
    /// </summary>
    public void F_GetAllPlayerRankEff()
    {
        Hashtable arguments = new Hashtable();
        arguments.Add("top", V_ClickTop1);
        RequestCallbackStringTable callBack = AllPlayerRankEff_CallBack;
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAllPlayerRankEff", arguments, callBack, true);
    }

    /// <summary>
    /// A failed reply (no rank node) keeps the last answer.
    /// </summary>
    private void AllPlayerRankEff_CallBack(string xml)
    {
        XmlNode node = LoadXml(xml).SelectSingleNode("root/rank");
        if (node != null)
        {
            m_RankEff = Attr(node, "eff", "0") == "1";
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddRankEff);
    }

    #endregion

    #region Helpers

    private static int GetInt(XmlNode node, string name, int defaultValue)
    {
        int value;
        return int.TryParse(Attr(node, name, string.Empty), out value) ? value : defaultValue;
    }

    private static bool GetFlag(string key)
    {
        return PlayerPrefs.GetInt(key, 1) != 0;
    }

    private static void SetFlag(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    #endregion
}

using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

/// <summary>
/// The player's data store: account, level, coins ("point"), diamonds, exp, the bet steps the
/// level allows, props, friends, the daily bonus wheels, pig, video-777 offer, the level-gated
/// features (ctrls) and the lobby video tips. The loading replies fill it through the *_CallBack
/// methods; the F_Get… methods ask the server and announce the answer with an event.
/// </summary>
public class LevelDB : DataBase
{
    /// <summary>
    /// The daily bonus wheels: the sign-in run, the prizes of the free wheel (dayBonus) and of the
    /// paid wheel (dayBonus2, product Pid2 at Price2), and the last free spin's result.
    /// </summary>
    public class DayBonusPay
    {
        /// <summary>Coins the free wheel stopped on (collect reply).</summary>
        public int Bonus;
        /// <summary>VIP multiplier the free wheel's coins are paid with (collect reply).</summary>
        public float VipBonus;
        /// <summary>Days of the sign-in run already collected.</summary>
        public int day;
        public List<string> dayBonus = new List<string>();
        public List<string> dayBonus2 = new List<string>();
        public string Pid2 = string.Empty;
        public string Price2 = string.Empty;
    }

    public class PigInfo
    {
        /// <summary>Product id that breaks the pig.</summary>
        public string PigPid = string.Empty;
    }

    /// <summary>The "777" game promoted beside the lobby video button.</summary>
    public class Video777Info
    {
        public bool m_If777;
        public int m_Id777;
        public string m_777Img = string.Empty;
        public string m_Url777 = string.Empty;
    }

    private const string HeadImgKey = "V_FBHeadImgAddress";

    private string m_UserId = "0";
    private string m_UserNickName = string.Empty;
    private string m_FBAccount = "0";
    private string m_FBHeadImgAddress = string.Empty;
    private bool m_IsFbLogin = false;
    private bool m_IfFirstPayScence = false;
    private string m_IfRate = "0";

    private int m_Level = 1;
    private long m_Point = 0;
    private int m_Diam = 0;
    private long m_Exp = 0;
    private long m_MaxExp = 0;

    /// <summary>Bet per line the level allows, ascending. One step until the player section names them.</summary>
    private List<float> m_Bets = new List<float>() { 1f };
    private float m_UseBet = 0f;

    private bool m_GetLvUpBonue = false;
    private long m_LvUpGetBonus = 0;
    private List<string> m_NextOpenMission = new List<string>();

    private int m_BagNum = 0;
    private bool m_IfCanCollectMis = false;
    private bool m_IFNoviceShow = false;
    private bool m_IFAd = false;
    private int m_AdCoins = 0;
    private string m_tipsTitle = string.Empty;
    private string m_tipsContent = string.Empty;

    private DayBonusPay m_PlayerDayPayBonus = new DayBonusPay();
    private PigInfo m_PigInfo = new PigInfo();
    private Video777Info m_Video777 = new Video777Info();
    private Dictionary<string, string> m_VipWheel = new Dictionary<string, string>();
    private Dictionary<string, List<int>> m_VipWheel2 = new Dictionary<string, List<int>>();

    /// <summary>Feature id → the level it opens at.</summary>
    private Dictionary<int, int> m_Ctrls = new Dictionary<int, int>();
    /// <summary>Prop id (1001 wild, 1002 double coin) → how many the player holds.</summary>
    private Dictionary<int, int> m_Props = new Dictionary<int, int>();
    /// <summary>Facebook id → [name, level] of every known friend.</summary>
    private Dictionary<string, List<string>> m_Friend = new Dictionary<string, List<string>>();
    /// <summary>The friends who play, in the server's order.</summary>
    private Dictionary<string, List<string>> m_FBFriend = new Dictionary<string, List<string>>();

    private int m_FundState = 0;
    private HashSet<string> m_Cards = new HashSet<string>();

    public override void F_InitData()
    {
        m_FBHeadImgAddress = PlayerPrefs.GetString(HeadImgKey, string.Empty);
    }

    #region Properties
    public string V_UserId
    {
        get { return m_UserId; }
        set { m_UserId = value; }
    }

    public string V_UserNickName
    {
        get { return m_UserNickName; }
    }

    public string V_FBAccount
    {
        get { return m_FBAccount; }
        set { m_FBAccount = value; }
    }

    /// <summary>Head image address from the account section, kept between runs for the next version check.</summary>
    public string V_FBHeadImgAddress
    {
        get { return m_FBHeadImgAddress; }
    }

    public bool V_IsFbLogin
    {
        get { return m_IsFbLogin; }
        set { m_IsFbLogin = value; }
    }

    public bool V_IfFirstPayScence
    {
        get { return m_IfFirstPayScence; }
        set { m_IfFirstPayScence = value; }
    }

    /// <summary>"1" once the player has rated the game.</summary>
    public string V_IfRate
    {
        get { return m_IfRate; }
        set { m_IfRate = value; }
    }

    public int V_Level
    {
        get { return m_Level; }
    }

    public long V_GetNowPoint
    {
        get { return m_Point; }
    }

    public int V_GetNowDaim
    {
        get { return m_Diam; }
    }

    public float V_MinBet
    {
        get { return m_Bets[0]; }
    }

    public float V_MaxBet
    {
        get { return m_Bets[m_Bets.Count - 1]; }
    }

    /// <summary>Bet per line in use.</summary>
    public float V_UseBet
    {
        get { return m_UseBet; }
    }

    /// <summary>True while the last level-up bonus is in the balance but not yet counted up on screen.</summary>
    public bool V_GetLvUpBonue
    {
        get { return m_GetLvUpBonue; }
        set { m_GetLvUpBonue = value; }
    }

    public long V_LvUpGetBonus
    {
        get { return m_LvUpGetBonus; }
    }

    /// <summary>Exp of a full level bar (the player's maxexp).</summary>
    public long V_MaxExp
    {
        get { return m_MaxExp; }
    }

    /// <summary>Levels (mission names) opened by the player's level whose packs may still need downloading.</summary>
    public List<string> V_NextOpenMission
    {
        get { return m_NextOpenMission; }
    }

    public int V_BagNum
    {
        get { return m_BagNum; }
    }

    public bool V_IfCanCollectMis
    {
        get { return m_IfCanCollectMis; }
    }

    public bool V_IFNoviceShow
    {
        get { return m_IFNoviceShow; }
    }

    /// <summary>Whether the coins-for-a-video offer is on.</summary>
    public bool V_IFAd
    {
        get { return m_IFAd; }
    }

    public int V_AdCoins
    {
        get { return m_AdCoins; }
    }

    public string V_tipsTitle
    {
        get { return m_tipsTitle; }
    }

    public string V_tipsContent
    {
        get { return m_tipsContent; }
    }

    public DayBonusPay V_PlayerDayPayBonus
    {
        get { return m_PlayerDayPayBonus; }
    }

    public PigInfo V_PigInfo
    {
        get { return m_PigInfo; }
    }

    public Video777Info V_Video777
    {
        get { return m_Video777; }
    }

    /// <summary>VIP name → the free wheel's multiplier for it ("1.5").</summary>
    public Dictionary<string, string> V_VipWheel
    {
        get { return m_VipWheel; }
    }

    /// <summary>VIP name → its VIP levels: [bound] or [from, to].</summary>
    public Dictionary<string, List<int>> V_VipWheel2
    {
        get { return m_VipWheel2; }
    }

    public Dictionary<string, List<string>> V_Friend
    {
        get { return m_Friend; }
    }

    public Dictionary<string, List<string>> V_FBFriend
    {
        get { return m_FBFriend; }
    }

    public int V_FBFriendSortNum
    {
        get { return m_FBFriend.Count; }
    }
    #endregion

    #region Loading sections
    /// <summary>
    /// root/account or root/player of the loading replies; every attribute present is taken.
    /// e.g. &lt;account id="10001" name="Guest10001" aid="0" icon=""/&gt; and
    /// &lt;player level="1" point="2000" diam="5" exp="0" maxexp="100" bets="1,2,5,10" bag="0" collectMis="0" rate="0" ad="1" adCoins="300" tipsTitle="" tipsContent="" pigPid="pig_199" next=""/&gt;
    /// </summary>
    public void UserInfo_CallBack(string xml)
    {
        Debuger.Log("UserInfo_CallBack:" + xml);
        ApplyPlayer(LoadXml(xml).DocumentElement);
    }

    /// <summary>
    /// root/playersignin: the sign-in run and the two wheels' prizes.
    /// e.g. &lt;playersignin day="2" dayBonus="500,1000,…" dayBonus2="5000,10000,…" pid2="wheel_299" price2="$2.99"/&gt;
    /// </summary>
    public void DayBonusNew_CallBack(string xml)
    {
        XmlNode node = LoadXml(xml).DocumentElement;
        string value = Attr(node, "day");
        if (value != null)
        {
            m_PlayerDayPayBonus.day = int.Parse(value);
        }
        value = Attr(node, "dayBonus");
        if (value != null)
        {
            m_PlayerDayPayBonus.dayBonus = SplitList(value);
        }
        value = Attr(node, "dayBonus2");
        if (value != null)
        {
            m_PlayerDayPayBonus.dayBonus2 = SplitList(value);
        }
        value = Attr(node, "pid2");
        if (value != null)
        {
            m_PlayerDayPayBonus.Pid2 = value;
        }
        value = Attr(node, "price2");
        if (value != null)
        {
            m_PlayerDayPayBonus.Price2 = value;
        }
    }

    /// <summary>
    /// root/signMega of the version-check reply: the free wheel's VIP table, in wheel order.
    /// lv is one bound (first row: that VIP level and below, last row: above it) or "from,to".
    /// e.g. &lt;signMega&gt;&lt;vip name="VIP 0" rate="1" lv="0"/&gt;&lt;vip name="VIP 1-2" rate="1.5" lv="1,2"/&gt;…&lt;/signMega&gt;
    /// </summary>
    public void DailyTruetable(string xml)
    {
        XmlNodeList vips = LoadXml(xml).DocumentElement.SelectNodes("vip");
        if (vips.Count == 0)
        {
            return;
        }
        m_VipWheel.Clear();
        m_VipWheel2.Clear();
        foreach (XmlNode vip in vips)
        {
            string name = vip.Attributes["name"].Value;
            m_VipWheel[name] = vip.Attributes["rate"].Value;
            List<int> levels = new List<int>();
            foreach (string lv in SplitList(vip.Attributes["lv"].Value))
            {
                levels.Add(int.Parse(lv));
            }
            m_VipWheel2[name] = levels;
        }
    }

    /// <summary>
    /// root/fund: the fund offer. With flag the reply answers a request and GetFundResultt
    /// (state) goes out.
    /// e.g. &lt;fund pid="fund_499" price="$4.99" state="0" coins="100000"/&gt;
    /// </summary>
    public void FundInfo_CallBack(string xml, bool flag = false)
    {
        string value = Attr(LoadXml(xml).DocumentElement, "state");
        if (value != null)
        {
            m_FundState = int.Parse(value);
        }
        if (flag)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFundResultt, m_FundState, null);
        }
    }

    /// <summary>
    /// root/cards: the membership cards. announce sends GetCardResultt (card count) once parsed;
    /// merge keeps the cards the reply does not name, otherwise the list is replaced.
    /// e.g. &lt;cards&gt;&lt;card id="1" pid="card_199" price="$1.99" days="0" daily="5000"/&gt;&lt;/cards&gt;
    /// </summary>
    public void CardInfo_CallBack(string xml, bool announce = false, bool merge = false)
    {
        XmlNodeList cards = LoadXml(xml).DocumentElement.SelectNodes("card");
        if (!merge)
        {
            m_Cards.Clear();
        }
        foreach (XmlNode card in cards)
        {
            m_Cards.Add(card.Attributes["id"].Value);
        }
        if (announce)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetCardResultt, m_Cards.Count, null);
        }
    }

    /// <summary>
    /// root/props: how many of each prop the player holds; replaces the counts.
    /// e.g. &lt;props&gt;&lt;prop id="1001" num="2"/&gt;&lt;prop id="1002" num="1"/&gt;&lt;/props&gt;
    /// </summary>
    public void PropsInfo_CallBack(string xml)
    {
        m_Props.Clear();
        foreach (XmlNode prop in LoadXml(xml).DocumentElement.SelectNodes("prop"))
        {
            m_Props[int.Parse(prop.Attributes["id"].Value)] = int.Parse(prop.Attributes["num"].Value);
        }
    }

    /// <summary>
    /// root/gift: whether the novice gift is shown. e.g. &lt;gift show="1"/&gt;
    /// </summary>
    public void Novice_CallBack(string xml)
    {
        m_IFNoviceShow = Attr(LoadXml(xml).DocumentElement, "show") == "1";
    }

    /// <summary>
    /// root/ctrls: the level each feature opens at (3 VIP, 8 props in game, 9 pig, 11 diamond
    /// shop, 12 prop shop). replaceAll drops the features the reply does not name.
    /// e.g. &lt;ctrls&gt;&lt;ctrl id="11" level="6"/&gt;&lt;/ctrls&gt;
    /// </summary>
    public void Ctrls_CallBack(string xml, bool replaceAll)
    {
        if (replaceAll)
        {
            m_Ctrls.Clear();
        }
        foreach (XmlNode ctrl in LoadXml(xml).DocumentElement.SelectNodes("ctrl"))
        {
            m_Ctrls[int.Parse(ctrl.Attributes["id"].Value)] = int.Parse(ctrl.Attributes["level"].Value);
        }
    }
    #endregion

    #region Features and props
    /// <summary>True when the server names the feature and the player's level has reached it.</summary>
    public bool F_CtrlsInfo(int ctrlId)
    {
        int level;
        return m_Ctrls.TryGetValue(ctrlId, out level) && m_Level >= level;
    }

    /// <summary>The level the feature opens at, 0 when the server does not name it.</summary>
    public int F_CtrlsLevelInfo(int ctrlId)
    {
        int level;
        return m_Ctrls.TryGetValue(ctrlId, out level) ? level : 0;
    }

    public int F_GetmPropNum(int propId)
    {
        int num;
        return m_Props.TryGetValue(propId, out num) ? num : 0;
    }

    /// <summary>Changes the count of a prop by num (-1 when a spin used one); never below 0.</summary>
    public void F_SetmPropNum(int propId, int num)
    {
        int count = F_GetmPropNum(propId) + num;
        m_Props[propId] = count < 0 ? 0 : count;
    }
    #endregion

    #region Coins, diamonds, exp
    /// <summary>Sets the balance (the server's), then PlayerInfoChange.</summary>
    public void F_SetPlayerPoint(long point)
    {
        m_Point = point;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PlayerInfoChange, null, null);
    }

    /// <summary>Adds point (negative for a bet) to the balance, then PlayerInfoChange.</summary>
    public void F_ChangePlayerPoint(long point)
    {
        m_Point += point;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PlayerInfoChange, null, null);
    }

    /// <summary>
    /// Adds point to the balance without an event: the caller counts it up itself through
    /// OnlyAddCoinAdmin.
    /// </summary>
    public void F_ChangePlayerPointOnly(long point)
    {
        m_Point += point;
    }

    /// <summary>
    /// Sets the balance a server reply credited (its plg): the difference joins the balance and
    /// OnlyAddCoinAdmin (difference, true) counts it up, on the level's console as on the lobby's
    /// top bar.
    /// </summary>
    public void F_CreditPlayerPoint(long point)
    {
        long coins = point - m_Point;
        F_ChangePlayerPointOnly(coins);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, (int)coins, true);
    }

    /// <summary>Adds diam (negative for a purchase) to the diamonds, then PlayerInfoChange.</summary>
    public void F_ChangePlayerDiam(int diam)
    {
        m_Diam += diam;
        if (m_Diam < 0)
        {
            m_Diam = 0;
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PlayerInfoChange, null, null);
    }

    /// <summary>Sets the exp and the exp of a full level bar (spin reply exp/cutexp), then PlayerInfoChange.</summary>
    public void F_SetPlayerExp(long exp, long maxExp)
    {
        m_Exp = exp;
        m_MaxExp = maxExp;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PlayerInfoChange, null, null);
    }
    #endregion

    #region Bets
    /// <summary>
    /// Steps the bet per line to the next step up or down, stopping at the level's highest or
    /// lowest step.
    /// </summary>
    public float F_ChangeBet(bool isAdd)
    {
        float bet = isAdd ? V_MaxBet : V_MinBet;
        if (isAdd)
        {
            for (int i = 0; i < m_Bets.Count; i++)
            {
                if (m_Bets[i] > m_UseBet)
                {
                    bet = m_Bets[i];
                    break;
                }
            }
        }
        else
        {
            for (int i = m_Bets.Count - 1; i >= 0; i--)
            {
                if (m_Bets[i] < m_UseBet)
                {
                    bet = m_Bets[i];
                    break;
                }
            }
        }
        m_UseBet = bet;
        return m_UseBet;
    }

    /// <summary>
    /// Keeps the bet in use while its cost on lineNum lines is covered by the coins; otherwise
    /// takes the biggest step they cover (the lowest step when none is). Returns the bet.
    /// </summary>
    public float F_FindCanUseBet(int lineNum)
    {
        if (lineNum < 1)
        {
            lineNum = 1;
        }
        if ((double)m_UseBet * lineNum <= m_Point)
        {
            return m_UseBet;
        }
        float bet = V_MinBet;
        for (int i = 0; i < m_Bets.Count; i++)
        {
            if ((double)m_Bets[i] * lineNum <= m_Point)
            {
                bet = m_Bets[i];
            }
        }
        m_UseBet = bet;
        return m_UseBet;
    }

    /// <summary>The highest bet per line the player's level allows.</summary>
    public float F_GetCanUseMaxBet()
    {
        return V_MaxBet;
    }

    /// <summary>Takes the level's highest step and returns it.</summary>
    public float F_SetMaxBet()
    {
        m_UseBet = V_MaxBet;
        return m_UseBet;
    }

    /// <summary>Keeps the bet per line the machine is using (a level's last bet, the bet slider).</summary>
    public void F_SetPlayUseBet(float bet)
    {
        m_UseBet = bet;
    }
    #endregion

    #region Server requests
    /// <summary>
    /// type 0 asks for the wheels' state, type 1 spins the free wheel. CollectOk follows with
    /// FreeCall, FreeCC (V_PlayerDayPayBonus.Bonus/VipBonus) or Fail.
    /// </summary>
    public void F_GetUserCollect(int type)
    {
        Hashtable hashAll = new Hashtable();
        hashAll.Add("type", type.ToString());
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("collect", hashAll, Collect_CallBack, true);
    }

    /// <summary>
    /// collect reply: root/collect for a wheel spin, root/playersignin and root/signMega for the state.
    /// e.g. &lt;root&gt;&lt;collect bonus="2000" vipBonus="1.5"/&gt;&lt;playersignin day="3"/&gt;&lt;/root&gt;
    /// </summary>
    private void Collect_CallBack(string xml)
    {
        Debuger.Log("Collect_CallBack:" + xml);
        XmlDocument doc = LoadXml(xml);
        bool hasState = ApplyDayBonusSections(doc);
        XmlNode node = doc.SelectSingleNode("root/collect");
        if (node != null)
        {
            m_PlayerDayPayBonus.Bonus = int.Parse(node.Attributes["bonus"].Value);
            m_PlayerDayPayBonus.VipBonus = float.Parse(Attr(node, "vipBonus") ?? "1", CultureInfo.InvariantCulture);
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectOk, (int)GetBonus.EM_State.FreeCC, null);
        }
        else if (hasState)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectOk, (int)GetBonus.EM_State.FreeCall, null);
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectOk, (int)GetBonus.EM_State.Fail, null);
        }
    }

    /// <summary>Refreshes the daily bonus (after a level-up the prizes grow); CheckDayBonus (day) follows.</summary>
    public void F_GetUserDayBonusNew2()
    {
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("dayBonus", new Hashtable(), DayBonus_CallBack, true);
    }

    /// <summary>dayBonus reply: &lt;root&gt;&lt;playersignin …/&gt;&lt;signMega&gt;…&lt;/signMega&gt;&lt;/root&gt;.</summary>
    private void DayBonus_CallBack(string xml)
    {
        if (ApplyDayBonusSections(LoadXml(xml)))
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckDayBonus, m_PlayerDayPayBonus.day, null);
        }
    }

    /// <summary>
    /// Asks for the level-up the spin reply announced. The reply's player section brings the new
    /// level, balance (bonus included) and bets; the bonus waits in V_LvUpGetBonus for the
    /// level-up alert, which opens with the new level.
    /// </summary>
    public void F_GetUserCanLevelUp()
    {
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("levelUp", new Hashtable(), LevelUp_CallBack, true);
    }

    /// <summary>
    /// levelUp reply: &lt;root&gt;&lt;player level="2" point="7000" exp="0" maxexp="300" bets="1,2,5,10,20" next="Mission3"/&gt;&lt;levelup bonus="5000"/&gt;&lt;ctrls&gt;…&lt;/ctrls&gt;&lt;/root&gt;
    /// Without player@point the bonus is added to the balance here.
    /// </summary>
    private void LevelUp_CallBack(string xml)
    {
        Debuger.Log("LevelUp_CallBack:" + xml);
        XmlDocument doc = LoadXml(xml);
        XmlNode levelUp = doc.SelectSingleNode("root/levelup");
        if (levelUp == null)
        {
            Debuger.LogWarning("levelUp: the reply carries no level-up");
            return;
        }
        long bonus = long.Parse(Attr(levelUp, "bonus") ?? "0");
        XmlNode player = doc.SelectSingleNode("root/player");
        if (player != null)
        {
            ApplyPlayer(player);
        }
        if (player == null || Attr(player, "point") == null)
        {
            m_Point += bonus;
        }
        XmlNode ctrls = doc.SelectSingleNode("root/ctrls");
        if (ctrls != null)
        {
            Ctrls_CallBack(ctrls.OuterXml, false);
        }
        m_LvUpGetBonus = bonus;
        m_GetLvUpBonue = bonus > 0;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PlayerInfoChange, null, null);
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PlayerLvUp, m_Level.ToString());
    }

    /// <summary>Claims the reward for installing the promoted app of file fileNum.</summary>
    public void F_GetGoogleBag(string fileNum)
    {
        Hashtable hashAll = new Hashtable();
        hashAll.Add("file", fileNum ?? string.Empty);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("googleBag", hashAll, GoogleBag_CallBack, true);
    }

    /// <summary>
    /// googleBag reply: &lt;root&gt;&lt;bag coins="1000"/&gt;&lt;/root&gt;. The coins join the balance and
    /// OnlyAddCoinAdmin (coins, true) counts them up on screen.
    /// </summary>
    private void GoogleBag_CallBack(string xml)
    {
        XmlNode node = LoadXml(xml).SelectSingleNode("root/bag");
        if (node == null)
        {
            return;
        }
        long coins = long.Parse(node.Attributes["coins"].Value);
        if (coins > 0)
        {
            F_ChangePlayerPointOnly(coins);
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, (int)coins, true);
        }
    }

    /// <summary>Asks for the video offer and the 777 promotion; ReceiveVideo777 follows (0 answered, 1 failed).</summary>
    public void F_GetVideo777Info()
    {
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("video777", new Hashtable(), Video777_CallBack, true);
    }

    /// <summary>
    /// video777 reply: &lt;root&gt;&lt;player ad="1" adCoins="300" tipsTitle="" tipsContent=""/&gt;&lt;video777 if="1" id="7" img="http://…/777.png" url="market://…"/&gt;&lt;/root&gt;
    /// No video777 element turns the promotion off.
    /// </summary>
    private void Video777_CallBack(string xml)
    {
        XmlDocument doc = LoadXml(xml);
        XmlNode player = doc.SelectSingleNode("root/player");
        XmlNode node = doc.SelectSingleNode("root/video777");
        if (player == null && node == null)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ReceiveVideo777, 1, null);
            return;
        }
        if (player != null)
        {
            ApplyPlayer(player);
        }
        Video777Info info = new Video777Info();
        if (node != null)
        {
            info.m_If777 = Attr(node, "if") == "1";
            info.m_Id777 = int.Parse(Attr(node, "id") ?? "0");
            info.m_777Img = Attr(node, "img") ?? string.Empty;
            info.m_Url777 = Attr(node, "url") ?? string.Empty;
        }
        m_Video777 = info;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ReceiveVideo777, 0, null);
    }

    /// <summary>
    /// Asks Facebook for the player's friends, then the server which of them play;
    /// FriendListSortOk or FriendListSortNotOk follows. Without a Facebook login the login prompt
    /// (FacebookLogin) opens instead.
    /// </summary>
    public void F_GetFBFriendSort()
    {
        FB.API("/me/friends", Facebook.HttpMethod.GET, FBFriends_CallBack);
    }

    /// <summary>
    /// Facebook's answer: {"data":[{"id":"1001","name":"Ann"},…]}. Every friend is known by name
    /// (level "0" until the server tells), and their ids go to the server (fbIds).
    /// </summary>
    private void FBFriends_CallBack(FBResult result)
    {
        if (result.Error != null)
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FacebookLogin);
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FriendListSortNotOk, null, null);
            return;
        }
        List<string> ids = new List<string>();
        Dictionary<string, object> answer = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;
        object data;
        if (answer != null && answer.TryGetValue("data", out data) && data is List<object>)
        {
            foreach (object item in (List<object>)data)
            {
                Dictionary<string, object> friend = (Dictionary<string, object>)item;
                string fbId = (string)friend["id"];
                if (!m_Friend.ContainsKey(fbId))
                {
                    m_Friend[fbId] = new List<string>() { friend.ContainsKey("name") ? (string)friend["name"] : string.Empty, "0" };
                }
                ids.Add(fbId);
            }
        }
        Hashtable hashAll = new Hashtable();
        hashAll.Add("aid", m_FBAccount ?? "0");
        hashAll.Add("fbIds", string.Join(",", ids.ToArray()));
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("friendSort", hashAll, FriendSort_CallBack, true);
    }

    /// <summary>
    /// friendSort reply, friends who play first by rank (play="1"), then the others to invite:
    /// &lt;root&gt;&lt;friends&gt;&lt;friend fbid="100001" name="Ann" level="12" play="1"/&gt;&lt;/friends&gt;&lt;/root&gt;
    /// A reply without a name keeps the name Facebook gave.
    /// </summary>
    private void FriendSort_CallBack(string xml)
    {
        XmlNode friends = LoadXml(xml).SelectSingleNode("root/friends");
        if (friends == null)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FriendListSortNotOk, null, null);
            return;
        }
        m_FBFriend.Clear();
        foreach (XmlNode friend in friends.SelectNodes("friend"))
        {
            string fbId = friend.Attributes["fbid"].Value;
            List<string> info = new List<string>();
            info.Add(Attr(friend, "name") ?? (m_Friend.ContainsKey(fbId) ? m_Friend[fbId][0] : string.Empty));
            info.Add(Attr(friend, "level") ?? "0");
            m_Friend[fbId] = info;
            if (Attr(friend, "play") == "1")
            {
                m_FBFriend[fbId] = info;
            }
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FriendListSortOk, null, null);
    }
    #endregion

    #region Parsing
    private static List<string> SplitList(string value)
    {
        List<string> list = new List<string>();
        foreach (string item in value.Split(','))
        {
            if (item.Trim() != string.Empty)
            {
                list.Add(item.Trim());
            }
        }
        return list;
    }

    /// <summary>Takes every player attribute the node carries (account, player and reply sections alike).</summary>
    private void ApplyPlayer(XmlNode node)
    {
        string value = Attr(node, "id");
        if (value != null)
        {
            m_UserId = value;
        }
        value = Attr(node, "name");
        if (value != null)
        {
            m_UserNickName = value;
        }
        value = Attr(node, "aid");
        if (value != null && value != string.Empty)
        {
            m_FBAccount = value;
        }
        value = Attr(node, "icon");
        if (value != null)
        {
            m_FBHeadImgAddress = value;
            PlayerPrefs.SetString(HeadImgKey, value);
        }
        value = Attr(node, "level");
        if (value != null)
        {
            m_Level = int.Parse(value);
        }
        value = Attr(node, "point");
        if (value != null)
        {
            m_Point = long.Parse(value);
        }
        value = Attr(node, "diam");
        if (value != null)
        {
            m_Diam = int.Parse(value);
        }
        value = Attr(node, "exp");
        if (value != null)
        {
            m_Exp = long.Parse(value);
        }
        value = Attr(node, "maxexp");
        if (value != null)
        {
            m_MaxExp = long.Parse(value);
        }
        value = Attr(node, "bets");
        if (value != null)
        {
            List<float> bets = new List<float>();
            foreach (string bet in SplitList(value))
            {
                float step = float.Parse(bet, CultureInfo.InvariantCulture);
                if (step > 0f && !bets.Contains(step))
                {
                    bets.Add(step);
                }
            }
            if (bets.Count > 0)
            {
                bets.Sort();
                m_Bets = bets;
            }
        }
        value = Attr(node, "bag");
        if (value != null)
        {
            m_BagNum = int.Parse(value);
        }
        value = Attr(node, "collectMis");
        if (value != null)
        {
            m_IfCanCollectMis = value == "1";
        }
        value = Attr(node, "rate");
        if (value != null)
        {
            m_IfRate = value;
        }
        value = Attr(node, "ad");
        if (value != null)
        {
            m_IFAd = value == "1";
        }
        value = Attr(node, "adCoins");
        if (value != null)
        {
            m_AdCoins = int.Parse(value);
        }
        value = Attr(node, "tipsTitle");
        if (value != null)
        {
            m_tipsTitle = value;
        }
        value = Attr(node, "tipsContent");
        if (value != null)
        {
            m_tipsContent = value;
        }
        value = Attr(node, "pigPid");
        if (value != null)
        {
            m_PigInfo.PigPid = value;
        }
        value = Attr(node, "next");
        if (value != null)
        {
            foreach (string mission in SplitList(value))
            {
                if (!m_NextOpenMission.Contains(mission))
                {
                    m_NextOpenMission.Add(mission);
                }
            }
        }
    }

    /// <summary>Takes root/playersignin and root/signMega from a reply; true when it had either.</summary>
    private bool ApplyDayBonusSections(XmlDocument doc)
    {
        XmlNode signIn = doc.SelectSingleNode("root/playersignin");
        if (signIn != null)
        {
            DayBonusNew_CallBack(signIn.OuterXml);
        }
        XmlNode wheel = doc.SelectSingleNode("root/signMega");
        if (wheel != null)
        {
            DailyTruetable(wheel.OuterXml);
        }
        return signIn != null || wheel != null;
    }
    #endregion
}

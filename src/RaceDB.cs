using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

/// <summary>
/// Race (tournament) results: the game asks now and then whether a race the player took part in
/// has ended; each ended race waits in a queue, the first one is shown in the race end alert and
/// leaves the queue when that alert closes.
/// </summary>
public class RaceDB : DataBase
{
    /// <summary>
    /// The result of one ended race.
    /// </summary>
    public class RaceEndInfo
    {
        public int Rank;
        public string RaceMissionName = string.Empty;   // resource pack name of the race's level
        public string Reward = "0";                     // coins won (number text)
        public string VipMore = "0";                    // VIP extra coins (number text)
        public string FbShare = "0";                    // coins for sharing, "0" for none
        public string TurntablePid = string.Empty;      // store product of the reward wheel
        public string TurntablePrice = string.Empty;    // its price, empty when none is offered
        public List<float> TurntableMega = new List<float>();   // multiplier of each wheel segment
    }

    private class RaceEnd
    {
        public int Id;
        public RaceEndInfo Info;
        public bool OnlyRank;
        public int RankNum;
        public bool Credited;
    }

    private List<RaceEnd> m_RaceEnds = new List<RaceEnd>();
    private HashSet<int> m_KnownIds = new HashSet<int>();
    private bool m_Showing = false;
    private bool m_GetRankBonus = false;

    /// <summary>
    /// The race shown now (the first ended race), null when none has ended.
    /// </summary>
    public RaceEndInfo V_GetRaceEndInfo
    {
        get { return m_RaceEnds.Count > 0 ? m_RaceEnds[0].Info : null; }
    }

    /// <summary>
    /// True while the shown race's coins are in the balance but not yet counted up on screen.
    /// </summary>
    public bool V_GetRankBonus
    {
        get { return m_GetRankBonus; }
        set { m_GetRankBonus = value; }
    }

    /// <summary>
    /// The shown race gave a rank only, no coins.
    /// </summary>
    public bool V_isOnlyRank
    {
        get { return m_RaceEnds.Count > 0 && m_RaceEnds[0].OnlyRank; }
    }

    /// <summary>
    /// How many places of the shown race are rewarded (rows of its rank list).
    /// </summary>
    public int V_GetRankRewardNum
    {
        get { return m_RaceEnds.Count > 0 ? m_RaceEnds[0].RankNum : 0; }
    }

    /// <summary>
    /// Asks for ended races (action getRaceReward). The reply holds one raceend element a race:
    /// &lt;root&gt;&lt;raceend id="7" rank="2" reward="50000" vipMore="5000" fbShare="1000" mission="Level1" turntablePid="race_wheel" turntablePrice="$1.99" turntableMega="1,1.5,2,…" onlyRank="0" rankNum="10" plg="155000"/&gt;&lt;/root&gt;
    /// (plg: the coin balance with the reward in it). A race not seen before joins the queue; when
    /// none is shown, the first is shown in the RaceEndIsWin (or RaceEndOnly) alert.
    /// </summary>
    public void F_GetRaceReward()
    {
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getRaceReward", new Hashtable(), RaceReward_CallBack, false);
    }

    private void RaceReward_CallBack(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(xml);
        CultureInfo inv = CultureInfo.InvariantCulture;
        foreach (XmlNode node in doc.SelectNodes("root/raceend"))
        {
            RaceEnd race = new RaceEnd();
            race.Id = node.Attributes["id"] != null ? int.Parse(node.Attributes["id"].Value) : -1;
            if (race.Id != -1 && !m_KnownIds.Add(race.Id))
            {
                continue;
            }
            RaceEndInfo info = new RaceEndInfo();
            info.Rank = node.Attributes["rank"] != null ? int.Parse(node.Attributes["rank"].Value) : 0;
            info.RaceMissionName = Attr(node, "mission", string.Empty);
            info.Reward = Attr(node, "reward", "0");
            info.VipMore = Attr(node, "vipMore", "0");
            info.FbShare = Attr(node, "fbShare", "0");
            info.TurntablePid = Attr(node, "turntablePid", string.Empty);
            info.TurntablePrice = Attr(node, "turntablePrice", string.Empty);
            foreach (string mega in Attr(node, "turntableMega", string.Empty).Split(','))
            {
                if (mega.Trim() != string.Empty)
                {
                    info.TurntableMega.Add(float.Parse(mega, inv));
                }
            }
            race.Info = info;
            race.OnlyRank = Attr(node, "onlyRank", "0") == "1";
            race.RankNum = node.Attributes["rankNum"] != null ? int.Parse(node.Attributes["rankNum"].Value) : 0;
            m_RaceEnds.Add(race);

            if (node.Attributes["plg"] != null)
            {
                LevelDB lv = m_ControlMgr.m_DBMgr.m_LvDB;
                lv.F_ChangePlayerPointOnly(long.Parse(node.Attributes["plg"].Value) - lv.V_GetNowPoint);
                race.Credited = true;
            }
        }
        if (!m_Showing && m_RaceEnds.Count > 0)
        {
            m_Showing = true;
            // The coins are held back on screen until the race alert counts them up.
            m_GetRankBonus = m_RaceEnds[0].Credited && !m_RaceEnds[0].OnlyRank;
            m_ControlMgr.m_AlertMgr.F_ShowAlert(m_RaceEnds[0].OnlyRank ? EM_AlertStyle.RaceEndOnly : EM_AlertStyle.RaceEndIsWin, "1");
        }
    }

    /// <summary>
    /// The shown race is done with (its alert closed): it leaves the queue, and the next ended
    /// race is shown after the next answer.
    /// </summary>
    public void DeleteOneRace()
    {
        if (m_RaceEnds.Count > 0)
        {
            m_RaceEnds.RemoveAt(0);
        }
        m_GetRankBonus = false;
        m_Showing = false;
    }
}

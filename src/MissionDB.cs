using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

/// <summary>
/// The levels (missions) the server offers: each one's resource pack name, reel icons, lines and
/// the state the player left it in (free spins, mini game, jackpots), which SlotsMachineDB reads
/// and writes while the level is played.
/// </summary>
public class MissionDB : DataBase
{
    /// <summary>
    /// One level. Filled from the loading reply; SlotsMachineDB writes the play state fields
    /// (free spins, mini game, jackpots, free spin choices) while the level is played.
    /// </summary>
    public class MissionInfo
    {
        public int Id;
        public string name = string.Empty;                  // resource pack name of the level
        public string icon = string.Empty;                  // icon styles, comma list of ints
        public int OpenRule;                                // lines (above 1000: ways)
        public int isNew;                                   // 4 and 6 lock the bet buttons
        public int FreeTime;                                // free spins left
        public int FreeAll;                                 // free spins of the round in all
        public float FreeBonusAll;                          // won in the free spin round so far
        public int MiniGame;                                // mini game waiting, 0 none
        public bool IfRespin;                               // entered in the middle of a respin
        public float LastUseBet;                            // bet the level opens with
        public bool IsMovieBack;                            // animated background
        public string DownUrl = string.Empty;               // where the resource pack downloads from
        public long FileSize;                               // size of the resource pack
        public Dictionary<int, List<int>> IconOut = new Dictionary<int, List<int>>();   // per reel: icons never shown
        public List<int> IconOutFreeSpin = new List<int>(); // icons never shown in free spins
        public List<int> IconOutSpin = new List<int>();     // icons never shown in normal spins
        public List<string> SlotsType = new List<string>(); // EM_SlotsGameStyle values as text
        public List<EM_PlayMovieTrigger> requireMovie = new List<EM_PlayMovieTrigger>();
        public List<int> m_SellectFreeSpinIndexOne = new List<int>();
        public List<int> m_SellectFreeSpinBonusOne = new List<int>();
        public List<int> m_SellectFreeSpinNumOne = new List<int>();
        public List<double> AllJackPot = new List<double>();// jackpot tiers, mini first
        public List<int> AllJackPotDia = new List<int>();
        public int AllJackPotType;
        public double AllJackPotBonus;
        public int OneJackPotGo;
        public int OneJackPotAll;
        public float OneJackPotMinor;
        public float OneJackPotMajor;
        public float OneJackPotMega;
    }

    private List<MissionInfo> m_Missions = new List<MissionInfo>();
    private int m_WantEnterMission = -1;

    /// <summary>
    /// Id of the level the player asked to enter, -1 for none.
    /// </summary>
    public int V_WantEnterMission
    {
        get { return m_WantEnterMission; }
        set { m_WantEnterMission = value; }
    }

    /// <summary>
    /// Reads the levels from the whole loading reply (root/missions/mission, one element a level):
    /// &lt;missions&gt;&lt;mission id="1" name="Level1" icon="1,2,3,4,5,6,7,8,9,10" openRule="25" lastUseBet="1" downUrl="…" fileSize="1024"/&gt;&lt;/missions&gt;.
    /// Without a missions section the levels stay as they are. With merge the levels named are
    /// updated in place (the objects SlotsMachineDB holds stay valid) and the others kept;
    /// otherwise the list is replaced.
    /// </summary>
    public void SlotsInfo_CallBack(string xml, bool merge = false)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(xml);
        XmlNode missions = doc.SelectSingleNode("root/missions");
        if (missions == null)
        {
            return;
        }
        if (!merge)
        {
            m_Missions.Clear();
        }
        foreach (XmlNode node in missions.SelectNodes("mission"))
        {
            int id = int.Parse(node.Attributes["id"].Value);
            MissionInfo info = merge ? FindById(id) : null;
            if (info == null)
            {
                info = new MissionInfo();
                info.Id = id;
                m_Missions.Add(info);
            }
            ReadMission(node, info);
        }
        Debuger.Log("missions:" + m_Missions.Count);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.missionInfoOk, null, null);
    }

    /// <summary>
    /// The level whose resource pack has this name; null when no level has it.
    /// </summary>
    public MissionInfo F_GetChapterInfoByName(string name)
    {
        for (int i = 0; i < m_Missions.Count; i++)
        {
            if (m_Missions[i].name == name)
            {
                return m_Missions[i];
            }
        }
        Debuger.LogWarning("no mission named " + name);
        return null;
    }

    /// <summary>
    /// Asks for the jackpots of the level being played; the reply carries the level's jackpot
    /// attributes as in the loading reply, &lt;root&gt;&lt;mission id="1" allJackPot="5000,20000,100000,500000" oneJackPotMinor="…"/&gt;&lt;/root&gt;,
    /// and JackPotMissonOk follows.
    /// </summary>
    public void F_GetJackPotInfo()
    {
        MissionInfo now = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        if (now == null)
        {
            return;
        }
        Hashtable args = new Hashtable();
        args.Add("sid", now.Id);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getJackPotInfo", args, JackPotInfo_CallBack, false);
    }

    private void JackPotInfo_CallBack(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(xml);
        XmlNode node = doc.SelectSingleNode("root/mission");
        if (node == null || node.Attributes["id"] == null)
        {
            return;
        }
        MissionInfo info = FindById(int.Parse(node.Attributes["id"].Value));
        if (info == null)
        {
            return;
        }
        ReadMission(node, info);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.JackPotMissonOk, info.Id, null);
    }

    /// <summary>
    /// Asks whether a race is open on the level being played: &lt;root&gt;&lt;race sid="1" open="1"/&gt;&lt;/root&gt;.
    /// RaceOpenValue (open, level id) and RaceInfoChange (level id) follow.
    /// </summary>
    public void F_GetRaceInfo()
    {
        MissionInfo now = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        if (now == null)
        {
            return;
        }
        Hashtable args = new Hashtable();
        args.Add("sid", now.Id);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getRaceInfo", args, RaceInfo_CallBack, false);
    }

    private void RaceInfo_CallBack(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(xml);
        XmlNode node = doc.SelectSingleNode("root/race");
        if (node == null)
        {
            return;
        }
        int sid = node.Attributes["sid"] != null ? int.Parse(node.Attributes["sid"].Value) : -1;
        bool open = node.Attributes["open"] != null && IsTrue(node.Attributes["open"].Value);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceOpenValue, open, sid);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceInfoChange, sid, null);
    }

    public int V_MissionNum
    {
        get { return m_Missions.Count; }
    }

    public MissionInfo F_GetMissionByIndex(int index)
    {
        return m_Missions[index];
    }

    /// <summary>
    /// The level with this id; null when no level has it.
    /// </summary>
    public MissionInfo F_GetChapterInfoById(int id)
    {
        return FindById(id);
    }

    private MissionInfo FindById(int id)
    {
        for (int i = 0; i < m_Missions.Count; i++)
        {
            if (m_Missions[i].Id == id)
            {
                return m_Missions[i];
            }
        }
        return null;
    }

    private static bool IsTrue(string value)
    {
        return value == "1" || value.ToLowerInvariant() == "true";
    }

    private static List<int> IntList(string value)
    {
        List<int> list = new List<int>();
        foreach (string one in value.Split(','))
        {
            if (one.Trim() != string.Empty)
            {
                list.Add(int.Parse(one));
            }
        }
        return list;
    }

    /// <summary>
    /// Copies the attributes the element carries into the level; absent ones keep their value.
    /// iconOut is "reel:icon,icon;reel:icon", selfree "index_bonus_num,…" as in the spin reply.
    /// </summary>
    private static void ReadMission(XmlNode node, MissionInfo info)
    {
        CultureInfo inv = CultureInfo.InvariantCulture;
        foreach (XmlAttribute attr in node.Attributes)
        {
            string v = attr.Value;
            switch (attr.Name)
            {
                case "name": info.name = v; break;
                case "icon": info.icon = v; break;
                case "openRule": info.OpenRule = int.Parse(v); break;
                case "isNew": info.isNew = int.Parse(v); break;
                case "freeTime": info.FreeTime = int.Parse(v); break;
                case "freeAll": info.FreeAll = int.Parse(v); break;
                case "freeBonusAll": info.FreeBonusAll = float.Parse(v, inv); break;
                case "miniGame": info.MiniGame = int.Parse(v); break;
                case "ifRespin": info.IfRespin = IsTrue(v); break;
                case "lastUseBet": info.LastUseBet = float.Parse(v, inv); break;
                case "isMovieBack": info.IsMovieBack = IsTrue(v); break;
                case "downUrl": info.DownUrl = v; break;
                case "fileSize": info.FileSize = long.Parse(v); break;
                case "iconOut":
                    info.IconOut.Clear();
                    foreach (string reel in v.Split(';'))
                    {
                        string[] parts = reel.Split(':');
                        if (parts.Length == 2)
                        {
                            info.IconOut[int.Parse(parts[0])] = IntList(parts[1]);
                        }
                    }
                    break;
                case "iconOutFreeSpin": info.IconOutFreeSpin = IntList(v); break;
                case "iconOutSpin": info.IconOutSpin = IntList(v); break;
                case "slotsType":
                    info.SlotsType.Clear();
                    foreach (int type in IntList(v))
                    {
                        info.SlotsType.Add(type.ToString());
                    }
                    break;
                case "requireMovie":
                    info.requireMovie.Clear();
                    foreach (int trigger in IntList(v))
                    {
                        info.requireMovie.Add((EM_PlayMovieTrigger)trigger);
                    }
                    break;
                case "selfree":
                    info.m_SellectFreeSpinIndexOne.Clear();
                    info.m_SellectFreeSpinBonusOne.Clear();
                    info.m_SellectFreeSpinNumOne.Clear();
                    foreach (string choice in v.Split(','))
                    {
                        string[] parts = choice.Split('_');
                        if (parts.Length == 3)
                        {
                            info.m_SellectFreeSpinIndexOne.Add(int.Parse(parts[0]));
                            info.m_SellectFreeSpinBonusOne.Add(int.Parse(parts[1]));
                            info.m_SellectFreeSpinNumOne.Add(int.Parse(parts[2]));
                        }
                    }
                    break;
                case "allJackPot":
                    info.AllJackPot.Clear();
                    foreach (string tier in v.Split(','))
                    {
                        if (tier.Trim() != string.Empty)
                        {
                            info.AllJackPot.Add(double.Parse(tier, inv));
                        }
                    }
                    break;
                case "allJackPotDia": info.AllJackPotDia = IntList(v); break;
                case "oneJackPotGo": info.OneJackPotGo = int.Parse(v); break;
                case "oneJackPotAll": info.OneJackPotAll = int.Parse(v); break;
                case "oneJackPotMinor": info.OneJackPotMinor = float.Parse(v, inv); break;
                case "oneJackPotMajor": info.OneJackPotMajor = float.Parse(v, inv); break;
                case "oneJackPotMega": info.OneJackPotMega = float.Parse(v, inv); break;
            }
        }
    }
}

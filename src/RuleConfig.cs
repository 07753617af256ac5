using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The pay lines of the level being played: for each line id, the reel cells it runs through.
/// They come from the level's resource pack, file "RuleConfig":
/// &lt;root&gt;&lt;rule id="1" pos="1,4,7,10,13"/&gt;…&lt;/root&gt; (cells counted reel after reel, top first, as
/// SlotsMachineDB stores the icons). Read once per pack.
/// </summary>
public class RuleConfig
{
    private string m_PackName = null;
    private Dictionary<int, string> m_Rules = new Dictionary<int, string>();

    /// <summary>
    /// The cells of a pay line as a comma list, empty when the level has no such line.
    /// </summary>
    public string F_GetRuleInfoById(int id)
    {
        string packName = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (packName != m_PackName)
        {
            m_PackName = packName;
            m_Rules.Clear();
            string xml = ViewBase.m_ControlMgr.m_ResHelper.F_GetStringInResPack(packName, "RuleConfig");
            if (xml != null && xml != string.Empty)
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xml);
                foreach (XmlNode node in doc.SelectNodes("root/rule"))
                {
                    m_Rules[int.Parse(node.Attributes["id"].Value)] = node.Attributes["pos"].Value;
                }
            }
            else
            {
                Debuger.LogWarning("no RuleConfig in " + packName);
            }
        }
        string rule;
        return m_Rules.TryGetValue(id, out rule) ? rule : string.Empty;
    }
}

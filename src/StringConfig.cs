using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The string table: every text the game shows or sends by id, read from the StringConfig
/// resource (&lt;root&gt;&lt;string id="…" value="…"/&gt;…&lt;/root&gt;).
/// </summary>
public class StringConfig
{
    private Dictionary<int, string> m_Strings = new Dictionary<int, string>();

    public StringConfig(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        foreach (XmlNode node in doc.SelectNodes("root/string"))
        {
            m_Strings[int.Parse(node.Attributes["id"].Value)] = node.Attributes["value"].Value.Replace(@"\n", "\n");
        }
    }

    /// <summary>
    /// An id the table does not hold answers empty.
    /// </summary>
    public string F_GetStrById(int id)
    {
        string value;
        return m_Strings.TryGetValue(id, out value) ? value : string.Empty;
    }
}

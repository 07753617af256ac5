using System.Xml;

/// <summary>
/// Base of the game's data stores, which DBManager holds: each keeps what the server's replies
/// say and reaches the managers through the shared ControlManager.
/// </summary>
public class DataBase
{
    protected static ControlManager m_ControlMgr
    {
        get { return ViewBase.m_ControlMgr; }
    }

    public virtual void F_InitData()
    {
    }

    protected virtual void CheckAllDataReal()
    {
    }

    public virtual void F_GetGameDataFromServer()
    {
    }

    public virtual void F_ReSetData()
    {
    }

    /// <summary>A server reply as a document (an empty reply reads as an empty root).</summary>
    protected static XmlDocument LoadXml(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(string.IsNullOrEmpty(xml) ? "<root></root>" : xml);
        return doc;
    }

    /// <summary>The attribute's value, or defaultValue when the node does not carry it.</summary>
    protected static string Attr(XmlNode node, string name, string defaultValue = null)
    {
        XmlAttribute attr = node.Attributes[name];
        return attr == null ? defaultValue : attr.Value;
    }
}

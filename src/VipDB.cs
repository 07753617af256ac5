using System.Xml;

/// <summary>
/// The player's VIP standing.
/// </summary>
public class VipDB : DataBase
{
    public class VipInfo
    {
        public int Lv;      // VIP level, 0 for none
    }

    private VipInfo m_VipInfo = new VipInfo();

    /// <summary>
    /// Never null: level 0 until the server says otherwise.
    /// </summary>
    public VipInfo V_VipInfo
    {
        get { return m_VipInfo; }
    }

    /// <summary>
    /// Reads the VIP section of the loading reply (root/vip): &lt;vip lv="2"/&gt;; VipInfoOk follows.
    /// </summary>
    public void VipInfo_CallBack(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(xml);
        XmlNode node = doc.SelectSingleNode("vip");
        if (node == null)
        {
            return;
        }
        if (node.Attributes["lv"] != null)
        {
            m_VipInfo.Lv = int.Parse(node.Attributes["lv"].Value);
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.VipInfoOk, m_VipInfo.Lv, null);
    }
}

using UnityEngine;

/// <summary>
/// Holds the game's data stores and the string table, and changes scenes: a change asked to wait
/// is held until F_ChangeScenceEnd, and V_IfChangeing stays on until the new scene has loaded.
/// </summary>
public class DBManager : MonoBehaviour
{
    public SlotsMachineDB m_slotsDB = new SlotsMachineDB();
    public SettingDB m_SettingDB = new SettingDB();
    public LevelDB m_LvDB = new LevelDB();
    public MissionDB m_MissionDB = new MissionDB();
    public ShopDB m_ShopDB = new ShopDB();
    public BagDB m_BagDB = new BagDB();
    public RaceDB m_RaceDB = new RaceDB();
    public RedoubleDB m_RedoubleDB = new RedoubleDB();
    public VipDB m_VipDB = new VipDB();
    public FriendGiftDB m_FriendGiftDB = new FriendGiftDB();
    public RewardConfig m_RewardConfig = new RewardConfig();
    public RuleConfig m_RuleConfig = new RuleConfig();
    public StringConfig m_StringConfig;

    private string m_WaitScence = string.Empty;
    private bool m_IfChangeing = false;

    void Awake()
    {
        TextAsset strings = Resources.Load("StringConfig", typeof(TextAsset)) as TextAsset;
        if (strings != null)
        {
            m_StringConfig = new StringConfig(strings.text);
        }
        foreach (DataBase db in new DataBase[] { m_slotsDB, m_SettingDB, m_LvDB, m_MissionDB, m_ShopDB, m_BagDB, m_RaceDB, m_RedoubleDB, m_VipDB, m_FriendGiftDB })
        {
            db.F_InitData();
        }
    }

    void OnLevelWasLoaded(int level)
    {
        m_IfChangeing = false;
    }

    public string F_GetStrById(int id)
    {
        return m_StringConfig.F_GetStrById(id);
    }

    /// <summary>
    /// Loads the scene now, or, with waitEnd, once F_ChangeScenceEnd is called (the loading screen
    /// decides when).
    /// </summary>
    public void F_ChangeScence(string scenceName, bool waitEnd = false, bool b2 = false, bool b3 = false, bool b4 = false)
    {
        m_IfChangeing = true;
        m_WaitScence = scenceName;
        if (!waitEnd)
        {
            F_ChangeScenceEnd();
        }
    }

    /// <summary>
    /// Loads the scene that waits, or the lobby when none was asked for (the loading screen ends
    /// so after its login prompt).
    /// </summary>
    public void F_ChangeScenceEnd()
    {
        m_IfChangeing = true;
        Application.LoadLevel(m_WaitScence == string.Empty ? "Scence" : m_WaitScence);
        m_WaitScence = string.Empty;
    }

    /// <summary>
    /// The folder of downloaded and saved resources.
    /// </summary>
    public string V_ResPath
    {
        get { return System.IO.Path.Combine(Application.persistentDataPath, "Res"); }
    }

    public bool V_IfChangeing
    {
        get { return m_IfChangeing; }
    }
}

/*
 * Shows a popup summarizing what the player collected on the current level's collect bar, choosing
 * title text and one title effect from the bonus name or bar name. F_ShowAlert resolves the
 * collect sound, fills the count labels, then branches; Update plays that sound once about 0.8
 * seconds after opening. For the Genies and Hatters bars, F_ShowAlert calls OnClickClose at once,
 * which prepares the mini game and changes scene instead of returning Cancel.
 */
using UnityEngine;
using LitJson;
using SimpleDebug;

public class DiamondBonus_Pre : ViewBase, AlertHandler
{
    public GameObject Father;
    public UILabel DiamondLab;
    public UILabel BonusLab;

    public UILabel BonusTex;
    public UILabel DiamondTex;
    public UILabel MiniGameTex;

    public AudioClip CollectBonus;
    public GameObject[] TitleEff;
    private AudioClip m_CollectBonus;
    private AudioSource m_EffSource = null;
    /// <summary>
    /// False means the collect sound is still pending; the Genies and Hatters branches set it true
    /// so the sound never plays.
    /// </summary>
    private bool m_IfSound = false;
    private float m_SoundTime = 0.8f;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        initSoundEff();
        DiamondLab.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconFullNumOld.ToString("n0");
        this.BonusLab.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconColl.ToString("n0");
        MiniGameTex.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60025));
        // A non-empty bonus name takes priority over every bar-name branch; TitleEff indices used
        // here run up to 7, so the array needs eight entries.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBonusName != string.Empty)
        {
            BonusTex.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBonusName;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "AlohaBeach")
            {
                TitleEff[1].SetActive(true);
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "WalletBar")
            {
                TitleEff[5].SetActive(true);
            }
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "DiamondBar")
        {
            BonusTex.text = "Diamonds collected:";
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "CupidsDay")
            {
                TitleEff[4].SetActive(true);
            }
            else
            {
                TitleEff[2].SetActive(true);
            }
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "ArcticBar")
        {
            BonusTex.text = "Icicles collected:";
            TitleEff[3].SetActive(true);
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "TellersBar")
        {
            BonusTex.text = "Lucky charms collected:";
            TitleEff[0].SetActive(true);
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "GeniesBar")
        {
            // OnClickClose runs before the labels are set, so the scene change is requested first
            // and the labels are filled afterward on this popup.
            m_IfSound = true;
            OnClickClose();
            Father.SetActive(false);
            BonusTex.text = "Genies collected:";
            TitleEff[6].SetActive(true);
            DiamondTex.text = "MiniGame awarded:";
            BonusLab.text = "1";
            MiniGameTex.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10111));
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "HattersBar")
        {
            m_IfSound = true;
            OnClickClose();
            Father.SetActive(false);
            BonusTex.text = "Hatters collected:";
            TitleEff[7].SetActive(true);
            DiamondTex.text = "MiniGame awarded:";
            BonusLab.text = "1";
            MiniGameTex.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10111));
        }
    }

    void CloseMiniGame()
    {
        m_ControlMgr.m_DBMgr.m_RedoubleDB.F_InitMiniGame();
        m_ControlMgr.m_DBMgr.F_ChangeScence("MiniGame",false,false,true,false);
    }
    /// <summary>
    /// Genies and Hatters bars leave through the mini game scene and return no alert value; other
    /// bars stop the collect sound and return Cancel.
    /// </summary>
    void OnClickClose()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "GeniesBar" || m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "HattersBar")
        {
            CloseMiniGame();
            return;
        }
        if (m_EffSource != null)
        {
            m_EffSource.Stop();
        }
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
    }

    void Start()
    {

    }

    void Update()
    {
        // Counts down from 0.8 seconds and plays the clip once, only when the effect setting is
        // nonzero.
        if (!m_IfSound)
        {
            m_SoundTime -= Time.deltaTime;
            if (m_SoundTime < 0)
            {
                m_IfSound = true;
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                {
                    this.m_EffSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_CollectBonus, false);
                }
            }
        }
    }

    /// <summary>
    /// Uses the level's own "CollectBonus" clip when its resource pack has one, otherwise the
    /// inspector clip.
    /// </summary>
    void initSoundEff()
    {
        string LevelName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(LevelName, "CollectBonus"))
        {
            m_CollectBonus = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(LevelName, "CollectBonus");
        }
        else
        {
            m_CollectBonus = CollectBonus;
        }
    }
}

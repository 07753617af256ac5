/*
 * Login scene root: on start it sends one-shot tutorial events, calls F_GcmCleam and starts
 * looping background music. It switches the init and loading panels in answer to the
 * ShowLoginPanel and ShowGetServerInfo messages.
 */
using UnityEngine;

public class UserLoginView : ViewBase
{
    public UserInitMgr InitPanel;
    public UserLoadingMgr LoadingPanel;
    public AudioClip BGSound;
    AudioSource m_BGSound;

    void PlayBGSound()
    {
        // Music plays only when V_Effect is non-zero; a clip already playing is stopped first so
        // two loops never overlap.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (m_BGSound != null && m_BGSound.isPlaying)
            {
                m_BGSound.Stop();
            }
            m_BGSound = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BGSound, true);
        }
    }

    void Start()
    {
        safeUseDB();
        m_ControlMgr.m_PhoneHelper.GetTimingTrackLoadingStart();
        m_ControlMgr.m_DBMgr.m_LvDB.V_IfFirstPayScence = true;
        // Each event fires once, when TestInfo is "0" and its step flag is still set; the flag is
        // cleared before sending.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep0)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep0 = false;
            m_ControlMgr.m_PhoneHelper.GetEventTrack("0_BeforeLogin", "TutorialStep", "Tutorial", 1);
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep1)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep1 = false;
            m_ControlMgr.m_PhoneHelper.GetEventTrack("0_BeforeLogin_N", "TutorialStep", "Tutorial", 1);
        }

        m_ControlMgr.m_PhoneHelper.F_GcmCleam();

        PlayBGSound();
    }

    void Update()
    {
        F_CheckBackKey();
    }

    void ShowLoginPanel()
    {
        InitPanel.transform.gameObject.SetActive(false);
        LoadingPanel.transform.gameObject.SetActive(false);
    }

    void ShowGetServerInfo()
    {
        InitPanel.transform.gameObject.SetActive(false);
        LoadingPanel.transform.gameObject.SetActive(true);
    }

    void OnClickHelp()
    {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ContactUs, string.Empty);
    }
}

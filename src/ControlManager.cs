/*
 * Runs a timed ad-video request and reports each outcome as a MoneyNotEnoughAd event through
 * m_EventMgr, carrying an EM_ADVideoType code. StartAd or StartAdFirst arms a 15-second timer and
 * asks m_PhoneHelper.CheckAd whether a video exists. The answer goes to
 * OnSPBrandEngageResponseReceived, which clears the timer. If nothing clears it in time, Update
 * reports a failure. m_IfAdFirst picks between the First* codes and playing the video. Awake caps
 * the frame rate, and Start can jump straight to the "UserLogin" scene.
 */
using UnityEngine;

public class ControlManager : MonoBehaviour {
    
    public EventManager m_EventMgr;
    public DBManager m_DBMgr;
    public AtlasManager m_AtlasMgr;
    public AlertManager m_AlertMgr;
    public GameSoundManager m_SoundMgr;

    public PhoneHelper m_PhoneHelper;
    public NetManager.WebHelper m_WebHelper;

    public FBHelper m_FbHelper;
    public ResHelper m_ResHelper;
    public GoogleServerHelper m_GoogleServerHelper;

    SponsorPay.SponsorPayPlugin sponsorPayPlugin ;

    public bool IfChange;

    void Awake()
    {
        // Caps rendering at 40 frames per second for the whole application.
        Application.targetFrameRate = 40;
    }

    // Use this for initialization
    void Start()
    {
        if (IfChange)
        {
            // When IfChange is set, this scene is replaced by "UserLogin" as soon as this object
            // starts.
            Application.LoadLevel("UserLogin");
        }
		
    }
	
    // Update is called once per frame
    void Update()
    {
        // This is a watchdog for a pending request. Elapsed time builds up until it passes
        // m_AdTime (15 seconds, about 600 frames at 40 fps). The request is then dropped, and the
        // failure code depends on whether it was a first request.
        if (m_IfStartAd)
        {
            m_AdTimeGo += Time.deltaTime;
            if (m_AdTimeGo > m_AdTime)
            {
                m_IfStartAd = false;
                m_AdTimeGo = 0.0f;
                Debug.LogError("请求播放视频失败：");
                if (m_IfAdFirst)
                {
                    m_IfAdFirst = false;
                    m_EventMgr.SendEvent(EM_GAMEEVENT.MoneyNotEnoughAd, (int)EM_ADVideoType.FirstNoOffersNo);
                }
                else
                {
                    m_EventMgr.SendEvent(EM_GAMEEVENT.MoneyNotEnoughAd, (int)EM_ADVideoType.NoDisplayOffers);
                }
                   
            }
        }
    }

    /// <summary>
    /// m_AdTime is the timeout in seconds, m_IfStartAd is true while a request awaits an answer,
    /// and m_AdTimeGo holds the seconds elapsed.
    /// </summary>
    private float m_AdTime = 15.0f;
    private bool m_IfStartAd = false;
    private float m_AdTimeGo = 0.0f;

    //筛选是否含有视频
    public void RequestBrandEngageOffers ( bool IfNotEnough)
    {
        // CheckAd's result is passed straight on, so the response handler runs inside this call.
        if ( m_PhoneHelper.CheckAd (IfNotEnough))
        {
            OnSPBrandEngageResponseReceived (true);
        }
        else
        {
            OnSPBrandEngageResponseReceived (false);
        }
    }

    //开始播放视频
    public void StartBrandEngage()
    {
        m_PhoneHelper.StartADPlay();
    }

    /// <summary>
    /// Clears the first-request flag before arming the timer, so a positive answer reports
    /// DisplayOffers and starts playback at once.
    /// </summary>
    public void StartAd()
    {
        m_IfAdFirst = false;
        m_IfStartAd = true;
        m_AdTimeGo = 0.0f;
        RequestBrandEngageOffers(false);
    }

    /// <summary>
    /// A first request only reports whether a video exists (FirstNoOffersYes or FirstNoOffersNo)
    /// and never starts playback.
    /// </summary>
    private bool m_IfAdFirst = false;
    public void StartAdFirst(bool IfNotEnough)
    {
        m_IfAdFirst = true;
        m_IfStartAd = true;
        m_AdTimeGo = 0.0f;
        RequestBrandEngageOffers(IfNotEnough);
    }

    void OnNativeExceptionReceivedFromSDK(string message)
    {
        Debug.LogError("登录fyber失败：" + message);
    }

    //筛选视频后的反馈 true有视频，false没有视频
    void OnSPBrandEngageResponseReceived(bool offersAvailable)
    {
        // A positive answer is acted on only while m_IfStartAd is true, so one arriving after a
        // timeout report is ignored.
        if (offersAvailable)
        {
            if (m_IfStartAd)
            {
                if (m_IfAdFirst)
                {
                    m_IfAdFirst = false;
                    m_IfStartAd = false;
                    m_AdTimeGo = 0.0f;
                    Debug.LogError("请求播放视频正确：");
                    m_EventMgr.SendEvent(EM_GAMEEVENT.MoneyNotEnoughAd, (int)EM_ADVideoType.FirstNoOffersYes);
                    
                }
                else
                {
                    m_IfStartAd = false;
                    m_AdTimeGo = 0.0f;
                    Debug.LogError("请求播放视频正确：");
                    m_EventMgr.SendEvent(EM_GAMEEVENT.MoneyNotEnoughAd, (int)EM_ADVideoType.DisplayOffers);
                    StartBrandEngage();
                }
            }
        }
        else
        {
            // A negative answer reports FirstNoOffersNo for both kinds of request and leaves
            // m_AdTimeGo as it is; the next StartAd or StartAdFirst resets it.
            Debuger.Log("no offers available：");
            m_IfStartAd = false;
            m_EventMgr.SendEvent(EM_GAMEEVENT.MoneyNotEnoughAd, (int)EM_ADVideoType.FirstNoOffersNo);
        }


    }

    //筛选视频，出现错误
    public void OnSPBrandEngageErrorReceived(string message)
    {
        // Clearing m_IfStartAd stops the Update watchdog, so no timeout event follows this error.
        m_IfStartAd = false;
        m_AdTimeGo = 0.0f;
        Debug.LogError("请求播放视频错误：" + message);
        m_EventMgr.SendEvent(EM_GAMEEVENT.MoneyNotEnoughAd, (int)EM_ADVideoType.DisplayFaild);
    }

	public void OnMBEResultReceived(string message) {
		// Only the exact string "CLOSE_FINISHED" counts as a finished view; any other message
		// reports DisplayFaild.
		if (message == "CLOSE_FINISHED") {
		    m_EventMgr.SendEvent(EM_GAMEEVENT.MoneyNotEnoughAd, (int)EM_ADVideoType.DisplaySuccess);
		} else {
		    m_EventMgr.SendEvent(EM_GAMEEVENT.MoneyNotEnoughAd, (int)EM_ADVideoType.DisplayFaild);
		}
	}
}

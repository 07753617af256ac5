/*
 * Plays a win pop-up that counts the won amount up from zero and then closes itself. F_ShowAlert
 * supplies the amount, which Start needs, since Start sets it as the end x of a position tween.
 * While the tween runs, Update reads the tweened object's x and prints it as the counting number.
 * AnimEnd stops the count, shows the exact amount, hides the fire and gold objects and starts a
 * one-shot 2000 ms timer. That timer's handler only sets a flag, so Update performs the close on
 * Unity's main thread.
 */
using UnityEngine;

public class MageWinPopEff_pre : ViewBase , AlertHandler , EventHandler
{

    public UILabel WinNum;

    //切换动作里主要是用数字从0~1的变化
    public Transform NumChangeObj;//变化数值的范围
    public TweenPosition ChangeAnim; //变化数值的动画
    public AudioClip BigWinSoundEff;//表示大的数字，特效的声音

    public TweenScale FontAnim;
    public GameObject LightBack;
    public Animator RotAnim;
    public TweenScale scaleAnim;

    public GameObject Fire;
    public GameObject TopLift;
    public GameObject TopRight;
    public GameObject Left;
    public GameObject Right;

    private float m_WinAllNum;
    private bool m_NeedQuit = false;
    public void F_ShowAlert(string Parameter)
    {//每次要显示，都需要传递数据过来
        // Throws if the text is not a number; parsing uses the current culture.
        m_WinAllNum = float.Parse(Parameter);
    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

    private void OnClickClose()
    {
        UnregisterObjEvent(this);
        if(m_EffSource!=null)
        {
            m_EffSource.Stop();
        }
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo , string.Empty , string.Empty );
    }

    private bool m_IsAnimPlay = true;

    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert,this);
        initTime();

        // The tween's x doubles as the displayed value, running toward the won amount.
        ChangeAnim.to.x = m_WinAllNum;
        ChangeAnim.enabled = true;

        if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
        {
            m_EffSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BigWinSoundEff,false);
        }
    }

    void Update()
    {
        if(m_IsAnimPlay == true)
        {
            // Amounts with a fractional part show two decimals and whole ones none; for example
            // 12.5 gives "12.50" while 300 gives "300", with group separators per the current
            // culture.
            float remain = m_WinAllNum - (int)m_WinAllNum;
            if(remain > 0)
            {
                WinNum.text = ChangeAnim.transform.localPosition.x.ToString("n2");
            }
            else
            {
                WinNum.text = ChangeAnim.transform.localPosition.x.ToString("n0");
            }
        }

        if(m_NeedQuit == true)
        {
            OnClickClose();

        }
    }
    
    
    public void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
        switch(EventId)
        {
        case EM_GAMEEVENT.EscCloseAlert:
            OnClickClose();
            break;
        }
    }

    void AnimEnd()
    {
        m_IsAnimPlay = false;

        FontAnim.enabled = false;
       
        ShowWinText();
        StopFireGold();

        // theout sets m_NeedQuit once the delay has passed.
        m_waitTime.Enabled = true;
    }

    void ShowWinText()
    {
        float remain = m_WinAllNum - (int)m_WinAllNum;
        if(remain > 0)
        {
            WinNum.text = m_WinAllNum.ToString("n2");
        }
        else
        {
            WinNum.text = m_WinAllNum.ToString("n0");
        }
    }

    private int m_delayTime = 2000;
    private System.Timers.Timer m_waitTime;

    private AudioSource m_EffSource;

    private void initTime()
    {
        m_waitTime = new System.Timers.Timer();
        m_waitTime.Interval = m_delayTime;
        m_waitTime.Elapsed += new System.Timers.ElapsedEventHandler(theout);
        // It fires once, 2000 ms after AnimEnd starts it, and then stops.
        m_waitTime.AutoReset = false;
        m_waitTime.Enabled = false;
    }

    public void theout(object source, System.Timers.ElapsedEventArgs e)
    {
        // Runs on a timer thread rather than Unity's main thread, so it only raises a flag for
        // Update to act on.
        m_NeedQuit = true;
    }

    void FontAnimPlayOnce()
    {
        FontAnim.Play(false);
    }

    void StopFireGold()
    {
        Fire.SetActive(false);
        TopLift.SetActive(false);
        TopRight.SetActive(false);
        Left.SetActive(false);
        Right.SetActive(false);
    }

    /// <summary>
    /// MoveEnd starts the rotation and the light back; RotEnd then stops the rotation and starts
    /// the scale tween.
    /// </summary>
    void MoveEnd()
    {
        RotAnim.enabled = true;
        LightBack.SetActive(true);
    }

    void RotEnd()
    {
        RotAnim.enabled = false;
        scaleAnim.enabled = true;
    }
    
}

/*
 * Big-win popup. It receives the amount as a string, tweens a number up to it and shows the exact
 * value once the animation ends. A two-second one-shot timer then closes it. Esc or an external
 * close can end it earlier. The timer only sets a flag, and Update acts on that flag.
 */
using System;
using UnityEngine;
using System.Timers;

public class BigWinPopEff_pre : ViewBase, AlertHandler, EventHandler
{
	public UILabel WinNum;
	public Transform NumChangeObj;
	public TweenPosition ChangeAnim;
	public AudioClip BigWinSoundEff;
	public Animator FontAnim;
	public GameObject LightBG;
	public GameObject Fire;
	
	private int m_delayTime = 2000;
	private float m_WinAllNum;
	private bool m_IsAnimPlay = true;
	private bool m_NeedQuit = false;
	private Timer m_waitTime;
	private AudioSource	m_EffSource = null;

	#region IAlert
	public void F_ShowAlert(string Parameter)
	{
		// float.Parse throws if the parameter is not numeric text.
		m_WinAllNum = float.Parse (Parameter);
	}
	public void F_ClosedAlert()
	{
		safeUseDB ();
		OnClickClose();
	}
	private void OnClickClose()
	{ 
		UnregisterObjEvent(this);
		// The source is only created in Start when the effect setting is non-zero.
		if(m_EffSource != null)
		{
			m_EffSource.Stop();
		}

		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
	}
	#endregion

	void Start() {	
		safeUseDB ();
		RegisterEventHandle (EM_GAMEEVENT.EscCloseAlert, this);
		initTime ();
		// The tween drives the transform's x position from its start value to the win amount.
		// Update reads that x as the counting number.
		ChangeAnim.to.x = m_WinAllNum;
		ChangeAnim.enabled = true;
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {
			m_EffSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip (BigWinSoundEff, false);
		}
	}

	void Update(){
		#region number jumping animation
		if(m_IsAnimPlay == true){
			// Amounts with a fraction get two decimals. For example, 12.5 shows as "12.50" while
			// 12 shows as "12".
			float floatpart = m_WinAllNum - (int)m_WinAllNum;
			if(floatpart > 0){
				WinNum.text = ChangeAnim.transform.localPosition.x.ToString("n2");
			}else{
				WinNum.text = ChangeAnim.transform.localPosition.x.ToString("n0");
			}
		}
		#endregion

		// The timer's Elapsed handler does not run on the main thread, so closing is done here
		// instead of in theout.
		if (m_NeedQuit == true) {
			OnClickClose();
		}
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId,object Parameter1,object Parameter2){
		if (EventId == EM_GAMEEVENT.EscCloseAlert) {
			OnClickClose ();
		}
	}
	
	#region animation event Callback
	void AnimEnd()
	{
		// Stopping the live readout first keeps Update from overwriting the exact final text.
		m_IsAnimPlay = false;
		ShowWinText ();
		Fire.SetActive (false);
		m_waitTime.Enabled = true;
	}
	private void ShowWinText()
	{
		float floatpart = m_WinAllNum - (int)m_WinAllNum;
		if(floatpart > 0){
			WinNum.text = m_WinAllNum.ToString("n2");
		}else{
			WinNum.text = m_WinAllNum.ToString("n0");
		}
	}
	private void initTime()
	{
		m_waitTime = new Timer ();
		m_waitTime.Interval = m_delayTime;
		m_waitTime.Elapsed += new ElapsedEventHandler (theout);
		// One-shot timer. It only starts counting when AnimEnd enables it.
		m_waitTime.AutoReset = false;
		m_waitTime.Enabled = false;
	}
	public void theout(object source, ElapsedEventArgs e)    
	{  
		m_NeedQuit = true;       
	}
	#endregion

	#region Set active
	private void FontAnimPlayOnce()
	{
		FontAnim.enabled = true;
		LightBG.SetActive (true);
	}
	#endregion
}

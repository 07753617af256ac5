/*
 * Toggles between a first object and a second panel moved by a tween, either on click or after the
 * second panel has been shown for six seconds.
 */
using UnityEngine;

public class ShowInfo_pre : MonoBehaviour 
{
	public GameObject FirstObj;
	public TweenPosition SecondTween;
	public BoxCollider RaceBox;
	private bool m_IfShowInfo = false;
	private float m_showGo;
	private float m_showTime = 6;
	//外部不允许显示的准备
	private bool m_IfShowInfo1 = true;
	private bool m_IfShowInfo2 = true;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The six-second timer runs only while the second panel is shown and both m_IfShowInfo1
		// and m_IfShowInfo2 are true.
		if(m_IfShowInfo && m_IfShowInfo1 && m_IfShowInfo2)
		{
			m_showGo += Time.deltaTime;
			if(m_showGo > m_showTime)
			{
				m_showGo = 0;
				OnClickFirst();
			}
		}
	}

	void MoveEnd()
	{
		if(!m_IfShowInfo)
		{
			FirstObj.SetActive(true);
			RaceBox.enabled = true;
		}
	}

	void OnClickFirst()
	{
		if(m_IfShowInfo)
		{
			//隐藏
			m_IfShowInfo = false;
			m_showGo = 0;
			SecondTween.Play(false);
		}
		else
		{
			//显示
			m_IfShowInfo = true;
			FirstObj.SetActive(false);
			SecondTween.Play(true);
			RaceBox.enabled = false;
		}
	}
}

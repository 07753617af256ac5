/*
 * Drives one flying reward point that shows "+ Num" and, one second after F_Init, enables its
 * position tween, scale tween and effect object. F_Init must be called after the point is created
 * under a OneJackPotBar_pre parent, because TweenFinished looks up that parent, reports the
 * landing and then destroys this object.
 */
using UnityEngine;

public class OneJackPotPoint_pre : ViewBase
{
    public UILabel EffLab;
    public GameObject[] EffLists;

    public TweenPosition DiaPointAnim;
    public TweenScale DiaPoingScale;

    public UILabel WalletpointValue;
    public GameObject PointEff;
    private bool m_IfStartMove;

    private bool m_IfDelay = false;
    private float m_DelayTimeGo = 0;
    private float m_DelayTime = 1f;

    // Use this for initialization
    void Start()
    {
        safeUseDB();
    }

    // Update is called once per frame
    void Update()
    {
        if (m_IfDelay)
        {
            m_DelayTimeGo += Time.deltaTime;
            if (m_DelayTimeGo > m_DelayTime)
            {
                m_DelayTimeGo = 0;
                m_IfDelay = false;
                m_IfStartMove = true;
            }
        }
        if (m_IfStartMove)
        {
            m_IfStartMove = false;

            DiaPointAnim.enabled = true;
            DiaPoingScale.enabled = true;
            PointEff.SetActive(true);
        }
    }



    public void F_Init(float fromX, float fromY, float toX, float toY, int Num)
    {
        safeUseDB();
        DiaPointAnim.from = new Vector3(fromX, fromY, -5f);
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotType == 1)
        {
            // Target x is shifted left of the bar's head position by 410 for type 1 and by 430
            // otherwise.
            DiaPointAnim.to = new Vector3(-410 + toX, toY, -5f);
        }
        else
        {
            DiaPointAnim.to = new Vector3(-430 + toX, toY, -5f);
        }
        WalletpointValue.text = ("+ " + Num.ToString());
        m_IfDelay = true;
        EffLists[m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotType].SetActive(true);
    }

    void TweenFinished()
    {
        transform.parent.GetComponent<OneJackPotBar_pre>().EndWalletPoint();
        Destroy(this.gameObject);
    }

    void TweenFinish()
    {
        // Adds up every count in V_OneJackPotPos for the total shown on EffLab; e.g. counts 2 and
        // 3 show +5.
        int jackpotnum = 0;
        foreach (int pos in m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotPos.Keys)
        {
            jackpotnum += m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotPos[pos];
        }
        EffLab.text = "+" + jackpotnum.ToString();
    }
}

using UnityEngine;

/// <summary>
/// The coins effect played when coins are added: the big one (flag) or the small one shows for
/// m_PlayTime seconds.
/// </summary>
public class ScenceAddCoins_pre : ViewBase
{
    public GameObject BigEff;
    public GameObject SmallEff;
    public float m_PlayTime = 1.5f;

    private float m_PlayGo = -1;

    void Start()
    {
        if (m_PlayGo < 0)
        {
            BigEff.SetActive(false);
            SmallEff.SetActive(false);
        }
    }

    public void F_StartPlay(bool flag)
    {
        BigEff.SetActive(flag);
        SmallEff.SetActive(!flag);
        m_PlayGo = 0;
    }

    void Update()
    {
        if (m_PlayGo < 0)
        {
            return;
        }
        m_PlayGo += Time.deltaTime;
        if (m_PlayGo >= m_PlayTime)
        {
            m_PlayGo = -1;
            BigEff.SetActive(false);
            SmallEff.SetActive(false);
        }
    }
}

using UnityEngine;

/// <summary>
/// A jackpot icon flying from the reels to the jackpot bar: F_Init gives it its end point and the
/// bar; it moves there in m_MoveTime seconds, then tells the bar (EndIcon16_Anim) and goes.
/// </summary>
public class Icon_16Anim_pre : ViewBase
{
    public float m_MoveTime = 0.5f;

    private Vector3 m_From;
    private Vector3 m_To;
    private GameObject m_Parent;
    private float m_MoveGo;
    private bool m_IfMove;

    public void F_Init(float endX, float endY, float z, GameObject parent)
    {
        m_From = transform.localPosition;
        m_To = new Vector3(endX, endY, z);
        m_Parent = parent;
        m_MoveGo = 0;
        m_IfMove = true;
    }

    void Update()
    {
        if (!m_IfMove)
        {
            return;
        }
        m_MoveGo += Time.deltaTime;
        transform.localPosition = Vector3.Lerp(m_From, m_To, m_MoveGo / m_MoveTime);
        if (m_MoveGo >= m_MoveTime)
        {
            m_IfMove = false;
            m_Parent.SendMessage("EndIcon16_Anim", SendMessageOptions.DontRequireReceiver);
            Destroy(gameObject);
        }
    }
}

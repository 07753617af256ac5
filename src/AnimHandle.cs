using UnityEngine;

/// <summary>
/// A frame animation on one sprite: the sprite names of its atlas in order, one every frameTime
/// seconds, moved on by its owner's F_Update each frame. On reaching the last frame it sends the
/// callback F_StartPlayAnim was given; a looping animation then starts over, another one stays on
/// that frame.
/// </summary>
public class AnimHandle
{
    private UISprite m_Sprite;
    private float m_FrameTime;
    private bool m_Loop;
    private bool m_Playing;
    private int m_Frame;
    private float m_FrameGo;
    private GameObject m_CallBackObj;
    private string m_CallBackFun = string.Empty;

    public AnimHandle(UISprite sprite, float frameTime)
    {
        m_Sprite = sprite;
        m_FrameTime = frameTime;
    }

    /// <summary>
    /// Plays on from where it stopped, or from the first frame when fromFirst is set.
    /// </summary>
    public void F_StartPlayAnim(bool loop, bool fromFirst, GameObject callBackObj, string callBackFun)
    {
        m_Loop = loop;
        m_CallBackObj = callBackObj;
        m_CallBackFun = callBackFun;
        if (fromFirst)
        {
            m_Frame = 0;
            m_FrameGo = 0;
        }
        m_Playing = true;
        ShowFrame();
    }

    public void F_StopPlayAnim()
    {
        m_Playing = false;
    }

    public void F_Update()
    {
        if (!m_Playing || FrameCount() == 0)
        {
            return;
        }
        m_FrameGo += Time.deltaTime;
        if (m_FrameGo < m_FrameTime)
        {
            return;
        }
        m_FrameGo -= m_FrameTime;
        int last = FrameCount() - 1;
        if (m_Frame >= last)
        {
            m_Frame = -1;
        }
        m_Frame++;
        ShowFrame();
        if (m_Frame == last)
        {
            m_Playing = m_Loop;
            if (m_CallBackObj != null && m_CallBackFun != string.Empty)
            {
                m_CallBackObj.SendMessage(m_CallBackFun, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    private int FrameCount()
    {
        return m_Sprite.atlas == null ? 0 : m_Sprite.atlas.GetListOfSprites().size;
    }

    private void ShowFrame()
    {
        if (m_Frame < FrameCount())
        {
            m_Sprite.spriteName = m_Sprite.atlas.GetListOfSprites()[m_Frame];
        }
    }
}

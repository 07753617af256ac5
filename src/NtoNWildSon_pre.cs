/*
 * Plays the N-to-N wild effect for a parent object and uses SendMessage to tell that parent when
 * to play its sound and when the effect is over. Init must run before Start, because Start sends
 * "PlayNtoNSound" to the stored father at once and then arms a timer in Update that later sends
 * "EndNtoNWild". A second, frame-counting path through F_PlayAnimEnd and PlayAnimLastFrame
 * restarts the handles in m_SpeedUpAnims. That path also sends "EndNtoNWild" after m_AnimAll
 * rounds, and it updates handles only while m_PlayAnim is set.
 */
using UnityEngine;
using System.Collections.Generic;



public class NtoNWildSon_pre : ViewBase
{
    public UIAtlas m_speedUpAtlas;
    public GameObject SpecAnimImgPre;
    UISprite m_SpecAnimImg;


    private List<AnimHandle> m_SpeedUpAnims = new List<AnimHandle>();
    bool m_PlayAnim = false;
    private int m_AnimCount = 0;
    /// <summary>
    /// PlayAnimLastFrame must fire 15 times to finish one round, and 2 rounds end the loop, so 30
    /// last-frame callbacks in all.
    /// </summary>
    private int m_AnimMaxCount = 15;
    private int m_AnimGo = 0;
    private int m_AnimAll = 2;

    GameObject m_Father;

    bool m_IfDelay = false;
    float m_DelayGo = 0f;
    /// <summary>
    /// Seconds after Start before EndNtoNWild is sent; Update clears the flag and the elapsed time
    /// when it fires, so one arming sends the message once.
    /// </summary>
    float m_DelayTime = 3f;


    public UnityEngine.GameObject Eff;
    public UnityEngine.GameObject Eff2;
    public void Init(GameObject father)
    {
        safeUseDB();
        m_Father = father;
    }

    void Start()
    {
        StartNtoNAnim();
        m_Father.SendMessage("PlayNtoNSound");
        m_IfDelay = true;
    }

    void Update()
    {
        if (m_PlayAnim)
        {
            for (int i = 0; i < m_SpeedUpAnims.Count; i++)
            {
                m_SpeedUpAnims[i].F_Update();
            }
        }

        if (m_IfDelay)
        {
            m_DelayGo += Time.deltaTime;
            if (m_DelayGo > m_DelayTime)
            {
                m_IfDelay = false;
                m_DelayGo = 0f;
                m_Father.SendMessage("EndNtoNWild");
            }
        }
    }

    void StartNtoNAnim()
    {
        // A V_NtoNWild of "0" shows Eff2 (the original wild, per the branch comments); any other
        // value, null included, shows Eff.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NtoNWild == "0")//原始wild
        {
            Eff2.SetActive(true);
        }
        else//替代wild
        {
            Eff.SetActive(true);
        }
    }

    UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas)
    {
        // A cached atlas is returned when the atlas manager already holds resName; otherwise one
        // is built from the current mission's resource-pack texture with modelAtlas as the model,
        // and null is returned when no texture is found.
        UIAtlas wildAtlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if (wildAtlas == null)
        {
            string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D IconTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, resName);
            if (IconTexture == null)
            {
                return null;
            }
            else
            {
                wildAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(IconTexture, resName, modelAtlas, "NtoNWild");
            }
        }
        return wildAtlas;
    }

    void PlayAnimLastFrame()
    {
        // Counts one last-frame callback from the first handle; F_PlayAnimEnd resets the count, so
        // 15 calls make one round.
        m_AnimCount++;
        if (m_AnimCount >= m_AnimMaxCount)
        {
            F_PlayAnimEnd();
        }
    }

    public void F_PlayAnimEnd()
    {
        m_AnimCount = 0;
        m_AnimGo++;
        // After the last round every handle is stopped and the parent is told. Otherwise all
        // handles restart, but only the first one calls PlayAnimLastFrame back on this object, so
        // the count advances once per loop, not once per handle.
        if (m_AnimGo >= m_AnimAll)
        {
            for (int i = 0; i < this.m_SpeedUpAnims.Count; i++)
            {
                this.m_SpeedUpAnims[i].F_StopPlayAnim();
            }
            this.m_PlayAnim = false;
            m_Father.SendMessage("EndNtoNWild");
        }
        else
        {
            m_SpeedUpAnims[0].F_StopPlayAnim();
            m_SpeedUpAnims[0].F_StartPlayAnim(true, true, this.gameObject, "PlayAnimLastFrame");
            if (m_SpeedUpAnims.Count > 1)
            {
                for (int i = 1; i < m_SpeedUpAnims.Count; i++)
                {
                    m_SpeedUpAnims[i].F_StopPlayAnim();
                    m_SpeedUpAnims[i].F_StartPlayAnim(true, true, null, string.Empty);
                }
            }

        }
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The reels of one panel layout (m_SlotPanel); it shows itself only on a level of that layout.
/// Each cell is a sprite named after its icon. StartSpin spins the reels; once the result is in
/// (slotsResultOk) they stop one after another on the icons SlotsMachineDB holds for each reel,
/// and SpinEnd goes out when the last one stops. SpinStop stops them all at once. When the result
/// moves wilds (NtoN wild) the wild animation (NtoNWildPre) plays over the reels first, and
/// SpinEnd goes out when it reports its end (EndNtoNWild). When the reels stop, each cell the
/// result names for the scatter's extra (cells numbered reel by reel) gets a ScattarExtraPre with
/// its number and the level's ScattarExtra sprite, until the next spin starts.
/// </summary>
public class Slots_5_3Pre : ViewBase, EventHandler
{
    public EM_SlotPanelType m_SlotPanel;
    public float m_SpinFrameTime = 0.1f;
    public float m_ReelStopTime = 0.3f;
    public GameObject NtoNWildPre;
    public AudioClip NtoNWildSound;
    public GameObject ScattarExtraPre;

    private List<List<UISprite>> m_Reels = new List<List<UISprite>>();
    private bool m_IfSpin;
    private bool m_IfResult;
    private int m_StopReels;
    private float m_SpinFrameGo;
    private float m_ReelStopGo;
    private GameObject m_NtoNWild;
    private List<GameObject> m_ScattarExtras = new List<GameObject>();

    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.SpinStop, this);
        SlotsMachineDB slots = m_ControlMgr.m_DBMgr.m_slotsDB;
        for (int row = 0; row < slots.V_RowCount; row++)
        {
            GameObject reel = new GameObject("Reel" + row);
            reel.transform.parent = transform;
            List<UISprite> cells = new List<UISprite>();
            for (int pos = 0; pos < slots.V_IconEachRow[row]; pos++)
            {
                GameObject cell = new GameObject("Icon" + pos);
                cell.transform.parent = reel.transform;
                cells.Add(cell.AddComponent<UISprite>());
            }
            m_Reels.Add(cells);
            ShowReel(row);
        }
        gameObject.SetActive(slots.V_SlotPanel == m_SlotPanel);
    }

    public void StartSpin()
    {
        m_IfSpin = true;
        m_IfResult = false;
        m_StopReels = 0;
        m_ReelStopGo = 0;
        foreach (GameObject extra in m_ScattarExtras)
        {
            Destroy(extra);
        }
        m_ScattarExtras.Clear();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
        if (!m_IfSpin)
        {
            return;
        }
        if (EventId == EM_GAMEEVENT.slotsResultOk)
        {
            m_IfResult = true;
        }
        else if (EventId == EM_GAMEEVENT.SpinStop && m_IfResult)
        {
            while (m_IfSpin)
            {
                StopNextReel();
            }
        }
    }

    void Update()
    {
        if (!m_IfSpin)
        {
            return;
        }
        m_SpinFrameGo += Time.deltaTime;
        if (m_SpinFrameGo >= m_SpinFrameTime)
        {
            m_SpinFrameGo = 0;
            for (int row = m_StopReels; row < m_Reels.Count; row++)
            {
                for (int pos = 0; pos < m_Reels[row].Count; pos++)
                {
                    m_Reels[row][pos].spriteName = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetRandomSlotsIcon(row, pos).ToString();
                }
            }
        }
        if (m_IfResult)
        {
            m_ReelStopGo += Time.deltaTime;
            if (m_ReelStopGo >= m_ReelStopTime)
            {
                m_ReelStopGo = 0;
                StopNextReel();
            }
        }
    }

    private void StopNextReel()
    {
        ShowReel(m_StopReels);
        m_StopReels++;
        if (m_StopReels >= m_Reels.Count)
        {
            m_IfSpin = false;
            SlotsMachineDB slots = m_ControlMgr.m_DBMgr.m_slotsDB;
            ShowScattarExtra(slots);
            if (slots.V_IfNtoNWild)
            {
                slots.V_IfNtoNWild = false;
                m_NtoNWild = (GameObject)Instantiate(NtoNWildPre);
                m_NtoNWild.transform.parent = transform;
                m_NtoNWild.GetComponent<NtoNWildSon_pre>().Init(gameObject);
                return;
            }
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinEnd, null, null);
        }
    }

    void PlayNtoNSound()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(NtoNWildSound, false);
        }
    }

    /// <summary>
    /// The wild animation is over (it may say so more than once): it goes, and the spin ends.
    /// </summary>
    void EndNtoNWild()
    {
        if (m_NtoNWild == null)
        {
            return;
        }
        Destroy(m_NtoNWild);
        m_NtoNWild = null;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinEnd, null, null);
    }

    private void ShowScattarExtra(SlotsMachineDB slots)
    {
        foreach (string pos in slots.V_ScattarExtraPos)
        {
            int cell = int.Parse(pos);
            int row = 0;
            while (cell >= m_Reels[row].Count)
            {
                cell -= m_Reels[row].Count;
                row++;
            }
            GameObject extra = (GameObject)Instantiate(ScattarExtraPre);
            extra.transform.parent = m_Reels[row][cell].transform;
            extra.transform.localPosition = Vector3.zero;
            extra.transform.localScale = new Vector3(1, 1, 1);
            extra.GetComponent<ScattarExtra_pre>().InitScatarExtra(slots.V_ScattarExtra, slots.V_ScattarExtraNum[pos]);
            m_ScattarExtras.Add(extra);
        }
    }

    private void ShowReel(int row)
    {
        string[] icons = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetSlotsRowInfo(row).Split(',');
        for (int pos = 0; pos < m_Reels[row].Count; pos++)
        {
            m_Reels[row][pos].spriteName = icons[pos];
        }
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Where each reel cell of the level being played sits, for the effects that fly from a cell:
/// worked out from the reel layout SlotsMachineDB set up for the level (cells per reel, reel
/// width, cell height), with the reel area's centre at 0,0.
/// </summary>
public class RewardConfig
{
    /// <summary>
    /// The centre of a cell; cells are counted reel after reel, the top cell of each reel first,
    /// as SlotsMachineDB stores the icons. For example, on five reels of three cells 184 wide and
    /// 184 high, cell 0 is at (-368, 184) and cell 7 at (0, 0).
    /// </summary>
    public Vector3 F_GetPosByIconIndex(int iconIndex)
    {
        SlotsMachineDB slots = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB;
        List<int> cellsEachReel = slots.V_IconEachRow;
        if (cellsEachReel.Count == 0)
        {
            return Vector3.zero;
        }
        int reel = 0;
        int cell = iconIndex;
        while (reel < cellsEachReel.Count - 1 && cell >= cellsEachReel[reel])
        {
            cell -= cellsEachReel[reel];
            reel++;
        }
        float x = (reel - (cellsEachReel.Count - 1) / 2f) * slots.V_RowPexL;
        float y = ((cellsEachReel[reel] - 1) / 2f - cell) * slots.V_RowPexW;
        return new Vector3(x, y, 0f);
    }
}

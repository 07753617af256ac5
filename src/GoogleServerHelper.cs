using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's Google Play achievements and leaderboards: an achievement is unlocked once, a
/// leaderboard keeps the best value sent to it.
/// </summary>
public class GoogleServerHelper : MonoBehaviour
{
    public enum EM_AchievementsId
    {
        BestWin,
        BestWinRatio,
        bonusGame10,
        freeSpin10,
        Spin100,
        BestTournamentWin,
    }

    private List<EM_AchievementsId> m_Achievements = new List<EM_AchievementsId>();
    private Dictionary<EM_AchievementsId, long> m_LeaderBoards = new Dictionary<EM_AchievementsId, long>();

    public void F_AddAchievement(EM_AchievementsId id)
    {
        if (!m_Achievements.Contains(id))
        {
            m_Achievements.Add(id);
            Debuger.Log("Achievement " + id);
        }
    }

    public void F_SetLeaderBoardsValue(EM_AchievementsId id, long value)
    {
        long best;
        if (!m_LeaderBoards.TryGetValue(id, out best) || value > best)
        {
            m_LeaderBoards[id] = value;
            Debuger.Log("LeaderBoard " + id + " " + value);
        }
    }
}

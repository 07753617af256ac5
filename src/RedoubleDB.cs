/// <summary>
/// The numbers the mini game and double-or-nothing leave for the reel screen: coins the mini game
/// won (already in the balance, still to be counted up on screen), a win the double game has
/// taken over, and whether a mini game was played since the last spin.
/// </summary>
public class RedoubleDB : DataBase
{
    private long m_PlayMiniGameGet = 0;
    private int m_GetScoreNumTemp = 0;
    private bool m_IsPlayedMiniGame = false;

    /// <summary>
    /// Starts a mini game: nothing won in it yet, and it counts as played since the last spin.
    /// </summary>
    public void F_InitMiniGame()
    {
        m_PlayMiniGameGet = 0;
        m_GetScoreNumTemp = 0;
        m_IsPlayedMiniGame = true;
    }

    /// <summary>
    /// Coins the mini game won; the reel screen starts its coin count this much lower and then
    /// sets it back to 0.
    /// </summary>
    public long V_PlayMiniGameGet
    {
        get { return m_PlayMiniGameGet; }
        set { m_PlayMiniGameGet = value; }
    }

    /// <summary>
    /// Non-zero while a win is held by the double game: the next win update is skipped once.
    /// </summary>
    public int V_GetScoreNumTemp
    {
        get { return m_GetScoreNumTemp; }
        set { m_GetScoreNumTemp = value; }
    }

    /// <summary>
    /// A mini game was played since the last spin (every spin clears it).
    /// </summary>
    public bool V_IsPlayedMiniGame
    {
        get { return m_IsPlayedMiniGame; }
        set { m_IsPlayedMiniGame = value; }
    }
}

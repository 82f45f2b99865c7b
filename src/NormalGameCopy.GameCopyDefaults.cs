/// <summary>
/// The IGameCopy members the main campaign has no use for: no background, no tickets, and a run
/// total that stays empty.
/// </summary>
public partial class NormalGameCopy
{
    public string GetGameCopyTexture()
    {
        return string.Empty;
    }

    public GameCopyTotalReward GetTotalReward()
    {
        return new GameCopyTotalReward();
    }

    public int GetTicketCount()
    {
        return 0;
    }

    public void SetTicketCount(int count)
    {
    }
}

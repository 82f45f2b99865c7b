/// <summary>
/// The IGameCopy members the main campaign has no use for: no background, no tickets, no run
/// totals.
/// </summary>
public partial class NormalGameCopy
{
    public string GetGameCopyTexture()
    {
        return string.Empty;
    }

    public GameCopyTotalReward GetTotalReward()
    {
        return null;
    }

    public int GetTicketCount()
    {
        return 0;
    }

    public void SetTicketCount(int count)
    {
    }
}

/*
 * Checks that a new profile starts with 1000 coins, 100 diamonds and checkpoint 1, that a separate
 * game run on the same data dir shows those currencies on screen, and that the saved user id reads
 * back the same afterwards.
 */
using Xunit;

public class SaveTests : GameTest
{
    public SaveTests(GameServerProcess server) : base(server) { }

    [Fact]
    public void FreshProfileIsSeededSavedAndLoadsBackInANewProcess()
    {
        string data = NewProfile();
        var first = Profile(data);
        Assert.Equal(1000, (long)first["coin"]);
        Assert.Equal(100, (long)first["Diamond"]);
        Assert.Equal(1, (int)first["levelCheckpoint"]);

        string screen = Run(Start + "screen", data)[0];
        Assert.Contains("CoinText \"1000\"", screen);
        Assert.Contains("DiamondText \"100\"", screen);
        Assert.Equal((string)first["userId"], (string)Profile(data)["userId"]);
    }
}

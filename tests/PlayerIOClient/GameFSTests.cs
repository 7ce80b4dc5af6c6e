using PlayerIOClient;
using PlayerIOClient.Internal;
using Xunit;

public class GameFSTests
{
    [Fact]
    public void UrlsFollowTheGamesRedirectMapElseTheDefaultHost()
    {
        GameFSInternal.SetMap("mapped-game", "cdnmap|http://cdn.local|cdnmapsecure|https://cdn.local|/a.png|/v2/a.png");
        GameFS mapped = new GameFSInternal(null, "mapped-game");
        Assert.Equal("http://cdn.local/v2/a.png", mapped.GetUrl("/a.png"));
        Assert.Equal("https://cdn.local/b.png", mapped.GetUrl("/b.png", true));

        Assert.Equal("http://r.playerio.com/r/other-game/c.png", new GameFSInternal(null, "other-game").GetUrl("/c.png"));
        Assert.Throws<PlayerIOError>(() => mapped.GetUrl("c.png"));
    }
}

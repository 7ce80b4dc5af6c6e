using ExitGames.Client.Photon;
using ExitGames.Client.Photon.LoadBalancing;
using Xunit;

public class PhotonPropertiesTests
{
    [Fact]
    public void PropertyTablesMergeStripAndFilterByKey()
    {
        var target = new Hashtable { ["a"] = 1, [(byte)255] = "x" };
        target.Merge(new Hashtable { ["a"] = 2, ["b"] = null, [(byte)254] = true });
        Assert.Equal(2, target["a"]);
        Assert.True(target.ContainsKey((byte)254));

        target.MergeStringKeys(new Hashtable { ["c"] = 3, [(byte)1] = 4 });
        Assert.False(target.ContainsKey((byte)1));

        target.StripKeysWithNullValues();
        Assert.False(target.ContainsKey("b"));

        var strings = target.StripToStringKeys();
        Assert.Equal(new object[] { "a", "c" }, new System.Collections.Generic.List<object>(strings.Keys).ToArray());
        Assert.True(target.ContainsKey((byte)255));
    }

    [Fact]
    public void AuthenticationValuesEscapeTheQueryAndDropEmptyPostData()
    {
        var values = new AuthenticationValues();
        values.SetAuthParameters("a&b", "t=1");
        Assert.Equal("username=a%26b&token=t%3D1", values.AuthParameters);

        values.SetAuthPostData("");
        Assert.Null(values.AuthPostData);
        values.SetAuthPostData(new byte[0]);
        Assert.NotNull(values.AuthPostData);
    }
}

using System;
using System.Collections.Generic;
using PlayerIOClient;
using Xunit;

public class MessageTests
{
    [Fact]
    public void ReaderReadsTheDictionaryAMessageWasBuiltWith()
    {
        Message message = Message.Create("stats", "header", 2, 7u, 70u, 8u, 80u);
        Assert.Equal(6u, message.Count);
        uint next = MessageReader.ReadUIntDictionary(message, 1, out Dictionary<uint, uint> values);
        Assert.Equal(6u, next);
        Assert.Equal(new Dictionary<uint, uint> { { 7, 70 }, { 8, 80 } }, values);
        Assert.Equal(new object[] { "a", "b" }, MessageFactory.CreateMessage("pair", "a", "b").ToArray());
    }

    [Fact]
    public void WrongTypeOrMissingIndexOrUnsupportedValueThrows()
    {
        Message message = Message.Create("m", 5);
        Assert.Throws<InvalidCastException>(() => message.GetUInt(0));
        Assert.Throws<IndexOutOfRangeException>(() => message.GetInt(1));
        Assert.Throws<ArgumentException>(() => message.Add(new object[] { DateTime.Now }));
    }
}

using System.Collections.Generic;
using System.IO;
using PlayerIOClient.Internal;
using Xunit;

public class ProtobufWireTests
{
    private static byte[] Encode(IProtobufMessage message)
    {
        var stream = new MemoryStream();
        Serializer.Serialize(stream, message);
        return stream.ToArray();
    }

    [Fact]
    public void GeneratedMessageReadsBackWhatItWrote()
    {
        var sent = new ApiChannelBase.identifier645 { identifier646 = "key", identifier647 = true, identifier648 = new List<int> { 80, -1 }, identifier659 = 300 };
        byte[] bytes = Encode(sent);
        Assert.Equal(sent.CalculateSize(new object()), bytes.Length);
        var read = Serializer.Deserialize<ApiChannelBase.identifier645>(new MemoryStream(bytes));
        Assert.Equal("key", read.identifier646);
        Assert.True(read.identifier647);
        Assert.Equal(new List<int> { 80, -1 }, read.identifier648);
        Assert.Equal(300u, read.identifier659);
        Assert.Null(read.identifier649);
    }

    [Fact]
    public void UnknownFieldsAreSkippedAndAWrongWireTypeThrows()
    {
        // field 99 (varint 7), field 98 (bytes "ab"), then field 13 = 5
        var bytes = new byte[] { 0x98, 0x06, 7, 0x92, 0x06, 2, (byte)'a', (byte)'b', 13 << 3, 5 };
        Assert.Equal(5u, Serializer.Deserialize<ApiChannelBase.identifier645>(new MemoryStream(bytes)).identifier654);
        var wrongType = new byte[] { 1 << 3, 1 };  // field 1 as a varint instead of a string
        Assert.Throws<ProtobufException.InvalidProtobufStream>(() => Serializer.Deserialize<ApiChannelBase.identifier645>(new MemoryStream(wrongType)));
        Assert.Throws<ProtobufException>(() => Serializer.Deserialize<ApiChannelBase.identifier645>(new MemoryStream(new byte[] { 1 << 3 | 2, 5, 1 })));
    }
}

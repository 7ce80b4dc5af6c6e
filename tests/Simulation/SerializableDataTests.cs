using Xunit;

public class SerializableDataTests
{
    [Fact]
    public void PayloadReadsItselfBackThroughTheBytesConstructor()
    {
        byte[] bytes = new ByteValueSerializer(300).Serialize();
        Assert.Equal(new byte[] { 44 }, bytes);
        Assert.Equal(44, new ByteValueSerializer(bytes).byteValue);
    }
}

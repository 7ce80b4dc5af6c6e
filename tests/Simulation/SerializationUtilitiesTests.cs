using System.Collections.Generic;
using System.IO;
using Serialization;
using Xunit;

public class SerializationUtilitiesTests
{
    [Fact]
    public void CompressedXmlListWrittenToAFileReadsBack()
    {
        string gzipPath = Path.GetTempFileName(), bzipPath = Path.GetTempFileName();
        Utilities.CompressGZip(Utilities.XMLSerializeData(new List<string> { "cube", "wheel" }), File.Create(gzipPath));
        Utilities.CompressBZip2(Utilities.XMLSerializeData(new List<string> { "seat" }), File.Create(bzipPath));

        Assert.Equal(new List<string> { "cube", "wheel" }, Utilities.ReadObjectFromFile<List<string>>(gzipPath, SerializationType.XML, CompressionType.GZip));
        Assert.Equal(new List<string> { "seat" }, Utilities.ReadObjectFromFile<List<string>>(bzipPath, SerializationType.XML, CompressionType.BZip));
        Assert.Null(Utilities.ReadObjectFromFile<List<string>>(gzipPath + ".missing", SerializationType.XML, CompressionType.None));
        File.Delete(gzipPath);
        File.Delete(bzipPath);
    }
}

namespace Serialization
{
    /// <summary>How Utilities writes an object: as XML or with the binary formatter.</summary>
    public enum SerializationType
    {
        XML,
        Binary
    }

    /// <summary>How Utilities compresses the written bytes, if at all.</summary>
    public enum CompressionType
    {
        None,
        GZip,
        BZip
    }
}

/// <summary>
/// Holds an integer level and serializes it as a single byte. Serialize goes through
/// Convert.ToByte, so only 0 to 255 round-trip, and any other value throws OverflowException.
/// Deserialize reads that one byte back. The byte-array constructor leaves reading to the base
/// class.
/// </summary>
internal sealed class LevelData : SerializableData
{
    public LevelData(int level)
    {
        SetLevel(level);
    }

    public LevelData(byte[] data)
        : base(data)
    {
    }

    public int GetLevel()
    {
        return _level;
    }
    private void SetLevel(int level)
    {
        _level = level;
    }

    public override byte[] Serialize()
    {
        using (var ms = new System.IO.MemoryStream())
        using (var writer = new System.IO.BinaryWriter(ms))
        {
            writer.Write(System.Convert.ToByte(GetLevel()));

            return ms.ToArray();
        }
    }

    public override void Deserialize(byte[] data)
    {
        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(data))
        using (System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(memoryStream))
        {
            SetLevel(System.Convert.ToInt32(binaryReader.ReadByte()));
        }
    }

    private int _level;
}

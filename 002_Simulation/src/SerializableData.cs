/// <summary>
/// A payload that writes itself to bytes and reads itself back; the byte[] constructor reads at once.
/// </summary>
internal abstract class SerializableData
{
    protected SerializableData() { }

    protected SerializableData(byte[] data)
    {
        Deserialize(data);
    }

    public abstract byte[] Serialize();

    public abstract void Deserialize(byte[] data);
}

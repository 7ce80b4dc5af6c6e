/// <summary>
/// Pairs an unsigned item key with its Balance data in one record.
/// </summary>
internal sealed class BalanceEntry {
    public uint itemKey;
    public Balance balanceData;

    public BalanceEntry(uint a, Balance b) {
        itemKey = a;
        balanceData = b;
    }
}

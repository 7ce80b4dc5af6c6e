/// <summary>
/// One premium pack as the server lists it: azp its id, azo its price, azn its name and azq its
/// slot in the shop.
/// </summary>
internal sealed class RoundEntry
{
    public uint azp;
    public uint azo;
    public string azn;
    public uint azq;
}

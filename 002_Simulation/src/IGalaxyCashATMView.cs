/// <summary>
/// The premium currency shop's view as its screen drives it: the offers to list, which payment
/// panel shows, and whether the view is up.
/// </summary>
public interface IGalaxyCashATMView
{
    void DisplayGalaxyCashEntryPoints(GalaxyCashEntryPointTable table, string currencyView, string currency);
    void SwitchToStandard();
    void Show();
    void Hide();
    bool IsActive();
}

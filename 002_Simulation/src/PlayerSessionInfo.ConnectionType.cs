internal sealed partial class PlayerSessionInfo
{
    /// <summary>
    /// Where a purchase session runs: through Steam, in the web build's browser, or at one of the
    /// two external payment pages.
    /// </summary>
    public enum ConnectionType
    {
        Steam,
        Web,
        PayPal,
        SuperRewards
    }
}

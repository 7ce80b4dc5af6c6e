/// <summary>
/// Exception whose message is a fixed string from ResourceStrings.DecodeString.
/// </summary>
internal sealed class ConfigurationException: System.Exception
    {
        public ConfigurationException() : base(ResourceStrings.DecodeString(-1506111108)) { }
    }

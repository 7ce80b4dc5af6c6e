// Stand-in for the GameAnalytics SDK: every event is accepted and dropped; nothing is sent.
namespace GA
{
    // Named in a using line only; a namespace exists through a type.
    internal static class Namespace { }
}

namespace GA.API
{
    public static class Design
    {
        public static void NewEvent(string eventName) { }

        public static void NewEvent(string eventName, float? value) { }
    }

    public static class Business
    {
        public static void NewEvent(string eventName, string currency, int amount) { }
    }

    public static class Error
    {
        public static void NewEvent(GA_Error.SeverityType severity, string message) { }
    }

    public static class User
    {
        public static void NewUser(GA_User.Gender gender, int? birthYear, int? friendCount) { }
    }
}

public static class SettingsGA
{
    public static string Build;
}

public static class GA_Error
{
    public enum SeverityType { debug }
}

public static class GA_User
{
    public enum Gender { Unknown }
}

public static class GA_Submit
{
    public enum CategoryType { GA_Event }

    public struct Item
    {
        public CategoryType Type;
        public float AddTime;
    }
}

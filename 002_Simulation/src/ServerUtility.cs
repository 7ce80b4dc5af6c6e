/// <summary>
/// Builds a server level name by appending "1" to the given name; for example, "Arena" becomes
/// "Arena1".
/// </summary>
public static class ServerUtility
{
    public static string GetServerLevelName(string levelName)
    {
        return levelName + "1";
    }
}

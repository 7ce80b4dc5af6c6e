/*
 * Splits a count of seconds into minutes and seconds, or into hours, minutes and seconds. The
 * parts are joined with a resource separator, and every part after the first is formatted with a
 * resource format string.
 */
using UnityEngine;

internal sealed class TimeFormatter
{
    public static string FormatSeconds(float totalSeconds)
    {
        // Example: 125.7 gives 2 minutes and floor(5.7) = 5 seconds.
        int minutes = Mathf.FloorToInt(totalSeconds / 60f);
        int seconds = Mathf.FloorToInt(totalSeconds - minutes * 60);
        return minutes.ToString() + ResourceStrings.DecodeString(-1506109133) + seconds.ToString(ResourceStrings.DecodeString(-1506095691));
    }

    public static string FormatElapsedTime(int totalSeconds)
    {
        // Example: 3725 gives 62 total minutes and 5 seconds, then 1 hour and 2 minutes.
        int totalMinutes = Mathf.FloorToInt((float)totalSeconds / 60f);
        int seconds = Mathf.FloorToInt((float)(totalSeconds - totalMinutes * 60));
        int hours = Mathf.FloorToInt((float)totalMinutes / 60f);
        int minutes = Mathf.FloorToInt((float)(totalMinutes - hours * 60));
        return hours.ToString() + ResourceStrings.DecodeString(-1506109133) + minutes.ToString(ResourceStrings.DecodeString(-1506095691)) + ResourceStrings.DecodeString(-1506109133) + seconds.ToString(ResourceStrings.DecodeString(-1506095691));
    }
}

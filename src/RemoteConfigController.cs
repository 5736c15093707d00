using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The game's tunable values, read from StreamingAssets/settings.txt (key and value, tab separated).
/// </summary>
public static class RemoteConfigController
{
    static Dictionary<string, string> _values;

    static Dictionary<string, string> values
    {
        get
        {
            if (_values == null)
            {
                _values = new Dictionary<string, string>();
                foreach (var line in File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "settings.txt")))
                {
                    var parts = line.Split('\t');
                    if (parts.Length == 2)
                        _values[parts[0]] = parts[1];
                }
            }
            return _values;
        }
    }

    /// <summary>
    /// The level after which the rate screen is shown.
    /// </summary>
    public static int GetRateAfterLevel()
    {
        return int.Parse(values["rate_after_level"]);
    }

    /// <summary>
    /// The text of the next-day reminder.
    /// </summary>
    public static string GetNotificationText()
    {
        return values["notification_text"];
    }
}

/*
 * The game's settings: the reminders' switch, saved in PlayerPrefs and on by default. Turning it
 * off cancels the reminders; turning it on schedules them again.
 */
using UnityEngine;

public class SettingsPanel : MonoBehaviour
{
    public static bool IsNotificationsOn
    {
        get { return PlayerPrefs.GetInt("notificationsOn", 1) == 1; }
        set
        {
            PlayerPrefs.SetInt("notificationsOn", value ? 1 : 0);
            NotificationController.SetNotification();
        }
    }
}

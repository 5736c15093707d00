/*
 * Hands out the reminders' ids: a new one each call, the last one kept in PlayerPrefs so ids stay
 * new across runs.
 */
using UnityEngine;

public static class NotificationIdHandler
{
    public static int GetNotificationId()
    {
        int id = PlayerPrefs.GetInt("notification_id", 0) + 1;
        PlayerPrefs.SetInt("notification_id", id);
        return id;
    }
}

/*
 * Schedules Android local notifications from the clock. SetNotification cancels everything, stops
 * if notifications are off or the game is completed, then adds a weekly repeat on Saturday at
 * 18:55 and a one-off at 18:55 on a later day. Delays are the target time minus clock().
 */
using UnityEngine;
using System;
using Assets.SimpleAndroidNotifications;

public static class NotificationController
{
    /// <summary>
    /// The game's clock, read in place of DateTime.Now (a host may set another).
    /// </summary>
    public static Func<DateTime> clock = () => DateTime.Now;

    public static void Init()
    {
        RegisterForNotifications();
    }
    /// <summary>
    /// Returns tomorrow at 18:55, but on a Thursday it returns Saturday at 18:55, skipping Friday.
    /// </summary>
    static DateTime GetNextNotificationTime()
    {

        DateTime today = clock().Date;

        DateTime tomorrow;

        DateTime now = clock();
        long daysToEvening = 1;

        if (now.DayOfWeek == DayOfWeek.Thursday)
        {
            tomorrow = today.AddDays(daysToEvening + 1);
            tomorrow = tomorrow.AddHours(18);
            tomorrow = tomorrow.AddMinutes(55);
        }
        else
        {
            tomorrow = today.AddDays(daysToEvening);
            tomorrow = tomorrow.AddHours(18);
            tomorrow = tomorrow.AddMinutes(55);
        }

        return tomorrow;
    }

    public static void CancelAllNotifications()
    {
        NotificationManager.CancelAll();
    }
    static void RegisterForNotifications()
    {
    }

    public static void SetNotification()
    {
        // Clears earlier schedules first, so each call leaves at most this pair pending.
        CancelAllNotifications();
        if (SettingsPanel.IsNotificationsOn == false || PlayerPrefs.HasKey("game_completed")) return;
        SetRepeatNotification();
        SetNextDayNotification();
    }

    
    /// <summary>
    /// Saturday 10:00 gives a delay of 8 h 55 min to today's 18:55; after that the delay runs to
    /// the next Saturday, repeating every 7 days.
    /// </summary>
    static void SetRepeatNotification()
    {
        DateTime saturday = GetClosestSaturday();

        TimeSpan delay = saturday - clock();

        string repeatNotfMessage = "";

        NotificationParams n = new NotificationParams
        {
            Id = NotificationIdHandler.GetNotificationId(),
            Delay = delay,
            Title = "Brain Test",
            Message = repeatNotfMessage,
            Ticker = repeatNotfMessage,
            Sound = true,
            Vibrate = true,
            Vibration = new int[3] { 500, 500, 500 },
            Light = true,
            LightOnMs = 1000,
            LightOffMs = 1000,
            LightColor = Color.magenta,
            SmallIcon = NotificationIcon.Brain,
            SmallIconColor = new Color32(232, 78, 46, 255),
            LargeIcon = "app_icon",
            ExecuteMode = NotificationExecuteMode.Exact,
            Repeat = true,
            RepeatInterval = TimeSpan.FromDays(7),
        };
        NotificationManager.SendCustom(n);
    }
    static void SetNextDayNotification()
    {
        Debug.Log("SetNextDayNotification");
        string nextDayNotfMessage = "";

        // A Monday 20:00 clock targets Tuesday 18:55, a delay of 22 h 55 min.
        TimeSpan delay = GetNextNotificationTime() - clock();

        // The text comes from remote config; the title and color match the weekly notification.
        nextDayNotfMessage = RemoteConfigController.GetNotificationText();

        NotificationManager.SendWithAppIcon(delay, "Brain Test", nextDayNotfMessage, new Color32(232, 78, 46, 255), NotificationIcon.Brain);
    }

    static DateTime GetClosestSaturday()
    {
        // A Wednesday clock yields that week's Saturday at 18:55.
        DateTime tSaturday = clock().Date;
        // Once today's 18:55 has come the search starts from tomorrow, so on a Saturday evening the
        // next Saturday is chosen.
        if (clock() >= tSaturday.AddHours(18).AddMinutes(55))
        {
            tSaturday = tSaturday.AddDays(1);
        }
        while (tSaturday.DayOfWeek != DayOfWeek.Saturday)
        {
            tSaturday = tSaturday.AddDays(1);
        }

        return tSaturday.AddHours(18).AddMinutes(55);
    }
}

// Stand-in for the Simple Android Notifications asset (Assets.SimpleAndroidNotifications): local
// notifications on the phone. Here nothing is shown: the manager keeps what was scheduled and how
// often everything was cancelled, for the host to read.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { Brain }

    public enum NotificationExecuteMode { Exact }

    /// <summary>One notification: when it comes (Delay from now), what it says and how it repeats.</summary>
    public class NotificationParams
    {
        public int Id;
        public TimeSpan Delay;
        public string Title;
        public string Message;
        public string Ticker;
        public bool Sound;
        public bool Vibrate;
        public int[] Vibration;
        public bool Light;
        public int LightOnMs;
        public int LightOffMs;
        public Color LightColor;
        public NotificationIcon SmallIcon;
        public Color SmallIconColor;
        public string LargeIcon;
        public NotificationExecuteMode ExecuteMode;
        public bool Repeat;
        public TimeSpan RepeatInterval;
    }

    public static class NotificationManager
    {
        /// <summary>For the host: the notifications scheduled and not cancelled.</summary>
        public static readonly List<NotificationParams> Scheduled = new List<NotificationParams>();

        /// <summary>For the host: how many times everything was cancelled.</summary>
        public static int CancelAllCount { get; private set; }

        static int nextId = 1;

        static NotificationManager()
        {
            Engine.OnReset += () => { Scheduled.Clear(); CancelAllCount = 0; nextId = 1; };
        }

        /// <summary>Schedules a notification with every setting given; returns its id.</summary>
        public static int SendCustom(NotificationParams notificationParams)
        {
            Scheduled.Add(notificationParams);
            return notificationParams.Id;
        }

        /// <summary>Schedules a one-time notification with the app's icon after the delay; returns its id.</summary>
        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon)
        {
            return SendCustom(new NotificationParams
            {
                Id = nextId++,
                Delay = delay,
                Title = title,
                Message = message,
                SmallIcon = smallIcon,
                SmallIconColor = smallIconColor,
            });
        }

        /// <summary>Cancels every scheduled notification.</summary>
        public static void CancelAll()
        {
            Scheduled.Clear();
            CancelAllCount++;
        }
    }
}

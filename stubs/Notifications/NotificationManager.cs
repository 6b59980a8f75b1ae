// Stands in for the notification plugin's NotificationManager: scheduling a local notification is
// a device, so it prints what it would schedule.
using System;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        public static void SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon)
        {
            Console.WriteLine("notification in " + delay + ": " + title + " / " + message);
        }
    }
}

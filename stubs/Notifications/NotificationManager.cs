// Stand-in for the device's local notification scheduler (NotificationManager): shows nothing, keeps what is scheduled.
using System;
using System.Collections.Generic;

public class NotificationManager
{
    public class ScheduledNotification
    {
        public int Id;
        public string Title;
        public string Message;
        public DateTime FireTime;
    }

    private static NotificationManager instance;

    public static NotificationManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new NotificationManager();
            }
            return instance;
        }
    }

    // What is scheduled now, in scheduling order.
    public readonly List<ScheduledNotification> Scheduled = new List<ScheduledNotification>();

    public void ScheculeLocalNotification(int id, string title, string message, int seconds)
    {
        // A new notification with the same id replaces the old one, as on the device.
        Scheduled.RemoveAll(n => n.Id == id);
        Scheduled.Add(new ScheduledNotification
        {
            Id = id,
            Title = title,
            Message = message,
            FireTime = DateTime.Now.AddSeconds(seconds)
        });
    }

    public void CancelScheculedLocalNotification(int id)
    {
        Scheduled.RemoveAll(n => n.Id == id);
    }
}

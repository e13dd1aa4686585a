// Stand-in for the device's local notifications: not rebuilt, it logs what it schedules.
using UnityEngine;

public class PushNotificationsAndroid
{
    public void scheduleLocalNotification(string text, int seconds) =>
        Debug.Log("Notification in " + seconds + "s: " + text);
}

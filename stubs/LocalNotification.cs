// Stand-in for the local notification plug-in: there is no device to notify here, so the reminder
// and its repeat are printed.
using System;
using UnityEngine;

public static class LocalNotification
{
	public static void SendRepeatingNotification (int id, long delay, long timeout, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon) => Console.WriteLine ($"Reminder {id} \"{title}\": {message}, every {delay} s");
}

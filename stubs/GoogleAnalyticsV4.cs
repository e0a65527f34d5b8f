// Stand-in for the Google Analytics plug-in's component: no analytics service is reached here, so
// an event is printed instead of sent.
using System;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public void LogEvent (string eventCategory, string eventAction, string eventLabel, long value) => Console.WriteLine ($"Analytics: {eventCategory} / {eventAction} / {eventLabel} / {value}");
}

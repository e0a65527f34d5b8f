// Stand-in for the AdColony SDK. No ad network is reached here, so no zone ever has a video;
// Configure prints what it was given.
using System;

public static class AdColony
{
	public static Action<bool> OnVideoFinished;
	public static Action<bool, string, int> OnV4VCResult;

	public static void Configure (string appVersion, string appId, params string[] zoneIds) => Console.WriteLine ("AdColony configured: " + appId + ", zones " + string.Join (", ", zoneIds));
	public static bool IsVideoAvailable (string zoneId) => false;
	public static bool ShowVideoAd (string zoneId) => false;
	public static bool IsV4VCAvailable (string zoneId) => false;
	public static bool ShowV4VC (bool popupResult, string zoneId) => false;
}

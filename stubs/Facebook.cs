// Stand-in for the Facebook SDK (Facebook.Unity) and its example menus' base (Facebook.Unity.Example).
// No Facebook service is reached here: FB.Init marks the SDK initialised and calls back; app events
// are printed; an app link comes back empty (the app wasn't opened through one); a token refresh
// comes back with an error (no user is logged in); this is not a mobile platform.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate ();
	public delegate void HideUnityDelegate (bool isUnityShown);
	public delegate void FacebookDelegate<T> (T result) where T : IResult;

	public interface IResult
	{
		string Error { get; }
		string RawResult { get; }
	}

	public interface IAppLinkResult : IResult
	{
		string Url { get; }
	}

	public interface IAccessTokenRefreshResult : IResult { }

	class Result : IAppLinkResult, IAccessTokenRefreshResult
	{
		public string Error { get; set; }
		public string RawResult { get; set; }
		public string Url { get; set; }
	}

	public static class Constants
	{
		public static bool IsMobile => false;
	}

	public static class FB
	{
		public static bool IsInitialized { get; private set; }
		public static string AppId => "YOUR_FACEBOOK_APP_ID";

		public static void Init (InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
		{
			IsInitialized = true;
			onInitComplete ();
		}

		public static void ActivateApp () => Console.WriteLine ("Facebook app activated");

		public static void LogAppEvent (string logEvent, float? valueToLog, Dictionary<string, object> parameters) => Console.WriteLine ("Facebook app event " + logEvent + string.Concat (parameters.Select (p => $", {p.Key}: {p.Value}")));

		public static void GetAppLink (FacebookDelegate<IAppLinkResult> callback) => callback (new Result { Url = "", RawResult = "{\"url\":\"\"}" });

		public static class Mobile
		{
			public static void RefreshCurrentAccessToken (FacebookDelegate<IAccessTokenRefreshResult> callback) => callback (new Result { Error = "no user is logged in" });
			public static void FetchDeferredAppLinkData (FacebookDelegate<IAppLinkResult> callback) => callback (new Result { Url = "", RawResult = "{\"url\":\"\"}" });
		}
	}
}

namespace Facebook.Unity.Example
{
	public abstract class MenuBase : MonoBehaviour
	{
		/// <summary>The label of the button that the host pressed for this GUI pass.</summary>
		internal static string pressed;
		string status;

		protected string Status {
			get => status;
			set => Console.WriteLine ("Status: " + (status = value));
		}

		protected abstract void GetGui ();

		protected bool Button (string label) => label == pressed;

		protected void HandleResult (IResult result)
		{
			Status = result.Error != null ? "Error Response: " + result.Error : "Success Response: " + result.RawResult;
			LogView.AddLog (Status);
		}

		void OnGUI () => GetGui ();
	}

	public static class LogView
	{
		public static void AddLog (string log) => Console.WriteLine ("Log: " + log);
	}
}

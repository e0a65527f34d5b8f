/*
 * Base class that plays the game's scenes through Game and Player commands, starting from a fresh
 * state for each test. xUnit builds a new instance for each test, so the constructor's resets run
 * before every case. The helpers chain the same route a player takes: splash, menu, garage, level
 * list, level and clear. The lookups read the shared object list, PlayerPrefs and the log that
 * Console output is sent to.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using CnControls;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes as a player does, from a clean state: statics are shared, so the
/// tests run one at a time.
/// </summary>
public abstract class Scenes
{
	/// <summary>The game's static state as the program starts.</summary>
	static readonly (FieldInfo, object)[] statics = new[] { typeof (GameConstantLocal), typeof (AdsManagerKG) }.SelectMany (t => t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)).Select (f => (f, f.GetValue (null))).ToArray ();
	readonly StringWriter log = new StringWriter ();

	protected Scenes ()
	{
		// All Console output is captured in log, which Log and Count search.
		Console.SetOut (log);
		Player.objects.Clear ();
		Player.routines.Clear ();
		Player.pending = null;
		Player.quit = false;
		Time.timeScale = 1;
		AudioListener.volume = 1;
		PlayerPrefs.DeleteAll ();
		CnInputManager.axes.Clear ();
		AdRequest.fill = false;
		// Removes handlers a previous test left on the shared rewarded-video instance, so one
		// reward cannot be paid twice.
		typeof (RewardBasedVideoAd).GetField ("OnAdRewarded", BindingFlags.Instance | BindingFlags.NonPublic).SetValue (RewardBasedVideoAd.Instance, null);
		Advertisement.isInitialized = false;
		// Restores every static field of GameConstantLocal and AdsManagerKG to the value captured
		// when the class was first loaded.
		foreach (var (field, value) in statics)
			field.SetValue (null, value);
	}

	protected static void Do (params string[] lines) => Array.ForEach (lines, Game.Do);

	/// <summary>The promo panel, then Later: the main menu.</summary>
	protected static void Menu ()
	{
		Game.Start (0);
		Do ("click OnCloseAd");
	}

	protected static void Garage (string mode = "OnClickNormal")
	{
		Menu ();
		Do ("click OnClickPlay", "click " + mode);
	}

	protected static void Levels ()
	{
		Garage ();
		Do ("click Select");
	}

	protected static void Play (string level = "One")
	{
		Levels ();
		Do ("click " + level);
	}

	protected static void Clear ()
	{
		Play ();
		Do ("enter checkpoint1", "enter checkpoint2", "enter checkpoint3");
	}

	/// <summary>LevelSelection's level buttons, One to Fourty.</summary>
	protected static MethodInfo[] LevelButtons => typeof (LevelSelection).GetMethods (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).OrderBy (m => m.MetadataToken).Take (40).ToArray ();

	protected string Log => log.ToString ();
	protected static int Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex;
	protected static GameObject Obj (string path)
	{
		string[] names = path.Split ('/');
		// Starts at the first root object with the first name and walks down child by child;
		// LINQ's First throws if any name along the path is missing.
		var t = Player.objects.First (o => o.name == names[0]).transform;
		foreach (string name in names.Skip (1))
			t = t.children.First (c => c.gameObject.name == name);
		return t.gameObject;
	}

	/// <summary>
	/// activeInHierarchy counts an object under a hidden parent as not shown.
	/// </summary>
	protected static bool Shown (string path) => Obj (path).activeInHierarchy;
	protected static string Text (string path) => Obj (path).GetComponent<Text> ().text;
	protected static T Get<T> () => Player.objects.SelectMany (o => o.components).OfType<T> ().First ();
	protected static int Pref (string key) => PlayerPrefs.GetInt (key);
	/// <summary>
	/// Counts how often the text appears in the log: splitting on it yields one more piece than
	/// there are matches.
	/// </summary>
	protected int Count (string text) => Log.Split (text).Length - 1;
}

// The program's start. It does the host's part that Unity does for the game: it makes each build
// index's scene with the objects that the scripts' fields and GetChild calls need, runs the frames
// of the engine stand-in, and turns typed commands into a player's input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using CnControls;
using Facebook.Unity.Example;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
	/// <summary>Objects that a screen shows later, so they start inactive.</summary>
	static readonly string[] later = { "SoundCross", "reward", "localAd", "loadingScreen", "unlockButton", "priceData", "dailog", "yesButton", "noButton", "okButton", "StoreButton", "timesUp", "levelCleared", "crashed", "AllLevelsCleared", "rateUsScreen", "missionScreen" };
	static readonly string[] paints = { "Red", "Magenta", "Green", "Grey", "Cyan", "Blue", "Black", "White", "Yellow" };

	static readonly Dictionary<string, Action<string>> commands = new Dictionary<string, Action<string>> {
		["click"] = Click,
		["enter"] = name => Player.Broadcast ("OnTriggerEnter", GameObject.Find (name)?.GetComponent<Collider> () ?? throw new ArgumentException ("nothing to drive into named " + name)),
		["stick"] = axis => CnInputManager.axes[axis.Split (' ')[0]] = Number (axis.Split (' ')[1]),
		["press"] = label => {
			MenuBase.pressed = label;
			Player.Broadcast ("OnGUI");
			MenuBase.pressed = null;
		},
		["wait"] = seconds => Frames ((int)(Number (seconds) / Player.step)),
		["ads"] = fill => AdRequest.fill = fill == "fill",
		["show"] = _ => Show (),
	};

	public static void Main (string[] args)
	{
		Start (args.Length > 0 ? int.Parse (args[0]) : 0);
		string line;
		while (!Player.quit && (line = Console.ReadLine ()) != null)
			Do (line);
	}

	public static void Start (int index)
	{
		Player.scenes[0] = ("Splash", Splash);
		Player.scenes[1] = ("MainMenu", Menu);
		Player.scenes[2] = ("ModeSelect", () => Add<ModeSelection> ("ModeSelection"));
		Player.scenes[3] = ("Garage", Garage);
		Player.scenes[4] = ("LevelSelection", Levels);
		Player.scenes[5] = ("Gameplay", Gameplay);
		Player.scenes[6] = ("GameOver", GameOver);
		Player.scenes[7] = ("Store", () => { });
		Player.scenes[8] = ("FacebookExamples", FacebookExamples);
		Player.Load (index);
		Frames (2);
	}

	/// <summary>One typed command, then two frames (but after wait): one for what it did, one for the Start of a scene it loaded.</summary>
	public static void Do (string line)
	{
		string[] words = line.Trim ().Split (' ', 2);
		if (!commands.TryGetValue (words[0], out var command)) {
			Console.WriteLine ("Commands: click NAME, enter NAME, stick AXIS VALUE, press LABEL, wait SECONDS, ads fill|none, show");
			return;
		}
		try {
			command (words.Length > 1 ? words[1] : "");
		} catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException) {
			Console.WriteLine ("Can't: " + e.Message);
			return;
		}
		if (words[0] != "wait")
			Frames (2);
	}

	static void Frames (int count)
	{
		for (int i = 0; i < count && !Player.quit; i++)
			Player.Frame ();
	}

	static float Number (string text) => float.Parse (text, CultureInfo.InvariantCulture);

	/// <summary>A button press: the public method NAME on the active scene's behaviour that has it.</summary>
	static void Click (string name)
	{
		var behaviour = Player.Live ().FirstOrDefault (b => b.GetType ().GetMethod (name, Type.EmptyTypes) != null);
		if (behaviour == null)
			throw new ArgumentException ("no button " + name + " here");
		Player.Send (behaviour, name);
	}

	static void Show ()
	{
		var scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene ();
		Console.WriteLine ($"Scene {scene.buildIndex} ({scene.name})");
		foreach (var o in Player.objects.Where (o => o.activeInHierarchy)) {
			string line = "  " + Path (o.transform);
			if (o.GetComponent<Text> () is Text text)
				line += ": " + text.text;
			if (o.name == "spinWheel" || o.name == "Arrow")
				line += ", rotation " + o.transform.eulerAngles;
			if (o.GetComponent<AudioSource> ()?.isPlaying == true)
				line += " (playing)";
			Console.WriteLine (line);
		}
		Console.WriteLine ("PlayerPrefs: " + string.Join (", ", PlayerPrefs.values.Select (p => p.Key + " " + p.Value)));
	}

	static string Path (Transform t) => t.parent == null ? t.gameObject.name : Path (t.parent) + "/" + t.gameObject.name;

	static GameObject Obj (string name, GameObject parent = null, bool active = true)
	{
		var o = new GameObject (name);
		o.SetActive (active);
		o.transform.SetParent (parent?.transform);
		return o;
	}

	static void Children (GameObject parent, int count, string name, bool active = false)
	{
		for (int i = 0; i < count; i++)
			Obj (name + i, parent, active);
	}

	static GameObject Named (string name) => Player.objects.FirstOrDefault (o => o.name == name) ?? Obj (name, active: !later.Contains (name));

	static GameObject Zone (string name, string tag)
	{
		var o = Obj (name);
		o.tag = tag;
		o.AddComponent<Collider> ();
		return o;
	}

	/// <summary>
	/// Puts a behaviour on a new object and fills its public fields that are still empty with the
	/// scene's objects of the same name, made where missing, so that scripts share them.
	/// </summary>
	static T Add<T> (string name, Action<T> init = null) where T : MonoBehaviour
	{
		var b = new GameObject (name).AddComponent<T> ();
		init?.Invoke (b);
		foreach (var f in typeof (T).GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			if (f.GetValue (b) is Material[] materials) {
				for (int i = 0; i < materials.Length; i++)
					materials[i] ??= new Material ();
			} else if (f.GetValue (b) == null && f.FieldType == typeof (GameObject)) {
				f.SetValue (b, Named (f.Name));
			} else if (f.GetValue (b) == null && typeof (Component).IsAssignableFrom (f.FieldType)) {
				var o = Named (f.Name);
				f.SetValue (b, o.GetComponent (f.FieldType) ?? o.AddComponent (f.FieldType));
			}
		}
		return b;
	}

	/// <summary>The reward panel: child 0 holds the title and message Texts.</summary>
	static void RewardPanel (GameObject reward)
	{
		var panel = Obj ("panel", reward);
		Obj ("title", panel).AddComponent<Text> ();
		Obj ("message", panel).AddComponent<Text> ();
	}

	static void Splash ()
	{
		Add<PrivevioGame> ("Splash", s => s.menuSound = Obj ("MenuSound").AddComponent<AudioSource> ());
		Named ("adManager").AddComponent<AdsManagerKG> ();
	}

	static void Menu ()
	{
		RewardPanel (Add<MainMenu> ("MainMenu").reward);
		Add<OtherGames> ("otherGames", g => {
			Obj ("icon", g.gameObject).AddComponent<Image> ();
			g.otherGamesData = Enumerable.Range (1, 3).Select (i => new GamesData { name = "Other Game " + i, link = "com.example.othergame" + i, icon = new Sprite () }).ToArray ();
		});
	}

	static void Garage ()
	{
		var garage = Add<Garage> ("Garage");
		Children (garage.Cars, 5, "Car");
		foreach (string paint in paints)
			Obj ("lock", Obj (paint, garage.spinWheel.gameObject));
		Add<ColorDetection> ("PlayerCar", c => c.body_color = garage.body_color);
		foreach (string zone in paints.Append ("KG"))
			Zone (zone == "KG" ? zone : zone.ToLowerInvariant (), "color");
	}

	static void Levels ()
	{
		var selection = Add<LevelSelection> ("LevelSelection");
		foreach (var (list, count) in new[] { (selection.normalLevels, 24), (selection.adventureLevels, 16) })
			for (int i = 1; i <= count; i++) {
				var button = Obj ("Level " + i, list);
				Children (Obj ("stars", Obj ("unlocked", button, false)), 6, "star");
				Obj ("lock", button);
			}
	}

	static void Gameplay ()
	{
		var checkpoints = Enumerable.Range (1, 3).Select (i => Zone ("checkpoint" + i, "checkpoint").transform).ToArray ();
		checkpoints[0].position = new Vector3 (0, 0, 10);
		checkpoints[1].position = new Vector3 (10, 0, 10);
		checkpoints[2].position = new Vector3 (10, 0, 0);
		var manager = Obj ("Level Manager").AddComponent<TargetObjectives> ();
		manager.objectives = checkpoints;
		Children (Add<CollisionDetection> ("Car", c => c.t_obj = manager).carHealth, 4, "life", true);
		Zone ("wall", "enviro");
		Add<ArrowScript> ("Arrow", a => {
			a.target = checkpoints[0];
			a.tObjectives = manager;
		});
	}

	static void GameOver ()
	{
		var gameOver = Add<GameOVer> ("GameOver", g => {
			foreach (string bonus in new[] { "winBonus", "carHealthBonus", "timeBonus", "total" })
				Obj (bonus, Named ("missionScreen")).AddComponent<Text> ();
		});
		RewardPanel (gameOver.reward);
		Children (gameOver.stars, 6, "star");
	}

	static void FacebookExamples ()
	{
		Add<AccessTokenMenu> ("AccessTokenMenu");
		Add<AppEvents> ("AppEvents");
		Add<AppLinks> ("AppLinks");
	}
}

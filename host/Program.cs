// Plays the Unity player's part for the game's first scene: `dotnet run --project host [frames]`.
// It registers the assets the boot loads ("_stats" prefab, "cameoInList" prefab, "UI" scene), builds the stub
// scene, runs the player loop (default 600 frames = 10 s of game time) and prints which pages are shown.
// Scenes and art are not written: the "UI" scene holds blank placeholders for what the boot path looks up by
// name, with the components the code takes from them. PlayerPrefs: $UNITY_PLAYERPREFS or ./PlayerPrefs.json.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
	// the "UI" scene, under one root: path of each object ("parent/child"), then its components
	static readonly object[][] uiScene = {
		new object[] { "UI Cam Shaker", typeof(Shaker) },
		new object[] { "UI Cam Shaker/UI Cam", typeof(Camera), typeof(tk2dCamera), typeof(ControllerInterface), typeof(AdjustmentCamera) },
		new object[] { "transition", typeof(Transition), typeof(PlaceholderTimeline) },
		new object[] { "MainInterfaceParallax", typeof(Page) },
		new object[] { "whiteFlash", typeof(Page) },
		new object[] { "blackOutside" },
		new object[] { "IntroDeluxeShine", typeof(tk2dSprite), typeof(tk2dSpriteAnimator) },
		new object[] { "team1-1" }, new object[] { "team1-2" }, new object[] { "team2-1" }, new object[] { "team2-2" },
		new object[] { "sc_AdjustScreen", typeof(Page) },
		new object[] { "pageFlashh" },
		new object[] { "sc_splash", typeof(Page) },
		new object[] { "sc_splash/pop_introToto", typeof(Page), typeof(PlaceholderTimeline) },
		new object[] { "pressStartSplash", typeof(Page) },
		new object[] { "pressToSettings", typeof(Page) },
		new object[] { "pressToKeyboard", typeof(Page) },
		new object[] { "sc_keyboardMap", typeof(Page) },
		new object[] { "escToQuit", typeof(Page) },
		new object[] { "pop_Winner", typeof(Page), typeof(PlaceholderTimeline) },
		new object[] { "pop_finish", typeof(Page), typeof(PlaceholderTimeline) },
		new object[] { "sc_settings", typeof(Page) },
		new object[] { "sc_settings/sound", typeof(Slider) },
		new object[] { "sc_settings/sound/gauge" },
		new object[] { "sc_settings/bt_showTuto", typeof(MeshRenderer) },
		new object[] { "sc_cameoList", typeof(Page), typeof(ControllerPage), typeof(CameoList) },
		new object[] { "sc_cameoList/frame" },
		new object[] { "sc_cameoList/frame/slider" },
		new object[] { "sc_cameoList/frame/notice" },
		new object[] { "sc_cameoList/inside" },
		new object[] { "sc_cameoList/pointer" },
		new object[] { "sc_cameoList/pointer/pointer" },
		new object[] { "sc_cameoList/pointer/pointer/text", typeof(tk2dTextMesh) },
	};

	static int Main(string[] args)
	{
		int frames = args.Length > 0 ? int.Parse(args[0]) : 600;
		RegisterAssets(null);

		// the stub scene: StubScript with its listener, the intro movie's two targets
		Host.Build(() =>
		{
			GameObject target1 = build(new GameObject("fmvTarget1"), typeof(MeshRenderer));
			GameObject target2 = build(new GameObject("fmvTarget2"), typeof(MeshRenderer), typeof(AudioSource));
			target2.renderer.material.mainTexture = new MovieTexture();
			StubScript stub = (StubScript)build(new GameObject("StubScript"), typeof(AudioListener), typeof(StubScript)).GetComponent<StubScript>();
			stub.fmvTarget1 = target1;
			stub.fmvTarget2 = target2;
		});

		Host.Run(frames);

		Console.WriteLine("frames run: " + Time.frameCount + ", exceptions: " + Host.errors.Count);
		Page[] shown = UnityEngine.Object.FindObjectsOfType<Page>().Where(p => p.shown).ToArray();
		Console.WriteLine("stub scene left: " + (GameObject.Find("StubScript") != null));
		Console.WriteLine("pages shown: " + string.Join(", ", shown.Select(p => p.name)));
		return Host.errors.Count == 0 ? 0 : 1;
	}

	// the assets the boot loads: the "_stats" and "cameoInList" prefabs, and the "UI" scene, with what a test adds under its root
	public static void RegisterAssets(Action<Transform> moreUI)
	{
		Host.RegisterResource("_stats", Host.Asset("_stats", go =>
		{
			build(go, typeof(StatsCentral), typeof(GameStats), typeof(SettingsStats), typeof(ProgressionStats), typeof(PrefabIdentifier));
			go.GetComponent<PrefabIdentifier>().Components = new List<string> { "GameStats", "SettingsStats", "ProgressionStats" };
			// the PC build's profile asks for no TV screen calibration
			go.GetComponent<ProgressionStats>().setScreen = true;
		}));
		Host.RegisterResource("cameoInList", Host.Asset("cameoInList", go =>
		{
			build(go, typeof(tk2dSprite), typeof(Pooled), typeof(CameoInList));
			child(go, "cameoImg", typeof(tk2dSprite));
			child(go, "new", typeof(MeshRenderer));
		}));

		Host.RegisterScene("UI", () =>
		{
			Dictionary<string, GameObject> made = new Dictionary<string, GameObject> { { "", new GameObject("UI") } };
			foreach (object[] row in uiScene)
			{
				string path = (string)row[0];
				int cut = path.LastIndexOf('/');
				made[path] = child(made[cut < 0 ? "" : path.Substring(0, cut)], path.Substring(cut + 1), row.Skip(1).Cast<Type>().ToArray());
			}
			made["sc_settings/sound"].GetComponent<Slider>().changeFunction = "onSoundSliderChange";
			PlaceholderTimeline transition = made["transition"].GetComponent<PlaceholderTimeline>();
			transition.length = 20;
			transition.pageLabels = false;
			transition.eventFrame = 10;
			transition.eventArg = "transit";
			if (moreUI != null) moreUI(made[""].transform);
		});
	}

	static GameObject child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = build(new GameObject(name), components);
		go.transform.parent = parent.transform;
		return go;
	}

	static GameObject build(GameObject go, params Type[] components)
	{
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}
}

// an exported page timeline (asset data) left blank: empty frames, "show"/"hide" labels or one event
class PlaceholderTimeline : Timeline
{
	public int length = 2;
	public bool pageLabels = true;
	public int eventFrame;
	public string eventArg;

	protected override void getFile()
	{
		frames = new FrameInTransform[length][];
		for (int i = 0; i < length; i++) frames[i] = new FrameInTransform[0];
		instructions = new Instruction[length];
		if (!string.IsNullOrEmpty(eventArg)) instructions[eventFrame] = new Instruction("event", eventArg);
		labels = new Dictionary<string, int>();
		if (pageLabels) { labels["show"] = 0; labels["hide"] = length - 1; }
	}
}

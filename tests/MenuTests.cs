/*
 * Covers menu framework behaviour: pages and groups, transitions, pad navigation, button commands,
 * UI-class reactions and settings. Clean resets the world and profile with UI.started true, and
 * clears the list of pages taking the pad. Scene builds objects under a "UI" root inside
 * Host.Build, then repeats the init sequence: an empty toInit list, Master.caller's "initOnBegin",
 * then init on each UI component, inactive ones included. ArtTimeline generates timeline data in
 * code, with frame i placing child "art" at x = i, so a test can tell which frame played from that
 * x. Press and Stick hold an input for one frame and release it for one frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// M1-M6: the menus, as the "UI" scene holds them once UI.begin has inited its objects.
public partial class MenuTests
{
	// an exported timeline (asset data): frame i puts child "art" at x = i; labels and one event as given
	class ArtTimeline : Timeline
	{
		/// <summary>
		/// Frame count of the generated timeline. Frames run from 0 to length − 1, so the last one
		/// puts art at x = length − 1.
		/// </summary>
		public int length = 6;
		public Dictionary<string, int> marks = new Dictionary<string, int>();
		/// <summary>
		/// -1 means no event. Any other value puts the event at that frame.
		/// </summary>
		public int eventFrame = -1;
		public string eventArg;

		protected override void getFile()
		{
			// Each frame moves only the child named "art", so a timeline without such a child has
			// nothing to move.
			frames = new FrameInTransform[length][];
			for (int i = 0; i < length; i++) frames[i] = new[] { new FrameInTransform("art", new Vector3(i, 0, 0)) };
			instructions = new Instruction[length];
			// Without an event every instruction stays null, so the timeline only moves the art.
			if (eventFrame >= 0) instructions[eventFrame] = new Instruction("event", eventArg);
			// marks is copied, so changing marks after getFile does not change labels.
			labels = new Dictionary<string, int>(marks);
		}
	}

	// an empty world after the boot: Master and the interface started, the profile there, no page taking the pad
	static GameStats Clean()
	{
		World.Fresh();
		UI.started = true;
		// Emptied so no page from an earlier test keeps taking the pad.
		ControllerPage.currentControllerPages.Clear();
		GameObject s = World.Make("_stats", null, typeof(GameStats), typeof(SettingsStats), typeof(ProgressionStats));
		// One assignment sets both Master.stats and the local, so the links below reach the object
		// FPI.instance.init later reads.
		GameStats stats = Master.stats = s.GetComponent<GameStats>();
		stats.settingsStats = s.GetComponent<SettingsStats>();
		stats.progressionStats = s.GetComponent<ProgressionStats>();
		FPI.instance.init();
		return stats;
	}

	// the "UI" scene's objects under one root, built as a scene loads, then hidden and inited as UI.begin does
	static void Scene(Action<Transform> build)
	{
		GameObject root = null;
		UI.started = false;
		// The caller's objects are built while UI.started is false.
		Host.Build(() => { root = new GameObject("UI"); build(root.transform); });
		// toInit is replaced by an empty list before started is set back. Each component is then
		// inited by the loop below rather than from that list.
		World.Set(typeof(UI), "toInit", new List<UI>());
		UI.started = true;
		Master.caller.Call("initOnBegin");
		// Passing true includes inactive objects, so pages that start hidden are inited too.
		foreach (UI ui in root.GetComponentsInChildren<UI>(true)) ui.init();
	}

	static T Make<T>(string name, Transform parent, params Type[] more) where T : Component
	{
		// T goes first, then the extra types. Make<Page>("m1_b", root, typeof(ArtTimeline)) builds
		// an object with Page and ArtTimeline and returns the Page.
		Type[] all = new Type[more.Length + 1];
		all[0] = typeof(T);
		more.CopyTo(all, 1);
		return World.Make(name, parent, all).GetComponent<T>();
	}

	[Fact]
	public void M1_PagesShowAndHideByGroupPlayingTheirTimelines()
	{
		Clean();
		Page a = null, b = null;
		UI item = null;
		Scene(root =>
		{
			a = Make<Page>("m1_a", root);
			b = Make<Page>("m1_b", root, typeof(ArtTimeline));
			World.Make("art", b.transform);
			b.GetComponent<ArtTimeline>().marks = new Dictionary<string, int> { { "show", 0 }, { "hide", 3 } };
			item = Make<UI>("m1_item", a.transform);
			a.group = b.group = "m1";
			a.UI_Position = new Vector2(10, 20);
		});
		// After Scene, a page starts hidden and inactive.
		Assert.False(a.gameObject.activeSelf);

		// Showing activates the page at its UI_Position (10, 20). getItem and getParent then find
		// the child item and its page.
		UI.getPage("m1_a").show();
		Assert.True(a.shown && a.gameObject.activeSelf);
		Assert.Equal(new Vector3(10, 20, 0), a.transform.localPosition);
		Assert.Same(item.gameObject, UI.getItem("m1_item"));
		Assert.Same(a, UI.getParent(item.gameObject));

		// the other page of the group hides this one and plays its "show" up to the frame before "hide"
		UI.getPage("m1_b").show();
		Assert.False(a.gameObject.activeSelf);
		Transform art = b.transform.FindChild("art");
		// The "show" label starts at frame 0 and play stops on the frame before "hide" (3), so art
		// rests at x = 2.
		World.Frames(6);
		Assert.Equal(2f, art.localPosition.x);

		// hiding plays "hide" to the end before the page goes away
		b.hide();
		Assert.False(b.shown);
		Assert.True(b.gameObject.activeSelf);
		World.Frames(4);
		Assert.Equal(5f, art.localPosition.x);
		Assert.False(b.gameObject.activeSelf);

		a.show();
		// hideParent on a child item hides the page above it.
		UI.hideParent(item.gameObject);
		Assert.False(a.gameObject.activeSelf);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void M2_TransitionRunsTheActionAtItsTransitEvent()
	{
		Clean();
		Transition transition = null;
		Scene(root =>
		{
			transition = Make<Transition>("transition", root, typeof(ArtTimeline));
			World.Make("art", transition.transform);
			ArtTimeline tl = transition.GetComponent<ArtTimeline>();
			// Ten frames, with the "transit" event on frame 4.
			tl.length = 10;
			tl.eventFrame = 4;
			tl.eventArg = "transit";
		});
		bool done = false;
		// After 4 frames the action has not run and after 7 it has, so it runs when the timeline
		// reaches the transit event. Five more frames end the timeline, and the transition
		// deactivates.
		UI.transitTo(() => done = true);
		Assert.True(transition.gameObject.activeSelf);
		World.Frames(4);
		Assert.False(done);
		World.Frames(3);
		Assert.True(done);
		World.Frames(5);
		Assert.False(transition.gameObject.activeSelf);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void M3_PadMovesTheHighlightConfirmsAndRunsCommands()
	{
		Clean();
		ControllerPage menu = null;
		Button left = null, right = null;
		Scene(root =>
		{
			menu = Make<ControllerPage>("m3_menu", root, typeof(Page), typeof(ControllerInterface), typeof(MultiPlayerInterface));
			menu.GetComponent<MultiPlayerInterface>().myPlayer = 1;
			left = Make<Button>("m3_left", menu.transform);
			right = Make<Button>("m3_right", menu.transform);
			// right sits 100 to the right of left, so a push of the stick to the right moves the
			// highlight onto it.
			right.transform.localPosition = new Vector3(100, 0, 0);
			left.selectFunction = "";
			right.selectFunction = "hideParent";
			menu.defaultButton = left;
			// Triggers and functions pair by index: Confirm runs activateSelected and Cancel runs
			// closeMe.
			World.Set(menu, "commandTriggers", new List<InputType> { InputType.Confirm, InputType.Cancel });
			World.Set(menu, "commandFunctions", new List<string> { "activateSelected", "closeMe" });
		});
		Page page = menu.GetComponent<Page>();

		// B runs the page's "closeMe" command on FPI
		page.show();
		// Twelve frames pass after show before any pad input is given, as in the other pad tests
		// here.
		World.Frames(12);
		// Joystick1Button1 is the Cancel press, so closeMe hides the page.
		Press(KeyCode.Joystick1Button1);
		Assert.False(page.shown);

		// the stick moves the highlight to the right button; A selects it: its "hideParent" hides the page
		page.show();
		// Each show starts the highlight on defaultButton.
		Assert.Same(left, menu.selectedButton);
		World.Frames(12);
		Input.SetAxis("Joy1X", 1);
		World.Frames(1);
		Input.SetAxis("Joy1X", 0);
		Assert.Same(right, menu.selectedButton);
		// Joystick1Button0 confirms, so activateSelected runs the right button's "hideParent",
		// which hides and deactivates the page.
		Press(KeyCode.Joystick1Button0);
		Assert.False(page.shown || page.gameObject.activeSelf);
		Assert.Empty(Host.errors);
	}

	static void Press(KeyCode key)
	{
		// The key is down for exactly one frame, then up for one frame. Each call is two frames
		// and a single press.
		Input.SetKey(key, true);
		World.Frames(1);
		Input.SetKey(key, false);
		World.Frames(1);
	}

	[Fact]
	public void M4_ButtonsCallFPIWhenAvailableAndFollowTheStaticCaller()
	{
		Clean();
		Page spotlight = null, overlay = null;
		Button button = null, other = null;
		PhysicalButton pad = null;
		Scene(root =>
		{
			spotlight = Make<Page>("Spotlight", root);
			overlay = Make<Page>("goatoverlay", root);
			button = Make<Button>("m4_button", spotlight.transform, typeof(BoxCollider));
			other = Make<Button>("m4_other", spotlight.transform, typeof(BoxCollider));
			button.selectFunction = other.selectFunction = "hideParent";
			button.UI_Class = "m4";
			other.UI_Class = "m4other";
			pad = Make<PhysicalButton>("m4_pad", root, typeof(Puppet));
			World.Set(pad, "function", "blinkMe");
		});
		spotlight.show();

		// disableAllBut keeps colliders only on UI_Class "m4". disableButtonClass does the
		// reverse, once enableAll has reset them.
		UI.staticCaller.Call("disableAllBut", "m4");
		Assert.True(button.collider.enabled);
		Assert.False(other.collider.enabled);
		UI.staticCaller.Call("enableAll");
		UI.staticCaller.Call("disableButtonClass", "m4");
		Assert.False(button.collider.enabled);
		Assert.True(other.collider.enabled);

		// an unavailable button does nothing when clicked
		button.available = false;
		Assert.False(((ControllerSelectable)button).available);
		button.SendMessage("OnMouseDown");
		Assert.True(spotlight.shown);
		button.available = true;
		button.SendMessage("OnMouseDown");
		Assert.False(spotlight.shown);

		// a physical button dashed on calls FPI by name: "blinkMe" hides the spotlight and shows the goat overlay
		spotlight.show();
		// The pad calls FPI's "blinkMe" by name when touched.
		pad.touch(null, Vector3.up);
		Assert.False(spotlight.shown);
		Assert.True(overlay.shown);
		Assert.Empty(Host.errors);
	}

	static T React<T>(Transform parent, ReactionTrigger trigger) where T : UIReaction
	{
		// Every reaction is added to the parent's own object, so one object holds all the
		// reactions of a class or button, each with its trigger.
		T r = parent.gameObject.AddComponent<T>();
		r.trigger = trigger;
		return r;
	}

	[Fact]
	public void M5_ClassReactionsTweenAPageInAndHoldItsHideUntilTheyEnd()
	{
		Clean();
		Page page = null;
		tk2dFontData bold = null;
		tk2dSprite sprite = null;
		tk2dTextMesh label = null;
		Scene(root =>
		{
			// the reactions of UI class "m5", as the ClassReactions object of the scene holds them
			Transform m5 = World.Make("m5", World.Make("classes", root, typeof(ClassReactions)).transform).transform;
			ReactionColor color = React<ReactionColor>(m5, ReactionTrigger.Show);
			color.colorStart = Color.black;
			color.colorEnd = new Color(1, 0, 0, 1);
			color.time = 0.1f;
			ReactionScale scale = React<ReactionScale>(m5, ReactionTrigger.Show);
			scale.scale = new Vector2(2, 3);
			scale.time = 0.1f;
			ReactionTranslate move = React<ReactionTranslate>(m5, ReactionTrigger.Show);
			move.positionBegin = new Vector3(0, -50, 0);
			move.positionEnd = new Vector3(5, 6, 0);
			move.time = 0.1f;
			World.Set(React<ReactionSound>(m5, ReactionTrigger.Show), "sound", "m5_whoosh");
			ReactionRotation turn = React<ReactionRotation>(m5, ReactionTrigger.Hide);
			turn.rotation = 90;
			turn.time = 0.1f;
			React<ReactionDelay>(m5, ReactionTrigger.Hide).delay = 0.3f;
			bold = World.Make("bold", root, typeof(tk2dFontData)).GetComponent<tk2dFontData>();
			ReactionFont font = React<ReactionFont>(m5, ReactionTrigger.Hide);
			font.font = bold;
			font.scale = new Vector2(2, 2);

			page = Make<Page>("m5_page", root);
			page.UI_Class = "m5";
			sprite = Make<tk2dSprite>("sprite", page.transform);
			label = Make<tk2dTextMesh>("label", page.transform);
		});

		// The colour reaction applies its start colour at once. Ten frames later every 0.1 s show
		// tween has reached its end values.
		page.show();
		Assert.Equal(Color.black, sprite.color);
		World.Frames(10);
		Assert.Equal(new Color(1, 0, 0, 1), sprite.color);
		Assert.Equal(new Vector3(2, 3, 1), page.transform.localScale);
		Assert.Equal(new Vector3(5, 6, 0), page.transform.localPosition);
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<AudioObject>(), a => a.audioID == "m5_whoosh");

		// the hide waits for the delay's tween: the page stays until then, turned and in the bold font
		page.hide();
		Assert.Same(bold, label.font);
		Assert.Equal(new Vector3(2, 2, 0), label.scale);
		World.Frames(10);
		Assert.True(page.gameObject.activeSelf);
		Assert.Equal(90f, page.transform.localRotation.eulerAngles.z, 3);
		World.Frames(15);
		Assert.False(page.gameObject.activeSelf);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void M5_AButtonsOwnReactionsDarkenPlayItsTimelineAndCallFPI()
	{
		Clean();
		Page menu = null, dark = null;
		Button button = null;
		Scene(root =>
		{
			dark = Make<Page>("DarkBG", root);
			menu = Make<Page>("m5_menu", root, typeof(ControllerPage));
			button = Make<Button>("m5_button", menu.transform, typeof(ArtTimeline));
			button.selectFunction = "";
			// The button sits at z 10, and the dark veil is expected just behind it at z 11.
			button.transform.position = new Vector3(0, 0, 10);
			menu.GetComponent<ControllerPage>().defaultButton = button;
			World.Make("art", button.transform);
			React<ReactionTimeline>(button.transform, ReactionTrigger.Highlight);
			React<ReactionBlackFade>(button.transform, ReactionTrigger.Highlight);
			React<ReactionBlackFade>(button.transform, ReactionTrigger.Unhighlight).removesDark = true;
			React<ReactionFunction>(button.transform, ReactionTrigger.Select).function = "hideParent";
		});

		// shown, the page highlights its default button at once: its timeline stops on its last frame, the dark veil comes behind it
		menu.show();
		Assert.Equal(5f, button.transform.FindChild("art").localPosition.x);
		Assert.True(dark.shown);
		Assert.Equal(11f, dark.transform.position.z);

		// clicked, it calls FPI.hideParent: the page hides and the unhighlighted button takes the veil away
		button.SendMessage("OnMouseDown");
		Assert.False(menu.shown);
		Assert.False(dark.shown);
		Assert.Empty(Host.errors);
	}

	static void Stick(float x, float y)
	{
		// Both axes are held for one frame, then zeroed for one frame, so each call is a single
		// step.
		Input.SetAxis("Joy1X", x);
		Input.SetAxis("Joy1Y", y);
		World.Frames(1);
		Input.SetAxis("Joy1X", 0);
		Input.SetAxis("Joy1Y", 0);
		World.Frames(1);
	}

	[Fact]
	public void M6_SettingsWriteTheSessionTheSoundVolumesAndTheLanguage()
	{
		GameStats stats = Clean();
		World.Set(typeof(Translator), "_language", Language.english);
		ControllerPage settings = null;
		Slider sound = null;
		SettingsItem matches = null;
		Button french = null;
		tk2dSprite field = null;
		Scene(root =>
		{
			settings = Make<ControllerPage>("m6_settings", root, typeof(Page), typeof(ControllerInterface), typeof(MultiPlayerInterface));
			// Vertical navigation, so stick up and down moves between the slider and the matches
			// item.
			World.Set(settings, "navigation", InputType.Vertical);
			// the sound slider is highlighted and steered like a settings item
			sound = Make<Slider>("sound", settings.transform, typeof(ControllerSelectable), typeof(ControllerInterface), typeof(MultiPlayerInterface));
			sound.changeFunction = "onSoundSliderChange";
			World.Make("gauge", sound.transform);
			settings.defaultButton = sound.GetComponent<ControllerSelectable>();
			matches = Make<SettingsItem>("m6_matches", settings.transform);
			matches.transform.localPosition = new Vector3(0, -100, 0);
			matches.selectFunction = "";
			// The item writes numMatchesToWin using the steps 1, 2, 3, each shown by a sprite of
			// the same name.
			World.Set(matches, "attribute", "numMatchesToWin");
			World.Set(matches, "defaultValue", 1);
			World.Set(matches, "settingLookup", new[] { 1, 2, 3 });
			World.Set(matches, "settingLookupDisplay", new[] { "one", "two", "three" });
			foreach (string child in new[] { "arrow_left", "arrow_right", "bg" }) World.Make(child, matches.transform, typeof(tk2dSprite));
			matches.transform.FindChild("bg").GetComponent<tk2dSprite>().SetSprite("m6_bg");
			field = Make<tk2dSprite>("field", matches.transform, typeof(TranslatorImage));
			field.Collection = World.Make("m6_atlas", root, typeof(tk2dSpriteCollectionData)).GetComponent<tk2dSpriteCollectionData>();
			field.Collection.spriteDefinitions = new[] { "one", "two", "three", "three_french" }.Select(n => new tk2dSpriteDefinition { name = n }).ToArray();
			// Every pad-driven object here listens to player 1.
			foreach (MultiPlayerInterface mp in root.GetComponentsInChildren<MultiPlayerInterface>()) mp.myPlayer = 1;
			french = Make<Button>("lang_french", root);
			french.selectFunction = "selectLanguage";
		});
		World.Frames(12);
		// With defaultValue 1 the session holds 2 before any input, the entry at index 1 of
		// settingLookup.
		Assert.Equal(2, FPI.normalSessionStats.numMatchesToWin);

		// on the highlighted slider, left lowers the music's share: sounds take 0.15 of 0.75
		settings.GetComponent<Page>().show();
		World.Frames(12);
		// One push to the left takes the slider from its start to 0.9. The balance is saved in
		// SoundBalance and sets the SFXmaster and BGMmaster volumes checked below.
		Stick(-1, 0);
		Assert.Equal(0.9f, sound.percent, 4);
		Assert.Equal(0.9f, stats.settingsStats.SoundBalance, 4);
		Assert.Equal(0.15f, AudioController.GetCategoryVolume("SFXmaster"), 4);
		Assert.Equal(0.75f, AudioController.GetCategoryVolume("BGMmaster"), 4);

		// down highlights the number of matches; right steps it up to its last value, then no further
		Stick(0, 1);
		Assert.Equal("m6_bg_sel", matches.transform.FindChild("bg").GetComponent<tk2dSprite>().CurrentSprite.name);
		// The first push to the right steps to 3, the last entry, and the second has nothing
		// further. The slider keeps 0.9, since the stick now steers the matches item. The right
		// arrow is dimmed to alpha 0.5 at the end.
		Stick(1, 0);
		Stick(1, 0);
		Assert.Equal(0.9f, sound.percent, 4);
		Assert.Equal(3, FPI.normalSessionStats.numMatchesToWin);
		Assert.Equal("three", field.CurrentSprite.name);
		Assert.Equal(0.5f, matches.transform.FindChild("arrow_right").GetComponent<tk2dSprite>().color.a);

		// French: the pictures and the gauge's range follow
		float x = sound.transform.FindChild("gauge").localPosition.x;
		// Choosing French saves it to the profile, switches the field to "three_french" and moves
		// the slider gauge.
		french.SendMessage("OnMouseDown");
		Assert.Equal(Language.french, stats.settingsStats.language);
		Assert.Equal("three_french", field.CurrentSprite.name);
		Assert.NotEqual(x, sound.transform.FindChild("gauge").localPosition.x);
		// The static language is reset so the change does not reach later tests.
		Translator.language = Language.english;
		Assert.Empty(Host.errors);
	}
}

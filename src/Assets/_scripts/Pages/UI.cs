using System;
using System.Collections.Generic;
using UnityEngine;

//base of every object of the interface (pages, buttons, sliders...): finds them by name, inits them once the
//interface is there, and plays the reactions (own UIReactions and those of its UI_Class) to the UI messages
public class UI : MonoBehaviour {

	private static Dictionary<string, UI> registered = new Dictionary<string, UI>();
	private static List<UI> toInit = new List<UI>();
	//every object of the interface scene by name, taken before its pages get deactivated
	private static Dictionary<string, GameObject> items = new Dictionary<string, GameObject>();
	private static Dictionary<string, List<Page>> groups = new Dictionary<string, List<Page>>();
	public static Dictionary<string, List<Button>> buttonGroups = new Dictionary<string, List<Button>>();
	public static Caller staticCaller = new Caller();
	public static bool started;
	public static bool exists;
	//horizontal middle of the interface, which is 1280 wide
	public static float midX = 640;
	private static Camera cam;
	private static Transition transition;

	[NonSerialized]
	public bool inited;
	//set during onHide by whoever animates the hide: the page then waits for "onAnimComplete"
	[NonSerialized]
	public bool intercepted;
	public string UI_Class = string.Empty;

	protected virtual void Awake()
	{
		UI other;
		if(!registered.TryGetValue(name, out other) || other == null) registered[name] = this;
		if(!started) toInit.Add(this);
		exists = true;
	}

	public virtual void init()
	{
		inited = true;
	}

	public void destroy()
	{
		UI other;
		if(registered.TryGetValue(name, out other) && other == this) registered.Remove(name);
		Destroy(gameObject);
	}

	//called by Master.start, when the objects of the "UI" scene are not there yet: they come with the next frame
	public static void begin()
	{
		PuppetMaster.WaitToDo(beginWhenLoaded, 0, ActiveState.Generic);
	}

	private static void beginWhenLoaded()
	{
		if(!exists)
		{
			PuppetMaster.WaitToDo(beginWhenLoaded, 0, ActiveState.Generic);
			return;
		}
		//the scene's objects start first, and run the set-up they leave to a later tick (Caroussel2 makes its thumbnails)
		PuppetMaster.WaitToDo(beginWhenSetUp, 2, ActiveState.Generic);
	}

	private static void beginWhenSetUp()
	{
		started = true;
		List<UI> all = new List<UI>(toInit);
		toInit.Clear();
		HashSet<Transform> roots = new HashSet<Transform>();
		foreach(UI ui in all)
		{
			if(ui != null && roots.Add(ui.transform.root))
			{
				//the interface stays through the level loads
				DontDestroyOnLoad(ui.transform.root.gameObject);
				index(ui.transform.root);
			}
		}
		FPI.instance.init();
		Master.caller.Call("initOnBegin");
		foreach(UI ui in all)
		{
			if(ui != null && !ui.inited) ui.init();
		}
		FPI.instance.begin();
	}

	private static void index(Transform t)
	{
		if(!items.ContainsKey(t.name)) items.Add(t.name, t.gameObject);
		int count = t.childCount;
		for(int i = 0; i < count; i++) index(t.GetChild(i));
	}

	public static Page getPage(string name)
	{
		UI ui;
		if(registered.TryGetValue(name, out ui)) return ui.GetComponent<Page>();
		return null;
	}

	public static GameObject getItem(string name)
	{
		UI ui;
		if(registered.TryGetValue(name, out ui) && ui != null) return ui.gameObject;
		GameObject go;
		if(!items.TryGetValue(name, out go) || go == null)
		{
			go = GameObject.Find(name);
			items[name] = go;
		}
		return go;
	}

	public static List<Page> getGroup(string group)
	{
		List<Page> pages;
		if(!groups.TryGetValue(group, out pages)) groups[group] = pages = new List<Page>();
		return pages;
	}

	public static void addItemToGroup(Page page, string group)
	{
		List<Page> pages = getGroup(group);
		if(!pages.Contains(page)) pages.Add(page);
	}

	public static void hideGroup(string group, bool instant = false)
	{
		foreach(Page page in getGroup(group)) page.hide(instant);
	}

	public static void addButtonToGroup(Button button, string group)
	{
		List<Button> buttons;
		if(!buttonGroups.TryGetValue(group, out buttons)) buttonGroups[group] = buttons = new List<Button>();
		if(!buttons.Contains(button)) buttons.Add(button);
	}

	//the page an object is on
	public static Page getParent(GameObject go)
	{
		for(Transform t = go.transform; t != null; t = t.parent)
		{
			Page page = t.GetComponent<Page>();
			if(page != null) return page;
		}
		return null;
	}

	public static void hideParent(GameObject go)
	{
		getParent(go).hide(false);
	}

	//the transition page covers the screen; its "transit" event runs the action
	public static void transitTo(Action action)
	{
		if(transition == null)
		{
			foreach(UI ui in registered.Values) if(ui is Transition) transition = (Transition)ui;
		}
		transition.todo = action;
		transition.show(false);
	}

	public static string spacify(int val)
	{
		return MissionMaster.spacify(val);
	}

	//the interface's camera, on the "UI Cam Shaker"
	public static Camera Cam
	{
		get
		{
			if(cam == null) cam = FPI.shaker.GetComponentInChildren<Camera>();
			return cam;
		}
	}

	//the dark veil goes just behind the object
	public static void darkenBehind(GameObject go, bool instant)
	{
		Page dark = getPage("DarkBG");
		dark.show(instant);
		Vector3 pos = dark.transform.position;
		pos.z = go.transform.position.z + 1;
		dark.transform.position = pos;
	}

	public static void undarken(bool instant)
	{
		getPage("DarkBG").hide(instant);
	}

	public static void setText(string name, string text)
	{
		tk2dTextMesh tm = getItem(name).GetComponentInChildren<tk2dTextMesh>();
		tm.text = text;
		tm.Commit();
	}

	//an FPI command called by name, as buttons do, but from no button
	public static void callFromString(string function)
	{
		FPI fpi = FPI.instance;
		System.Reflection.MethodInfo method = fpi.GetType().GetMethod(function);
		method.Invoke(fpi, new object[method.GetParameters().Length]);
	}

	private void onShow(bool instant)
	{
		intercepted = false;
		react(ReactionTrigger.Show, instant);
	}

	private void onHide(bool instant)
	{
		if(react(ReactionTrigger.Hide, instant) && !instant)
		{
			intercepted = true;
			//a timeline ends the hide itself (Page.init); tweens of reactions are waited for
			if(GetComponent<Timeline>() == null) waitForReactions();
		}
	}

	private void onSelect(bool instant)
	{
		react(ReactionTrigger.Select, instant);
	}

	private void onUnselect(bool instant)
	{
		react(ReactionTrigger.Unselect, instant);
	}

	private void onHighlight(bool instant)
	{
		react(ReactionTrigger.Highlight, instant);
	}

	private void onUnhighlight(bool instant)
	{
		react(ReactionTrigger.Unhighlight, instant);
	}

	//the object's own reactions to the trigger, then its class's; true if anything reacts
	private bool react(ReactionTrigger trigger, bool instant)
	{
		bool reacted = false;
		foreach(UIReaction r in GetComponents<UIReaction>())
		{
			if(r.trigger == trigger)
			{
				r.onCalled(gameObject, instant);
				reacted = true;
			}
		}
		return ClassReactions.onReaction(UI_Class, trigger, gameObject, instant) || reacted;
	}

	private void waitForReactions()
	{
		string tag = "hideReactions" + GetInstanceID();
		PuppetMaster.SetUpdate(()=>{
			if(!UIReaction.isHolding(gameObject))
			{
				PuppetMaster.SetUpdate(null, tag);
				SendMessage("onAnimComplete", SendMessageOptions.DontRequireReceiver);
			}
		}, tag);
	}
}

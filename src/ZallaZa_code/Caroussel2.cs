/*
 * Runs a five-slot thumbnail strip over FPI.levelsShown. "levelGoLeft" and "levelGoRight" set
 * direction, step the selection and move each item one slot. Update watches for the item leaving
 * the strip edge, then resets it at the far end with a new level and rotates the items array so
 * that items[2] stays the centre. The static helpers find a LevelInfo by systemName and write it
 * to FPI.currentInfo.
 */
using UnityEngine;
	
public class Caroussel2 : MonoBehaviour {
	Transform[] items;
	[SerializeField]
	GameObject originalSymbol;
	Puppet pup;
	int curSelect;
	public static int currentlySelected;
	public static float[] positions = new float[]{-2075f,-1750f, -925f, 0, 925f, 1750f ,2075f};
	float totalDist;
	int direction;
	public static Caroussel2 instance;
	public static string lastSelected;
	public static LevelInfo _currentlySelectedLevel;
	public static LevelInfo currentlySelectedLevel{
		get{return _currentlySelectedLevel;}
		set{_currentlySelectedLevel = value;}
	}
	void Start () {
		instance = this;
		Master.caller.Listen("flashMyAwesomeSelectedThumb", onFlash);
		Master.caller.Listen("levelGoLeft", onLeft);
		Master.caller.Listen("levelGoRight", onRight);
		totalDist = positions[positions.Length-1] - positions[0];
		pup = GetComponent<Puppet>();
		// Creating the items is deferred through the puppet, so items is not set during Start.
		pup.WaitToDo(start2,1,"start2",0,false);
	}
	void start2(){
		int c = 5;
		items = new Transform[c];
		while(c-->0){
			GameObject inst = (GameObject)GameObject.Instantiate(originalSymbol);
			inst.transform.parent = transform;
			// Item c sits at positions[c+1]: items[0] at -1750, items[2] at 0 and items[4] at
			// 1750.
			inst.transform.localPosition = new Vector3(positions[c+1],0,0);
			CarousselItem ite = inst.GetComponent<CarousselItem>();
			items[c] = ite.transform;
		}
	}
	void onFlash(){
		items[2].GetComponent<CarousselItem>().flashMyThumb();
	}
	int loopPosition = 1900;
	bool canTurn = true;
	void onRight(){
		if(!canTurn)return;
		canTurn = false;
		pup.WaitToDo(()=>{
			canTurn = true;
		},12);
		direction = -1;
		// direction -1 steps the selection to currentlySelected + 1.
		SelectNew(currentlySelected - direction);
		CarousselComplement.inst.select(FPI.currentInfo, true);
	}
	public static LevelInfo inf(string levelName){
		LevelInfo[] levels = FPI.levels;
		int c = levels.Length;
		while(c-->0){
			if(levels[c].systemName == levelName)return levels[c];
		}
		return null;
	}
	public void updateAll(){
		int c = items.Length;
		while(c-->0){
			items[c].GetComponent<CarousselItem>().update(-10);
		}
	}

	void onLeft(){
		if(!canTurn)return;
		canTurn = false;
		pup.WaitToDo(()=>{
			canTurn = true;
		},12);
		direction = 1;
		SelectNew(currentlySelected - direction);
		CarousselComplement.inst.select(FPI.currentInfo, false);
	}

	public void SelectNew(int sel, bool inst = false){
		int c = items.Length;
		// With 5 items, med = (int)(6 * 0.5) - 1 = 2, the centre slot.
		int med = (int)((c+1)*.5f)-1;
		// Wraps by one length only: -1 becomes length-1 and length becomes 0.
		sel = calmpItm(sel);
		currentlySelected = sel;
		FPI.currentInfo = currentlySelectedLevel = inf(FPI.levelsShown[sel]);
		if(inst){
			while(c-->0){
				// Instant placement: e.g. sel 0 over 10 levels shows levels 8, 9, 0, 1 and 2 in
				// items 0 to 4.
				int dir = calmpItm(sel +c -med);
				items[c].GetComponent<CarousselItem>().update(dir);
				items[c].localScale = new Vector3(.5f, .5f, 1);
			}
			items[med].localScale = new Vector3(1, 1, 1);
			direction = 0;
		}else{
			AudioController.Play("level_select");
			// Going right (direction -1) grows item 3, the one right of centre; going left grows
			// item 1.
			int medSwitching = med-direction;
			items[med].GetComponent<CarousselItem>().sizeDown();
			items[medSwitching].GetComponent<CarousselItem>().sizeUp();
			while(c-->0){
				// Each item is sent to c+1+direction, one less than its starting index c+1 when
				// going right.
				items[c].GetComponent<CarousselItem>().goTo(c+1+direction);
			}
		}
	}

	int calmpItm(int itm){
		if(itm<0)itm += FPI.levelsShown.Length;
		else if(itm>=FPI.levelsShown.Length)itm-=FPI.levelsShown.Length;
		return itm;
	}
	
	void Update(){
		Transform item;
		if(isOutside(out item)) onItemOutside(item);
	}

	protected virtual void onItemOutside(Transform trans){
		// Going right, the leftmost item past -1900 is reset at positions[6] (2075) and shows the
		// level two ahead; going left, the rightmost item past 1900 is reset at positions[0] and
		// shows the level two behind.
		trans.GetComponent<CarousselItem>().reset(direction > 0 ? 1 : items.Length, direction>0 ? positions[0] : positions[positions.Length-1]);
		trans.GetComponent<CarousselItem>().update(calmpItm(currentlySelected - direction*2));
		// The recycled item is appended or prepended, so array order keeps matching screen order.
		if(direction<0){
			Transform[] cp = new Transform[items.Length];
			System.Array.Copy(items, 1, cp, 0, items.Length-1);
			cp[items.Length-1] = trans;
			items = cp;
		}else{
			Transform[] cp = new Transform[items.Length];
			System.Array.Copy(items, 0, cp, 1, items.Length-1);
			cp[0] = trans;
			items = cp;
		}
	}
	
	bool isOutside(out Transform item){
		if(direction<0){
			item = items[0].transform;
			return item.localPosition.x < -loopPosition;
		}else if(direction>0){
			item = items[items.Length-1].transform;
			return item.localPosition.x > loopPosition;
		}
		// No movement direction means no item is checked.
		item = null;
		return false;
	}

	void onShow(bool instant){
		int c = items.Length;
		while(c-->0){
			// The second argument grows with distance from the centre: 0.6 for item 2, up to 1.0
			// for items 0 and 4.
			items[c].GetComponent<CarousselItem>().goDown(instant, Mathf.Abs(c-2)*.2f+.6f);
		}
	}

	void onHide(bool instant){
		if(!instant){
			GetComponent<UI>().intercepted = true;
			int c = items.Length;
			while(c-->0){
				// Mirrors onShow: 0.3 for the centre, down to 0 for the edges.
				items[c].GetComponent<CarousselItem>().goUp((2 - Mathf.Abs(c-2)) * .15f);
			}
			pup.WaitToDo(()=>{
				SendMessage("onAnimComplete", SendMessageOptions.DontRequireReceiver);
			}, 60, "hideWell");
		}
	}

	internal static void chooseRandom(){
		System.Collections.Generic.List<string> avaliableLevels = new System.Collections.Generic.List<string>();
		int c = FPI.levels.Length;
		while(c-->0){
			string level = FPI.levels[c].systemName;
			if(level == "random" || level == lastSelected || level == "comingSoon")continue;
			// A level qualifies when its key is unlocked, its key is empty or Master.early is set;
			// "random", "comingSoon" and the last selected level are skipped. At least one level
			// has to qualify for the pick below.
			if(Master.stats.progressionStats.unlockKeys.Contains(FPI.levels[c].key) || FPI.levels[c].key == string.Empty || Master.early)avaliableLevels.Add(level);
		}
		FPI.currentInfo = currentlySelectedLevel = inf(avaliableLevels[Random.Range(0, avaliableLevels.Count)]);
	}

	public static void chooseLevel(string level){
		FPI.currentInfo = currentlySelectedLevel = inf(level);
	}

	internal static void putRandom(){
		FPI.currentInfo = currentlySelectedLevel = inf("random");
	}
}

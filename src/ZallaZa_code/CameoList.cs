/*
 * Owns the scrolling cameo grid. feed builds cells from the filtered CameoCollection list, 8 per
 * row, and pads the last row with empty cells. move shifts the grid one row, syncs the slider and
 * broadcasts "updateCameoPos" so that cells recompute their visibility. selectCameo writes the
 * choice into FPI, and redoList rebuilds the grid after pooling the old cells.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameoList : MonoBehaviour {
	Transform slider;
	Vector2 sliderMinMax = new Vector2(-180, 175);
	float cellWidth = 124.4f;
	float cellHeight = 134.4f;
	Puppet pup;
	Transform inside;
	Vector2 insideMinMax = new Vector2(-50, 0);
	ControllerPage page;
	Dictionary<CameoInfo, CameoInList> cameoLink = new Dictionary<CameoInfo, CameoInList>();
	CameoInList currentSelected;
	Transform pointer;
	tk2dTextMesh cameoName;
	public static CameoList inst;
	public tk2dSpriteAnimation[] anims;
	public tk2dSpriteCollectionData blackSprites;
	public tk2dSpriteCollectionData whiteSprites;
	public Transform notice;

	void Awake(){
		inst = this;
		slider = transform.FindChild("frame/slider");
		notice = transform.FindChild("frame/notice");
		inside = transform.FindChild("inside");
		notice.gameObject.SetActive(false);
		pointer = transform.FindChild("pointer");
		cameoName = pointer.FindChild("pointer/text").GetComponent<tk2dTextMesh>();
		page = GetComponent<ControllerPage>();
		pup = PuppetMaster.getStaticPuppet(ActiveState.Generic);
	}

	public void startInputCode(){
		CameoCode.inst.refreshTextField();
		UI.getPage("sc_enterCodePC").show(false);
		UI.getPage("DarkBG5").show(false);
	}

	public void move(bool up){
		inside.Translate(new Vector3(0, up ? cellHeight : -cellHeight));
		Vector3 pos = slider.localPosition;
		// Maps the grid's y to the slider range in reverse: with inside.y at insideMinMax.x (-50)
		// the ratio is 0 and the slider sits at 175; at insideMinMax.y the ratio is 1 and it sits
		// at -180.
		pos.y = sliderMinMax.x + (1 - ((inside.localPosition.y - insideMinMax.x) / (insideMinMax.y - insideMinMax.x))) * (sliderMinMax.y - sliderMinMax.x);
		slider.localPosition = pos;
		Master.caller.Call("updateCameoPos");
	}

	int nextSlot;
	static System.Predicate<CameoInfo> gi;

	public tk2dSpriteAnimation findAnimation(string animationName){
		int a = anims.Length;
		// Scans from the end, so when names repeat the later array entry wins; null entries are
		// skipped.
		while(a-- > 0){
			tk2dSpriteAnimation anim = anims[a];
			if(anim && anim.name == animationName)return anim;
		}
		return null;
	}

	public int findAnimationIdleFrame(string animationName){
		int a = anims.Length;
		while(a-- > 0){
			tk2dSpriteAnimation anim = anims[a];
			if(anim && anim.name == animationName){
				return anim.GetClipByName("idle").GetFrame(0).spriteId;
			}
		}
		// 0 is returned when no animation has that name.
		return 0;
	}

	public void movePointer(CameoInList cell){
		Vector3 pos = cell.transform.position;
		pos.z = pointer.transform.position.z;
		// The pointer goes 60 world units above the cell but keeps its own z.
		pos.y += 60;
		pointer.transform.position = pos;
		if(cell.info.unlocked){
			cameoName.text = cell.info.shownName.ToUpper();
		}else{
			cameoName.text = "LOCKED";
		}
	}

	public void feed(){
		bool active = gameObject.activeSelf;
		gameObject.SetActive(true);
		List<CameoInfo> filtered = CameoCollection.inst.list.FindAll(delegate(CameoInfo x){
			// Keeps every entry that is not hidden, plus hidden entries once they are unlocked.
			return (x.wannabeHidden == false || (x.wannabeHidden == true && x.unlocked));
		});
		int i = -1;
		while(++i < filtered.Count){
			GameObject newCell = Pooled.instantiate("cameoInList");
			newCell.transform.parent = inside;
			newCell.GetComponent<CameoInList>().associateCameo(filtered[i]);
			// Row-major layout: e.g. i = 9 gives x = 60 + 124.4 = 184.4 and y = -65 - 134.4 =
			// -199.4.
			newCell.transform.localPosition = new Vector3(60 + cellWidth * (i % 8), -65 - cellHeight * (i / 8));
			cameoLink.Add(filtered[i], newCell.GetComponent<CameoInList>());
		}
		// Pads up to the next multiple of 8. With 13 entries, cells 13 to 15 are added and i ends
		// at 16; when the count is already a multiple of 8, nothing is added. Padding cells never
		// enter cameoLink.
		i--;
		while(++i % 8 != 0){
			GameObject newCell = Pooled.instantiate("cameoInList");
			newCell.transform.parent = inside;
			newCell.GetComponent<CameoInList>().associateCameo(null);
			newCell.transform.localPosition = new Vector3(60 + cellWidth * (i % 8), -65 - cellHeight * (i / 8));
		}
		// Scroll limit from the row count i/8, e.g. 6 rows give -50 + 134.4 * 2 = 218.8.
		insideMinMax.y = -50 + cellHeight * (i / 8 - 4);
		GetComponent<ControllerPage>().Start();
		Master.caller.Call("updateCameoPos");
		// The dictionary indexer throws for a missing key, so FPI.currentCameo has to be one of
		// the filtered entries.
		selectCameo(getCameoFromInfo(FPI.currentCameo));
		onHide();
		if(!active)gameObject.SetActive(false);
	}

	public CameoInList getCameoFromInfo(CameoInfo info){
		return cameoLink[info];
	}

	public CameoInList getCameoFromString(string name){
		foreach(KeyValuePair<CameoInfo, CameoInList> kvp in cameoLink){
			if(kvp.Key.sysName == name)return kvp.Value;
		}
		return null;
	}

	void onHide(){
		page.defaultButton = currentSelected;
	}

	internal void selectCameo(CameoInList cameoInList){
		currentSelected = cameoInList;
		FPI.cameoRandom = cameoInList.info.sysName == "Random";
		FPI.currentCameo = cameoInList.info;
	}

	internal void redoList(){
		// The dictionary is replaced before the broadcast, and each old cell pools itself on
		// "destroyCameoGrid" before feed builds new ones.
		cameoLink = new Dictionary<CameoInfo, CameoInList>();
		Master.caller.Call("destroyCameoGrid");
		feed();
	}

	public void highlightCameo(CameoInList cameo){
		GetComponent<ControllerPage>().highlightSelectable(cameo);
	}
}

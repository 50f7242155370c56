/*
 * Builds, scrolls and selects one cell of the cameo grid. associateCameo sets the cell up from a
 * CameoInfo, or from null for an empty padding cell, and hooks it to the "updateCameoPos" and
 * "updateCameos" broadcasts. onHighlight scrolls the owning CameoList until the cell is in view
 * and moves the list's pointer onto it. onSelect flashes the background, then finishSelectCameo
 * hands the cell to CameoList.selectCameo. A "destroyCameoGrid" broadcast returns the cell to its
 * pool.
 */
using UnityEngine;
using HOTween = Holoville.HOTween;

public class CameoInList : Button {
	tk2dBaseSprite bg;
	int num;
	public tk2dBaseSprite cameoSpr;
	public Transform cameoTrans;
	Transform frame;
	CameoList myList;
	public CameoInfo info;
	Puppet pup;
	/// <summary>
	/// Rest local position of the cameo sprite, recorded at the end of associateCameo. The jump
	/// tweens move to and from it, and onHighlight snaps the sprite back to it.
	/// </summary>
	Vector3 orig;
	bool highlit;
	/// <summary>
	/// Cached so it can be appended to scheduled-action and tween keys, which keeps one cell's keys
	/// apart from every other cell's.
	/// </summary>
	int instanceID;

	void Awake(){ 
		instanceID = GetInstanceID();
	}

	void onDestroyCameoGrid(){
		Master.caller.CancelListen("destroyCameoGrid", onDestroyCameoGrid);
		GetComponent<Pooled>().pool();
	}

	public override void init ()
	{
		base.init ();
		Master.caller.Listen("destroyCameoGrid", onDestroyCameoGrid);
	}

	void similiInit(){
		Master.caller.Listen("destroyCameoGrid", onDestroyCameoGrid);
	}

	void onUpdateCameoPos(){
		pup = GetComponent<Puppet>();
		float spriteYPos = frame.InverseTransformPoint(transform.position).y;
		Vector3 pos = transform.localPosition;
		// The cell counts as inside the visible band when its y in frame space lies between -48
		// and -540; any other cell gets a far z of -10000.
		if(spriteYPos < -48f && spriteYPos > -540){
			pos.z = 1;
		}else{
			pos.z = -10000;
		}
		transform.localPosition = pos;
	}

	void OnEnable(){
		if(info != null && Master.stats.progressionStats.newList.Contains(info.sysName)){
			transform.FindChild("new").renderer.enabled = true;
		}else{
			transform.FindChild("new").renderer.enabled = false;
		}
	}

	public void associateCameo(CameoInfo info){
		this.info = info;
		string cameoName = string.Empty;
		bg = GetComponent<tk2dBaseSprite>();
		// Random.Range with ints excludes the maximum, so num is 1, 2 or 3 and picks the
		// background variant, e.g. 2 gives "cameo_grid_02" and "cameo_grid_02_sel".
		num = Random.Range(1, 4);
		cameoTrans = transform.FindChild("cameoImg");
		cameoSpr = cameoTrans.GetComponent<tk2dBaseSprite>();
		if(info != null){
			cameoName = info.sysName;
			if(info.unlocked){
				cameoSpr.color = new Color(1, 1, 1, 1);
			}else{
				cameoSpr.color = new Color(0, 0, 0, 1);
			}
		}
		name = "cameo " + cameoName;
		Master.caller.Listen("updateCameoPos", onUpdateCameoPos);
		frame = transform.parent.parent;
		myList = frame.GetComponent<CameoList>();
		if(cameoName == string.Empty){
			cameoSpr.renderer.enabled = false;
			available = false;
			bg.color = new Color(0.75f, 0.75f, 0.75f, 1);
		}else{
			Master.caller.Listen("updateCameos", onUpdateCameos);
			cameoSpr.renderer.enabled = true;
			// The idle frame's id is resolved in whiteSprites, and the sprite name read back is
			// then set in blackSprites, so both collections are matched by sprite name rather than
			// by id.
			cameoSpr.SetSprite(CameoList.inst.whiteSprites, CameoList.inst.findAnimationIdleFrame(info.sysName));
			string lastAnim = cameoSpr.CurrentSprite.name;
			bg.color = new Color(1, 1, 1, 1);
			cameoSpr.SetSprite(CameoList.inst.blackSprites, lastAnim);
			available = true;
		}
		Bounds bounds = cameoSpr.renderer.bounds;
		Vector3 min = transform.InverseTransformPoint(bounds.min);
		Vector3 max = transform.InverseTransformPoint(bounds.max);
		// Centres the sprite on the cell: e.g. local bounds from (-10,0) to (30,40) have midpoint
		// (10,20), so the sprite moves by (-10,-20).
		cameoSpr.transform.Translate((min + max) * -0.5f);
		Vector3 pos = cameoSpr.transform.localPosition;
		pos.z = -0.1f;
		cameoSpr.transform.localPosition = pos;
		orig = pos;
		onUnhighlight();
		OnEnable();
	}

	void onUpdateCameos(){
		if(info.unlocked){
			// A still-black sprite on an unlocked entry means it was unlocked since the last
			// refresh. A highlighted cell re-places the pointer so its text changes from LOCKED;
			// any other cell refreshes its "new" marker instead.
			if(cameoSpr.color == new Color(0, 0, 0, 1)){
				if(highlit && enabled){
					myList.movePointer(this);
				}else{
					OnEnable();
				}
			}
			cameoSpr.color = new Color(1, 1, 1, 1);
		}else{
			cameoSpr.color = new Color(0, 0, 0, 1);
		}
	}

	void beginJump(){
		// beginJump and fallDown start each other on completion under the same "jump" key, so the
		// bounce repeats until that tween is killed.
		pup.Tween(cameoSpr.transform, 0.3f, new HOTween.TweenParms().Prop("localPosition",orig + new Vector3(0, 15, 0)).Ease(HOTween.EaseType.EaseOutQuad).Delay(0.3f).OnComplete(fallDown), "jump");
	}

	void fallDown(){
		pup.Tween(cameoSpr.transform, 0.3f, new HOTween.TweenParms().Prop("localPosition",orig).Ease(HOTween.EaseType.EaseInQuad).OnComplete(beginJump), "jump");
	}

	public void onHighlight(bool instant){
		if(!instant)AudioController.Play("UI_Click_3");
		pup.WaitToDo(unNew, 2, null, 0, true);
		if(pup.GetTween("jump") != null){
			pup.GetTween("jump").Kill();
			cameoSpr.transform.localPosition = orig;
		}
		bg.SetSprite("cameo_grid_0" + num + "_sel");
		pup.WaitToDo(scaleUpSelect, 0, "cameoSprScale" + instanceID, 0, true);

		// Scrolls one row of 134.4 at a time until y lies in [-540, -50]: e.g. y = 20 moves once,
		// down to -114.4.
		float y = frame.InverseTransformPoint(transform.position).y;
		while(y > -50){
			myList.move(false);
			y = frame.InverseTransformPoint(transform.position).y;
		}
		while(y < -540){
			myList.move(true);
			y = frame.InverseTransformPoint(transform.position).y;
		}
		highlit = true;
		myList.movePointer(this);
		if(info!= null && info.notice && info.unlocked){
			CameoList.inst.notice.gameObject.SetActive(true);
		}else{
			CameoList.inst.notice.gameObject.SetActive(false);
		}
	}

	void unNew(){
		if(info != null) Master.stats.progressionStats.newList.Remove(info.sysName);
		transform.FindChild("new").renderer.enabled = false;
	}

	void scaleUpSelect(){
		cameoTrans.localScale = new Vector3(1.5f, 1.5f, 1);
		pup.Tween(cameoTrans, 0.22f, new HOTween.TweenParms().Prop("localScale", Vector3.one).Ease(HOTween.EaseType.EaseOutQuad), "cameoSprScale" + instanceID);
	}

	public void onUnhighlight(){
		highlit = false;
		bg.SetSprite("cameo_grid_0" + num);
	}

	void onSelect(){
		if(info.unlocked){
			ControllerPage.inputBlocked = true;
			AudioController.Play("UI_Click_Proceed");
			bg.SetSprite("cameo_grid_0" + num);
			// Alternates the normal and "_sel" backgrounds at delays 3, 6, 9, 12 and 15 while
			// input stays blocked; the last step leaves "_sel" shown and finishes the selection.
			pup.WaitToDo(()=>{
				bg.SetSprite("cameo_grid_0" + num + "_sel");
			}, 3, "selectedBGFlash1" + instanceID, 0, true);
			pup.WaitToDo(()=>{
				bg.SetSprite("cameo_grid_0" + num);
			}, 6, "selectedBGFlash2" + instanceID, 0, true);
			pup.WaitToDo(()=>{
				bg.SetSprite("cameo_grid_0" + num + "_sel");
			}, 9, "selectedBGFlash3" + instanceID, 0, true);
			pup.WaitToDo(()=>{
				bg.SetSprite("cameo_grid_0" + num);
			}, 12, "selectedBGFlash4" + instanceID, 0, true);
			pup.WaitToDo(()=>{
				bg.SetSprite("cameo_grid_0" + num + "_sel");
				finishSelectCameo();
			}, 15, "selectedBGFlash5" + instanceID, 0, true);
		}else{
			negativeFeedbackSelected();
		}
	}

	void negativeFeedbackSelected(){
	}

	void finishSelectCameo(){
		ControllerPage.inputBlocked = false;
		myList.selectCameo(this);
		// Broadcasting before listening means this cell misses its own "selectNewCameo", while the
		// cell selected before it receives it and stops listening.
		Master.caller.Call("selectNewCameo");
		Master.caller.Listen("selectNewCameo", onUnselect);
		FPI.instance.hideCameos(null);
	}

	void onUnselect(){
		Master.caller.CancelListen("selectNewCameo", onUnselect);
	}
}

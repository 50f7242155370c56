/*
 * Drives the pooled reward star shown during the debrief: it rises into place, bobs, flies to a
 * target, then plays the arrival effects and returns to the pool. show starts the rise, and show2
 * and show3 then hand the bob back and forth through their OnComplete callbacks until
 * goingToTarget is set. gotoTarget stores the target and, after a delay, runs gotoTarget2, which
 * stops the child emitters, sets that flag and flies the star to the target. Its OnComplete is
 * onTarget. FPI.last switches the sound, the timings and the arrival branch throughout.
 */
using UnityEngine;
using Holoville.HOTween;

public class RewardStar : MonoBehaviour {
	Puppet pup;
	tk2dSprite spr;
	Pooled pool;
	/// <summary>
	/// Degrees added around z on each spinningUpdate call; slowDown and gotoTarget2 tween it toward
	/// 0 under the "rotSpeed" id.
	/// </summary>
	public float vR;
	Transform target;
	public int myIndex;
	/// <summary>
	/// Set in gotoTarget2 so that the show2/show3 bobbing chain stops at its next step instead of
	/// scheduling another tween.
	/// </summary>
	bool goingToTarget;
	SpinnerEmitter[] emit;
	int timeSpawnPart;
	Vector3 lPos;

	void Awake(){
		spr = GetComponent<tk2dSprite>();
		pup = GetComponent<Puppet>();
		pool = GetComponent<Pooled>();
		emit = GetComponentsInChildren<SpinnerEmitter>();
	}

	public void show () {
		spr.SetSprite("winToken_"+FPI.currentInfo.systemName);

		goingToTarget = false;
		spr.scale = new Vector3(1,1,1);
		// The destination keeps the current x, lies 100 units nearer on z and 110 higher. The star
		// then starts at an absolute y of 80: from (100, 0, 0) it starts at (100, 80, -100) and
		// rises to (100, 110, -100) over 2.
		Vector3 dest = transform.position;
		dest.z -= 100;
		dest.y += 110f;


		transform.position = new Vector3(dest.x,80,dest.z);
		pup.Tween(transform, 2, new TweenParms().Prop("position", dest).Ease(EaseType.EaseInOutSine).OnComplete(show2),"getOut");
		if (FPI.last){
			spotlight();
			pup.WaitToDo(()=>{ AudioController.Play("ui_debrief_end_000"); },32);
		}
		else {
			pup.WaitToDo(()=>{ AudioController.Play("ui_debrief_mid_000"); },28);
		}
	}

	void show2 () {
		// Bobs 20 units up from wherever the star is now; show3 then brings it 20 back down.
		if (!goingToTarget)
			pup.Tween(transform, 1, new TweenParms().Prop("position", transform.position + new Vector3(0,20,0)).Ease(EaseType.EaseInOutSine).OnComplete(show3),"getOut");
	}

	void show3 () {
		if (!goingToTarget)
			pup.Tween(transform, 1, new TweenParms().Prop("position", transform.position - new Vector3(0,20,0)).Ease(EaseType.EaseInOutSine).OnComplete(show2),"getOut");
	}


	void spinningUpdate () {
		transform.Rotate(new Vector3(0,0,vR));

	}

	public void gotoTarget (Transform target,Color col) {
		this.target = target;

		// The last star waits twice as long (80 against 40) before flying.
		if (!FPI.last)
			pup.WaitToDo(gotoTarget2, 40, "wait");
		else {
			pup.WaitToDo(gotoTarget2, 80, "wait");
		}

	}

	/// <summary>
	/// Takes the tween event argument so it can serve as a tween callback. It waits 1.54, eases the
	/// spin to 0 over 0.83, then starts the flight 10 later.
	/// </summary>
	void slowDown (TweenEvent p_callbackData) {

		pup.Tween(this, 0.83f, new TweenParms().Prop("vR",0).Delay(0.54f+1.00f).OnComplete(()=>{
			pup.WaitToDo(gotoTarget2,10);
		}),"rotSpeed");
	}

	void gotoTarget2 () {
		foreach (SpinnerEmitter e in emit)
			e.stopEmit();
		goingToTarget = true;
		pup.SetUpdate(null,"spin");
		// Clears the spin update and any leftover rotation before flying, so the star arrives
		// upright.
		transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
		pup.WaitToDo(()=>pup.Tween(this, 1.0f, new TweenParms().Prop("vR",0),"rotSpeed"),30);
		pup.Tween(transform, 0.4f, new TweenParms().Prop("position", target.position).Ease(EaseType.EaseInBack, 0.5f).OnComplete(onTarget),"getOut");
		// The shrink to 0.6 starts 0.1 into the 0.4 flight, so it ends as the star lands.
		pup.Tween(spr, 0.3f, new TweenParms().Prop("scale", new Vector3(0.6f,0.6f,1f)).Ease(EaseType.EaseInOutQuart).Delay(0.1f),"getOut2");

	}

	void onTarget () {
		if (!FPI.last){
			AudioController.PlayMusic("menu");
			FPI.canEndDebrief();
			GameMaster.camShaker.shock(20,5f,15f,8,0.5f,0);
		}
		else {
			BaseParticle.particleCam = UI.Cam;
			FPI.explodeInConfettisOrWhatever(myIndex,transform.position);
			if (!FPI.showVersus&&!FPI.showBigWinner)
				PuppetMaster.WaitToDo(FPI.showMedals,80,"showMedals");

		}
		Master.caller.Call("starOnTarget");
		FPI.shaker.shock(20,5f,15f,8,0.5f,0);
		// The ring is spawned 0.0001 behind the star on z.
		Pooled.instantiate("ticercle",transform.position + new Vector3(0,0,0.0001f));
		GetComponent<ParticleSystem>().enableEmission = false;
		// Pushes the star 1000 along z, out of the way, while the delayed pool return is pending.
		transform.Translate(new Vector3 (0,0,1000));
		pup.WaitToDo(pool.pool,50);
	}

	void spotlight () {
		UI.getPage("Spotlight").show(false,false);
		Vector3 toPos = UI.getPage("Spotlight").transform.position;
		// Moves the Spotlight page only along x, so that it lines up with this star.
		toPos.x = transform.position.x;
		UI.getPage("Spotlight").transform.position = toPos;
	}

	void flash () {
		UI.getPage("sc_debrief").hide(true);
		UI.getItem("whiteFlash").gameObject.SetActive(true);
		PuppetMaster.WaitToDo(()=>{ 
			FPI.instance.debriefing = false;
		},120);
		Transform tra = UI.getItem("whiteFlash").transform;

		Vector3 toPos = transform.position;
		tk2dSprite spr  = tra.GetComponent<tk2dSprite>();
		// The flash sits 100 units in front of the star, grows to 60x over 0.3, then opens this
		// star's winner page. From 0.6 on it fades to clear over 1, and the sequence then
		// deactivates it.
		toPos.z -= 100;
		tra.position = toPos;
		tra.localScale = Vector3.one;
		spr.color = new Color(1,1,1,1);
		

		Sequence seq = new Sequence(new SequenceParms().OnComplete(hideFlash));
		seq.Insert(0, HOTween.To(tra,0.3f,new TweenParms().Prop("localScale",new Vector3(60,60,1)).Ease(EaseType.EaseOutQuart).OnComplete(()=>{
			UI.getPage("sc_winner"+myIndex).show(false,false);
		})));
		
		seq.Insert(0.6f, HOTween.To(spr,1.0f,new TweenParms().Prop("color",new Color(1,1,1,0)).Ease(EaseType.EaseInCubic)));

		seq.Play();

		

	}

	void hideFlash () {
		UI.getItem("whiteFlash").gameObject.SetActive(false);
	}

}

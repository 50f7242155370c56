using UnityEngine;
using Holoville.HOTween;

// A power-up worn as a hat. It jumps onto its master's head like a goat and starts its effect there
// (MainChar.startEffect); the effect lasts its time, blinking at the end, then the master stops it and the hat
// is removed. A Bomb or a StealingCross shows its blast area and explodes when the time is up; in the
// Explosive modes the bomb is carried like the goat and goes off again and again, its area growing with eggs.
// A PiggyBank pours coins onto its master.
public class Powerup : FollowingGoat {

	public static float range = 1;	// scale of the bombs' blast; the AI keeps away from it

	public string type;
	public bool teleporting;

	const int effectTime = 14 * 4 * 15, bombTime = 600, lastCallTime = 100, blinkTime = 60;
	int timeLeft;
	Area area;
	BlinkingFlashInvisible blink;

	public override void Awake () {
		base.Awake();
		isPowerup = true;
		blink = GetComponent<BlinkingFlashInvisible>();
	}

	bool explosive {
		get { return type == "Bomb" || type == "StealingCross"; }
	}

	static bool explosiveMode {
		get { return FPI.sessionStats.currentMode == "Explosive Goat" || FPI.sessionStats.currentMode == "Team Explosive Goat"; }
	}

	public void init2 () {
		fake = false;
		teleporting = false;
		timeLeft = explosive ? bombTime : effectTime;
		pup.SetUpdate(countDown, "countDown");
		if (type == "PiggyBank") {
			pup.SetUpdate(step, "step");
		}
	}

	// a PiggyBank is not its master's myPowerup, whose LateUpdate steps the hat: it steps itself
	void step () {
		upd();
	}

	// the hat of a mask (Seeker), which lives for the mask's frames
	public void fromMask (int frames) {
		type = "Mask";
		init2();
		timeLeft = frames;
	}

	public void stopMeInitFlashAndStuff () {
		spr.color = Color.white;
		transform.localScale = new Vector3(.5f, .5f, 1);
		pup.Tween(spr, .15f, new TweenParms().Prop("color", Color.black).Delay(.1f), "col");
		pup.Tween(transform, .1f, new TweenParms().Prop("localScale", new Vector3(3, 3, 1)).Ease(EaseType.EaseOutQuad).OnComplete(popBack), "col2");
		pup.SuspendUpdate(null);
	}

	void popBack () {
		pup.Tween(transform, .2f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseInQuad), "col2");
	}

	public void initForGood () {
		pup.ResumeUpdate();
	}

	protected override void startEffect () {
		if (type == "PiggyBank") {
			distributeOverTime(300, 0, 60, myMaster);
			timeLeft = 61;
			return;
		}
		myMaster.startEffect(type);
		if (explosive) {
			showArea();
		}
	}

	void showArea () {
		if (area == null) {
			area = Pooled.instantiate("explosionArea").GetComponent<Area>();
			area.transform.position = transform.position;
			area.init2(transform, range);
		}
		updateArea();
	}

	protected override void update () {
		if (!teleporting) {
			base.update();
		}
	}

	public void unteleport () {
		teleporting = false;
	}

	// faces the way its master looks
	public void goScale (Vector3 scale) {
		Vector3 s = spr.scale;
		s.x = Mathf.Abs(s.x) * scale.x;
		spr.scale = s;
	}

	public void updateArea () {
		if (!explosive) {
			return;
		}
		range = explosiveMode ? 1 + myMaster.numEggs * .2f : 1;
		if (area != null) {
			area.updateRange(range);
		}
	}

	void countDown () {
		if (!effectStarted || teleporting) {
			return;
		}
		timeLeft--;
		if (explosive && timeLeft == lastCallTime && area != null) {
			area.beginLastCall();
		}
		if (!explosive && timeLeft == blinkTime) {
			blink.Blink(blinkTime, 5, 2);
		}
		if (timeLeft > 0) {
			return;
		}
		if (explosive) {
			explode();
			if (explosiveMode) {
				timeLeft = bombTime;
				showArea();
				return;
			}
		}
		if (myMaster.myPowerup == this) {
			myMaster.stopEffect(type);
		} else {
			getRemoved();
		}
	}

	void explode () {
		GameObject boom = Pooled.instantiate(type == "Bomb" ? "explosion" : "stealingExplosion");
		boom.transform.position = transform.position;
		boom.GetComponent<MegaBoom>().init2(myMaster, range);
		if (type == "StealingCross") {
			myMaster.stopAndComeInFront();
		}
		if (area != null) {
			area.disappear();
			area = null;
		}
		GameMaster.camShaker.shock(30, 20, 20, 8, .5f);
		GameMaster.caller.Call("BombExploded");
	}

	public void getRemoved () {
		pup.SetUpdate(null, "countDown");
		blink.stop();
		if (area != null) {
			area.disappear();
			area = null;
		}
		onLand = null;
		disappear();
	}
}

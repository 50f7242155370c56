/*
 * Drives a pooled goat hanging from a balloon that drifts onto the screen the game is moving to,
 * wanders there, and falls once the balloon pops. init caches the child parts once and then calls
 * similiInit, which is also the entry point when the object is reused; it registers three
 * broadcast listeners and picks a starting side. On "transitBeginExit" a delayed moveForReal
 * either drops the goat in from above or tweens it across. After that, wanderAround keeps chaining
 * "floatingWhole" tweens while floatUp/floatDown bob the pack. Popping cancels the listeners and
 * clears stillThere, which stops any pending movement; the falling goat then calls poolMe.
 */
using Holoville.HOTween;
using UnityEngine;

public class BallonGoat : MonoBehaviour, IPoolable
{
	private Puppet pup;

	private Pooled pool;

	private Transform packTrans;

	private Transform balloon;

	private tk2dSpriteAnimator balloonSprAnim;

	private Transform goat;

	private tk2dSprite goatSpr;

	private tk2dSpriteAnimator goatSprAnim;

	private bool needToAppear;

	private bool wanderLeftSide;

	private int goingToX;

	private int goingToY;

	private int wanderSpanX;

	private float myFallSpd;

	private GameObject balloonParticles;

	private GameObject bombMeche;

	private GameObject myParticles;

	private Vector3 goatInitialPos;

	private string targetLibName;

	private bool stillThere;

	private bool isBomb;

	/// <summary>
	/// Needs children named "pack", "pack/balloon", "pack/goat" and "goat/meche". The goat's
	/// starting local position is stored so a later reuse can put it back after a fall has moved
	/// it.
	/// </summary>
	public void init()
	{
		packTrans = base.transform.FindChild("pack").transform;
		balloon = packTrans.FindChild("balloon").transform;
		balloonSprAnim = packTrans.FindChild("balloon").GetComponent<tk2dSpriteAnimator>();
		goat = packTrans.FindChild("goat");
		goatSpr = goat.GetComponent<tk2dSprite>();
		goatSprAnim = goat.GetComponent<tk2dSpriteAnimator>();
		bombMeche = goat.FindChild("meche").gameObject;
		bombMeche.SetActive(value: false);
		pup = GetComponent<Puppet>();
		pool = GetComponent<Pooled>();
		goatInitialPos = goat.localPosition;
		similiInit();
	}

	/// <summary>
	/// Runs on every reuse. It registers the three listeners again because popBalloon and poolMe
	/// remove them. Setting needToAppear before evaluatePositionToGo makes the starting side a coin
	/// flip.
	/// </summary>
	public void similiInit()
	{
		changeSpriteMaybe();
		stillThere = true;
		Master.caller.Listen("transitBeginExit", timeToMoveIn);
		Master.caller.Listen("flashMyAwesomeSelectedThumb", popBalloon);
		Master.caller.Listen("changeBalloon", popMaybe);
		needToAppear = true;
		evaluatePositionToGo();
		packTrans.localPosition = new Vector3(0f, 0f, 0f);
		checkTournamentIconOnBalloon();
	}

	private void setMyPositionMeInThisStrangeWorld()
	{
		// The object starts 300 units above its target. The goat is reset to its stored offset,
		// and the balloon is shown again because finishPop hid it.
		Vector3 localPosition = new Vector3(goingToX, goingToY + 300, -30f);
		goat.localPosition = goatInitialPos;
		base.transform.localPosition = localPosition;
		balloon.renderer.enabled = true;
		balloonSprAnim.Play("idle");
		goatSprAnim.Play("suspended");
		floatUp();
	}

	private void popMaybe()
	{
		checkTournamentIconOnBalloon();
		// Pops only when the carried sprite library or the bomb state no longer matches the
		// current cameo. FPI is then asked to create a replacement floating goat.
		if (doINeedToChangeSprite())
		{
			popBalloon();
			FPI.instance.createAFloatingGoatUI();
		}
	}

	private void changeSpriteMaybe()
	{
		if (!doINeedToChangeSprite())
		{
			return;
		}
		goatSprAnim.Library = CameoList.inst.findAnimation(targetLibName);
		// Outside the two explosive modes the fuse is hidden. In those modes it is shown at the
		// cameo's bombMechePos, keeping its own z so the depth order does not change.
		if (FPI.sessionStats.currentMode != "Explosive Goat" && FPI.sessionStats.currentMode != "Team Explosive Goat")
		{
			bombMeche.SetActive(value: false);
			isBomb = false;
			return;
		}
		bombMeche.SetActive(value: true);
		isBomb = true;
		Vector3 v = FPI.currentCameo.bombMechePos;
		v.z = bombMeche.transform.localPosition.z;
		bombMeche.transform.localPosition = v;
	}

	private void checkTournamentIconOnBalloon()
	{
	}

	private bool doINeedToChangeSprite()
	{
		targetLibName = FPI.GetCarryDefinition();
		// Refreshes targetLibName as a side effect, and changeSpriteMaybe depends on that. Returns
		// true when either the library name or the bomb flag differs.
		if (goatSprAnim.Library.name != targetLibName || isBomb != FPI.currentCameo.imABomb)
		{
			return true;
		}
		return false;
	}

	private void callAnotherBalloon()
	{
	}

	/// <summary>
	/// Each screen index is offset by 2000 in x; num is the left-side offset and num2 the
	/// right-side one. For example, screen 1 on the left gives goingToX 2000+85=2085 and y -140,
	/// and on the right it gives 3200.
	/// </summary>
	private void evaluatePositionToGo()
	{
		int num, num2;
		switch (FPI.screenGoingTo)
		{
		default:
			num = 175;
			num2 = 1110;
			goingToY = -160;
			break;
		case 1:
			num = 85;
			num2 = 1200;
			goingToY = -140;
			break;
		case 2:
			num = 175;
			num2 = 1110;
			goingToY = -160;
			break;
		case 3:
			num = 175;
			num2 = 1110;
			goingToY = -160;
			break;
		}
		goingToX = FPI.screenGoingTo * 2000;
		// On first appearance the side is random. Later, a goat whose x is still left of the new
		// screen's origin takes the left side, and any other takes the right side.
		if ((needToAppear && Random.value <= 0.5f) || (!needToAppear && base.transform.localPosition.x < (float)goingToX))
		{
			// The pack is mirrored on the left side. After a wait of 1, the scale is set back to
			// normal if the cameo's sysName is "Random".
			packTrans.transform.localScale = new Vector3(-1f, 1f, 1f);
			pup.WaitToDo(delegate
			{
				if (FPI.currentCameo.sysName == "Random")
				{
					packTrans.transform.localScale = new Vector3(1f, 1f, 1f);
				}
			}, 1, "IfRandomRevertScale");
			wanderLeftSide = true;
			goingToX += num;
		}
		else
		{
			packTrans.transform.localScale = new Vector3(1f, 1f, 1f);
			wanderLeftSide = false;
			goingToX += num2;
		}
	}

	/// <summary>
	/// Picks a random point inside the band for the current side; wanderSpanX is the band width.
	/// For example, screen 2 on the left gives 4000+Random.Range(70,320), and on the right
	/// 4000+Random.Range(1000,1250). Y lies between -40 and num3.
	/// </summary>
	public void wanderTo()
	{
		int num, num2, num3;
		switch (FPI.screenGoingTo)
		{
		case 0:
			num = 70;
			num2 = 70;
			wanderSpanX = 1170;
			num3 = -290;
			break;
		case 1:
			num = 70;
			num2 = 70;
			wanderSpanX = 1170;
			num3 = -160;
			break;
		case 2:
			num = 70;
			num2 = 1000;
			wanderSpanX = 250;
			num3 = -290;
			break;
		case 3:
			num = 70;
			num2 = 1000;
			wanderSpanX = 250;
			num3 = -290;
			break;
		default:
			num = 70;
			num2 = 1170;
			wanderSpanX = 1170;
			num3 = -290;
			break;
		}
		goingToX = FPI.screenGoingTo * 2000;
		if (wanderLeftSide)
		{
			goingToX += Random.Range(num, wanderSpanX + num);
		}
		else
		{
			goingToX += Random.Range(num2, wanderSpanX + num2);
		}
		goingToY = Random.Range(-40, num3);
	}

	public void timeToMoveIn()
	{
		// After a pop this returns early, so a late transition message cannot move a falling goat.
		if (!stillThere)
		{
			return;
		}
		if (!needToAppear)
		{
			// Moving across waits 60 and appearing waits 50. The "timeToMoveIn" tag lets poolMe
			// cancel the wait.
			pup.WaitToDo(moveForReal, 60, "timeToMoveIn");
		}
		else
		{
			pup.WaitToDo(moveForReal, 50, "timeToMoveIn");
		}
	}

	private void moveForReal()
	{
		if (stillThere)
		{
			if (pup.GetTween("floatingWhole") != null)
			{
				// Stops the running wander tween so it does not compete with the new move on the
				// same transform.
				pup.GetTween("floatingWhole").Kill();
			}
			if (!needToAppear)
			{
				evaluatePositionToGo();
				moveInTheScreen(goingToX, goingToY);
			}
			else
			{
				evaluatePositionToGo();
				appear(goingToX, goingToY);
			}
		}
	}

	private void appear(float posX, float posY)
	{
		setMyPositionMeInThisStrangeWorld();
		// Later transitions take the tween-across branch in moveForReal instead of dropping in
		// from above again.
		needToAppear = false;
		pup.Tween(base.transform, 1.75f, new TweenParms().Prop("localPosition", new Vector3(posX, posY, base.transform.localPosition.z)).Ease(EaseType.EaseOutQuad).OnComplete(wanderAround), "floatingWhole");
	}

	public void moveInTheScreen(float posX, float posY)
	{
		if (stillThere)
		{
			// EaseOutBack with 0.4 overshoots slightly past the target before settling, and then
			// wandering starts.
			pup.Tween(base.transform, 2.85f, new TweenParms().Prop("localPosition", new Vector3(posX, posY, base.transform.localPosition.z)).Ease(EaseType.EaseOutBack, 0.4f).OnComplete(wanderAround), "floatingWhole");
		}
	}

	public void wanderAround()
	{
		float num = 0f;
		// Picks new targets until one is more than 100 units away, so each hop travels a visible
		// distance.
		while (num <= 100f)
		{
			wanderTo();
			num = Vector3.Distance(base.transform.localPosition, new Vector3(goingToX, goingToY, base.transform.localPosition.z));
		}
		// Duration grows with distance: 400 units gives 40. The delay is 0.1 plus a whole number
		// of hundredths from 0 to 199, so it ranges from 0.1 to 2.09.
		float val = num * 0.1f;
		float from = 0.1f + (float)Random.Range(0, 200) * 0.01f;
		pup.Tween(base.transform, val, new TweenParms().Prop("localPosition", new Vector3(goingToX, goingToY, base.transform.localPosition.z)).Ease(EaseType.EaseInOutSine, 0.4f).Delay(from).OnComplete(wanderAround), "floatingWhole");
	}

	private void floatUp()
	{
		// floatUp and floatDown call each other, moving the pack 18 up and then 18 down every
		// 1.75. The loop only ends when finishPop kills "floatingPack".
		pup.Tween(packTrans, 1.75f, new TweenParms().Prop("localPosition", new Vector3(packTrans.localPosition.x, packTrans.localPosition.y + 18f, packTrans.localPosition.z)).Ease(EaseType.EaseInOutQuad).OnComplete(floatDown), "floatingPack");
	}

	private void floatDown()
	{
		pup.Tween(packTrans, 1.75f, new TweenParms().Prop("localPosition", new Vector3(packTrans.localPosition.x, packTrans.localPosition.y - 18f, packTrans.localPosition.z)).Ease(EaseType.EaseInOutQuad).OnComplete(floatUp), "floatingPack");
	}

	private void popBalloon()
	{
		// The listeners are removed first so a second message cannot pop the balloon again.
		// stillThere=false also blocks moveForReal and moveInTheScreen.
		Master.caller.CancelListen("transitBeginExit", timeToMoveIn);
		Master.caller.CancelListen("flashMyAwesomeSelectedThumb", popBalloon);
		Master.caller.CancelListen("changeBalloon", popMaybe);
		FPI.isThereAFloatingGoat = false;
		stillThere = false;
		balloonSprAnim.Play("pop");
		// The fall starts only after the pop clip finishes playing.
		balloonSprAnim.AnimationCompleted = finishPop;
		// The "smack" effect is spawned only when GameMaster.helper is null.
		if (GameMaster.helper == null)
		{
			GameObject gameObject = Pooled.instantiate("smack");
			gameObject.transform.position = balloon.position + new Vector3(0f, 20f, -50f);
			gameObject.transform.localScale = new Vector3(2f, 2f, 1f);
			gameObject.layer = 5;
		}
	}

	private void finishPop(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip animation)
	{
		if (pup.GetTween("floatingPack") != null)
		{
			pup.GetTween("floatingPack").Kill();
		}
		if (pup.GetTween("floatingWhole") != null)
		{
			pup.GetTween("floatingWhole").Kill();
		}
		BaseParticle.particleCam = UI.Cam;
		balloonParticles = Pooled.instantiate("particles/balloon/balloonParticle");
		balloonParticles.GetComponent<NormalParticleExplosion>().explode(base.transform, Vector3.zero);
		balloon.renderer.enabled = false;
		pup.SetUpdate(goatFreeFall, "fallingGoat");
		// The goat starts with an upward speed of 7 and reverses under the gravity applied in
		// goatFreeFall.
		myFallSpd = 7f;
		goatSprAnim.Play("fall");
		pup.WaitToDo(callAnotherBalloon, 5);
	}

	private void goatFreeFall()
	{
		Vector3 localPosition = goat.localPosition;
		// Each update subtracts 0.65 and then damps by 0.975: 7 becomes (7-0.65)*0.975 ≈ 6.19. The
		// speed approaches about -25.35 per update.
		myFallSpd -= 0.65f;
		myFallSpd *= 0.975f;
		localPosition.y += myFallSpd;
		goat.localPosition = localPosition;
		// The y test uses the goat's local position inside the pack.
		if (localPosition.y <= -1000f)
		{
			poolMe();
		}
	}

	/// <summary>
	/// Tears down every timer, tween, listener and spawned particle, returns both pool handles, and
	/// parks the object at -1000 on all axes.
	/// </summary>
	public void poolMe()
	{
		pup.CancelUpdate("fallingGoat");
		if (pup.GetTween("floatingWhole") != null)
		{
			pup.GetTween("floatingWhole").Kill();
		}
		pup.CancelWaitToDo("timeToMoveIn");
		Master.caller.CancelListen("transitBeginExit", timeToMoveIn);
		Master.caller.CancelListen("flashMyAwesomeSelectedThumb", popBalloon);
		Master.caller.CancelListen("changeBalloon", popMaybe);
		if (balloonParticles != null)
		{
			balloonParticles.GetComponent<Pooled>().pool();
		}
		pool.pool();
		pup.Pool();
		base.transform.position = new Vector3(-1000f, -1000f, -1000f);
	}
}

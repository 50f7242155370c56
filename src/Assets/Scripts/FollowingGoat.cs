/*
 * A carried goat jumps toward a followed Transform and then rides at a fixed height above it. Each
 * frame's step is the delegate `upd`, which starts as updateJump and switches to update once the
 * easing divisor `coef` falls to 2. Both steps simulate vertical motion with vY and per-call
 * gravity. On reaching the target height they snap to it and fire the one-shot onLand. The first
 * landing in update starts the effect and then either broadcasts GoatCarrierChanged or, for fakes,
 * makes the goat disappear. handleGoatAnim runs after every step to pick the fall, land or idle
 * clip and to squash the sprite with tweens on `pup`.
 */
using UnityEngine;
using Holoville.HOTween;
public class FollowingGoat : CoinsDistributor, IPoolable {

	public bool supposedToFollow = true;

	protected Transform toFollow;

	/// <summary>
	/// Extra vertical offset added to `diff` to get the riding height. beginFollow resets it to 0.
	/// </summary>
	public float diff2;
	/// <summary>
	/// Vertical speed added to y on each step. Gravity subtracts 0.8 per call, or 0.3 once the
	/// effect has started.
	/// </summary>
	protected float vY;
	public float diff = 30;
	public static FollowingGoat instance;
	protected string currentAnim;
	public tk2dSprite spr;
	protected tk2dSpriteAnimator anim;
	public System.Action upd;
	protected bool overridedepth;
	/// <summary>
	/// Divisor for the horizontal catch-up: each step closes 1/coef of the gap. beginFollow resets
	/// it to 5, and updateJump lowers it by 0.2 per call until it reaches 2.
	/// </summary>
	private float coef =5;
	public bool effectStarted;
	public bool fake;
	protected bool isPowerup;
	public Transform topOfHead;

	public bool specialFarUpdate{get;set;}

	public MainChar myMaster;
	public System.Action onLand;
	private int spawnBubbleTimer = 120;
	public Pooled pool;
	public bool team;

	protected int instanceID;
	protected bool sprLanding;
	protected bool fullyAnimated;
	public bool isGoat;

	/// <summary>
	/// fullyAnimated comes from the current cameo but is forced off in the "level_05_underwater"
	/// level when the carry definition is "Goat". similiInit repeats this rule. base.Awake runs
	/// only after the components are cached.
	/// </summary>
	public override void Awake () {
		topOfHead = transform.FindChild("top");
		pool = GetComponent<Pooled>();
		spr = GetComponent<tk2dSprite>();
		anim = GetComponent<tk2dSpriteAnimator>();
		instanceID = this.gameObject.GetInstanceID();
		fullyAnimated = FPI.currentCameo.fullyAnimated;
		if (FPI.currentInfo.systemName == "level_05_underwater" && FPI.GetCarryDefinition(false) == "Goat") {
			fullyAnimated = false;
		}
		base.Awake();
	}

	/// <summary>
	/// Resets motion for a new jump, with vY 12 giving the upward launch. If startTransfer is
	/// false, effectStarted keeps its value, so a goat whose effect already ran does not start it
	/// again on landing. A target more than 60 units away selects the homing branch in updateJump.
	/// </summary>
	public void	beginFollow(Transform character, bool startTransfer = true){
		if (anim != null) {
			currentAnim = "idle";
			anim.Play("idle");
		}
		diff2 = 0;
		toFollow = character;
		vY=12;
		upd = updateJump;
		coef = 5;
		if(startTransfer){
			effectStarted = false;
		}
		Vector3 a = transform.position;
		Vector3 b = toFollow.position;
		float d = (a-b).magnitude;
		if(d>60){
			specialFarUpdate=true;
		}
		if(team){
			// Team goats copy their sprite from the static `instance` and drop the full landing
			// animation.
			setSpriteTeamOf(instance);
			fullyAnimated = false;
		}
	}

	private void updateJump(){
		Vector3 pos = transform.position;
		Vector3 targetPos = toFollow.position;
		// Homing branch: aims 60 units above the target, and coef shrinks by 4% per call so the
		// pull grows stronger. Once within 70 units on x/y, the remaining vertical pull is folded
		// into vY and the normal branch takes over. This branch returns early, so coef is not
		// lowered by 0.2 and no animation runs.
		if(specialFarUpdate){
			targetPos.y += 60;
			coef*=0.96f;
			pos.x -= (pos.x - targetPos.x)/coef*0.4f;
			// y is pulled only when the goat is below the aim point; above it, gravity alone
			// brings it down.
			if(pos.y-targetPos.y<0){
			pos.y -= (pos.y-targetPos.y)/coef*0.5f;
			}
			pos.y += vY;
			vY-=0.8f;
			if(((Vector2)pos-(Vector2)targetPos).magnitude<70){
				vY = -(pos.y-targetPos.y)/coef*0.5f + vY;
				specialFarUpdate = false;
			}
			
			transform.position = pos;
			return;
		}
		// Damps the launch only while vY exceeds 10. From 12 the first call gives 10.56, then 9.76
		// after gravity, so damping stops after that one call.
		if(vY>10 && !effectStarted){
			vY*=0.88f;
		}
		vY-=0.8f;
		pos.x -= (pos.x - targetPos.x)/coef;
		pos.z = 120;
		coef-=0.2f;
		if(coef<=2)upd = update;
		pos.y += vY;

		float ty = targetPos.y + diff+diff2;

		// coef has already been lowered on this call, so 5 − 0.2n < 3.3 first holds on the ninth
		// call. Before that, the goat cannot snap to the riding height.
		if(pos.y<ty&&coef<3.3f){
			vY = 0;
			pos.y = ty;
			if(onLand!=null){onLand();onLand=null;}
		}
		handleGoatAnim();
		transform.position = pos;
	}

	/// <summary>
	/// Forwarded to the followed object by SendMessage; no error occurs if nothing there handles
	/// it.
	/// </summary>
	void loseTheGoat() {
		if (toFollow != null) {
			toFollow.SendMessage("loseTheGoat", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Hook run exactly once, on the first landing in update while effectStarted is false.
	/// </summary>
	protected virtual void startEffect(){
		
	}


	/// <summary>
	/// x and z come straight from the target, so the goat no longer eases horizontally. y keeps its
	/// own value plus vY and is floored at target y + diff + diff2.
	/// </summary>
	protected virtual void update(){
		Vector3 targetPos = toFollow.position;

		float ty = targetPos.y + diff+diff2;
		targetPos.y = transform.position.y;

		targetPos.y += vY;
		if(!effectStarted){
			vY-=0.8f;
		}else{
			vY-=0.3f;
		}

		targetPos.z = 120;

		if(targetPos.y<ty){
			vY = 0;
			targetPos.y = ty;
			if(onLand!=null){onLand();onLand=null;}
			if(!effectStarted){
				startEffect();
				effectStarted = true;
				// Powerup goats land silently. Otherwise, a real goat broadcasts the carrier
				// change, while a fake one detaches from myMaster and returns to the pool.
				if(!isPowerup){
					if(!fake){
						GameMaster.caller.Call("GoatCarrierChanged");
					}else{
						if(toFollow!=null){
							myMaster.SendMessage("loseTheGoat",SendMessageOptions.DontRequireReceiver);
						}
						disappear();
						}
				}
			}
		}
		handleGoatAnim();
		transform.position = targetPos;
	}

	public virtual void handleGoatAnim(){
		// Falling below vY −4.2 stretches the sprite. At vY −10 the offset is −5.8, giving y scale
		// 1.083 and x scale 0.959. The caps of 1.2 and 0.9 are hit near vY −18.2.
		if(isPowerup || FPI.sessionStats.currentMode == "Collector" || pup.activeState==ActiveState.Interface || team){//no animation for powerup goats or Collector mode and gift selector screens
			return;
		}
		if(vY<-4.2f){
			if(currentAnim!="fall"){
				currentAnim="fall";
				anim.Play("fall");
			}
			// The stretch is skipped while sprLanding marks the landing squash as running, so the
			// two do not fight over spr.scale.
			if(currentAnim=="fall" && !sprLanding){
				Vector3 scal = spr.scale;
				scal.y = 1+Mathf.Min(Mathf.Abs((vY+4.2f)*0.0143f),0.2f);//r squeeze
				scal.x = 1-Mathf.Min(Mathf.Abs((vY+4.2f)*0.0071f),0.1f);//r squeeze
				spr.scale = scal;
			}
		}else if(vY>=-0.3f && currentAnim=="fall"){
			currentAnim="land";
			anim.Play("land");
			anim.AnimationCompleted = goBackToIdle;
			if(!fullyAnimated){
				sprLanding = true;
				// Squash to 1.35×0.7 over 0.035, then goatLandingReturnToNormalStretch springs
				// back. The tween id includes instanceID so that each goat's landing tween is
				// keyed separately.
				pup.Tween(spr,.035f,new TweenParms().Prop("scale",new Vector3(1.35f,0.7f,spr.scale.z)).Ease(EaseType.EaseOutQuad).OnComplete(goatLandingReturnToNormalStretch),"goatLanding"+instanceID); 
				pup.WaitToDo(goatLandingReturnToIdle,6,"goatReturnToIdleNotFullyAnimated");
			}else{
				spr.scale = Vector3.one;
			}
		}
	}

	protected void goatLandingReturnToNormalStretch(){
		pup.Tween(spr,0.55f,new TweenParms().Prop("scale",Vector3.one).Ease(EaseType.EaseOutBack, 1.88f), "goatLanding"+instanceID);
	}

	void goatLandingReturnToIdle(){
		currentAnim="idle";
		anim.Play("idle");
	}

	/// <summary>
	/// Unsubscribes itself first so the land clip's completion returns to idle only once.
	/// </summary>
	void goBackToIdle(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2){
		anim.AnimationCompleted = null;
		currentAnim="idle";
		anim.Play("idle");
	}

	/// <summary>
	/// Clears the target and marks the goat fake before it is pooled, or destroyed when no Pooled
	/// component exists.
	/// </summary>
	public virtual void disappear(){
		toFollow = null;
		fake = true;
		if(pool){
			pool.pool();
		}else{
			Destroy(gameObject);
		}
	}

	public void init () {
		similiInit();
	}

	public void similiInit () {
		// Does nothing when GameMaster.helper is null. Otherwise it reapplies the same
		// fullyAnimated rule as Awake.
		if(GameMaster.helper == null)return;
		fullyAnimated = FPI.currentCameo.fullyAnimated;
		if (FPI.currentInfo.systemName == "level_05_underwater" && FPI.GetCarryDefinition(false) == "Goat") {
			fullyAnimated = false;
		}
	}

	internal void explodeInPoints ()
	{
		// Clears the static instance and detaches from the master at once. After a wait of 60, the
		// master gets 500 points and the goat disappears.
		instance = null;
		myMaster.loseTheGoat0();
		distributeOverTime(500, 0, 60, myMaster);
		pup.WaitToDo(()=>{myMaster.getPoints(500);},60);
		pup.WaitToDo(disappear,60);
	}

	public virtual void resetAll(){

	}

	/// <summary>
	/// Goat and GoatBomb carries pick a team sprite by mode. Any other carry swaps the last
	/// character of the given goat's sprite name for "4", so "x_1" becomes "x_4". That path needs a
	/// non-empty name.
	/// </summary>
	internal void setSpriteTeamOf (FollowingGoat goat)
	{
		string name = goat.spr.CurrentSprite.name;
		string goatDef = FPI.GetCarryDefinition(false);
		if (goatDef == "Goat" || goatDef == "GoatBomb") {
			switch (FPI.sessionStats.currentMode) {
			case "Team Explosive Goat":
			case "Explosive Goat":
				name = "goatBombTeam";
				break;
			default:
				name = "goatTeam_lv1";
				break;
			}
		} else {
			name = name.Remove(name.Length - 1);
			name = name.Insert(name.Length, "4");
		}
		spr.SetSprite(name);
	}
}

/*
 * A point coin flies out with a given velocity, slows under friction applied on every update, then
 * settles into a collectable coin that may home in on one MainChar. Its behaviour is a set of
 * update delegates swapped through pup.SetUpdate: update slows and settles the orb, updateMagnet
 * follows the magnet holder and flees inverse magnets, and beginTargetBehaviour leads into
 * updateGoToTarget. Orbs listen to the magnetCall and destroyRemains events when set up, and stop
 * listening when collected, removed, pooled or destroyed. Levels 0 to 3 map to 3, 10, 50 or 200
 * points and a collider radius, and Collector mode replaces these with 5 points.
 */
using System;

using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

public class PointsOrb : BasicCollectible{

	private Puppet pup;
	private Pooled pool;
	bool collectable;
	Rigidbody rig;

	float friction;
	public int pts;
	public bool isSmallTarget;
	tk2dSprite spr;
	bool slowing;

	int lvl;

	SphereCollider col;
	public MainChar target;
	public bool fromPiggy;

	public bool starts;

	Transform trans;

	public bool directPts;

	bool fromCross;
	bool shooted;
	bool fromTarget;

	public bool isYoung;

	public bool comesFromBat;

	AIidentifier aiID;

	/// <summary>
	/// Limit on squared speed below which a non-collectable or shot orb settles: 36 (speed 6), 720
	/// for colored orbs (about 26.8) or 300 for fromTarget orbs (about 17.3).
	/// </summary>
	float velocityToEclore = 36;

	void Awake(){
		pup = GetComponent<Puppet>();
		pool = GetComponent<Pooled>();
		spr = GetComponent<tk2dSprite>();
		rig = rigidbody;
		rig.useGravity = false;
		trans = transform;
		col = GetComponent<SphereCollider>();

		aiID = GetComponent<AIidentifier>();

		rig.drag = 0;

		// Only orbs flagged starts set themselves up here; spawn sets up all others.
		if(starts)start();
	}

	void start(){
		GameMaster.caller.Listen("destroyRemains",
		     removeMagnet);

		GameMaster.caller.Listen("magnetCall",
		     onNewMagnet);

		lvl = pts;
		isSmallTarget = false;

		float targetRadius = 0;
		col.radius = 1;

		if(pts == 0){
			pts = 3;
			targetRadius = 9.8f;
			lvl = 1;
		} else if(pts == 1){
			pts = 10;
			targetRadius = 9.8f;
		} else if(pts == 2){
			pts = 50;
			targetRadius = 16.15f;
		} else if(pts == 3){
			pts = 200;
			targetRadius = 26.19f;
		}

		if(aiID != null){
			// AI interest follows the score but is capped at 155, and only capped orbs propagate:
			// a level 3 orb (200 points) gets 155 and propagates.
			if(pts > 155){
				aiID.interestWithoutGoat = aiID.interestWithGoat = 155;
				aiID.propagateMe = true;
			} else {
				aiID.interestWithoutGoat = aiID.interestWithGoat = pts;
				aiID.propagateMe = false;
			}
		}

		if(FPI.sessionStats != null){
			if(FPI.sessionStats.currentMode == "Collector"){
				pts = 5;
				isSmallTarget = true;
				targetRadius = 13.06f;
			}
		}

		if(!starts){
			pup.Tween(col, 0.5f, new TweenParms().Prop("radius", targetRadius), "radius");
		} else {
			col.isTrigger = true;
			col.radius = targetRadius;
		}

		if(FPI.sessionStats == null){
			spr.spriteId = spr.GetSpriteIdByName("coin_lv"+lvl);
		} else if(FPI.sessionStats.currentMode != "Collector"){
			spr.spriteId = spr.GetSpriteIdByName("coin_lv"+lvl);
		} else {
			spr.spriteId = spr.GetSpriteIdByName("target_small");
		}

		collectable = true;
	}

	/// <summary>
	/// Handler for destroyRemains: goes back to plain update, and an orb not yet collectable is
	/// removed at once through FinishFlash.
	/// </summary>
	void removeMagnet(){
		pup.SetUpdate(update);

		if(!collectable){
			FinishFlash();
		}
	}

	/// <summary>
	/// Handler for magnetCall: only untargeted, collectable orbs start following, and slowing keeps
	/// friction decaying if update takes over again.
	/// </summary>
	void onNewMagnet(){
		if(target == null){
			if(collectable){
				slowing = true;
				rig.drag = 0;
				pup.SetUpdate(updateMagnet);
			}
		}
	}

	/// <summary>
	/// Each call adds 75 toward the magnet holder when it is within 10000 units in x and y, then
	/// multiplies by 1 + bonusAdvantage*0.06, so a bonusAdvantage of 5 gives 1.3 before friction.
	/// </summary>
	void updateMagnet(){
		MainChar mainF = MainChar.theOneWithTheMagnet;

		Vector3 vel = rig.velocity;

		if(mainF != null){
			Vector2 pos1 = mainF.transform.position;
			Vector2 pos2 = transform.position;
			
			Vector2 dir = pos1 - pos2;

			float mag = dir.magnitude;
			if(mag < 10000){
				vel += (Vector3)dir.normalized * 75;
			}
			vel *= 1+(mainF.bonusAdvantage*0.06f);
		} else
			if(!MainChar.someoneHasInverseMagnet){
			rig.drag = 10;
			pup.SetUpdate(update);
		}
		
		if(MainChar.someoneHasInverseMagnet){
			for(int i = PlayerManager.allChars.Length; i-->0;){
				MainChar mainM = PlayerManager.allChars[i];
				if(mainM.inverseMagnet){
					Vector2 pos1 = mainM.publicTrans.position - trans.position;
					// The push works within a squared distance of 15000 (about 122 units) and
					// grows closer in: 40 at the edge, 40+15000*0.015 = 265 at the centre.
					float mag = 15000- pos1.sqrMagnitude;
					if(mag > 0){ // Umbral, a 15000 se aleja
						vel -= ((Vector3)(pos1.normalized)*(40 +(mag*0.015f)));
					}
				}
			}
		}

		vel *= friction;
		rig.velocity = vel;
	}

	void repulseFrom(Transform transform){

	}

	/// <summary>
	/// Resets a pooled orb for a new flight and listens to both events again; the given velocity
	/// and friction drive update until the orb settles.
	/// </summary>
	public void spawn(float vX, float vY, float friction, int pts, MainChar target = null, bool flashes = false
	                  , bool colored = false, bool fromCross = false, bool shooted = false, bool fromTarget = false){
		transform.rotation = new Quaternion(0,0,0,0);

		comesFromBat = false;

		GameMaster.caller.Listen("destroyRemains",
		     removeMagnet);
		
		GameMaster.caller.Listen("magnetCall",
		     onNewMagnet);

		isYoung = false;
		isSmallTarget = false;

		// A fromCross spawn flies as a shot orb: the flag is moved onto shooted before it is
		// stored.
		if(fromCross){
			shooted = true;
			fromCross = false;
		}

		this.fromTarget = fromTarget;
		this.shooted = shooted;

		rig.drag= 0;
		directPts = false;

		// Targeted orbs decay friction from the start and begin with 0.003 to 0.013 less of it.
		slowing = target != null;

		this.fromCross = fromCross;


		if(slowing)friction -= UnityEngine.Random.Range(0.003f,0.013f);
		
		this.friction = friction;

		float targetRadius = 0;
		col.radius = 1;
		
		// Same level table as start, except that level 0 is raised to 1 here for the sprite name
		// and lvl.
		if(pts == 0){
			this.pts = 3;
			targetRadius = 9.8f;
			pts = 1;
		} else if(pts == 1){
			this.pts = 10;
			targetRadius = 9.8f;
		} else if(pts == 2){
			this.pts = 50;
			targetRadius = 16.15f;
		} else if(pts == 3){
			this.pts = 200;
			targetRadius = 26.19f;
		}

		// Targeted orbs get no AI interest; untargeted ones outside Collector mode are announced
		// with appear and marked not ready until update settles them.
		if(aiID != null){
			if(target == null){
				if(pts > 120){
					aiID.interestWithoutGoat = aiID.interestWithGoat = 120;
					aiID.propagateMe = true;
				} else {
					aiID.interestWithoutGoat = aiID.interestWithGoat = pts;
					aiID.propagateMe = false;
				}

				if(FPI.sessionStats.currentMode != "Collector"){
					aiID.appear();
					aiID.ready = false;
				}
			}
			else {
				aiID.interestWithoutGoat =  aiID.interestWithGoat = 0;
				aiID.propagateMe = false;
			}
		}

		if(FPI.sessionStats.currentMode == "Collector"){
			this.pts = 5;
			isSmallTarget = true;
			targetRadius = 13.06f;
		}

		// A targeted orb gets its radius at once, 1.5 times the table value (level 2: 16.15
		// becomes 24.225); other orbs grow from 1 over 0.5 s.
		if(!starts){
			if(target){
				targetRadius *= 1.5f;
				col.radius = targetRadius;
			}
			else {
				pup.Tween(col, 0.5f, new TweenParms().Prop("radius", targetRadius), "radius");
			}
		}

		// The _almost sprite stays until update swaps in the final coin sprite on settling.
		spr.spriteId = spr.GetSpriteIdByName("coin_lv"+pts+"_almost");
		lvl = pts;

		this.target = target;
		fromPiggy = false;

		if(target){
			col.isTrigger = true;

			Vector3 newPos = transform.position;
			newPos.z = 110-pts;
			transform.position = newPos;

			if(flashes) fromPiggy = true;

			rig.velocity = new Vector3();
			// update runs on a zeroed velocity, so it settles at once and, since target is set,
			// calls beginTargetBehaviour; the velocity and collectable set after it overwrite what
			// it left.
			update();

			Vector3 vel = (target.transform.position - transform.position).normalized;
			// The negative factor first sends the orb away from its target at 300 to 600 along a
			// jittered direction; shot orbs instead go upward at 1500 to 2000.
			vel = (vel+new Vector3(UnityEngine.Random.Range(-0.4f, 0.4f), UnityEngine.Random.Range(-0.4f, 0.4f))).normalized*-UnityEngine.Random.Range(300f,600f);

			collectable = false;

			// Random.Range with ints excludes the upper bound, so the wait is 5 to 14.
			pup.WaitToDo(()=>{
				collectable = true;
			}, UnityEngine.Random.Range(5,15));

			if(this.fromCross){
				vel *= -0.5f;
			} else if(this.shooted){

				vel = (Vector3.up+new Vector3(UnityEngine.Random.Range(-0.4f, 0.4f), UnityEngine.Random.Range(-0.4f, 0.4f)))
					.normalized*UnityEngine.Random.Range(1500f,2000f);
			}
			rig.velocity = vel;
			rig.drag = 0;
			// Returning keeps the updater that beginTargetBehaviour chose and skips the untargeted
			// setup below.
			return;
		} else 
		if(flashes){
			fromPiggy = true;

			if(!colored)spr.color = Color.black;
			spr.scale = new Vector3(1,1,1);

			float z = transform.position.z;

			transform.Translate(0,0,-20);

			pup.Tween(spr, 0.4f, new TweenParms().Ease(EaseType.EaseOutQuart).Prop("color", new Color(0,0,0,1)).Prop("scale", new Vector3(1,1,1)),
			          "appear2");
			
			pup.Tween(transform, 0.4f, new TweenParms().Prop("position", new PlugVector3Z(z)),
			          "appear3");
			
			update();
			rig.drag = 0;
			
			// collectable is cleared below right away; only these delayed calls set it true after
			// 10 and add drag 10 after 80.
			pup.WaitToDo(()=>{
				collectable = true;
			}, 10);
			
			pup.WaitToDo(()=>{
				rig.drag = 10;
			}, 80);
		} else {
			if(!colored)spr.color = Color.black;
			spr.scale = new Vector3(1,1,1);
		}

		if(!starts){
			col.isTrigger = false;
		}

		rig.velocity = new Vector3(vX,vY);
		pup.SetUpdate(update);

		collectable = false;

		// After 30, renderCollectable turns on slowing, so friction starts to decay by 0.003 per
		// update.
		pup.WaitToDo(renderCollectable, 30);

		if(!colored){
			velocityToEclore = 36;
		} else {
			velocityToEclore = 720;
		}

		if(fromTarget){
			velocityToEclore = 300;
		}
	}



	void renderCollectable(){
		slowing = true;
	}

	/// <summary>
	/// Each call scales velocity by friction, then lowers friction by 0.003 while slowing; from
	/// 0.95, twenty calls bring it to 0.89, so the orb slows faster.
	/// </summary>
	void update(){
		Vector3 vel = rig.velocity;
		vel *= friction;

		if(slowing){
			friction -= 0.003f;
		}

		rig.velocity = vel;

		// Collectable, unshot orbs just come to rest below a squared speed of 0.5; others take the
		// settling path below velocityToEclore.
		if(collectable && !shooted){
			if(rig.velocity.sqrMagnitude < 0.5f){
				rig.velocity = new Vector3();
				if(target != null){
					beginTargetBehaviour();
				} else {
					pup.SetUpdate(null);
				}
			}
		}
		else {
			if(rig.velocity.sqrMagnitude < velocityToEclore){
				if(aiID != null){
					aiID.ready = true;
				}
				if(fromPiggy){
					spr.scale = new Vector3(1,1,1);
					spr.color =  Color.black;
				} else {
					Ray ray = new Ray();
					ray.origin = trans.position+new Vector3(0,0,-200);
					ray.direction = new Vector3(0,0,1);
					
					// Casts from 200 units in front along +z against layer 15 only; an untargeted
					// orb over such a collider is removed instead of settling.
					if(target == null && Physics.Raycast(ray, 200, 1 << 15)){
						collectable = false;

						if(aiID != null){
							aiID.disappear();
						}

						pool.pool();
						return;
					}
					
					
					// The explosion takes the sprite's current tint, so a black orb spawns none.
					if(spr.color != Color.black){
						GameObject coinExplosion1 = Pooled.instantiate("coinExplosion2");
						coinExplosion1.transform.position = transform.position+new Vector3(0,0,1);
						CoinExplosion coEx1 = coinExplosion1.GetComponent<CoinExplosion>();
						coEx1.col = spr.color;
						coEx1.lvl = lvl;
						coEx1.init2(transform, 1F);
					}
					
					spr.color = Color.white;
					spr.scale = new Vector3(1.8f,1.8f,1);
					
					pup.Tween(spr, 0.4f, new TweenParms().Ease(EaseType.EaseOutQuart).Prop("color", new Color(0,0,0,1)).Prop("scale", new Vector3(1,1,1)),
					          "appear2");
					// The collider center moves 1000 units down z for a delay of 2; colPos gets
					// its old z back first so the lambda restores the original center.
					Vector3 colPos = col.center;
					float z = colPos.z;
					colPos.z = -1000;
					col.center = colPos;
					colPos.z = z;
					pup.WaitToDo(()=>{
						col.center = colPos;
					}, 2);
				} 
				
				rig.drag = 10;
				rig.velocity = new Vector3();
				friction = UnityEngine.Random.Range(0.88f,0.9f);

				if(FPI.sessionStats.currentMode != "Collector"){
					spr.spriteId = spr.GetSpriteIdByName("coin_lv"+lvl);
				}
				else {
					spr.spriteId = spr.GetSpriteIdByName("target_small");
				}
				
				collectable = true;
				// Untargeted orbs stay young for a delay of 15, and their AI interest is capped at
				// 100, so 200 points gives 100 and propagates.
				if(target == null){
					isYoung = true;
					if(aiID != null){
						if(pts > 100){
							aiID.interestWithoutGoat = aiID.interestWithGoat = 100;
							aiID.propagateMe = true;
						} else {
							aiID.interestWithoutGoat = aiID.interestWithGoat = pts;
							aiID.propagateMe = false;
						}
					}
					pup.WaitToDo(()=>{
						isYoung = false;
					}, 15);
				}
				else {
					if(aiID != null){
						aiID.interestWithoutGoat =  aiID.interestWithGoat = 0;
						aiID.propagateMe = false;
					}
				}

				if(target != null){
					beginTargetBehaviour();
				} else if(MainChar.theOneWithTheMagnet != null || MainChar.someoneHasInverseMagnet){
					rig.drag = 0;
					pup.SetUpdate(updateMagnet);
				}
			}
		}
	}

	/// <summary>
	/// Homing starts with the collider off and drag 2 (20 for shot orbs); after a delay of 5 in
	/// Collector mode, 15 for shot orbs or 35 otherwise, drag drops to 0, the collider returns and
	/// updateGoToTarget takes over.
	/// </summary>
	public void beginTargetBehaviour(){
		updateGoToTarget0();
		col.enabled = false;
		pup.SetUpdate(updateGoToTarget0);

		if(FPI.sessionStats.currentMode == "Collector"){
			pup.WaitToDo(()=>{
				rig.drag = 0;
				pup.SetUpdate(updateGoToTarget);
				col.enabled = true;
			}, 5);
		} else
		if(shooted){
			pup.WaitToDo(()=>{
				rig.drag = 0;
				pup.SetUpdate(updateGoToTarget);
				col.enabled = true;
			}, 15);
		} else 
		if(!fromCross){
			pup.WaitToDo(()=>{
				rig.drag = 0;
				pup.SetUpdate(updateGoToTarget);
				col.enabled = true;
			}, 35);
		} else {
			pup.WaitToDo(()=>{
				rig.drag = 0;
				pup.SetUpdate(updateGoToTarget);
				col.enabled = true;
			}, 20);
		}
		
		col.isTrigger = true;
	}
	
	void updateGoToTarget0(){
		if(!shooted){
			rig.drag = 2;
		} else {
			rig.drag = 20;
		}
	}
	
	/// <summary>
	/// Waits while not collectable; then each call adds 300 toward the target (400 if shot) within
	/// 30000 units, and shot orbs lose more speed: a friction of 0.9 becomes 0.837.
	/// </summary>
	void updateGoToTarget(){
		if(!collectable){
			return;
		}
		
		Vector2 pos1 = target.transform.position;
		Vector2 pos2 = transform.position;
		
		Vector2 dir = pos1 - pos2;
		
		Vector3 vel = rig.velocity;
		float mag = dir.magnitude;
		if(mag < 30000){
			vel += (Vector3)dir.normalized * 300;
			
			if(shooted){
				vel += (Vector3)dir.normalized * 100;
			}
		}
		
		if(fromCross || shooted){
			vel *= friction*0.93f;
		} else {
			vel *= friction;
		}
		
		rig.velocity = vel;
	}

	/// <summary>
	/// Only during play: a free orb (or any orb in Collector mode) must be collectable and the
	/// toucher not bombed, while the orb's own target may take it at any time.
	/// </summary>
	protected override void collect (MonoBehaviour toucher){
		if(GameMaster.gameState != ActiveState.Play)return;

		MainChar mainM = (MainChar)toucher;
			
		if(((target == null || FPI.sessionStats.currentMode == "Collector") && collectable && !mainM.bombed) || target == mainM){
			pup.SetUpdate(null);
			collectable = false;
			// Only magnetCall is dropped here; destroyRemains stays until FinishFlash.
			GameMaster.caller.CancelListen("magnetCall",
			             onNewMagnet);
			
			mainM.GetCoin(this);
				
			if(aiID != null){
				aiID.disappear();
			}
			
			// Free orbs flash white at 1.8 scale and vanish over 0.4 s; targeted ones start grey
			// and take 0.2 s; both end in FinishFlash.
			if(target == null){
				spr.color = Color.white;
				spr.scale = new Vector3(1.8f,1.8f,1);
				pup.Tween(spr, 0.4f, new TweenParms().Ease(EaseType.EaseOutQuart).
				          Prop("color", new Color(0,0,0,1)).Prop("scale", new Vector3(0,0,0)).OnComplete(FinishFlash), "disappear2");
				rig.velocity = new Vector3();

			} else {
				spr.color = new Color(0.5f,0.5f,0.5f,1);
				
				pup.Tween(spr, 0.2f, new TweenParms().Ease(EaseType.EaseOutQuart).
				          Prop("color", new Color(0,0,0,1)).Prop("scale", new Vector3(0,0,0)).OnComplete(FinishFlash), "disappear2");
				rig.velocity = new Vector3();
			}

			target = null;
			// appear2 animates the same color and scale, so killing the appear tweens leaves only
			// disappear2 driving them.
			if(pup.GetTween("appear1") != null){
				((ABSTweenComponent)pup.GetTween("appear1")).Kill();
			}
			if(pup.GetTween("appear2") != null){
				((ABSTweenComponent)pup.GetTween("appear2")).Kill();
			}
			if(pup.GetTween("appear3") != null){
				((ABSTweenComponent)pup.GetTween("appear3")).Kill();
			}
		}
	}

	/// <summary>
	/// Clears the target and updater and drops both listeners, so a reused orb hears no events
	/// until spawn listens again.
	/// </summary>
	void PoolMe(){
		collectable = false;
		target = null;

		pup.SetUpdate(null);

		GameMaster.caller.CancelListen("magnetCall",
		            onNewMagnet);
		
		GameMaster.caller.CancelListen("destroyRemains",
		                               removeMagnet);
	}

	void FinishFlash(){
		// Does nothing while the renderer is off; otherwise it pools the orb or, for a starts orb,
		// hides it from the AI and destroys it.
		if(!renderer.enabled)return;

		GameMaster.caller.CancelListen("magnetCall",
		            onNewMagnet);
		
		GameMaster.caller.CancelListen("destroyRemains",
		                               removeMagnet);
		if(!starts){
			pool.pool();
		} else {
			if(aiID != null){
				aiID.disappear();
			}
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Cancels both listeners so GameMaster.caller does not call back into a destroyed orb.
	/// </summary>
	void OnDestroy(){
		GameMaster.caller.CancelListen("magnetCall",
		            onNewMagnet);
		
		GameMaster.caller.CancelListen("destroyRemains",
		                               removeMagnet);
	}
}

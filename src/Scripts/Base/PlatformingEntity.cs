/*
 * Drives a rigidbody platformer character from its own horizontal and vertical speeds (vX, vY)
 * plus an external push inertia, and writes them to the rigidbody on each update. Collision
 * callbacks sort each contact into floor, ceiling or wall using a normal found by raycast, then
 * call onLand, onCeiling or onWall. FixedUpdate keeps a grounded entity on a moving floor through
 * a hook point stored in the floor's local space. LateUpdate refreshes that hook, or turns the
 * floor's last motion into launch inertia once the entity has left it. jump, goSpeed and push are
 * the inputs, and subclasses can remap directions through changeSpds and revertChangeSpds.
 */
using UnityEngine;

public class PlatformingEntity :BasicSimpleEntity {
	
	/// <summary>
	/// Minimum y of the mapped normal for a surface to count as floor; below -floorTreshold it is a
	/// ceiling, and anything in between is a wall.
	/// </summary>
	protected float floorTreshold = 0.5f;
	
	/// <summary>
	/// Per-update decay of the horizontal push inertia, in the air and on the ground.
	/// </summary>
	private float airInertiaFriction = 0.98f;
	private float groundInertiaFriction = 0.9f;
	
	/// <summary>
	/// Derived from cSpeed in calculateAccelsAndFrictions and never set directly.
	/// </summary>
	private float accelX;
	private float frictX;
	[SerializeField]
	protected float jumpSpeed = 4f;
	/// <summary>
	/// Number of held jump() calls that keep resetting vY to the rising speed. curJumpTime counts
	/// these calls, and it is set to 500 (ceiling hit) or 1000 (button released) so that the hold
	/// check fails.
	/// </summary>
	[SerializeField]
	protected int jumpTime =10;
	
	[SerializeField]
	protected int numJumps = 1;
	protected int curNumJumps = 0;
	public int curJumpTime = 0;
	[SerializeField]
	protected float floatiness = 1f;
	[SerializeField]
	protected float addedGravity = 0f;
	/// <summary>
	/// Added to vY on every airborne update and used as the resting vY on the ground, so a grounded
	/// entity keeps pressing into its floor; shared by all instances.
	/// </summary>
	public static float globalGravity = -0.7f;
	
	private bool _onGround = false;
	
	[SerializeField]
	protected float frictY = 0.97f;
	
	/// <summary>
	/// External velocity from push or from a moving floor; it is added to vX/vY before the
	/// rigidbody velocity is set and decays separately from them.
	/// </summary>
	protected float outerInertiaY = 0;
	protected float outerInertiaX = 0;
	
	[SerializeField]
	private float _airControl = 0.5f;
	protected float airControl{
		
		get{
			return _airControl;
		}
		set{
			_airControl = value;
			calculateAccelsAndFrictions();
		}
	}
	
	[SerializeField]
	private float _cSpeed = 10f;
	
	public virtual float cSpeed{
		
		get{
			return _cSpeed;
		}
		set{
			_cSpeed = value;
			calculateAccelsAndFrictions();
		}
	}
	private float airAccel;
	protected float airFrict;
	
	/// <summary>
	/// Example with cSpeed 10 and airControl 0.5: accelX = 2.65, frictX = 0.811, airAccel = 0.5,
	/// airFrict = 1 - 0.5*0.189*1.25 ≈ 0.882.
	/// </summary>
	private void calculateAccelsAndFrictions(){
		accelX = 0.83f+_cSpeed*0.182f;
		frictX = 0.83f-_cSpeed*0.0019f;
		airAccel = _airControl;
		airFrict = 1f-_airControl*(1f-frictX)*1.25f;
	}
	
	public bool onGround{
		get{
			return _onGround;
		}
		set{
			if(onGround != value){
				_onGround = value;
			}
		}
	}
	
	private Rigidbody rig;
	protected bool lastJumped = false;//actually whether we jumped last frame
	bool jumping = false;
	/// <summary>
	/// Inside update this is read before the swap, so it is true when jump() was called before the
	/// previous update but not since then.
	/// </summary>
	public bool releasedJump{
		get{
			return (!jumping && lastJumped);
		}
	}
	int airTime = 0;
	private BoxCollider col;
	[System.NonSerialized]
	public bool physicsAffected = true;
	
	private Collider floorCol;
	private bool delayedJump = false;
	private bool moving = false;
	protected Ray ray = new Ray();
	private Ray ray2 = new Ray();
	private Transform originalParent;
	bool preventedLastFrame;bool preventedLastFrame2;
	Vector3 supposedPosition;
	
	/// <summary>
	/// Collider ignored by the floor rays and the interpenetration rays; it is set by the
	/// EnterOneWayPlatform message.
	/// </summary>
	Collider oneWayPlatform;
	
	/// <summary>
	/// Rider position in the floor collider's local space. hookPos2 is the matching world position,
	/// so transforming hookPos back to world space and subtracting hookPos2 gives how far the floor
	/// has moved.
	/// </summary>
	Vector3 hookPos;
	Vector3 spdForLaunch;
	
	Vector3 floorNormal;
	Vector3 previewHitNormal;
	/// <summary>
	/// Collider that preventCheapInterpenetrating last braked against. While it is set, update
	/// keeps the corrected speeds and the braking rays skip that collider.
	/// </summary>
	Collider previewHitCollider;
	Vector3 previewHitPositionOnCollider;
	/// <summary>
	/// Velocity before changeSpds is applied; onCollisionStay uses it to judge the direction of
	/// movement.
	/// </summary>
	Vector3 unMatrixedSpeed;
	public bool cancelMoveWithPlatform = false;
	protected bool wantToPreventCheapInter = true;
	bool lastJumpedReally;
	protected bool hitGoatCollider = false;
	/// <summary>
	/// Must run before update: it caches the rigidbody and the collider, and the cast throws if a
	/// non-box collider is attached.
	/// </summary>
	public override void init ()
	{
		base.init ();
		
		calculateAccelsAndFrictions();
		
		rig = rigidbody;
		
		col = (BoxCollider)collider;
		
		ray = new Ray();
		ray2 = new Ray();
		
		originalParent = myTrans.parent;
	}
	
	/// <summary>
	/// Example in the air with jumpSpeed 4: jump() leaves vY at 4.7, then gravity brings it to 4,
	/// and frictY reduces it to 3.88.
	/// </summary>
	public override void update ()
	{
		if(!onGround){
			if(physicsAffected){
				if(vY<0){
					vY*=floatiness;
				}
				vX*=airFrict;
				vY += globalGravity + addedGravity;
				vY*=frictY;
				
				outerInertiaY*=frictY;
				outerInertiaX*=airInertiaFriction;
			}else{
				outerInertiaY = outerInertiaX = 0;
			}
			
			// The 1000 sentinel makes the hold condition in jump() (curJumpTime < jumpTime) fail.
			if(releasedJump){
				curJumpTime = 1000;
			}
		}else{
			if(physicsAffected){
				
				outerInertiaY = 0;
				
				vX*=frictX;
				outerInertiaX*=groundInertiaFriction;
			}else{
				outerInertiaY = outerInertiaX = 0;
			}
			curNumJumps = curJumpTime = 0;
			vY = globalGravity + addedGravity;
		}
		// jump() sets jumping on each call, so after this swap lastJumped means jump was called
		// since the previous update.
		lastJumped = jumping;jumping = false;
		
		if(!lastJumped){
			lastJumpedReally = false;
		}
		// Speeds are in per-update units; the factor 50 turns them into a rigidbody velocity.
		Vector3 spds = new Vector3((vX+outerInertiaX)*50,(vY+outerInertiaY)*50,0);
		
		unMatrixedSpeed = spds;
		
		spds = changeSpds(spds);
		rig.velocity = spds;
		
		// Skipped while a braking correction is active, so the displacement computed in
		// preventCheapInterpenetrating is kept.
		if(!previewHitCollider){
			speeds = rig.velocity/60;
		}
		supposedPosition = rig.position + speeds;
		
		moving =false;
		if(wantToPreventCheapInter){
			preventCheapInterpenetrating();
		}
	}
	
	protected virtual Vector3 changeSpds(Vector3 spds){
		return spds;
	}
	
	protected virtual Vector3 revertChangeSpds(Vector3 spds){
		return spds;
	}
	
	/// <summary>
	/// The floor's motion since LateUpdate is the hook re-projected to world space minus hookPos2.
	/// A jump larger than 50 units, or cancelMoveWithPlatform, discards that motion.
	/// </summary>
	void FixedUpdate(){
		if(onGround){
			Vector3 difference = floorCol.transform.TransformPoint(hookPos) - hookPos2;
			if(difference.magnitude>50f || cancelMoveWithPlatform)
				difference = new Vector3();
			spdForLaunch = difference;
			
			Bounds colBounds = col.bounds;
			ray.origin = new Vector3(colBounds.min.x + difference.x + 1,colBounds.center.y + difference.y,colBounds.center.z);
			ray.direction = changeSpds(Vector3.down);
			
			ray2.origin = new Vector3(colBounds.max.x + difference.x- 1,colBounds.center.y + difference.y,colBounds.center.z);
			ray2.direction = ray.direction;
			
			// Rays start at mid-height, one unit inside each side of the box, and reach half the
			// height plus 15 minus this step's vertical movement. Example: height 20 and
			// velocity.y -60 give 10+15+1 = 26. A fast upward velocity makes the reach
			// non-positive, and the step is skipped.
			float maxDist = (colBounds.max.y-colBounds.min.y);maxDist = (maxDist)*0.5f + 15 - rig.velocity.y/60;
			if(maxDist <=0){
				return;
			}
			                      
			RaycastHit ray1Info, ray2Info;
			bool hit1, hit2;
			// Layer 18 also counts as floor when hitGoatCollider is set.
			if(hitGoatCollider){
				hit1 = Physics.Raycast(ray,out ray1Info,maxDist,(1 << 15) | (1<<18));//rays hit floor
				hit2 =Physics.Raycast(ray2,out ray2Info,maxDist,(1 << 15) | (1<<18));//rays hit floor
			}else{
				hit1 = Physics.Raycast(ray,out ray1Info,maxDist,(1 << 15));//rays hit floor
				hit2 =Physics.Raycast(ray2,out ray2Info,maxDist,(1 << 15));//rays hit floor	
			}
			ray1Info.normal = changeSpds(ray1Info.normal);
			ray2Info.normal =  changeSpds(ray2Info.normal);
			// A hit only counts if the surface is solid, is not the current one-way platform, and
			// is flat enough to be floor.
			if(hit1){
				if(ray1Info.collider.isTrigger||ray1Info.collider == oneWayPlatform||ray1Info.normal.y<floorTreshold){//if the floor is a one way platform
					hit1 = false;//pretend the ray hasn't hit
				}
			}
			if(hit2){
				if(ray2Info.collider.isTrigger||ray2Info.collider == oneWayPlatform||ray2Info.normal.y<floorTreshold){//if the floor is a one way platform
					hit2 = false;
				}
			}
			
			if(!hit1 && !hit2){//if not a single ray has hit
				onFloorExit();
			}else{
				if(!hit1){
					ray1Info.distance = maxDist;
				}else if(!hit2){
					ray2Info.distance = maxDist;
				}
				
				// In the changeSpds frame, an upward component of the floor motion is dropped
				// before mapping back, so only sideways or downward floor motion moves the entity
				// here.
				difference = changeSpds(difference);
				if(difference.y>0){
					difference.y = 0;
				}
				
				difference = revertChangeSpds(difference);
				rig.MovePosition(rig.position + difference);
			}
			
			
		}
	}
	
	/// <summary>
	/// Refreshes the hook so the next FixedUpdate measures only new floor motion. Once airborne,
	/// the last floor displacement becomes outer inertia (x at 90%) a single time and is then
	/// cleared.
	/// </summary>
	public virtual void LateUpdate(){
		if(onGround && physicsAffected){
				hookPos2 = rig.position;
				hookPos = floorCol.transform.InverseTransformPoint(hookPos2);
			
		}else{
			if(spdForLaunch != Vector3.zero){
				outerInertiaX = spdForLaunch.x *0.9f;
				outerInertiaY = spdForLaunch.y;
				spdForLaunch = Vector3.zero;
			}
		}
	}
	
	/// <summary>
	/// Casts a vertical ray 28 units ahead in the direction of vX, from 3 below the box top to 10
	/// below its bottom. If it meets layer 10, or finds no layer-15 floor, vX drops to 80%.
	/// </summary>
	void tweakFrictionForThreats(){
		float x = rig.position.x + 28 * (vX > 0 ? 1 : -1);
		Vector3 pos = new Vector3(x,col.bounds.max.y-3,rig.position.z);
		Vector3 pos2 = new Vector3(x,col.bounds.min.y-10,rig.position.z);
		float dist = pos.y - pos2.y;
		ray.origin = pos;
		ray.direction = (pos2-pos).normalized;
		if(Physics.Raycast(ray,dist,1<<10) || !Physics.Raycast(ray,dist,1<<15)){
			vX*=0.8f;
		}
	}
	
	/// <summary>
	/// Brakes movement that would skip through a surface when the per-frame movement (velocity/60)
	/// on an axis is above about 2.45 units (its square exceeds 6). It casts from the trailing face
	/// across the whole box plus that movement. If a solid surface that is not ignored lies in the
	/// span, 90% of the overshoot is taken off the velocity, and the change is kept only if the
	/// speed drops.
	/// </summary>
	private void preventCheapInterpenetrating(){
		float actualX = rig.velocity.x*0.01666f;
		float actualY = rig.velocity.y*0.01666f;
		float velMag = rig.velocity.magnitude;
		
		Vector3 correctedSpd = Vector3.zero;
		
		if(onGround){
			actualY = 0;
		}
		
		Bounds colBounds = col.bounds;
		Vector3 centerp2 = myTrans.TransformPoint(col.center),centerp3;
		
		centerp3 = myTrans.TransformPoint(col.center);
		RaycastHit hit;
		hit = new RaycastHit();
		
		bool prevented = false;
		// Example: velocity.y -300 gives -5 per frame, and a box height of 20 makes maxDist 25. A
		// floor 22 below the top edge leaves an overshoot of 3, so 3*0.9*60 = 162 is added and
		// velocity.y becomes -138.
		if(actualY*actualY>6){
			//vertical preventing
			float signOfY;
			if(actualY>0){
				centerp2.y = colBounds.min.y;
				signOfY = 1;
			}else{
				centerp2.y = colBounds.max.y;
				signOfY = -1;
			}
			centerp3.y = centerp2.y;
			centerp2.x = colBounds.max.x-3;
			centerp3.x = colBounds.min.x+3;
			
			if(onGround){
				actualY = 0;
			}
			
			ray.origin = centerp2;
			ray.direction = new Vector3(0,signOfY,0).normalized;
			float maxDist = (Mathf.Abs(actualY) + (colBounds.max.y-colBounds.min.y));
			if(Physics.Raycast(ray,out hit,maxDist,1<<15)){
				Vector3 prevPos = rig.position;
				if(!hit.collider.isTrigger && hit.collider != oneWayPlatform && hit.collider != previewHitCollider){
					
					// Only surfaces facing against the motion count: floors when falling and
					// ceilings when rising.
					if((hit.normal.y >floorTreshold && signOfY <0)||
						(hit.normal.y<-floorTreshold && signOfY >0 )){
						
						correctedSpd = rig.velocity+new Vector3(0f,Mathf.Abs(maxDist-Mathf.Abs(centerp2.y-hit.point.y))*-signOfY*0.9f,0f)*60;
						
						if(correctedSpd.magnitude<velMag){
							rig.velocity = correctedSpd;
							prevented = true;
						}
					}
				}
			}else{
				// The second ray starts at the other side of the box, 3 units in, and is used only
				// when the first one missed.
				ray.origin = centerp3;
				if(Physics.Raycast(ray,out hit,maxDist,1<<15) && !hit.collider.isTrigger && hit.collider != oneWayPlatform && hit.collider != previewHitCollider){
					if((hit.normal.y >floorTreshold && signOfY <0)||
						(hit.normal.y<-floorTreshold && signOfY >0 )){
						
						correctedSpd = rig.velocity+new Vector3(0f,Mathf.Abs(maxDist-Mathf.Abs(centerp2.y-hit.point.y))*-signOfY*0.9f,0f)*60;
					
						if(correctedSpd.magnitude<velMag){
							rig.velocity = correctedSpd;
							prevented = true;
						}
					}
				}
			}
		}
		
		
		// The horizontal pass casts from near the top and then near the bottom of the box, and
		// accepts any solid surface without a normal test.
		if(actualX*actualX>6){
			//horizontal preventing
			float signOfX;
			if(actualX>0){
				centerp2.x = colBounds.min.x;
				signOfX = 1;
			}else{
				centerp2.x = colBounds.max.x;
				signOfX = -1;
			}
			
			if(onGround){
				actualY = 0;
			}
			centerp3.x = centerp2.x;
			centerp2.y = colBounds.max.y-3;
			centerp3.y = colBounds.min.y+3;
			
			ray.origin = centerp2;
			ray.direction = new Vector3(signOfX,0f,0f).normalized;
			float maxDist = (Mathf.Abs(actualX) + (colBounds.max.x-colBounds.min.x));
			if(Physics.Raycast(ray,out hit,maxDist,1<<15)){
				if(!hit.collider.isTrigger && hit.collider != oneWayPlatform && hit.collider != previewHitCollider){
					correctedSpd = rig.velocity+new Vector3(Mathf.Abs(maxDist-Mathf.Abs(centerp2.x-hit.point.x))*-signOfX*0.9f,0f,0f)*60;
					
					if(correctedSpd.magnitude<velMag ){
						rig.velocity = correctedSpd;
						prevented = true;
					}
				}
			}else{
				ray.origin = centerp3;
				if(Physics.Raycast(ray,out hit,maxDist,1<<15) && !hit.collider.isTrigger && hit.collider != oneWayPlatform && hit.collider != previewHitCollider){
					correctedSpd = rig.velocity+new Vector3(Mathf.Abs(maxDist-Mathf.Abs(centerp2.x-hit.point.x))*-signOfX*0.9f,0f,0f)*60;
				
					if(correctedSpd.magnitude<velMag){
						rig.velocity = correctedSpd;
						prevented = true;
					}
				}
			}
		}
		
		// Recomputes the predicted displacement from the braked velocity and schedules
		// checkCollider under the key previewCol to clear the brake collider.
		if(prevented){
			speeds = rig.velocity/60;
			supposedPosition = rig.position + speeds;
			previewHitCollider = hit.collider;
			pup.WaitToDo(checkCollider,1,"previewCol");
		}
	}
	
	void checkCollider(){
		if(previewHitCollider){
			previewHitCollider = null;
		}
	}
	
	/////////////////////////////////////////
	////////some "who is pushing me"y biz///////
	///////////////////////////////////////////
	
	
	public void push(float x, float y){
		// Inertia added here decays each update instead of being overwritten by input.
		outerInertiaY+=y;
		outerInertiaX+=x;
	}
	
	Vector3 hookPos2;
	
	protected virtual void OnCollisionStay(Collision collisionInfo)
	{
		onCollisionStay(collisionInfo,false);
	}
	
	/// <summary>
	/// Leaving the ground without jumping schedules canJumpNoMore after 5. If the entity is still
	/// airborne and not jumping by then, the ground jump is marked as spent (curNumJumps = 1).
	/// </summary>
	void onFloorExit(){
		if(!lastJumped && onGround){
			pup.WaitToDo(canJumpNoMore,5);
		}
		onGround = false;
		floorCol = null;
	}
	
	void canJumpNoMore(){
		if(!lastJumped && !onGround)
			curNumJumps = 1;
	}
	
	Vector3 speeds;
	
	
	/// <summary>
	/// Above floorTreshold is floor and below its negative is a ceiling. The 0.88 and
	/// physicsAffected guards let an entity without physics ignore a nearly flat surface unless it
	/// moves toward it. A new active floor collider becomes floorCol and gets a fresh hook. Landing
	/// also requires being airborne and not rising.
	/// </summary>
	void onCollisionStay(Collision collisionInfo,bool enter)
	{
		float actualSpeedX = unMatrixedSpeed.x, actualSpeedY = unMatrixedSpeed.y;
		Vector3 normalOfCollidingSurface = new Vector3();
		
		normalOfCollidingSurface = GetNormalOfHit(collisionInfo.collider);
		normalOfCollidingSurface = changeSpds(normalOfCollidingSurface);
		
		if(normalOfCollidingSurface.y > floorTreshold){
			if(physicsAffected || actualSpeedY<0 || normalOfCollidingSurface.y<0.88f){
				
				supposedPosition.y = myTrans.position.y;
				if(collisionInfo.collider.gameObject.activeSelf && floorCol != collisionInfo.collider){//new floor
					floorCol = collisionInfo.collider;
					hookPos2 = rig.position;
					hookPos = floorCol.transform.InverseTransformPoint(hookPos2);
				}
				if(!onGround && actualSpeedY<=0){
					if((actualSpeedY>0 != normalOfCollidingSurface.y>0) || actualSpeedY == 0)
						onLand(collisionInfo,normalOfCollidingSurface);
				}
			}
		}else if(normalOfCollidingSurface.y < -floorTreshold){
			if(physicsAffected || actualSpeedY>0 || normalOfCollidingSurface.y> -0.88f){
				supposedPosition.y = myTrans.position.y;
				if((actualSpeedY>0!=normalOfCollidingSurface.y>0)||actualSpeedY==0)
					onCeiling(collisionInfo,normalOfCollidingSurface);
			}
		}else{
			if(physicsAffected || actualSpeedX != 0 || Mathf.Abs(normalOfCollidingSurface.x)<0.88f){
				supposedPosition.x = myTrans.position.x;
				if((actualSpeedX>0!=normalOfCollidingSurface.x>0)||actualSpeedX == 0)
					onWall(collisionInfo,normalOfCollidingSurface);
			}
		}
		
		if(collisionInfo.collider == floorCol){
			floorNormal = normalOfCollidingSurface;
		}
		
		// Real contact with the brake collider ends the braking state.
		if(collisionInfo.collider == previewHitCollider){
			previewHitCollider = null;
		}
	}
	
	/// <summary>
	/// Raycasts against the other collider only. The ray starts at this box's bounds point closest
	/// to that collider's center, is pulled back by a tenth of (vX, vY) and by 5 units, and aims at
	/// the center with 2 units of slack. Coincident points return zero, which onCollisionStay
	/// treats as a wall.
	/// </summary>
	protected Vector3 GetNormalOfHit(Collider collider){
		Vector3 target1 = collider.bounds.center;
		Vector3 target2 = col.ClosestPointOnBounds(target1);
		Vector3 direction = (target1-target2);
		target2 -= new Vector3(vX*0.1f,vY*0.1f);
		target2 -= direction.normalized*5;
		direction = target1 - target2;
		
		ray.origin = target2;
		ray.direction = direction.normalized;
		
		if(direction.magnitude>0){
			RaycastHit hit;
			collider.Raycast(ray,out hit,direction.magnitude+2);
			return hit.normal;
		}else{
			return new Vector3();
		}
	}
	
	protected void forceUnground(){
		if(onGround){
			onFloorExit();
		}
	}
	
	public void resetParent(){
	}
	
	/// <summary>
	/// lastJumped is cleared unless a real jump is still held, so a press made before landing does
	/// not read as a continued jump. A buffered jump fires at once, and its timer is cancelled.
	/// </summary>
	protected virtual void onLand(Collision collisionInfo, Vector3 normal){
		onGround = true;
		
		curNumJumps = curJumpTime = 0;
		
		if(!lastJumpedReally){
			lastJumped = false;
		}
		
		if(vY < globalGravity+addedGravity){
			vY = globalGravity + addedGravity;
			outerInertiaY = 0;
		}
		if(delayedJump){
			pup.CancelWaitToDo("delayJump");
			delayJump();
		}
	}
	
	protected virtual void OnCollisionEnter(Collision collisionInfo){
		
		onCollisionStay(collisionInfo,true);
	}
	
	/// <summary>
	/// vX is zeroed only when moving into the wall (vX and normal.x have opposite signs); outer
	/// inertia is always cleared.
	/// </summary>
	protected virtual void onWall(Collision collisionInfo, Vector3 normal){
		if(vX>0!=normal.x>0){
			vX = 0;
		}
		outerInertiaX = 0;
	}
	
	
	/// <summary>
	/// Raising curJumpTime to 500 ends the rising phase, because jump() keeps rising only while
	/// curJumpTime &lt; jumpTime.
	/// </summary>
	protected virtual void onCeiling(Collision collisionInfo, Vector3 normal){
		if(vY>0){
			vY = 0;
			outerInertiaY = 0;
			if(curJumpTime < 500)
				curJumpTime = 500;
		}
	}
	
	/// <summary>
	/// On the ground, zero input damps vX by a further 0.9; in the air the acceleration is scaled
	/// by airAccel. When vX opposes the outer inertia, 40% of the inertia goes into vX and the
	/// inertia shrinks to 60%. Returns the acceleration applied.
	/// </summary>
	protected virtual float goSpeed (float speed){
		float accel;
		if(onGround){
			accel = accelX * speed;
			if(speed == 0){
				vX*=0.9f;
			}else{
				moving = true;
			}
			
		}else{
			accel = accelX * speed * airAccel;
		}
		
		vX += accel;
		
		if(vX!=0){
			if(vX>0 != outerInertiaX>0){//si tienen direcciones distintas
				vX+= outerInertiaX*0.4f;
				outerInertiaX*=0.6f;
			}
			
			looksStraight = vX>0;
		}
		return accel;
	}
	
	/// <summary>
	/// Called on each update while the button is held. For a fresh airborne press (curJumpTime
	/// &lt;= 1), or a press while falling after release, it looks for floor below the feet. A near
	/// floor means the jump is buffered instead of spending an air jump.
	/// </summary>
	public virtual void jump(){
		jumping = true;
		
		Vector3 detSpawn;
		
		detSpawn = myTrans.TransformPoint(col.center);
		curJumpTime++;
		if(!delayedJump){
			if((vY < -1&& curJumpTime >=1000)||curJumpTime <=1)
			{
				if(!onGround){
					// Only the first few held calls after a release are considered.
					if(curJumpTime>1004){
						return;
					}
					Vector3 spdFor2 = changeSpds(new Vector3(1,2,3));
					float dist=0;
					
					if(spdFor2[1] == 2){
						ray.origin = new Vector3(col.bounds.min.x+3,col.bounds.min.y,detSpawn.z);
						ray2.origin = new Vector3(col.bounds.max.x-3,col.bounds.min.y,detSpawn.z);
					}else if(spdFor2[1] == -2){
						ray.origin = new Vector3(col.bounds.min.x+3,col.bounds.max.y,detSpawn.z);
						ray2.origin = new Vector3(col.bounds.max.x-3,col.bounds.max.y,detSpawn.z);
					}
					
					ray.direction = changeSpds(Vector3.down);
					ray2.direction =changeSpds(Vector3.down);
					
					ray.origin = new Vector3(col.bounds.min.x+3,col.bounds.min.y-vY,detSpawn.z);
					ray.direction = Vector3.down;
					ray2.origin = new Vector3(col.bounds.max.x-3,col.bounds.min.y-vY,detSpawn.z);
					ray2.direction = Vector3.down;
					
					// Example: vY -5 with gravity -0.7 gives 5.7*1.8+9 = 19.26. At vY above 5.7
					// the distance turns negative and the press is ignored.
					dist = (vY+globalGravity+addedGravity)*-1.8f + 9f;
					if(dist <0){
						return;
					}
					
					if(!lastJumped){
						if(Physics.Raycast(ray,dist,(1 << 15)) || Physics.Raycast(ray2,dist,(1 << 15))){//rays hit floor
							// Buffered when floor is within range and either neither ray meets
							// layer 10 or no air jumps remain.
							if((!Physics.Raycast(ray,dist,(1<<10)) && !Physics.Raycast(ray2,dist,(1<<10))) || curNumJumps >= numJumps){
								delayedJump = true;
								pup.WaitToDo(delayJump,4,"delayJump");
								return;
							}
						}
					}
				}
				
			}
			
			// Continues a held jump while under jumpTime, or starts a new one if jumps remain. vY
			// is set so that it nets jumpSpeed after update adds gravity.
			if((lastJumped && curJumpTime < jumpTime) || (curNumJumps <numJumps && !lastJumped)){
				if(!lastJumped){
					beginJump();
				}
				vY = jumpSpeed - globalGravity - addedGravity;
			}
			
		}
		
	}
	
	/// <summary>
	/// Replays the buffered press as a fresh ground jump with zeroed counters, then sets lastJumped
	/// so that later held calls extend it.
	/// </summary>
	void delayJump(){
		if(delayedJump){
			delayedJump = lastJumped = jumping = false;
			curNumJumps = curJumpTime = 0;
			jump();
			lastJumped = true;
		}
	}
	
	protected virtual void beginJump(){
		curJumpTime = 0;
		curNumJumps++;
		lastJumpedReally = true;
		onFloorExit();
	}
	
	/// <summary>
	/// Handlers for the one-way platform being passed through; QuitOneWayPlatform clears it
	/// whatever collider it receives.
	/// </summary>
	void EnterOneWayPlatform(Collider coll){
		
		oneWayPlatform = coll;
	}
	void QuitOneWayPlatform(Collider coll){
		
		oneWayPlatform = null;
	}
}

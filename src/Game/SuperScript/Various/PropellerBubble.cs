using UnityEngine;

public class PropellerBubble : DashReacter, ICollidable
{
	// it's like a Popping bubble. After a amount of time, it should be relaunched / recreated again to repeat the same animation. It goes up and down, burst and need to be re-emerge after some time.
	// the burst animation should push everything up with a force given directly here and should create particles

	// go down with the related animation and desactivate collider, wait random time, go up without emitting particles, set the colider as active.
	// then wait xrandom and go down while deactivating collider. go in a waiting state during a random time, resart 
	Pooled pool;
	tk2dSpriteAnimator spr;
	Puppet pup;

	void Awake(){
		pup = GetComponent<Puppet> ();
		pool = GetComponent<Pooled> ();
		spr = GetComponent<tk2dSpriteAnimator>();
		Pooled.preload ("jeyser");
		Pooled.preload ("particles/lavaBurstParticles");
	}

	/// <summary>
	/// geyserCenter is shown and activates after 30 ticks. In Collector mode other geysers go
	/// straight into the deflate cycle. Otherwise they stay hidden until "explodeLevel".
	/// </summary>
	void Start(){
		if (name == "geyserCenter") {
			pup.WaitToDo (activate,30, "progress");
			renderer.enabled = true;
			myNode.available = true;
		} else {
			if (FPI.sessionStats.currentMode == "Collector") {
				onFinishBurst ();
			} else {
				renderer.enabled = false;
				GameMaster.caller.Listen ("explodeLevel", beginActive);
				myNode.available = false;
			}
		}
		// The collider starts disabled on every path. Only activate turns it on.
		collider.enabled = false;

		// Drops any leftover pop callback, so the idle clip is not switched to popIdle.
		spr.AnimationCompleted = null;
		spr.Play ("idle");
		collider.enabled = false;
		myNode.type = "geyser";
	}

	void beginActive(){
		renderer.enabled = true;
		pup.WaitToDo (activate, Random.Range (130, 440), "progress");
		if( myNode != null)
		myNode.available = false;
	}
	
	public override string touch(MainChar mChar, Vector3 normal)
	{
		// on envoi le mChar pour que l'effet se fasse chez lui au cas où le goat s'enfuit
		if (collider.enabled) {
			burst (mChar);
			return "geyser";
		}
		return string.Empty;
	}

	//First, the collider is desactivated, the propeller visual is burst and after a time, the propeller goes activable again.
	// after a time, the collider is desactivated again, and the node is closed too. After a random time, both are being activated again (and the collider could be enabled again)
	// and this can loop to infinity
	public void burst(MainChar toucher)
	{
		// envoi le mChar pour que les effets ne se fasse que sur le porteur du goat, au cas où goat s'echappe.
		if (myNode != null) {
			// The node stays available for 60 more ticks before it closes.
			pup.WaitToDo (() =>	{myNode.available = false;}, 60);
		} 
		GameObject gbSpray;
		gbSpray = Pooled.instantiate ("jeyser");
		gbSpray.transform.position = transform.position;
		gbSpray.transform.Translate (new Vector3 (0, 0, -1));
		// The rotation must be set before init2, which reads transform.up to pick the push
		// direction.
		gbSpray.transform.localRotation = transform.localRotation;
		gbSpray.GetComponent<Propeller> ().init2 ();
		collider.enabled = false ;
		spr.Play ("burst");
		pup.WaitToDo (activate, Random.Range (300,900), "progress");
		pup.WaitToDo(onFinishBurst, 60, "finishBurst"); // <= 60 because it has to finish before the player relies by interploations
		// toucher is null when a bubble triggers the burst through weakCollision.
		if(toucher != null){
			toucher.dashingThrough = false;
			toucher.onGeyser (gbSpray.GetComponent<Propeller> ());	
		}

		gbSpray = Pooled.instantiate ("particles/lavaBurstParticles");
		gbSpray.transform.rotation = transform.rotation;
		gbSpray.GetComponent<NormalParticleExplosion> ().explode (transform, new Vector3(0,0,1 ), false);
	}

	void onFinishBurst(){
		deflate ();
	}


	// the collider of the propeller is enabled
	public void activate()
	{
		if (myNode != null) {
			myNode.available = true;
		} 
		// onFinishPop runs once, when the pop clip ends.
		spr.AnimationCompleted = onFinishPop;
		spr.Play("pop");
		collider.enabled = true;
		// geyserCenter and Collector mode never deflate on their own. They stay active until
		// burst.
		if(name != "geyserCenter" && FPI.sessionStats.currentMode != "Collector" ){
			pup.WaitToDo (deflate, Random.Range (400,800), "progress");
		}
	}

	void deflate(){
		pup.WaitToDo (activate, Random.Range (300,900), "progress");
		collider.enabled = false;
		spr.AnimationCompleted = null;
		spr.Play ("unBurst");
		myNode.available = false;
		// geyserCenter exists only for its first cycle.
		if (name == "geyserCenter") {
			Destroy (gameObject);
		}
	}

	void onFinishPop (tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		spr.AnimationCompleted = null;
		spr.Play ("popIdle");
	}

	void deactivate()
	{
		// the collider of the propeller is desactivated
		collider.enabled = false;
	}

	void weakCollision(CollisionInfo inf){
		// A bubble bursts the geyser without a character, so no push is applied.
		if (inf.tag == "bubble") {
			touch (null, default(Vector3));
		}
	}

	void OnDestroy(){
		if (myNode != null) {
			myNode.destroyMe ();
			myNode = null; // ensure that the destroy tag won't be there too if the analysis continue
		}
	}
	public void enterCollision (GameObject other, string type, Bounds bounds){
		// Uses type as the message name. Receivers without that method are ignored.
		other.SendMessage (type, new CollisionInfo( this, "geyser"), SendMessageOptions.DontRequireReceiver);
	}
	public Collider getCollider (string type){return null;}
}

/*
 * A short-lived explosion hitbox. On init and on each pool reuse, its collider is enabled and then
 * disabled after one tick; when the root has no collider, all child colliders are used instead.
 * init2 scales it to range and listens for destroyRemains, which pools it.
 */
using UnityEngine;
using Holoville.HOTween;

public class MegaBoom : BasicSimpleEntity, IPoolable {

	public MainChar myMaster;
	Collider col;
	Collider[] cols;
	float origScale;
	tk2dSprite spr;
	public float scl;
	public override void init (){
		base.init ();
		this.col = this.GetComponent<Collider>();
		if(this.col == null){
			this.cols = this.GetComponentsInChildren<Collider>();
		}
		this.colIdentity = "megaBoom";
		this.commonInit();
		this.spr = this.GetComponent<tk2dSprite>();
		if (this.spr != null){
			this.origScale = this.spr.scale.x;
		}
	}

	#region IPoolable implementation
	public void similiInit ()
	{
		this.commonInit();
	}
	#endregion

	protected virtual void commonInit(){
		this.collide();
		this.pup.WaitToDo(this.unCollide , 1);
	}

	protected void collide(){
		if(this.col){
			this.col.enabled = true;
		}else{
			int i = this.cols.Length;
			while(i-- > 0){
				this.cols[i].enabled = true;
			}
		}
	}

	protected virtual void attackCollision(CollisionInfo inf){
		if (!inf.answering){
			// Only collisions that are not already answers get a reply, and the reply is marked as
			// answering, so the exchange stops after one round.
			inf.toucher.SendMessage("weakCollision" , new CollisionInfo(this, this.colIdentity, true) , SendMessageOptions.DontRequireReceiver);
		}
	}

	protected void unCollide(){
		if(this.col){
			this.col.enabled = false;
		}else{
			int i = this.cols.Length;
			while(i-- > 0){
				this.cols[i].enabled = false;
			}
		}
	}

	internal void init2 (MainChar myMaster, float range){
		this.myMaster = myMaster;
		this.transform.localScale = new Vector3(range , range , 1);
		// The sphere radius is 250 times range, capped at 250: range 0.5 gives 125, and range 2
		// gives 250.
		if (this.col is SphereCollider){
			((SphereCollider)this.col).radius = Mathf.Min(250 , 250 * range);
		}
		GameMaster.caller.Listen("destroyRemains" , this.onFinishGame);
	}

	private void onFinishGame(){
		this.GetComponent<Pooled>().pool();
	}
}

/*
 * Base class for pooled visual effects pinned to another transform. init caches components, and
 * init2 stores the offset to the target, subscribes to destroyRemains and plays an intro that
 * turns in from -90 degrees and scales the sprite up. LateUpdate keeps the object at the target
 * position plus that offset, and when a master is set it overrides scale with the master's current
 * size. finishEffect unsubscribes and pools, and subclasses override init2 and finishEffect to
 * change timing.
 */
using UnityEngine;
using Holoville.HOTween;

public class FollowingEffect : MonoBehaviour , IPoolable {
	protected Puppet pup;
	protected Pooled pool;
	protected tk2dSprite spr;
	public Transform toFollow;
	protected Vector3 diff;
	protected float initScale;

	public MainChar myMaster = null;

	public virtual void init(){
		this.pup = this.GetComponent<Puppet>();
		this.pool = this.GetComponent<Pooled>();
		this.spr = this.GetComponent<tk2dSprite>();
		if (this.spr){
			this.initScale = this.spr.scale.x;
		}
	}

	public virtual void init2(Transform toFol, float range){
		GameMaster.caller.Listen("destroyRemains" , this.onFinishGame);
		this.pup.SetUpdate(null , "mainUpdate");
		this.toFollow = toFol;
		this.diff = this.transform.position - toFol.position;
		// A range of -1 means no area size: the transform scale is left unchanged, and the sprite
		// only scales up without fading to black.
		if (range != -1 && this.spr != null){
			this.spr.color = new Color(1f , 1f , 1f , 0.5f);
		}
		if (this.spr != null){
			this.spr.scale = new Vector3(0.5f , 0.5f , 1);
		}
		this.transform.localRotation = Quaternion.Euler(new Vector3(0 , 0 , -90));
		if (range != -1){
			this.transform.localScale = new Vector3(range , range , 1);
			if (this.spr != null){
				this.pup.Tween(this.spr , 0.2f , new TweenParms().Prop("scale", new Vector3(1f , 1f , 1f)).Prop("color", new Color(0f , 0f , 0f , 1f)).Ease(EaseType.EaseOutCubic) ,  "showArea");
			}
		}else{
			if (this.spr != null){
				this.pup.Tween(this.spr , 0.2f , new TweenParms().Prop("scale", new Vector3(1f , 1f , 1f)).Ease(EaseType.EaseOutCubic) ,  "showArea");
			}
		}
		this.pup.Tween(this.transform , 0.2f , new TweenParms().Prop("localRotation", new Vector3(0, 0, 0)).Ease(EaseType.EaseOutCubic) ,  "showArea2");
	}

	public void updateRange(float range){
		this.transform.localScale = new Vector3(range , range , 1);
	}

	public virtual void finishEffect(){
		GameMaster.caller.CancelListen("destroyRemains" , this.onFinishGame);
		this.pool.pool();
	}

	protected virtual void LateUpdate(){
		// Runs in LateUpdate so the target has already moved this frame; toFollow has to be set by
		// init2 before the first frame.
		this.transform.position = this.toFollow.position + this.diff;
		if (this.myMaster != null){
			Vector3 newScale = Vector3.one;
			newScale.x = newScale.y = this.myMaster.curSize;
			this.transform.localScale = newScale;
		}

	}

	protected virtual void onFinishGame(){
		this.finishEffect();
	}
	void OnDestroy(){
		GameMaster.caller.CancelListen("destroyRemains" , this.onFinishGame);
	}

	#region IPoolable implementation
	public void similiInit (){
		// do nothing here
	}
	#endregion

	public virtual void bump(){
	}
}

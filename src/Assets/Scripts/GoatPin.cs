/*
 * Moves a single pin between parent transforms: show reparents it 75 units above a target and
 * drops it to 30. If the pin is already shown, show first raises it with hide; when that tween
 * ends, show runs again with shown now false and reparents it.
 */
using Holoville.HOTween;
using UnityEngine;
public class GoatPin : MonoBehaviour {
	private bool shown;
	private Puppet pup;

	public static GoatPin inst;

	void Start() {
		pup = GetComponent<Puppet>();
		inst = this;
	}

	/// <summary>
	/// Instant by default; when tr is given, the raise chains into show(tr).
	/// </summary>
	public void hide(bool instant = true,Transform tr=null){
		shown = false;
		Vector3 target = new Vector3(0,75,-3);
		if(instant){
			transform.localPosition = target;
		}else{
			if(tr!=null){
				pup.Tween(transform,0.15f,new TweenParms().Prop("localPosition",target).OnComplete(()=>{
					show(tr);
				}),"move");
			}else{
				pup.Tween(transform,0.15f,new TweenParms().Prop("localPosition",target),"move");
			}
		}
	}

	public void show(Transform tr){

		if(shown){
			hide(false,tr);
			return;
		}

		transform.parent = tr;
		transform.localPosition = new Vector3(0,75,-3);
		shown = true;
		pup.Tween(transform,0.15f,new TweenParms().Prop("localPosition",new Vector3(0,30,-3)).Ease(EaseType.EaseInSine),"move");
	}

}

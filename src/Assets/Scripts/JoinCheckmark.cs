/*
 * Shows a join checkmark for a player slot, using this object for human players and the sibling
 * JoinCheckMarkBox2 for CPU players. Both boxes rest 200 below their shown position and start
 * inactive. sendJoined bounces the right box up; if the other type is showing, it first drops that
 * box and then calls itself again from the tween's end. isCPU and isShown record which box is up.
 */
using Holoville.HOTween;
using UnityEngine;
public class JoinCheckmark : MonoBehaviour {

    private Vector3 posHigh;
    private Vector3 posLow;
    private Puppet pup;
    private bool isCPU;
    bool isShown;
	private Transform myOtherJoin;

	void Awake() {
        pup = PuppetMaster.getStaticPuppet(ActiveState.Generic);
        posLow = posHigh = transform.localPosition;
        // The sibling box also takes this box's positions, so both share one high and one low
        // spot.
        posLow.y = posHigh.y - 200f;
		myOtherJoin = transform.parent.FindChild("JoinCheckMarkBox2");
		Transform tr = myOtherJoin;
		Vector3 posLow2 = posLow;
		transform.localPosition = posLow2;
		tr.localPosition = posLow2;
		gameObject.SetActive(false);
		myOtherJoin.gameObject.SetActive(false);
    }

    void Start() {
    }

    public void sendJoined(bool CPU, string color) {
        // When switching between human and CPU, isCPU still names the old box here. The end
        // callback re-enters after isCPU has been updated below, so it takes the show branch.
        if (isCPU != CPU && isShown) {
			isShown = false;
			if(isCPU) {
				pup.Tween(myOtherJoin,0.3f,new TweenParms().Prop("localPosition",posLow).Ease(EaseType.EaseInQuad).OnComplete(() => {
					myOtherJoin.gameObject.SetActive(false);
					sendJoined(CPU, color);
				}),"checkbox" + transform.position.x);
			}else{
				pup.Tween(transform, 0.3f, new TweenParms().Prop("localPosition", posLow).Ease(EaseType.EaseInQuad).OnComplete(()=>{
					gameObject.SetActive(false);
					sendJoined(CPU,color);
				}),"checkbox" + transform.position.x);
			}
        }else{
		   if(CPU) {
				myOtherJoin.gameObject.SetActive(true);
				pup.Tween(myOtherJoin, 0.75f, new TweenParms().Prop("localPosition", posHigh).Ease(EaseType.EaseOutBounce,1.2f), "checkbox" + transform.position.x);
			}else{
				gameObject.SetActive(true);
				pup.Tween(transform, 0.75f, new TweenParms().Prop("localPosition", posHigh).Ease(EaseType.EaseOutBounce,1.2f), "checkbox" + transform.position.x);
			}
		}
		isCPU = CPU;
		isShown = true;
    }

	/// <summary>
	/// Drops whichever box isCPU names and deactivates it when the tween ends.
	/// </summary>
	public void sendUnJoined() {
		isShown = false;
		if(isCPU) {
			pup.Tween(myOtherJoin, 0.3f, new TweenParms().Prop("localPosition", posLow).Ease(EaseType.EaseInQuad).OnComplete(()=>{
					myOtherJoin.gameObject.SetActive(false);
				}), "checkbox" + transform.position.x);
		}else{
			pup.Tween(transform, 0.3f, new TweenParms().Prop("localPosition", posLow).Ease(EaseType.EaseInQuad).OnComplete(()=>{
					gameObject.SetActive(false);
				}), "checkbox" + transform.position.x);
		}
	}

}

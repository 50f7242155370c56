/*
 * Handles one socket of the debrief token. It shows its piece until a "unite" broadcast flies the
 * piece into theTarget, which then flashes. Index 4 is the hatch, a single sprite with no shadow
 * or permanent shade. Both broadcasts pass the step as a string, which is parsed to an int and
 * compared with index.
 */
using UnityEngine;
using Holoville.HOTween;

public class TokenPartContainer : MonoBehaviour {
	Transform part;
	Transform partShadow;
	Transform partShadePermanent;
	public GameObject theTarget;
	public int index;

	
	Puppet pup;
	tk2dSprite spr;
	tk2dSprite sprShadow;
	tk2dSprite sprShadePermanent;

	void Awake () {
		if (index != 4){
			spr = transform.FindChild("piece").GetComponent<tk2dSprite>();
			sprShadow = transform.FindChild("piece/shadow").GetComponent<tk2dSprite>();
			sprShadePermanent = transform.FindChild("shade").GetComponent<tk2dSprite>();
			part = spr.transform;
			partShadow = sprShadow.transform;
			partShadePermanent = sprShadePermanent.transform;
		}
		else {
			spr = GetComponentInChildren<tk2dSprite>();
		}

		pup = GetComponent<Puppet>();

		Master.caller.Listen("updateParts",show);
		Master.caller.Listen("unite",unite);

	}

	public void show (string stepAlready) {
		pup.enabled = true;
		pup.isActive = true;
		pup.Resume();
		// Pieces up to one past the step are hidden; with stepAlready "1", indices 1 and 2 are
		// hidden and 3 and up are shown.
		if (index <= int.Parse(stepAlready) +1){
			part.renderer.enabled = false;
			partShadow.renderer.enabled = false;
		}
		else { //show it
			if (index ==4){
				spr.transform.localPosition = new Vector3(1.01886f,4.585205f,10.05f);
			}
			else {
				// Sprite names use index-1, so index 3 loads frame "_002".
				spr.SetSprite("debrief_token_pieces_"+FPI.currentInfo.systemName+"_00"+(index-1));
				sprShadow.SetSprite("debrief_token_pieces_"+FPI.currentInfo.systemName+"_00"+(index-1));
				partShadow.renderer.enabled = true;
				part.parent = transform;

				part.localPosition = new Vector3(0,0,0);
				part.renderer.enabled = true;
				part.localScale = new Vector3(0.6f,0.6f,1);
				// The piece is scaled to 0.6 and then moved so that its rendered center sits on
				// the container's position.
				Vector3 toPool = transform.position - (part.renderer.bounds.max + part.renderer.bounds.min)/2f;
				part.localPosition = toPool;
			}
		}

		// The permanent shade is shown for every socket except the hatch, whatever the step.
		if (index !=4){
			sprShadePermanent.SetSprite("debrief_token_pieces_"+FPI.currentInfo.systemName+"_00"+(index-1));
			partShadePermanent.parent = transform;
			partShadePermanent.localPosition = new Vector3(0,0,0);
			partShadePermanent.renderer.enabled = true;
			partShadePermanent.localScale = new Vector3(0.6f,0.6f,1);
			Vector3 toPool = transform.position - (partShadePermanent.renderer.bounds.max + partShadePermanent.renderer.bounds.min)/2f;
			partShadePermanent.localPosition = toPool;
		}
	}

	public void unite (string toUnite) {
		// Only the socket one past the given step moves.
		if (index == int.Parse(toUnite)+1){
			if (index == 4){ //open hublot!
				pup.Tween(spr.transform,1.0f,new TweenParms().Prop("localPosition",new Vector3(1.01886f,88.78296f,10.05f)).Ease(EaseType.EaseOutBounce).OnComplete(openHublotFinished),"go");
			}
			else {
				part.parent = null;
				partShadow.renderer.enabled = false;
				// The piece is detached so it can fly in world space; it lands 0.1 in front of the
				// target and returns to scale 1.
				pup.Tween(part, 0.6f, new TweenParms().Prop("position",theTarget.transform.position + new Vector3(0,0,-0.1f)).Ease(EaseType.EaseInBack)
				          .OnComplete(flashTarget),"go");
				pup.Tween(part, 0.4f, new TweenParms().Prop("localScale",new Vector3(1,1,1)).Ease(EaseType.EaseOutQuart),"go2");
			}
		}
	}

	void openHublotFinished () {
	}

	/// <summary>
	/// Takes the tween event argument so it can serve as the flight's OnComplete.
	/// </summary>
	void flashTarget (TweenEvent p_callbackData) {
		Pooled.instantiate("ticercle",part.transform.position + new Vector3(0,0,0.0001f));

		FPI.shaker.shock(20,5f,15f,8,0.5f,0);
		GameMaster.camShaker.shock(20,5f,15f,8,0.5f,0);

		part.renderer.enabled = false;
		// The piece is re-parented and hidden so that a later show can place it again.
		part.parent = transform;
		partShadow.renderer.enabled = false;

		AudioController.Play("ui_practicedebrief_socket_000");
		Master.caller.Call("winStance");
		// The target token is updated with this socket's step number, index-1.
		Master.caller.Call("updateTargetToken",(index-1).ToString());
	}
}

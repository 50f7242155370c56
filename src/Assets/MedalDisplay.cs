/*
 * Shows a medal icon and title on a puppet's podium. showMedal takes the first name from a list,
 * sets the sprites, hides every child renderer and schedules showBegin after a delay that grows
 * with order. showBegin pops the medal in at a fixed point, gotoSocket then tweens it back to its
 * saved local position, and showFinished shakes the screen, plays a sound and reveals the matching
 * shadow. finishShow jumps straight to that end state by killing the tween and cancelling the
 * wait, both of which share the key "show" plus the object's name.
 */
using UnityEngine;

public class MedalDisplay : MonoBehaviour {
	tk2dSprite img;
	TranslatorImage txt;
	Vector3 pos;
	Puppet pup;
	bool isBad;

	void Awake(){
		// The Puppet is looked up two levels up the hierarchy, so this object must sit under a
		// parent whose own parent carries one.
		pup = transform.parent.parent.GetComponent<Puppet>();
		img = transform.FindChild("image").GetComponent<tk2dSprite>();
		txt = transform.FindChild("text").GetComponent<TranslatorImage>();
		// This local position is where gotoSocket and finishShow put the medal back.
		pos = transform.localPosition;
	}
	
	internal void showMedal(){

	}

	internal void showMedal(System.Collections.Generic.List<string> list, int player = 0, int order = 0) {
		// Each step of order adds 65 to the delay, so order 2 waits 130 and order 0 waits 0.
		pup.WaitToDo(showBegin, order * 65, "show" + name, 0, true);

		string medalName;
		if(list.Count > 0){
			medalName = list[0];
			isBad = FPI.instance.isBad(medalName);
			// The used name is removed so the next call on the same list takes the following
			// medal. An empty list shows the "null" medal and leaves isBad as it was.
			list.Remove(medalName);
		} else {
			medalName = "null";
		}

		// Only the "shield?" medal has platform-specific sprites; every other medal uses the plain
		// name.
		if("medal_" + medalName == "medal_shield?"){
			switch (TranslatorImage.platform) {
			case "xbox":
				img.SetSprite("medal_" + medalName + "_xbox");
				break;
			case "ps4":
				img.SetSprite("medal_" + medalName + "_ps4");
				break;
			case "wiiu":
				img.SetSprite("medal_" + medalName + "_wiiu");
				break;
			default:
				img.SetSprite("medal_" + medalName);
				break;
			}
		} else {
			img.SetSprite("medal_" + medalName);
		}
		
		// "not human" has no title sprite, so its text renderer is turned off instead.
		if(medalName == "not human"){
			txt.renderer.enabled = false;
		} else{
			txt.SetSprite("medal_title_" + medalName);
			txt.renderer.enabled = true;
		}

		// Everything starts hidden, including the text just enabled; showBegin turns the renderers
		// back on when the delay ends.
		Renderer[] rs = GetComponentsInChildren<Renderer>();
		for( int i = rs.Length; i-- > 0; ){
			rs[i].enabled = false;
		}
	}
	
	void showBegin() {
		transform.localScale = new Vector3(0f, 0f, 1f);
		transform.position = new Vector3(640f, -360f, -300f);

		Renderer[] rs = GetComponentsInChildren<Renderer>();
		for( int i = rs.Length; i-- > 0; ){
			rs[i].enabled = true;
		}
		pup.Tween(transform, .2f, new Holoville.HOTween.TweenParms().
		                   Prop("localScale", new Vector3(1.5f, 1.5f, 1f)).
		                   OnComplete(gotoSocket).Ease(Holoville.HOTween.EaseType.EaseOutBack), "show" + name);
	}
	
	void gotoSocket(Holoville.HOTween.TweenEvent p_callbackData) {
		pup.Tween(transform, .25f, new Holoville.HOTween.TweenParms().
		                   Prop("localPosition", pos).
		                   Prop("localScale", new Vector3(1f, 1f, 1f)).
		                   Delay(.55f).
		                   Ease(Holoville.HOTween.EaseType.EaseInQuad).
		                   OnComplete(showFinished), "show" + name);
	}
	
	void showFinished(){
		FPI.shaker.shock(20, 4f, 4f, 8, .5f, 0);
		AudioController.Play("Dash_Impact");

		Renderer[] rs = transform.parent.FindChild("shadows/" + name).GetComponentsInChildren<Renderer>();
		for( int i = rs.Length; i-- > 0; ){
			rs[i].enabled = true;
		}
	}

	public void finishShow(){
		if(pup.GetTween("show" + name) != null)
			((Holoville.HOTween.Core.ABSTweenComponent)pup.GetTween("show" + name)).Kill();
		
		Renderer[] rs = GetComponentsInChildren<Renderer>();
		for( int i = rs.Length; i-- > 0; ){
			rs[i].enabled = true;
		}

		rs = transform.parent.FindChild("shadows/" + name).GetComponentsInChildren<Renderer>();
		for( int i = rs.Length; i-- > 0; ){
			rs[i].enabled = true;
		}
		
		pup.CancelWaitToDo("show" + name);
		transform.localScale = new Vector3(1f, 1f, 1f);
		transform.localPosition = pos;
	}
}

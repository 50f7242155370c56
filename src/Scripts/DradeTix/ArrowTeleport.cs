/*
 * Pooled arrow that slides 53 units in one direction while fading. ArrowTeleportGenerator sets
 * myDirection and fromTeleportOut, then broadcasts "readyToMoveArrow". moveMyArrow stops listening
 * and starts the fade and move tweens, and poolMe returns the arrow once the move ends. Exit-side
 * arrows can be cut short by the "fadeOutNowCauseSomeoneJustPopedOut" message.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class ArrowTeleport : MonoBehaviour {

	private Puppet pup;
	private tk2dSprite spr;
	private Pooled pool;
	private int instanceID;
	public int myDirection;
	public bool fromTeleportOut;

	/// <summary>
	/// Caches components and registers the persistent fade-out listener, then resets per-use state
	/// through similiInit.
	/// </summary>
	public void init() {
		pup = GetComponent<Puppet>();
		spr = GetComponent<tk2dSprite>();
		pool = GetComponent<Pooled>();
		instanceID = gameObject.GetInstanceID();
		pup.Listen("fadeOutNowCauseSomeoneJustPopedOut", onFadeOutNowCauseSomeoneJustPopedOut);
		similiInit();
	}
	public void similiInit() {
		fromTeleportOut = false;
		spr.color = new Color(1, 1, 1, 0);
		spr.scale = Vector3.one;
		// Listening is renewed on each reuse because moveMyArrow removes it after the first
		// broadcast.
		pup.Listen("readyToMoveArrow", moveMyArrow);
	}

	private void moveMyArrow(){
		pup.CancelListen("readyToMoveArrow", moveMyArrow);
		float movingDuration = 1.25f;
		float fadingDuration = 0.5f;


		// Exit arrows start opaque and fade over the last 0.5 of the 1.25 move (delay 0.75); other
		// arrows fade in over the first 0.5.
		if(fromTeleportOut) {
			spr.color = new Color(1, 1, 1, 1);
			pup.Tween(spr, fadingDuration, new TweenParms().Prop("color", new Color(1, 1, 1, 0)).Ease(EaseType.Linear).Delay(movingDuration - fadingDuration), "arrowPortalFading" + instanceID);
		} 
		else {
			pup.Tween(spr, fadingDuration, new TweenParms().Prop("color", new Color(1, 1, 1, 1)).Ease(EaseType.Linear), "arrowPortalFading" + instanceID);
		}
		pup.Tween(transform, movingDuration, new TweenParms().Prop("position", whereAmIGoing()).Ease(EaseType.Linear).OnComplete(poolMe), "arrowPortalMoving" + instanceID);

	}

	private Vector3 whereAmIGoing() {
		Vector3 newPosition = transform.position;
		// 0 is up, 1 right, 2 down and 3 left; any other value goes diagonally down-left.
		switch(myDirection) {
			case 0:
				newPosition.y += 53;
				break;
			case 1:
				newPosition.x += 53;
				break;
			case 2:
				newPosition.y -= 53;
				break;
			case 3:
				newPosition.x -= 53;
				break;
			default:
				newPosition.y -= 53;
				newPosition.x -= 53;
				break;
		}
		return newPosition;
	}

	public void onFadeOutNowCauseSomeoneJustPopedOut(){
		// Only exit-side arrows react; the pending fade is killed so it cannot run against the
		// quick 0.05 fade-out.
		if(! fromTeleportOut) {return;}
		if(pup.GetTween("arrowPortalFading" + instanceID) != null) {((ABSTweenComponent)pup.GetTween("arrowPortalFading" + instanceID)).Kill();}
		pup.Tween(spr, 0.05f, new TweenParms().Prop("color", new Color(1, 1, 1, 0)).Ease(EaseType.Linear).OnComplete(poolMe), "arrowPortalFadingRightNow" + instanceID);
	}

	void poolMe() {
		// Kills the move tween first so an arrow pooled by the quick fade-out does not keep
		// travelling.
		if(pup.GetTween("arrowPortalMoving" + instanceID) != null) {((ABSTweenComponent)pup.GetTween("arrowPortalMoving" + instanceID)).Kill();}
		pool.pool();
	}
}

/*
 * Animates a pulley tied to a MovingElement. Its beginClose event starts the pulley turning 6.66
 * degrees per update and plays opposite vine clips. Its endClose event stops both. Both turning
 * directions use the one update tag, which stop sets to null.
 */
using UnityEngine;
using Holoville.HOTween;

public class Poulie : MonoBehaviour {
	Transform poulie;
	Puppet pup;
	tk2dSpriteAnimator leftVine;
	tk2dSpriteAnimator rightVine;
	public MovingElement linkedWith;
	// Use this for initialization
	void Start () {
		poulie = transform.FindChild ("poulie");
		pup = GetComponent<Puppet> ();
		leftVine = transform.FindChild ("leftVine").GetComponent <tk2dSpriteAnimator>();
		rightVine = transform.FindChild ("rightVine").GetComponent <tk2dSpriteAnimator>();
		// linkedWith must be assigned before Start runs, because it is used here without a check.
		linkedWith.caller.Listen ("beginClose", goLeft);
		linkedWith.caller.Listen ("endClose", stop);
	}

	public void goLeft(){
		pup.SetUpdate (updateLeft, "update");
		leftVine.Play("goDown");
		rightVine.Play("goUp");

	}

	void updateLeft(){
		poulie.Rotate (new Vector3(0, 0, 6.66f));			
	}

	public void goRight(){
		pup.SetUpdate (updateRight, "update");
		leftVine.Play("goUp");
		rightVine.Play("goDown");

	}

	void updateRight(){	
		poulie.Rotate (new Vector3 (0, 0, -6.66f));	
	}


	public void stop(){
		pup.SetUpdate (null, "update");
		leftVine.Stop ();
		rightVine.Stop ();
	}


}

/*
 * Plays the named sound through AudioController, but only on non-instant calls.
 */
using UnityEngine;

public class ReactionSound : UIReaction{
	
	[SerializeField]string sound;	
	
	
	void Awake()
	{
		overrideBaseBehavior = false;
	}

	public override void onCalled(GameObject go, bool instant)
	{
		if(!instant)
		{
			AudioController.Play(sound);
		}
	}
}

/*
 * Plays an idle clip until the global "GameNearEnd" event. The horn then shakes the camera, shakes
 * it harder 25 later and plays its breaking clip.
 */
using UnityEngine;

public class BgAnimVolcanoHornBreaker : MonoBehaviour 
{
	private Puppet pup;
	private tk2dSpriteAnimator sprAnimator;
	
	static System.Action dc;
	
	private void Awake()
	{
		pup = GetComponent<Puppet>();
		sprAnimator = GetComponent<tk2dSpriteAnimator>();
		GameMaster.caller.Listen("GameNearEnd", breakApart);
	}
	
	void Start()
	{
		sprAnimator.Play("idle");
	}

	void breakApart()
	{
		GameMaster.camShaker.shake (5, 0, 3, 8, 0.8f);
		pup.WaitToDo(delegate() 
		             { 
					GameMaster.camShaker.shake (15, 0, 3, 8, 0.8f);
				}, 25); 

		sprAnimator.Play("breakInMilleMorceaux");
	}
}

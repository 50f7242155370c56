/*
 * An egg variant of the orb spawns an "EggFollower" on touch and, instead of being destroyed,
 * deactivates and later regrows. Assigning timer a value at or below zero makes the current
 * follower explode for MainChar.theOneWithTheGoat and schedules growBack. growBack reactivates the
 * egg, scales it up from zero with its collider off and resets the timer. Awake here does not call
 * Orb.Awake.
 */
using UnityEngine;

public class OrbEgg : Orb 
{
	public static OrbEgg inst;
	
	private Puppet pup;
	/// <summary>
	/// Starting and reset value; growBack writes the field directly, skipping the setter check.
	/// </summary>
	private float _timer = 1200f;
	public float timer
	{
		get
		{
			return _timer;
		}
		set
		{
			_timer = value;
			// Checked on every assignment through the property.
			if(_timer <= 0f)
			{
				explodeInPoints();
			}
		}
	}
	
	private void explodeInPoints()
	{
		FollowingGoat.instance.myMaster = MainChar.theOneWithTheGoat;
		FollowingGoat.instance.explodeInPoints();
		pup.WaitToDo(growBack, 120);
	}
	
	private void growBack()
	{
		gameObject.SetActive(true);
		// The collider stays off until the scale-up tween completes and canCol re-enables it.
		collider.enabled = false;
		transform.localScale = new Vector3();
		pup.Tween(transform, 1f, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(1f,1f,1f)).OnComplete(canCol), "grow");
		_timer = 1200f;
	}
	
	private void canCol()
	{
		collider.enabled = true;
	}
	
	private void Awake() 
	{
		inst = this;
		pup = GetComponent<Puppet>();
	}

	protected override void collect(MonoBehaviour toucher)
	{
		MainChar mainChar = (MainChar)toucher;
		
		GameObject goatInstance;
		
		if(FollowingGoat.instance == null)
		{
			goatInstance = Pooled.instantiate("EggFollower");
			goatInstance.GetComponent<FollowingGoat>().fake = false;
		}
		else
		{
			return;
		}
	
		goatInstance.transform.position = transform.position;
		mainChar.AcquireGoat(goatInstance.GetComponent<FollowingGoat>());
		
		AudioController.Play("Goat_Steal");
		
		// Deactivated rather than destroyed, so growBack can reactivate it and inst stays set.
		gameObject.SetActive(false);
		GameMaster.caller.Call("startPower");
	}
	
	private void OnDestroy() 
	{
		inst = null;
	}
}

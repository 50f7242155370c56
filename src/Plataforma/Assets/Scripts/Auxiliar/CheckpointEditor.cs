/*
 * Holds the editable settings of one movement step and turns them into a runtime Checkpoint and a
 * list label. getNameForList compares this step with the previous one. Through translateString and
 * rotateString it also sets the moves and rotates flags on both this object and its homologue, so
 * it must run before cloneToHomologue for those flags to be current. A target transform and a
 * stored position stand in for each other, and defVector marks that no position was ever set.
 */
using UnityEngine;
using System;

[Serializable]
public class CheckpointEditor
{
	public bool thereIsChange;

	[SerializeField]
	public int step;
	public bool changedOrder;

	public float shockRumbleTime = .75f;

	[SerializeField]
	Transform _target;
	
	public Vector3 unitarget
	{
		get { return target ? target.localPosition : targetPos; }
	}
	public string name2
	{
		get {
			if(target)
				return target.name;
			if(_targetPos != defVector)
				return targetPos.ToString();
			else
				return "(NO TARGET)";
		}
	}

	public Transform target
	{
		get { return _target; }
		set
		{
			// Clearing the target keeps its last local position, so the step still has a
			// destination.
			if(!value && _target)
			{
				targetPos = _target.localPosition;
			}

			_target = value;
		}
	}

	[SerializeField]
	Vector3 _targetPos = defVector;
	public Vector3 targetPos
	{
		get {
			if(_targetPos == defVector)
				return new Vector3(0, 0, 0);
			else
				return _targetPos;
		}
		set {
			// Assigning zero before any real position keeps the unset marker, so name2 still
			// reports no target.
			if(_targetPos == defVector && value == new Vector3(0, 0, 0))
				return;
			
			_targetPos = value;
			// Setting a position that differs from the target's own local position detaches the
			// target.
			if(_target && _target.localPosition != value)
				_target = null;
		}
	}

	public bool hasRumble;
	public Vector3 rumble = new Vector3(2, 2, 7);
	
	static Vector3 defVector = new Vector3(-111111111, -111111111, -111111111);

	public float rotation;

	public float time = 1;

	public bool stopHere;

	public Holoville.HOTween.EaseType easing;

	public string evnt = string.Empty;

	[SerializeField]
	Checkpoint homologue;
	
	bool rotates;
	bool moves;

	public Checkpoint cloneToHomologue()
	{
		if(homologue == null)
			homologue = new Checkpoint();
		
		homologue.time = time;
		homologue.easing = easing;
		homologue.rotation = rotation;
		
		if(hasRumble)
		{
			homologue.rumble = rumble;
			// Multiplies the seconds by 60 and truncates: the default 0.75 gives 45.
			homologue.shockTime = (int)(shockRumbleTime*60);
		}
		else
		{
			homologue.rumble = new Vector3();
			homologue.shockTime = 0;
		}
		
		homologue.stopHere = stopHere;
		
		homologue.rotates = rotates;
		homologue.moves = moves;

		homologue.evnt = evnt;
		
		if(target)
		{
			CheckpointTarget ct = target.GetComponent<CheckpointTarget>();
			// Only targets with willMove set survive their own Awake, so any other target is
			// reduced to its position here.
			if(ct && ct.willMove)
			{
				homologue.target = target;
				homologue.targetPos = unitarget;
			}
			else
				homologue.targetPos = unitarget;
		}
		else
			homologue.targetPos = unitarget;
		
		return homologue;
	}
	
	public string getNameForList(CheckpointEditor last, MovingElement tar, float totalTime = 0)
	{
		Vector3 lastRumble;
		Vector3 lastTarget;
		float lastRotation;
		
		if(last != null)
		{
			// A previous rumble counts only when it was continuous (shockRumbleTime 0); otherwise
			// the comparison starts from no rumble.
			if(last.shockRumbleTime == 0 && last.hasRumble)
				lastRumble = last.rumble; 
			else
				lastRumble = new Vector3();
			
			lastTarget = last.unitarget;
			lastRotation = last.rotation;
		}
		else
		{
			lastRumble = new Vector3();
			// For the first entry, the comparison is against the moving element's current local
			// position and z rotation.
			lastTarget = tar.transform.localPosition;
			lastRotation = tar.transform.localRotation.eulerAngles.z;
		}
		
		Vector3 rumbleNow = rumble;
		if(!hasRumble)
			rumbleNow = new Vector3();
		
		thereIsChange = lastTarget != unitarget || lastRotation != rotation || lastRumble != rumbleNow;
		
		string translate = translateString(lastTarget != unitarget);
		
		// The first part that is not empty gets a capital letter and later parts get a leading
		// comma, as in "To Door, rotate to 90".
		string rotate = rotateString(lastRotation != rotation, translate == string.Empty);
		
		string rum = rumbleString(lastRumble, translate == string.Empty && rotate == string.Empty);
		
		string shock = shockRumbleTime > 0 && rumbleNow != new Vector3() ? "(shock)" : string.Empty;
		
		string stop = stopHere ? " - STOP" : string.Empty;
		
		if(step == 0)
			return "Start at " + name2 + " Rotation: " + rotation;
		else if(thereIsChange)
			return step + ": " + time.ToString("F2") + " [" + totalTime.ToString("F2") + "] sec - " + translate + rotate + rum + shock + stop + (evnt == string.Empty ? string.Empty : " EVENT: " + evnt);
		else
			return step + ": " + time.ToString("F2") + " [" + totalTime.ToString("F2") + "] sec - Stay" + stop + (evnt == string.Empty ? string.Empty : " EVENT: " + evnt);
	}
	
	public string name
	{
		get {
			return step + ": To " + name2 + " in " + time + " sec" + (stopHere ? " - STOP" : string.Empty) + (evnt == string.Empty ? string.Empty : " EVENT: " + evnt);
		}
	}
	
	
	string translateString(bool translates)
	{
		if(translates)
		{
			// Writes through to homologue, which must already exist.
			homologue.moves = moves = true;
			return "To " + name2;
		}
		else
		{
			homologue.moves = moves = false;
			return string.Empty;
		}
	}
	
	string rotateString(bool rotates, bool first)
	{
		if(rotates)
		{
			string pre = string.Empty;
			if(first)
				pre = "R";
			else
				pre = ", r";
			
			homologue.rotates = this.rotates = true;
			return pre + "otate to " + rotation;
		}
		else
		{
			homologue.rotates = this.rotates = false;
			return string.Empty;
		}
	}
	
	string rumbleString(Vector3 lastRumble, bool first)
	{
		Vector3 rumbleNow = rumble;
		if(!hasRumble)
			rumbleNow = new Vector3();
		
		string pre = string.Empty;
		
		// Shock rumbles get no text here; the "(shock)" tag covers them.
		if(shockRumbleTime > 0)
			return string.Empty;
		
		// Only x and y decide whether a rumble is on, so a change in z alone while x and y stay
		// zero is ignored.
		bool thereIsChange = lastRumble != rumbleNow && ((Vector2)rumbleNow != new Vector2() || (Vector2)lastRumble != new Vector2());
		
		if(thereIsChange)
		{
			if((Vector2)rumbleNow == new Vector2())
			{
				if(first)
					pre = "S";
				else
					pre = ", s";
				return pre + "top rumbling";
			}
			else if((Vector2)lastRumble == new Vector2())
			{
				if(first)
					pre = "S";
				else
					pre = ", s";
				return pre + "tart rumbling";
			}
			else
			{
				if(first)
					pre = "Rumble";
				else
					pre = ", rumble";
				
				
				bool either = false;
				
				// For example, last (2,2,7) and now (3,2,5) with first set give "Rumble stronger
				// and slower".
				if(rumbleNow.x > lastRumble.x || rumbleNow.y > lastRumble.y)
				{
					either = true;
					pre += " stronger";
				}
				else if(rumbleNow.x < lastRumble.x || rumbleNow.y < lastRumble.y)
				{
					either = true;
					pre += " weaker";
				}
				
				if(rumbleNow.z > lastRumble.z)
				{
					if(either)
						pre += " and";
					pre += " faster";
				}
				else if(rumbleNow.z < lastRumble.z)
				{
					if(either)
						pre += " and";
					pre += " slower";
				}
				
				return pre;
			}
		}
		
		return string.Empty;
	}
}

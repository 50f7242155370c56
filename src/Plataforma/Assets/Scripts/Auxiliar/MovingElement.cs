using UnityEngine;
using Holoville.HOTween;

// Moves its object through its checkpoints, leg after leg (a leg takes the time and easing of the checkpoint
// at its far end in the list), looping at the ends. On reaching a checkpoint it jolts the camera if the
// checkpoint has a shock (a rumble without shock shakes it during the leg), Calls the checkpoint's event on
// its caller and, if stopHere, waits there for a switch: switchState(1) goes on forward, or backward when
// currentReaction is Backward; switchState(-1) goes the other way.
[RequireComponent(typeof(Puppet))]
public class MovingElement : MonoBehaviour
{
	[System.NonSerialized]
	public Caller caller = new Caller();
	public MovingElementReaction currentReaction;
	public CheckpointEditor[] checkpoints;

	Checkpoint[] points;
	Puppet pup;
	int from;
	int to;
	int dir = 1;
	bool moving;
	bool started;

	void Awake()
	{
		pup = GetComponent<Puppet>();
		points = new Checkpoint[checkpoints.Length];
		int i = points.Length;
		while(i-- > 0)
			points[i] = checkpoints[i].cloneToHomologue();
	}

	void Start()
	{
		if(!started && points.Length > 1 && !points[0].stopHere)
			next();
	}

	public void switchState(int state)
	{
		if(state == 0 || points.Length < 2)
			return;
		int d = (state > 0) == (currentReaction != MovingElementReaction.Backward) ? 1 : -1;
		if(!moving)
		{
			dir = d;
			next();
		}
		else if(d != dir)
		{
			dir = d;
			int t = to;
			to = from;
			from = t;
			go(points[Mathf.Max(from, to)].time);
		}
	}

	// goes to where it is `time` seconds after setting off from the first checkpoint
	public void moveTo(float time)
	{
		float total = 0;
		int i = points.Length;
		while(i-- > 1)
			total += points[i].time;
		if(total <= 0)
			return;
		time %= total;
		started = true;
		dir = 1;
		to = 1;
		while(to < points.Length - 1 && time >= points[to].time)
		{
			time -= points[to].time;
			to++;
		}
		from = to - 1;
		float t = points[to].time > 0 ? time / points[to].time : 1;
		transform.localPosition = Vector3.Lerp(position(points[from]), position(points[to]), t);
		transform.localRotation = Quaternion.Euler(0, 0, Mathf.Lerp(points[from].rotation, points[to].rotation, t));
		go(points[to].time - time);
	}

	void next()
	{
		started = true;
		from = to;
		to = from + dir;
		if(to >= points.Length || to < 0)
		{
			from = dir > 0 ? 0 : points.Length - 1;
			to = from + dir;
			transform.localPosition = position(points[from]);
			transform.localRotation = Quaternion.Euler(0, 0, points[from].rotation);
		}
		go(points[Mathf.Max(from, to)].time);
	}

	void go(float duration)
	{
		Checkpoint c = points[to];
		moving = true;
		if(c.shockTime == 0 && c.rumble != Vector3.zero)
			GameMaster.camShaker.shake((int)(duration * 60), c.rumble.x, c.rumble.y, (int)c.rumble.z, .8f);
		pup.Tween(transform, duration, new TweenParms().Prop("localPosition", position(c)).Prop("localRotation", new Vector3(0, 0, c.rotation)).Ease(points[Mathf.Max(from, to)].easing).OnComplete(arrive), "move");
	}

	void arrive()
	{
		moving = false;
		Checkpoint c = points[to];
		if(c.shockTime > 0)
			GameMaster.camShaker.shock(c.shockTime, c.rumble.x, c.rumble.y, (int)c.rumble.z, .5f);
		if(!string.IsNullOrEmpty(c.evnt))
			caller.Call(c.evnt);
		if(!c.stopHere)
			next();
	}

	static Vector3 position(Checkpoint c)
	{
		return c.target != null ? c.target.localPosition : c.targetPos;
	}
}

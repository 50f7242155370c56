/*
 * Gives an object a place in the AI path graph. On appear it registers with the nearest visible
 * path node, and a 0.1-second polling coroutine picks that node again whenever the object moves or
 * the node's status changes. The node holds this object's two interest values through registerMe
 * and unregisterMe, so every change re-registers it. Objects flagged through propagateMe sit in a
 * shared static list, and the static propagate pushes each listed object's interest through the
 * graph from its node.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AIidentifier : MonoBehaviour
{
	public string type;
	public bool available = true;
	public bool ready = true;

	[SerializeField]
	private float _interestWithGoat;
	[SerializeField]
	private float _interestWithoutGoat;

	/// <summary>
	/// Unregisters before storing and registers again afterwards so the node never holds this
	/// object under an old value; while not appeared, the object stays unregistered.
	/// </summary>
	public float interestWithGoat
	{
		get { return _interestWithGoat; }
		set
		{
			if(value != _interestWithGoat)
			{
				if(myNode != null)
				{
					myNode.unregisterMe(this);

					_interestWithGoat = value;
					if(appeared)
						myNode.registerMe(this);
				}
				else
					_interestWithGoat = value;
			}
		}
	}

	public float interestWithoutGoat
	{
		get { return _interestWithoutGoat; }
		// The equality check applies only when a node is set; without a node the value is always
		// stored.
		set
		{
			if(myNode != null)
			{
				if(value != _interestWithoutGoat)
				{
					myNode.unregisterMe(this);

					_interestWithoutGoat = value;
					if(appeared)
						myNode.registerMe(this);
				}
			}
			else
				_interestWithoutGoat = value;
		}
	}

	public float propagatedInterestWithoutGoat = 0, propagatedInterestWithGoat = 0;
	private static List<AIidentifier> propagating = new List<AIidentifier>();
	public Transform trans;
	public int currentPriority;
	Vector3 lastPos;
	int lastNodeStatus;
	public AIPathNode myNode;
	protected Ray ray;
	public bool isNode = false;
	public float interest = 0;
	public bool inPath;
	public bool isTeleportEntry;
	public NodeLink _myTeleportOut;

	public NodeLink myTeleportOut
	{
		// Drops the link once its node is null, so callers get null instead of a link to a missing
		// node.
		get {
			if(_myTeleportOut != null)
				if(_myTeleportOut.node == null)
					_myTeleportOut = null; 
			return _myTeleportOut; 
		}
		set { _myTeleportOut = value; }
	}


	public bool teleportOut;
	public Transform myblock;
	public bool appeared;
	bool _propagates;

	/// <summary>
	/// Write-only. It adds this object to the static list or removes it only when the value
	/// changes, and the Contains checks keep it listed at most once.
	/// </summary>
	public bool propagateMe
	{
		set
		{
			if(value == _propagates)
				return;
			_propagates = value;

			if(value)
			{
				if(!propagating.Contains(this))
					propagating.Add(this);
			}
			else
			{
				if(propagating.Contains(this))
					propagating.Remove(this);
			}
		}
	}

	protected bool testing = false;

	[SerializeField]
	bool incrementMyInterest = false;
	float startingInterest;
	public bool stopsTheGoat = false;
	public MainChar myChar;
	private bool hasCoroutine;
	
	protected virtual void Awake()
	{
		trans = transform;
		// Captured here so that appear can reset the growing interest back to it.
		startingInterest = interestWithoutGoat;
	}
	
	protected virtual void Start ()
	{
		ray = new Ray();
		
		// Without the path-node arrays there is nothing to register with, so appear is left for a
		// later call.
		if(AIPathNode.nodes0 != null)
			appear();
	}
	
	IEnumerator DoCheck()
	{
		while (appeared)
		{
			if(enabled)
			{
				if(lastPos != trans.position || myNode == null || myNode.status != lastNodeStatus)
				{
					checkNode();
					
					lastPos = trans.position;
					if(myNode != null)
						lastNodeStatus = myNode.status;
				}
				
				// Adds 0.5 per tick, about 5 per second, and each step re-registers through the
				// property setter.
				if(incrementMyInterest)
					interestWithoutGoat += 0.5f;
			}
			
			yield return new WaitForSeconds(0.1f); 
		}
	}
	
	public virtual void startLinkInfos(AIPathNode ultimateNode, AIPathInCalc pathSoFar, int nodeOrder, bool hasTheGoat, bool theOneWhoKnocks, bool hasTHEgoat)
	{
	}
	
	void OnDrawGizmos ()
	{
	}
	
	/// <summary>
	/// Every node's propagated values are cleared first so that values from earlier runs do not
	/// pile up before each listed object pushes its own.
	/// </summary>
	public static void propagate()
	{
		if(AIPathNode.nodes0 == null)
			return;
		
		int i = AIPathNode.nodes0.Length;
		while(i-- > 0)
			AIPathNode.nodes0[i].resetPropagation();
		
		i = propagating.Count;
		while(i-- > 0)
			propagating[i].startPropagation();
		
		GameMaster.caller.Call("propagate");
	} 
	
	internal void resetPropagation()
	{
		propagatedInterestWithGoat = propagatedInterestWithoutGoat = 0;
	}
	
	private void startPropagation()
	{
		// An object with no node borrows one just for this push and is set back to no node
		// afterwards.
		bool changed = myNode != null;
		if(myNode == null)
			checkNode();
		if(myNode != null)
			myNode.propagateToNextNodes(interestWithGoat, interestWithoutGoat, new Dictionary<AIPathNode, Vector2>(), 800, 800);
		if(!changed)
			myNode = null;
	}
	
	public virtual void appear()
	{
		if(!appeared)
		{
			if(AIPathNode.nodes0 == null)
				return;
			
			if(incrementMyInterest)
				interestWithoutGoat = startingInterest;
			
			// Setting false and then true leaves the object listed once, with _propagates still
			// true.
			if(_propagates)
			{
				if(!propagating.Contains(this))
					propagating.Add(this);
				
				propagateMe = false;
				propagateMe = true;
			}
			
			appeared = true;
			
			checkNode();
			
			StartCoroutine(DoCheck());
			
			sortInitial();
			
			MainCharAI.addIdentifier(this);
		}
	}
	
	public virtual void disappear()
	{
		if(appeared)
		{
			if(_propagates)
				propagating.Remove(this);
			
			appeared = false;
			if(myNode != null)
			{
				myNode.unregisterMe(this);
			}
			
			MainCharAI.removeIdentifier(this);
		}
	}
	
	public virtual AIPathNodeInfoInCalc getBestNode(AIPathNode ultimateNode, AIPathInCalc pathSoFar, AIidentifier ultimateGoal = null, bool hasTheGoat = false, bool theOneWhoKnocks = false, bool hasTHEgoat = false)
	{
		return null;
	}
	
	public void sortInitial()
	{
		System.Array.Sort(AIPathNode.nodes, compare);
		System.Array.Sort(AIPathNode.nodes0, compare);
	}
	
	/// <summary>
	/// Squared distances are cast to int before subtracting, so 2.3 and 2.9 both become 2 and
	/// compare as equal.
	/// </summary>
	int compare(AIidentifier x, AIidentifier y)
	{
		return DistWithMe(x) - DistWithMe(y);
	}
	
	/// <summary>
	/// Sorts the farthest nodes first (y minus x), so the backward walk in checkNode tries the
	/// nearest nodes first. With myChar set, distance is measured from a point ahead along its
	/// velocity: vX 0.2 puts that point 3 units ahead.
	/// </summary>
	int compare2(AIPathNode x, AIPathNode y)
	{
		if(myChar != null)
			return DistWithMe(y, new Vector2(myChar.vX * 15, myChar.vY * 15)) - DistWithMe(x, new Vector2(myChar.vX * 15, myChar.vY * 15));
		else
			return DistWithMe(y) - DistWithMe(x);
	}
	
	public void checkNode()
	{
		int max = AIPathNode.nodes.Length - 1;
		AIPathNode[] nodes = AIPathNode.nodes0;
		
		System.Array.Sort(nodes, compare2);
		
		if(nodes != null && trans != null)
		{
			AIPathNode thisNoda;
			int i = nodes.Length;
			while(i-- > 0)
			{
				thisNoda = nodes[i];
				// Takes the first node that is in sight, available and not a teleport exit; if
				// none qualifies, the current node is kept.
				if(checkIfSeesItem(thisNoda.trans) && !thisNoda.teleportOut && thisNoda.available)
				{
					if(myNode != thisNoda)
					{
						if(myNode != null)
							myNode.unregisterMe(this);
						
						thisNoda.registerMe(this);
					}
					myNode = thisNoda;
					break;
				}
			}
		}
	}
	
	int DistWithMe(AIPathNode node, Vector2 decal)
	{
		Vector3 distWithMe2 =  trans.position + (Vector3)decal;
		return (int)(node.trans.position - distWithMe2).sqrMagnitude;
	}
	
	public virtual void beginPathfindingSession()
	{
	}
	
	int DistWithMe(AIidentifier node)
	{
		return (int)(node.trans.position - trans.position).sqrMagnitude;
	}
	
	int compareDistance (AIPathNode x, AIPathNode y) 
	{
		return (int)((x.trans.position - trans.position).sqrMagnitude - (y.trans.position - trans.position).sqrMagnitude);
	}

	protected bool checkIfSeesItem(Transform nodeTrans, Vector2 diff, float magnitude, bool hasTheGoat = false, bool isTheOneWithTHEgoat = false)
	{
		ray.origin = trans.position;
		diff = trans.position - nodeTrans.position;
		ray.direction = -diff.normalized;

		RaycastHit hitt = new RaycastHit();
		if(isTheOneWithTHEgoat)
			Physics.Raycast(ray, out hitt, magnitude, 294912); //32768 + 262144
		else
			Physics.Raycast(ray, out hitt, magnitude, 32768);
		
		// A missed ray leaves hitt at its default with a zero normal, so it counts as seen before
		// hitt.transform is read. Because && binds tighter than ||, the named objects count as
		// see-through only when hasTheGoat is false.
		return hitt.normal == Vector3.zero || hitt.transform == nodeTrans || (hitt.transform.name == "Destructible_strong" || hitt.transform.name == "Destructible_strong2" || hitt.transform.name == "PowerBox(Clone)") && !hasTheGoat;
	}
	
	protected bool checkIfSeesItem(Transform nodeTrans, bool hasTheGoat = false, bool isTheOneWithTHEgoat = false, bool initial = false)
	{
		ray.origin = trans.position;
		// Casting to Vector2 drops z, so the ray runs in the XY plane and stops at the node's
		// distance, ignoring anything beyond it.
		Vector2 diff = trans.position - nodeTrans.position;
		ray.direction = -diff.normalized;
		
		RaycastHit hitt = new RaycastHit();
		if(isTheOneWithTHEgoat)
			Physics.Raycast(ray, out hitt, diff.magnitude, 294912); //32768 + 262144
		else
			Physics.Raycast(ray, out hitt, diff.magnitude, 32768);
		
		// With initial set, Destructible_strong2 blocks sight even when hasTheGoat is false.
		return hitt.normal == Vector3.zero || hitt.transform == nodeTrans || (hitt.transform.name == "Destructible_strong" || (hitt.transform.name == "Destructible_strong2" && !initial) || hitt.transform.name == "PowerBox(Clone)") && !hasTheGoat;
	}
	
	void OnDestroy()
	{
		// Forcing appeared to true makes disappear unregister this object even if it never
		// appeared.
		appeared = true;
		disappear();
		
		StopCoroutine("DoCheck");
	}
}

/*
 * Builds and queries a 2D waypoint graph for AI pathfinding. Each non-AI node adds itself and its
 * links to static construction lists in Awake. The first Start then freezes them into the shared
 * arrays nodes, nodes0 and linksToCheck, and starts line-of-sight checks that mark links available
 * or blocked. A search calls beginPathfinding, then walks the graph with getBestNode, which scores
 * each node's links in startLinkInfos. AIPathInCalc records the chosen link infos and the untried
 * alternatives so a search can branch back to an earlier depth. propagateToNextNodes spreads
 * interest values along links, and reset clears all static state before a new scene builds it
 * again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


[System.Serializable]
public class AIPathNode : AIidentifier {
	public int status;
	/// <summary>
	/// Shared by every node; it is only valid after the first Start has copied the construction
	/// lists into it.
	/// </summary>
	public static AIidentifier[] nodes;
	public static AIPathNode[] nodes0;
	/// <summary>
	/// Makes only the first node's Start freeze the static arrays; reset clears it again.
	/// </summary>
	private static bool nodesDone = false;
	[HideInInspector]public List<AIidentifier> listOfPointsOfInterest;
	
	[HideInInspector]public NodeLink[] links;
	[HideInInspector]public NodeLink[] severedLinks;
	/// <summary>
	/// Per-search scores for this node's usable links; null means they have not been computed in
	/// the current session.
	/// </summary>
	[HideInInspector]private AIPathNodeInfoInCalc[] linkInfos;
	public bool isAI;
	private static List<AIidentifier> nodesConstruct = new List<AIidentifier>();
	private static List<AIPathNode> nodesConstruct0 = new List<AIPathNode>();
	
	[HideInInspector]private AIPathNode[] stoppedNodes;
	
	private static NodeLink[] linksToCheck;
	/// <summary>
	/// Phase counter for checkLinksToCheck; it cycles 6, 5, …, 0 and then back to 6.
	/// </summary>
	private static int linkCheckMult;
	private static List<NodeLink> linksToCheckConstruct = new List<NodeLink>();
	/// <summary>
	/// The scored info of this node's teleport link, if the last startLinkInfos produced one.
	/// </summary>
	private AIPathNodeInfoInCalc linkInfosTeleport;
	
	
	protected override void Awake () {
		base.Awake();
		trans = transform;
		DashReacter dashy = null;
		if(isAI == false){
			// On this level a node's block is found by raycast in checkBlock instead of through
			// its parent, so that work is deferred.
			if(FPI.currentInfo.systemName == "level_03_mine")
			{
				PuppetMaster.WaitToDo(new Action(checkBlock),10, ActiveState.Play, 0, false);
			}
			else if (trans.parent)
			{
				dashy = trans.parent.GetComponent<DashReacter>();
				if(dashy)
				{
					myblock = dashy.transform;
					dashy.myNode = this;
				}
				GoatGate gate = trans.parent.GetComponentInChildren<GoatGate>();
				if(gate)
				{
					gate.myNode = this;
				}
			}
			
			nodesConstruct.Add(this);
			nodesConstruct0.Add(this);
			int i = links.Length;
			myTeleportOut = null;
			while(i-- > 0)
			{
				NodeLink nok = links[i];
				nok.startNode = this;
				if(nok.teleportLink && nok.node != null)
				{
					// A teleport link gets a fixed cost of 10, so a search treats it as a short
					// hop whatever the real gap is.
					nok.distance = 10f;
					isTeleportEntry = true;
					myTeleportOut = nok;
				}
				// realDistance keeps the unpenalised cost; checkBlock adds to distance on top of
				// it, removeBlock restores it, and the link raycasts use it as their length.
				nok.realDistance = nok.distance;
				linksToCheckConstruct.Add(nok);
			}
			
			listOfPointsOfInterest = new List<AIidentifier>();
			isNode = true;
		}
	}
	
	void OnDrawGizmos(){
		if(isAI == false){
			if(links != null)
			{
				int i = links.Length;
				while(i-- > 0)
				{
					if(links[i].node != null)
					{
						if(links[i].available)
						{
							Gizmos.color = new Color(1f, 1f, 1f, 1f);
						}else
						{
							Gizmos.color = new Color(1f, 0f, 0f, 1f);
						}
						Gizmos.DrawLine(transform.position, Vector3.Lerp(transform.position, links[i].node.transform.position, .5f));
					}
					else
					{
						List<NodeLink> liss = new List<NodeLink>(links);
						liss.Remove(links[i]);
						links = liss.ToArray();
					}
				}
			}
			
			Gizmos.DrawIcon(transform.position, "target.png", false);
		}
		
		TextGizmo.Draw(transform.position, (((interestWithGoat+propagatedInterestWithGoat) < 0)? "m": string.Empty) + Mathf.Round((interestWithGoat+propagatedInterestWithGoat)).ToString());
		TextGizmo.Draw(transform.position + new Vector3(0,-10,0), (((interestWithoutGoat+propagatedInterestWithoutGoat) < 0)? "m": string.Empty) + Mathf.Round((interestWithoutGoat+propagatedInterestWithoutGoat)).ToString());
	}
	
	private void checkBlock()
	{
		RaycastHit hit;
		// Casts from 110 units behind the node along +z for at most 80 units, against layer 15
		// only; a DashReacter hit makes that block the node's parent.
		if(Physics.Raycast(new Ray(transform.position - new Vector3(0, 0, 110), Vector3.forward), out hit, 80, 1<<15))
		{
			if(hit.collider.GetComponent<DashReacter>())
			{
				transform.parent = hit.collider.transform;
			}
		}
		DashReacter dashy = null;
		if(trans.parent)
		{
			dashy = trans.parent.GetComponent<DashReacter>();
			if(dashy)
			{
				myblock = dashy.transform;
				int i = links.Length;
				while(i-- > 0)
				{
					NodeLink nok = links[i];
					// A blocked node's links cost a random 250 to 450 extra, so searches prefer
					// routes around the block until removeBlock resets them.
					nok.distance = nok.realDistance + UnityEngine.Random.Range(250f, 450f);
				}
				dashy.myNode = this;
			}
			GoatGate gate = trans.parent.GetComponentInChildren<GoatGate>();
			if(gate)
			{
				gate.myNode = this;
			}
		}
	}
	
	public void removeBlock()
	{
		trans.parent = null;
		myblock = null;
		int i = links.Length;
		while(i-- > 0)
		{
			NodeLink nok = links[i];
			nok.distance = nok.realDistance;
		}
	}
	
	protected override void Start () {
		if(isAI == false){
			// This is a shallow copy, so the NodeLink objects are still the ones held in
			// linksToCheck, and availability changes still reach this node.
			links = (NodeLink[]) links.Clone();
			if(!nodesDone){
				nodesDone = true;
				nodes = nodesConstruct.ToArray();
				nodes0 = nodesConstruct0.ToArray();
				linksToCheck = linksToCheckConstruct.ToArray();
				if(linksToCheck.Length > 0)
				{
					if(FPI.currentInfo.systemName != "level_03_mine")
					{
						PuppetMaster.SetUpdate(new Action(checkLinksToCheck), "checkLinks");
					}
					else
					{
						// On this level every link is checked once at startup instead of being
						// registered as a repeating update.
						checkLinksToCheck2();
					}
				}
			}
			MainCharAI.addIdentifier(this);
		}else{
			// AI nodes do not join the static graph; their base Start is deferred through their
			// Puppet.
			GetComponent<Puppet>().WaitToDo(new Action(base.Start), 1);
		}
		if(myTeleportOut != null && myTeleportOut.node != null)
		{
			return;
		}
		else
		{
			myTeleportOut = null;
		}
	}
	
	/// <summary>
	/// Checks about a sixth of the links per call. With 20 links and phase 6, i runs 13, 7, 1; with
	/// phase 0 it runs 19, 13, 7, 1. Every index is covered within one seven-call cycle.
	/// </summary>
	private static void checkLinksToCheck()
	{
		if((linkCheckMult -= 1) < 0)
		{
			linkCheckMult = 6;
		}
		Ray ray;
		ray = new Ray();
		for(int i = linksToCheck.Length -linkCheckMult -1; i >= 0; i -= 6)
		{
			NodeLink nok = linksToCheck[i];
			ray.origin = nok.startNode.trans.position;
			// angle points from the target node back to the start node, so its negation aims the
			// ray at the target.
			ray.direction = -nok.angle;
			RaycastHit hit;
			hit = new RaycastHit();
			bool wasHit = Physics.Raycast(ray, out hit, nok.realDistance, 1<<15);
			// Hitting the target node's own block does not block the link, except for a block
			// named "Destructible_strong2". The null check keeps a miss, where hit.transform is
			// null, from counting as an own-block hit for an unblocked node.
			bool hitsItsOwnBlock = (hit.transform == nok.node.myblock && nok.node.myblock != null);
			if(hitsItsOwnBlock && nok.node.myblock.name == "Destructible_strong2")
			{
				hitsItsOwnBlock = false;
			}
			if(!nok.node.isTeleportEntry)
			{
				if(nok.available)
				{
					if(wasHit && !hitsItsOwnBlock)
					{
						nok.available = false;
					}
				}
				else
				{
					if(!wasHit || hitsItsOwnBlock)
					{
						nok.available = true;
					}
				}
			} else {
				// A link into a teleport entry just takes on that node's own availability.
				nok.available = nok.node.available;
			}
		}
	}
	
	/// <summary>
	/// Applies the same availability test as checkLinksToCheck, but to every link in a single pass.
	/// </summary>
	public static void checkLinksToCheck2()
	{
		int i = linksToCheck.Length;
		Ray ray;
		ray = new Ray();
		while(i-- > 0)
		{
			NodeLink nok = linksToCheck[i];
			ray.origin = nok.startNode.trans.position;
			ray.direction = -nok.angle;
			RaycastHit hit;
			hit = new RaycastHit();
			bool wasHit = Physics.Raycast(ray, out hit, nok.realDistance, 1<<15);
			bool hitsItsOwnBlock = (hit.transform == nok.node.myblock && nok.node.myblock != null);
			if(hitsItsOwnBlock && nok.node.myblock.name == "Destructible_strong2")
			{
				hitsItsOwnBlock = false;
			}
			if(!nok.node.isTeleportEntry)
			{
				if(nok.available)
				{
					if(wasHit && !hitsItsOwnBlock)
					{
						nok.available = false;
					}
				}
				else
				{
					if(!wasHit || hitsItsOwnBlock)
					{
						nok.available = true;
					}
				}
			}
			else
			{
				nok.available = nok.node.available;
			}
		}
	}
	
	/// <summary>
	/// Must run before a new scene's nodes wake; otherwise nodesDone stays true and the new nodes
	/// never reach the static arrays.
	/// </summary>
	public static void reset(){
		nodesConstruct = new List<AIidentifier>();
		nodesConstruct0 = new List<AIPathNode>();
		nodes = nodesConstruct.ToArray();
		nodes0 = nodesConstruct0.ToArray();
		nodesDone = false;
		linksToCheckConstruct = new List<NodeLink>();
		linksToCheck = linksToCheckConstruct.ToArray();
		MainCharAI.reset();
	}
	
	/// <summary>
	/// Adds an identifier's interest to this node only once; a duplicate registration is ignored,
	/// and unregisterMe subtracts only what was added.
	/// </summary>
	public void registerMe(AIidentifier identifier){
		if(!listOfPointsOfInterest.Contains(identifier)){
			listOfPointsOfInterest.Add(identifier);
			interestWithGoat += identifier.interestWithGoat;
			interestWithoutGoat += identifier.interestWithoutGoat;
		}
	}
	public void unregisterMe(AIidentifier identifier){
		if(listOfPointsOfInterest.Contains(identifier)){
			listOfPointsOfInterest.Remove(identifier);
			interestWithGoat -= identifier.interestWithGoat;
			interestWithoutGoat -= identifier.interestWithoutGoat;
		}
	}
	
	/// <summary>
	/// Removes the links that appear added to other nodes, so a vanished powerup stops being
	/// reachable.
	/// </summary>
	public override void disappear(){
		if(stoppedNodes != null)
		{
			int jj = stoppedNodes.Length;
			while(jj-->0)
			{
				stoppedNodes[jj].removeLink(this);
			}
		}
		base.disappear();
	}
	/// <summary>
	/// A powerup links itself into the graph on appearing. It finds the nodes it can see, makes
	/// each of them link back to it, then clears its own links so it works only as an endpoint.
	/// </summary>
	public override void appear(){
		if(type == "powerup"){
			interestWithoutGoat = 70f;
			findNodes();
			List<AIPathNode> newStoppedNodes = new List<AIPathNode>();
			int j = links.Length;
			while(j-->0){
				AIPathNode node = (AIPathNode) links[j].node;
				node.addLinkRuntime(this);
				newStoppedNodes.Add(node);
			}
			stoppedNodes = newStoppedNodes.ToArray();
			links = new NodeLink[0];
		}
		base.appear();
	}
	
	private void addLinkRuntime(AIPathNode node){
		List<NodeLink> newLinks = new List<NodeLink>(links);
		NodeLink linkz = new NodeLink();
		linkz.node = node;
		// The Vector2 conversion drops z, so costs and angles are measured in the xy plane.
		Vector2 dir = node.trans.position-trans.position;
		linkz.realDistance = dir.magnitude;
		linkz.distance = dir.magnitude;
		linkz.angle = -(dir).normalized;
		linkz.startNode = this;
		newLinks.Add(linkz);
		links = newLinks.ToArray();
	}
	/// <summary>
	/// Drops every link to the given node, not just the first one.
	/// </summary>
	private void removeLink(AIPathNode nodeToRemove){
		List<NodeLink> newLinks = new List<NodeLink>(links);
		int i = links.Length;
		while(i-->0){
			if(links[i].node == nodeToRemove){
				newLinks.Remove(links[i]);
			}
		}
		links = newLinks.ToArray();
	}
	/// <summary>
	/// Picks the highest-scoring usable link from this node and returns it as the next path step.
	/// It returns null if there is no candidate or the pick is already on the path. For a link into
	/// a node that has a teleport exit, the score of that node's teleport link is used instead.
	/// When the goal is nearer than the chosen link and can be seen, a direct final step to the
	/// goal replaces the choice. The pick is removed from allLinkInfos, so what remains there are
	/// the untried alternatives for branching.
	/// </summary>
	public override AIPathNodeInfoInCalc getBestNode(AIPathNode ultimateNode, AIPathInCalc pathSoFar, AIidentifier ultimateGoal = null, bool hasTheGoat = false, bool theOneWhoKnocks = false, bool hasTHEgoat = false){
		int newNodeOrder = pathSoFar.path.Count;
		if(linkInfos == null)
		{
			startLinkInfos(ultimateNode, pathSoFar, newNodeOrder, hasTheGoat, theOneWhoKnocks, hasTHEgoat);
		}
		else
		{
			int adjust = linkInfos.Length;
			while(adjust-- >0)
			{
				linkInfos[adjust].nodeOrder = newNodeOrder;
			}
		}
		
		// inPath makes sure a node's alternatives enter allLinkInfos only once per search.
		if(!inPath){
			inPath = true;
			pathSoFar.allLinkInfos.AddRange(linkInfos);
		}
		
		int index = -1;
		float saveDot = -2f;
		int k = linkInfos.Length;
		while(k-->0)
		{
			AIPathNodeInfoInCalc linkInfoss =  linkInfos[k];
			if(linkInfoss.link.node.myTeleportOut != null)
			{
				linkInfoss.link.node.startLinkInfos(ultimateNode, pathSoFar, newNodeOrder, hasTheGoat, theOneWhoKnocks, hasTHEgoat);
				linkInfoss = ((AIPathNode)linkInfoss.link.node).linkInfosTeleport;
				if(linkInfoss != null && linkInfoss.dot > saveDot)
				{
					if(!hasTheGoat || linkInfoss.link.node.myblock == null)
					{
						index = k;
						saveDot = linkInfoss.dot;
					}
				}
			}
			else if(linkInfoss.dot > saveDot)
			{
				if(!hasTheGoat || linkInfoss.link.node.myblock == null)
				{
					index = k;
					saveDot = linkInfoss.dot;
				}
			}
		}
		if(index == -1 || index >= linkInfos.Length)
		{
			return null;
		}
		AIPathNodeInfoInCalc bestLinkInfo = linkInfos[index];
		
		
		if(ultimateGoal != null)
		{
			Vector2 dir = trans.position - ultimateGoal.trans.position;
			float magd = dir.sqrMagnitude;
			// Squared lengths are compared so the square root is only taken when the goal is close
			// enough to matter.
			if(magd < bestLinkInfo.link.distance*bestLinkInfo.link.distance)
			{
				magd = Mathf.Sqrt(magd);
				if(checkIfSeesItem(ultimateGoal.trans, dir, magd, hasTheGoat, false))
				{
					bestLinkInfo = finalizePath(ultimateGoal, newNodeOrder, magd);
				}
			}
		}
		
		if(pathSoFar.path.Contains(bestLinkInfo))
		{
			return null;
		}
		else
		{
			pathSoFar.allLinkInfos.Remove(bestLinkInfo);
			return bestLinkInfo;
		}
	}
	/// <summary>
	/// Counts the matching links first to size the array, then fills it using the same filters. A
	/// link is skipped when it leads back to the previous node or is unavailable. Every link is
	/// skipped if the holder of THE goat is here and this node stops the goat. A link is also
	/// skipped if the goat holder would enter a blocked node.
	/// </summary>
	public override void startLinkInfos(AIPathNode ultimateNode, AIPathInCalc pathSoFar, int nodeOrder, bool hasTheGoat, bool theOneWhoKnocks, bool hasTHEgoat)
	{
		AIidentifier previousNode = null;
		if(pathSoFar.path.Count > 1){
			previousNode = pathSoFar.path[pathSoFar.path.Count-2].link.node;
		}
		
		int i = links.Length;
		int k = -1;
		int arrayLen = 0;
		while(i-- > 0)
		{
			NodeLink link = links[i];
			if(link.node != previousNode && link.available){
				
				if(!hasTHEgoat || !stopsTheGoat)
				{
					if(!hasTheGoat || link.node.myblock == null)
					{
						arrayLen += 1;
					}
				}
			}
		}
		linkInfos = new AIPathNodeInfoInCalc[arrayLen];
		linkInfosTeleport = null;
		i = links.Length;
		while(i-- > 0)
		{
			NodeLink link = links[i];
			if(link.node != previousNode && link.available){
				if(!hasTHEgoat || !stopsTheGoat)
				{
					if(!hasTheGoat || link.node.myblock == null)
					{
						k += 1;
						// The dot product peaks when the linked node lies toward ultimateNode.
						// With the target due east, a link to an eastern neighbour scores 1.
						float dott = Vector2.Dot(link.angle, (trans.position-ultimateNode.trans.position).normalized);
						
						// Except for theOneWhoKnocks, direction counts for 75% and interest is
						// added at 0.0005 per point. For example, a dot of 1, interest 200 and
						// propagated interest 800 (clamped to 500) give 0.75 + 0.35 = 1.1.
						if(!theOneWhoKnocks){
							dott*=.75f;
							if(hasTheGoat)
							{
								dott+= (link.node.interestWithGoat + Mathf.Clamp(link.node.propagatedInterestWithGoat, -500, 500))*.0005f;
							}else
							{
								dott+= (link.node.interestWithoutGoat + Mathf.Clamp(link.node.propagatedInterestWithoutGoat, -500, 500))*.0005f;
							}
						}
						
						linkInfos[k] = new AIPathNodeInfoInCalc(link, dott, nodeOrder);
						if(link.teleportLink)
						{
							linkInfosTeleport = linkInfos[k];
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Builds a synthetic last link straight to the goal with score 1; with mag 0 the distance is
	/// measured here.
	/// </summary>
	public AIPathNodeInfoInCalc finalizePath(AIidentifier ultimateGoal, int nodeOrder, float mag = 0)
	{
		NodeLink linkz = new NodeLink();
		if(mag == 0)
		{
			linkz.distance = (trans.position-ultimateGoal.trans.position).magnitude;
		}
		else
		{
			linkz.distance = mag;
		}
		linkz.node = ultimateGoal;
		return new AIPathNodeInfoInCalc(linkz, 1, nodeOrder);
	}
	
	/// <summary>
	/// Clears each node's cached scores and inPath flag; call it before each new search.
	/// </summary>
	public static void beginPathfinding()
	{
		int i = nodes.Length;
		while(i-->0)
		{
			nodes[i].beginPathfindingSession();
		}
	}
	
	public override void beginPathfindingSession()
	{
		linkInfos = null;
		inPath = false;
	}
	
	/// <summary>
	/// Links this node to another, or, with updateOnly, only refreshes the distance and angle of an
	/// existing link. A new link's realDistance is left unset here.
	/// </summary>
	public void addLink(AIPathNode node, bool updateOnly = false){//A way to join together independent AIPathNodes.
		if(links == null)
		{
			links = new NodeLink[0];
		}
		NodeLink linkToAdd = null;
		bool needsLink = true;

		int i = links.Length;
		while(i-- > 0)
		{
			if(links[i].node == node)
			{
				needsLink = false;
				linkToAdd = links[i];
			}
		}
		if(needsLink)
		{
			if(!updateOnly)
			{
				List<NodeLink> newLinks = new List<NodeLink>(links);
				linkToAdd = new NodeLink();
				linkToAdd.node = node;
				Vector2 dir = node.transform.position-this.transform.position;
				linkToAdd.distance = dir.magnitude;
				linkToAdd.angle = -(dir).normalized;
				linkToAdd.startNode = this;
				newLinks.Add(linkToAdd);
				links = newLinks.ToArray();
			}
		}
		else
		{
			Vector2 dir = node.transform.position-this.transform.position;
			linkToAdd.distance = dir.magnitude;
			linkToAdd.angle = -(dir).normalized;
		}
	}
	
	public void RemoveLink(int index)
	{
		// An out-of-range index is ignored.
		if(index < 0 || index >= links.Length)
		{
			return;
		}
		List<NodeLink> tmp = new List<NodeLink>(links);
		tmp.RemoveAt(index);
		links = tmp.ToArray();
		links = (NodeLink[])links.Clone();
	}
	
	public void findNodes(bool hasGoat = false, bool initial = false, bool isTheOneWithTHEgoat = false){
		List<NodeLink> newLinks = new List<NodeLink>();
		sortInitial();
		int j = -1;
		int length = nodes.Length;
		int links1 = 0;
		int links2 = 0;
		// Stops after three visible nodes are linked, or after three rejections once at least one
		// link exists.
		while(++j < length && (links1 < 3 && (links2 < 3 || links1 <= 0))){
			AIidentifier node = nodes[j];
			if(node.available && checkIfSeesItem(node.trans, hasGoat, isTheOneWithTHEgoat, initial))
			{
				if(!(initial && node.teleportOut)){
					NodeLink link = new NodeLink();
					link.node = node;
					Vector2 dif = trans.position-node.trans.position;
					link.distance = dif.magnitude;
					link.angle = dif.normalized;
					newLinks.Add(link);
					links1 += 1;
					continue;
				}
			}
			
			links2+=1;
		}
		links = newLinks.ToArray();
	}
	/// <summary>
	/// Recomputes distance and angle for both ends of every link without adding links.
	/// </summary>
	public void refreshAngles()
	{
		int i = links.Length;
		while(i-- > 0)
		{
			((AIPathNode)links[i].node).addLink(this, true);
			addLink(((AIPathNode)links[i].node), true);
		}
	}
	/// <summary>
	/// Returns the appeared point of interest scoring highest for the character's goat state,
	/// skipping the character's own identifier. The -10000 floor means nothing scoring lower is
	/// ever chosen.
	/// </summary>
	internal AIidentifier bestTarget(MainCharAI chr) {
		int j = listOfPointsOfInterest.Count;
		float interest = -10000;
		AIidentifier bestPoint = null;
		bool hasTheGoat = MainChar.theOneWithTheGoat == chr;
		while(j-->0){
			AIidentifier node = listOfPointsOfInterest[j];
			if(node != chr.ider && node.appeared){
				float intst = (hasTheGoat)?node.interestWithGoat:node.interestWithoutGoat;
				if(intst > interest){
					bestPoint = node;
					interest = intst;
				}
			}
		}
		return bestPoint;
	}
	/// <summary>
	/// Spreads interest outward, scaled by the remaining share of totalDist. With interest 100,
	/// totalDist 500, and a 200-cost link taken from a budget of 500, 300 remains and the neighbour
	/// gets 60. A further 100-cost link from there gives 60 × 0.4 = 24. Propagation stops when both
	/// values are under 10 or the budget is spent.
	/// </summary>
	public void propagateToNextNodes(float interestWithGoat, float interestWithoutGoat, Dictionary<AIPathNode, Vector2> list, float addedDist, float totalDist){
		if(Mathf.Abs(interestWithGoat) < 10 && Mathf.Abs(interestWithoutGoat) < 10 || addedDist <= 0){return;}
		if(!list.ContainsKey(this))
		{
			list.Add(this, new Vector2(interestWithGoat, interestWithoutGoat));
		}
		
		int j = links.Length;
		while(j-->0)
		{
			NodeLink link = links[j];
			if(link.available){
				AIPathNode node = (AIPathNode) link.node;
				float dst = addedDist-link.distance;
				if(link.teleportLink)
				{
					// A teleport link costs an extra 100 units of the spreading budget.
					dst -= 100;
				}
				float percent = dst/totalDist;
				// A negative share returns at once, so this node's remaining links are not spread
				// to either.
				if(percent < 0){return;}
				
				float diffrentInterestWithGoat = interestWithGoat*percent;
				float diffrentInterestWithoutGoat = interestWithoutGoat*percent;
				if(!list.ContainsKey(node))
				{
					link.node.propagatedInterestWithGoat += diffrentInterestWithGoat;
					link.node.propagatedInterestWithoutGoat += diffrentInterestWithoutGoat;
					node.propagateToNextNodes(diffrentInterestWithGoat, diffrentInterestWithoutGoat, list, dst, totalDist);
				}
				else
				{
					Vector2 oldValues = list[node];
					// For an already visited node, a stronger contribution replaces the old one in
					// its propagated totals, so each node keeps only its best share; it is not
					// spread further from here.
					if(Mathf.Abs(oldValues.x) < Mathf.Abs(diffrentInterestWithGoat) || Mathf.Abs(oldValues.y) < Mathf.Abs(diffrentInterestWithoutGoat))
					{
						link.node.propagatedInterestWithGoat -= oldValues.x;
						link.node.propagatedInterestWithoutGoat -= oldValues.y;
						
						link.node.propagatedInterestWithGoat += diffrentInterestWithGoat;
						link.node.propagatedInterestWithoutGoat += diffrentInterestWithoutGoat;
						oldValues.x = diffrentInterestWithGoat;
						oldValues.y = diffrentInterestWithoutGoat;
						list[node] = oldValues;
					}
				}
			}
		}
	}
	/// <summary>
	/// Removes this node from the static arrays, and removes every checked link that starts or ends
	/// here from both linksToCheck and its start node's links.
	/// </summary>
	internal void destroyMe() {
		appeared = true;
		disappear();
		List<AIidentifier> newNodes = new List<AIidentifier>(nodes);
		newNodes.Remove(this);
		nodes = newNodes.ToArray();
		
		List<AIPathNode> newNodes0 = new List<AIPathNode>(nodes0);
		newNodes0.Remove(this);
		nodes0 = newNodes0.ToArray();
		
		List<NodeLink> newLinksToCheck = new List<NodeLink>(linksToCheck);
		int k = linksToCheck.Length;
		while(k-->0)
		{
			NodeLink link = linksToCheck[k];
			if(link.startNode == this || link.node == this)
			{
				newLinksToCheck.Remove(link);
				link.startNode.RemoveLink(System.Array.IndexOf(link.startNode.links, link));
			}
		}
		linksToCheck = newLinksToCheck.ToArray();
	}
	public void removeFromNodes(AIPathNode toRemove)
	{
		List<AIidentifier> newNodes = new List<AIidentifier>(nodes);
		newNodes.Remove(toRemove);
		nodes = newNodes.ToArray();
		
		List<AIPathNode> newNodes0 = new List<AIPathNode>(nodes0);
		newNodes0.Remove(toRemove);
		nodes0 = newNodes0.ToArray();
	}
	void OnDestroy(){
		destroyMe();
	}
}

/// <summary>
/// One search path under construction: the chosen steps in order, plus the untried alternatives
/// gathered along the way.
/// </summary>
public class AIPathInCalc
{
	public List<AIPathNodeInfoInCalc> path = new List<AIPathNodeInfoInCalc>();
	public List<AIPathNodeInfoInCalc> allLinkInfos = new List<AIPathNodeInfoInCalc>();
	public float length = 0;
	public float interest = 0;
	private int lastNode;
	public bool finishesRight = true;
	/// <summary>
	/// Branches back to nodeInfo's depth. For path depths 0 to 3 and a nodeInfo of depth 2, the
	/// depth-3 node's inPath is cleared, alternatives deeper than 2 are dropped, and the copy keeps
	/// the first two steps. It also changes lastNode on this instance.
	/// </summary>
	internal AIPathInCalc Clone(AIPathNodeInfoInCalc nodeInfo) {
		lastNode = nodeInfo.nodeOrder;
		AIPathInCalc ipic = new AIPathInCalc();
		ipic.length = length;
		ipic.interest = interest;
		ipic.path = new List<AIPathNodeInfoInCalc>(path);
		ipic.allLinkInfos = new List<AIPathNodeInfoInCalc>(allLinkInfos);
		int j = path.Count;
		while(j-->0){
			AIPathNodeInfoInCalc thisLink = ipic.path[j];
			if(thisLink.nodeOrder > lastNode)
			{
				thisLink.link.node.inPath = false;
			}
			else
			{
				break;
			}
		}
		
		ipic.allLinkInfos.RemoveAll(removeIt);
		
		if(ipic.path.Count > 0)
		{
			if(lastNode < 0)
			{
				lastNode = 0;
			}
			ipic.path.RemoveRange(lastNode, ipic.path.Count - lastNode);
		}
		return ipic;
	}
	private bool removeIt(AIPathNodeInfoInCalc obj)
	{
		return obj.nodeOrder > lastNode;
	}
	internal void Add(AIPathNodeInfoInCalc lnk) {
		path.Add(lnk);
	}
	/// <summary>
	/// Length is the sum of link costs. The last two steps count for a quarter of their interest.
	/// After each addition the running total is scaled by 0.5 + 0.5/j, which is 0.625 for four
	/// steps, so steps near the end, being added first, are damped the most.
	/// </summary>
	public void compile(bool hasTheGoat){//calculates the length and interest of the path
		int j = path.Count;
		int k = j;
		interest = 0;
		length = 0;
		while(k-->0){
			NodeLink link = path[k].link;
			length+=link.distance;
			if(k < j-2){
				if(hasTheGoat)
				{
					interest += link.node.interestWithGoat;
				}else
				{
					interest += link.node.interestWithoutGoat;
				}
			}
			else
			{
				if(hasTheGoat)
				{
					interest += link.node.interestWithGoat*.25f;
				}else
				{
					interest += link.node.interestWithoutGoat*.25f;
				}
			}
			interest = interest*.5f + interest*.5f/(float)j;
		}
	}
	
	internal void removeLast()
	{
		path.RemoveAt(path.Count-1);
	}
}

/// <summary>
/// One scored candidate step: the link, its score and the path depth at which it was offered.
/// </summary>
public class AIPathNodeInfoInCalc
{
	public NodeLink link;
	public float dot;
	public int nodeOrder;
	public AIPathNodeInfoInCalc(NodeLink link, float dot, int nodeOrder)
	{
		this.link = link;
		this.dot = dot;
		this.nodeOrder = nodeOrder;
	}
	
	public string ToString()
	{
		return "node order: " +  nodeOrder + " dot: " + dot + " pos " + link.node.transform.localPosition;
	}
}

[Serializable]
public class NodeLink{
	public Vector2 angle;
	public AIidentifier node;
	public AIPathNode startNode;
	public float distance;
	public float realDistance;
	public bool teleportLink;
	public bool available = true;
	
	public string ToString()
	{
		return "node: " + node.transform.localPosition + " " +  angle;
	}
}

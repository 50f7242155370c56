/*
 * Scrolls one reel of a slot machine. Child items register themselves in Awake; Start sorts them
 * by height and spaces them evenly. Every frame the lowest item is wrapped above the highest once
 * it passes -200 in the parent's space. rollTo tweens the whole lane downward so the requested
 * item ends in view, and a cover sprite rides on one item to hide the result until it wraps.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
public class SlotLane : MonoBehaviour
{
	Puppet pup;
	Transform parentTrans;
	Transform[] items;
	List<Transform> hiddenItems = new List<Transform>();
	
	float loopPosition = -200;
	float distanceOfLoop;
	float distanceBetweenItems;
	
	public Transform theCover;
	Transform coveredItem;
	
	
	void Awake()
	{
		pup = GetComponent<Puppet>();
		parentTrans = transform.parent;
		parentTrans.GetComponent<SlotMachine>().register(this);
		theCover = transform.FindChild("cover");
	}
	
	void Start()
	{
		items = hiddenItems.ToArray();
		System.Array.Sort<Transform>(items,compare);
		
		// Needs at least two items. As an example, items whose lowest and highest y are 400 apart,
		// five in all, give a spacing of 100 and y values 0, 100, 200, 300, 400.
		distanceOfLoop = Mathf.Abs(items[0].localPosition.y - items[items.Length-1].localPosition.y);
		distanceBetweenItems = distanceOfLoop/(items.Length-1);
		
		
		
		int i = items.Length;
		while(i-->0)
		{
			Vector3 idealPos = items[i].localPosition;
						
			idealPos.y = i*distanceBetweenItems;
			
			items[i].localPosition = idealPos;
		}
		cover(true);
	}
	
	public void rollTo(int i,float time)
	{
		float yLookingFor = i*distanceBetweenItems;
		
		// Counts the loops already travelled downward. The target adds three more full cycles of
		// length distanceOfLoop + spacing, the same step onItemOutside uses to wrap an item. At y
		// 0 with loop 400 and spacing 100, item 2 gives 3 × −500 − 200 = −1700.
		int nbOfLoop = -(int)(transform.localPosition.y/distanceOfLoop);
		float futureY = (nbOfLoop+3)*(-distanceOfLoop-distanceBetweenItems)-yLookingFor;
		
		pup.Tween(transform,time,new TweenParms().Prop("localPosition", new PlugVector3Y(futureY)).Ease(EaseType.EaseInOutSine),"turn");
	}
	
	int compare(Transform x, Transform y)
	{
		return x.localPosition.y.CompareTo(y.localPosition.y);
	}
	internal void register(SlotLaneItem slotLaneItem)
	{
		hiddenItems.Add(slotLaneItem.transform);
	}
	
	void Update()
	{
		// Loops rather than checks once, so several items that fall below the limit in one frame
		// all get wrapped.
		while(isOutside(items[0])){
			onItemOutside(items[0]);
		}
	}
	
	public void cover(bool instant = false)
	{	
		// The cover is parented to the second-lowest item so it moves with the reel. A non-instant
		// cover slides down from 200 above over one second.
		theCover.parent = coveredItem = items[1];
		theCover.renderer.enabled = true;
		
		Vector3 locpos = theCover.localPosition;
		if(instant)
		{
			locpos.y = 0;
			theCover.localPosition = locpos;
		}else{
			locpos.y = 200;
			theCover.localPosition = locpos;
			locpos.y = 0;
			pup.Tween(theCover,1f,new TweenParms().Prop("localPosition",locpos),"cover");
		
		}
	}
	
	protected virtual void onItemOutside(Transform trans)
	{
		
		// Lifts the item by one full cycle and moves it to the end of the array, keeping items
		// sorted from lowest to highest. When the covered item wraps, the cover is hidden.
		trans.Translate(new Vector3(0,distanceOfLoop+distanceBetweenItems,0));
		if(coveredItem == trans)
			theCover.renderer.enabled = false;
		Transform[] newItems = new Transform[items.Length];
		System.Array.Copy(items,1,newItems,0,items.Length-1);
		newItems[items.Length-1] = trans;
		items = newItems;
	}
	
	
	
	bool isOutside(Transform item){
		return parentTrans.InverseTransformPoint(item.position).y < loopPosition;
	}
}

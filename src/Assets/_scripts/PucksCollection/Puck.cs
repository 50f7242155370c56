using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

/// <summary>
/// Splits one value across pucks that each hold up to valPerPuck and fill in index order.
/// </summary>
public class PucksCollection : UI {
	
	public float total;
	private float _val;						//this value is the total of all the pucks in one collection: NOT READ-ONLY
	public float valPerPuck;					//example, a puck will go from 0 to val = 50, and then the next object
												//will go from 0 to 100 - val will equal 150
	public int numPucks;						//total must be divisible by valPerPuck
	public GameObject puckPrefab;
	
	public Puck[] pucks;						//an array of pucks
	private int lastLastPuck;					//an integer for helping track with puck has changed
	
	public string align = "centeredVerticalUpDown";
	public float padding = 0.15f;
	
	protected override void Awake()
	{
		base.Awake();
	}
	
	public override void init()
	{
		base.init();
		populate();
	}
	
	public void populate()
	{
		// total must be a whole multiple of valPerPuck; e.g. 150 with 50 makes 3 pucks, while 160
		// logs a warning and changes nothing.
		if(total / valPerPuck % 1 > 0)
		{
			Debug.LogWarning("total must be dividable by number value per puck");
			return;
		}
		int num = numPucks;
		// The serialized numPucks is only used as the previous count; the real count always comes
		// from total.
		numPucks = (int)(total / valPerPuck);
		if(num != numPucks)
		{	
			Puck[] cloned = (Puck[])pucks.Clone();
			pucks = new Puck[numPucks];
			int i;
			// Shrinking destroys pucks from the end down to the new count, then copies the rest
			// into the smaller array.
			if(numPucks < num)
			{
				i = cloned.Length;
				while(i-->numPucks)
				{
					cloned[i].destroy();
				}
				i++;
				while(i-->0)
				{
					pucks[i] = cloned[i];
				}
			}
			else if(numPucks > num)
			{
				int last = numPucks;
				i = num-1;
				// Growing keeps existing pucks in their slots and instantiates new ones after
				// them.
				cloned.CopyTo(pucks, 0);
				while(++i < last)
				{
					GameObject pack = Instantiate(puckPrefab) as GameObject;
					Puck puck = pack.GetComponent<Puck>();
					pucks[i] = puck;
					puck.total = valPerPuck;
				}
			}
			if(numPucks > 0)
			{
				if(align == "centeredVerticalUpDown")
				{
					i = pucks.Length;
					// Step is one puck's height plus padding, and the first offset centres the
					// stack; e.g. 3 pucks with step 1 sit at 1, 0, -1, with puck 0 lowest.
					float padding = pucks[0].renderer.bounds.extents.y * 2 + this.padding;
					float yy = (i - 1) * padding * .5f;
					Vector3 pos = new Vector3();
					while(i-->0)
					{
						
						pucks[i].gameObject.transform.parent = gameObject.transform;
				        pucks[i].gameObject.transform.localPosition = new Vector3(pos.x, yy + pos.y, pos.z);
				        yy -= padding;
					}
				}
				else if(align == "centeredHorizontal")
				{
					i = pucks.Length;
					float padding = pucks[0].renderer.bounds.extents.x * 2 + this.padding;
					// Same centring along x, with puck 0 leftmost.
					float xx = (i - 1) * padding * .5f;
					Vector3 pos = new Vector3();
					while(i-->0)
					{
						
						pucks[i].gameObject.transform.parent = gameObject.transform;
				        pucks[i].gameObject.transform.localPosition = new Vector3(pos.x + xx, pos.y, pos.z);
				        xx -= padding;
					}
				}
			}
		}
	}

	public float val{
		get{
			return _val;
		}
		set{
			// Value is clamped to 0..total before being spread.
			value = value > total ? total : value;
			value = value < 0 ? 0 : value;
			// index counts full pucks; e.g. 120 with 50 per puck fills pucks 0 and 1 and puts 20
			// in puck 2.
			int index = (int)(value / valPerPuck);
			int puck = index >= pucks.Length ? pucks.Length-1 : index;
			
			Puck topPuck = pucks[puck];
			// At exactly total, index equals Length and the last puck briefly gets 0 here; the
			// fill loop below then sets it full.
			topPuck.val = value % valPerPuck;
			puck = index;
			//only want to run these ops if changed
			if(index != lastLastPuck)
			{
				while(puck-->0)
				{
					pucks[puck].val = topPuck.total;
				}
				// When the value drops, pucks above the new top up to the previous top are
				// emptied; the increment includes that previous top.
				if(index < lastLastPuck)
				{
					puck = index;
					lastLastPuck++;
					while(++puck < lastLastPuck)
					{
						if(pucks.Length > puck)
						{
							pucks[puck].val = 0;
						}
					}
				}
			}
			// Stored clamped to the last index so it can index pucks next time.
			lastLastPuck = index >= pucks.Length ? pucks.Length-1 : index;
			_val = value;
		}
	}
}

/*
 * A BGPane variant that keeps the children already on screen as panels and picks every recycled
 * panel at random from the rest. Those other children are parked 10000 units up under the parent
 * until they are picked.
 */
using System;
using UnityEngine;

public class BGPaneCustom : BGPane
{
	#region Fields
	private Transform[] bgPool;
	#endregion

	// Use this for initialization
	void Start() {
		base.Start();
	}

	protected override void init2()
	{
		var list = new System.Collections.Generic.List<Transform>();
		var pool = new System.Collections.Generic.List<Transform>();
		foreach (Transform panel in transform)
		{
			if (insideScreen(panel))
			{
				list.Add(panel);
			}
			else
			{
                pool.Add(panel);
			}
		}


		int index = (int)(UnityEngine.Random.value * pool.Count);

		var trans = pool[index];

        list.Add(trans);
        // The panel is hidden while it is placed so that its own bounds are left out of getBounds.
        trans.renderer.enabled = false;

        pool.Remove(trans);

        bgPool = pool.ToArray();
        panels = list.ToArray();

		placePanel(trans);
        trans.renderer.enabled = true;

		foreach (var plat in bgPool)
		{
			plat.parent = transform.parent;
			plat.Translate(0, 10000, 0);
		}
	}

    protected override Vector3 changeSpeed(Vector3 spdVec)
    {
        // The result is -2·|y|^0.6, always downward: a step of -32 becomes -16 and a step of -1
        // becomes -2.
        spdVec.y = Mathf.Pow(spdVec.y * spdVec.y, 0.3f) * -2f;
        return spdVec;
    }

	void placePanel(Transform trans)
	{
		var total = getBounds();

        var orig = trans.renderer.bounds;
        var pos = trans.position;
		// Puts the panel's bottom 2 units below the top of the others: a top of 10, a pivot at 5
		// and a bottom at 3 give pos.y 10, so the bottom lands at 8.
		pos.y = (total.max.y - (orig.min.y - pos.y)) - 2;
		trans.position = pos;
		trans.parent = transform;
	}

	protected override void onPanelOutside(Transform trans)
	{
		var index = (int)(UnityEngine.Random.value * bgPool.Length);
		var otherTrans = bgPool[index];
		// The panel that is leaving takes the chosen panel's slot in the pool.
		bgPool[index] = trans;
		trans = otherTrans;
		placePanel(trans);

		panels[0] = trans;
        var tempList = new Transform[panels.Length];
        Array.Copy(panels, 1, tempList, 0, panels.Length - 1);
        tempList[panels.Length-1] = trans;
        panels = tempList;
	}
}

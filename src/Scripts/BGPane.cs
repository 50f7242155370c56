/*
 * Scrolls a stack of child panels downward each frame as a parallax background, moving any panel
 * that leaves the camera view back above the rest so the strip never runs out. Start runs init,
 * which finds the gameplay camera and stays disabled until GameMaster raises "ready" when its
 * helper is not yet set. init2 collects the panels, which are then sorted by height so panels[0]
 * is always the lowest. A "stopAll" event disables scrolling until something re-enables the
 * component.
 */
using System;
using UnityEngine;

public class BGPane : MonoBehaviour
{
    #region Fields

	protected Transform[] panels;
	protected Camera cam;
	private float addedDisplaySpeed;
	private float speed;
	public float parallaxPercent = 1f;
    #endregion

	protected virtual void Start()
	{
		init();
	}

    private void init()
    {
    	cam = GameObject.Find("gameplayCam").GetComponent<Camera>();
    	if (GameMaster.helper == null)
    	{
    		GameMaster.caller.Listen("ready", onMainReady);
    		enabled = false;
    	} 
        else
        {
    		onMainReady();
    	}

        GameMaster.caller.Listen("stopAll", onStopAll);

    	init2();

    	// The sort must follow init2, since the recycling in Update relies on panels[0] being the
    	// bottom panel.
    	Array.Sort(panels, compare);
    }

    void OnDestroy()
    {
        GameMaster.caller.CancelListen("stopAll", onStopAll);
    }

    private void onStopAll()
    {
        enabled = false;
    }

	protected virtual void init2()
    {
    	var list = new System.Collections.Generic.List<Transform>();
    	foreach (Transform panel in transform)
    	{
    		list.Add(panel);
    	}

    	panels = list.ToArray();
	}

    protected virtual void onMainReady()
    {
		enabled = true;
    	cam = GameObject.Find("gameplayCam").GetComponent<Camera>();
    }

    protected int compare(Transform x, Transform y)
    {
    	return x.position.y.CompareTo(y.position.y);
    }

    void Update()
    {
    	// With addedDisplaySpeed 2 and speed 1, aSpd is 1.6 + 0.3 = 1.9, and spd becomes 2.9 times
    	// parallaxPercent.
    	var aSpd = addedDisplaySpeed*0.8f + addedDisplaySpeed * speed  * 0.15f;
   		var spd = (speed+aSpd) * parallaxPercent;
        Vector3 spdVec = new Vector3(0, -spd);

        spdVec = changeSpeed(spdVec);

    	transform.Translate(spdVec);

        int i = 0;

        // This runs at most four times per frame, because i takes the values 0 to 3 before the
        // check fails.
        while(!insideScreen(panels[0]) && i++ < 4)
        {
            onPanelOutside(panels[0]);
        }

    }

    protected virtual Vector3 changeSpeed(Vector3 spdVec)
    {
        return spdVec;
    }

    protected virtual bool insideScreen(Transform trans)
    {
        var bounds = trans.renderer.bounds;
        var max = cam.WorldToScreenPoint(bounds.max);
        var min = cam.WorldToScreenPoint(bounds.min);
        // A 10-pixel margin beyond the top and bottom edges keeps a panel counted as visible until
        // it is fully off screen.
        return max.y > -10 && min.y < cam.pixelHeight + 10;
    }

    protected virtual void onPanelOutside(Transform trans)
    {
        var total = getBounds();
        // The shift is one unit less than the combined height, so the recycled panel overlaps its
        // neighbour by one unit.
        trans.Translate(new Vector3(0, total.size.y - 1));
        var tempList = new Transform[panels.Length];
        // Drops the first entry and appends the moved panel at the end, keeping the array ordered
        // bottom to top.
        Array.Copy(panels, 1, tempList, 0, panels.Length-1);
        tempList[panels.Length - 1] = trans;
        panels = tempList;
    }

    protected Bounds getBounds()
    {
        var total = new Bounds();
        // The last panel sets the starting bounds, and each earlier panel with an enabled renderer
        // is merged into them.
        for (int i = panels.Length; i-- > 0; )
        {
            if (i == panels.Length - 1)
            {
                if (panels[i].renderer.enabled)
                {
                    total = (panels[i].renderer.bounds);
                }
            }
            else if (panels[i].renderer.enabled)
            {
                total.Encapsulate(panels[i].renderer.bounds);
            }
        }

        return total;
    }
}

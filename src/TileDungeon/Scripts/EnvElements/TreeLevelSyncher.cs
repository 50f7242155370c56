/*
 * Starts the synced movement at 4.5 or 10.5 with equal odds.
 */
using UnityEngine;

public class TreeLevelSyncher : MovingElementSyncher 
{
	// Use this for initialization
	void Start () 
    {
        if(Random.value > .5f)
            moveTo(4.5f);
        else
            moveTo(10.5f);
	}

}

/*
 * Tracks mouse presses on this object's collider and registers itself in SurfaceControls.controls
 * under its GameObject name; a duplicate name makes Dictionary.Add throw in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class SurfaceController : MonoBehaviour {

	 internal bool justPressed=false ;
	 internal bool isPressed=false;
	 internal bool justUnpressed=false;

	// Use this for initialization
	void Awake () {
		SurfaceControls.controls.Add(name,this);
	}
	void Start()
	{
		
	}

	void onMouseDown () {
		justPressed=true;
	}
	void onMouseDrag () {
		isPressed = true;
	}
	void onMouseUp () {
		isPressed = false;
		justUnpressed = true;
	}	
	void OnDestroy()
	{
		SurfaceControls.controls.Remove(name);
	}
    void OnMouseDown()
    {
        justPressed = true;
    }
    void OnMouseDrag()
    {
        isPressed = true;
    }
    void OnMouseUp()
    {
        isPressed = false;
        justUnpressed = true;
    }
    /// <summary>
    /// Clears the one-frame press and release flags; isPressed stays until OnMouseUp.
    /// </summary>
    void LateUpdate()
    {
        justPressed = justUnpressed = false;
    }
}

/*
 * Lets the player fine-tune a tk2d camera's zoom. start sets a zoom, enables this component and
 * its ControllerInterface, and fires "begin". Horizontal and Vertical nudge ZoomFactor and copy it
 * to associatedCam. confirm disables both components, fires "confirmed" and returns the zoom that
 * was chosen. Only an object that has a ControllerInterface becomes instance and gets a Caller.
 */
using UnityEngine;

public class AdjustmentCamera : MonoBehaviour
{
    #region Fields
	public static AdjustmentCamera instance;

    private tk2dCamera cam;
    public Caller caller;

    public tk2dCamera associatedCam;

    #endregion
    void Awake()
    {
        cam = GetComponent<tk2dCamera>();
		if (GetComponent<ControllerInterface>()) {
			instance = this;
			enabled = false;
			GetComponent<ControllerInterface>().enabled = false;
			caller = new Caller();
		}
    }

    public float confirm()
    {
		enabled = false;
		GetComponent<ControllerInterface>().enabled = false;
        caller.Call("confirmed");
        return cam.ZoomFactor;
    }

    private void Horizontal(int axis)
    {
        // A step is allowed anywhere inside the band, but at a bound only back toward the band: at
        // 1.05 with axis +1 nothing changes, while 1.048 with axis +1 reaches 1.053.
        if (cam.ZoomFactor > 0.9f || axis > 0)
            if (cam.ZoomFactor < 1.05f || axis < 0)
            {
                cam.ZoomFactor += axis * 0.005f;
            }
        if(associatedCam != null)
            associatedCam.ZoomFactor = cam.ZoomFactor;
    }

    private void Vertical(int axis)
    {
        // Vertical input is inverted, so a positive axis lowers the zoom.
        axis = -axis;
        if (cam.ZoomFactor > 0.9f || axis > 0)
            if (cam.ZoomFactor < 1.05f || axis < 0)
                cam.ZoomFactor += axis * 0.005f;
        if (associatedCam != null)
            associatedCam.ZoomFactor = cam.ZoomFactor;
    }
	
	void OnDestroy() {
		// The static reference is cleared only when it still points here, so a newer instance
		// stays registered.
		if (instance == this) instance = null;
        if (caller != null)
        {
            caller.Destroy();
            caller = null;
        }
        enabled = false;
	}

    public void zoom(float zoomScale)
    {
        cam.ZoomFactor = zoomScale;
    }

    internal void start(float zoomScale)
    {
        cam.ZoomFactor = zoomScale;
		enabled = true;
		GetComponent<ControllerInterface>().enabled = true;
        caller.Call("begin");
    }
}

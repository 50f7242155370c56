/*
 * Static lookup of SurfaceController states by GameObject name; an unregistered name makes the
 * indexer throw KeyNotFoundException, and the press and release flags read true only in the frame
 * they were set.
 */
using UnityEngine;
using System.Collections.Generic;

public class SurfaceControls {

     internal static Dictionary<string,SurfaceController> controls =  new Dictionary<string,SurfaceController>();

	

	 public static bool GetButtonDown(string name)
	 {
		 return controls[name].justPressed;
	 }
	public static bool GetButton(string name)
	 {
		 return controls[name].isPressed;
	 }
	 public static bool GetButtonUp(string name)
	 {
		 return controls[name].justUnpressed;
	 }
}

/*
 * Turns tilt into x/y input: z is dropped, tilt under 0.05 becomes zero, and each axis is
 * multiplied by 14·|axis| then clamped to ±1, so 0.2 gives 0.56.
 */
using UnityEngine;

public class AccelControls : MonoBehaviour {

	
	public static Vector3 value
	{ 
		get
		{
			Vector3 acc=Input.acceleration;
            acc.z = 0;
			if(acc.magnitude < 0.05f)
			{
				acc.Set(0,0,0);
			}
			else
			{
				acc.x*=14 * Mathf.Abs(acc.x);
				acc.y*=14 * Mathf.Abs(acc.y);
				acc.x = Mathf.Clamp(acc.x,-1,1);
				acc.y = Mathf.Clamp(acc.y,-1,1);
			}
            return acc;
		} 
	}

}

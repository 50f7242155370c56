/*
 * Adds on/off and active/inactive rules to Switcher. Each change is broadcast with SendMessage to
 * this GameObject, so Switcher's handlers pass the state on to the targets.
 */
using UnityEngine;

public class BaseSwitch : Switcher {
	[SerializeField]
	protected SwitchBehaviour behaviour = SwitchBehaviour.Hold;
	public bool isTrue = false;
	private bool touched = false;

	protected override void Start () {
		if(isActive){
			activate(true);
		}else{
			deactivate(true);
		}
	}
	
	/// <summary>
	/// For Pulse, a second turnOn while already true flips back to false. For Once, the first
	/// turnOn also deactivates, so later calls do nothing until activate runs.
	/// </summary>
	public void turnOn(){
		if(isActive){
			if(!isTrue){
				isTrue = true;
				SendMessage("SwitchTrue",false);
				if(behaviour == SwitchBehaviour.Once){
					deactivate();
				}
			}else if(behaviour == SwitchBehaviour.Pulse){
				isTrue = false;
				SendMessage("SwitchFalse",false);
			}
		}
	}
	public void reset(){
		isTrue = false;
		SendMessage("SwitchFalse",false);
	}
	
	/// <summary>
	/// Only Hold switches turn off when released.
	/// </summary>
	public void turnOff(){
		if(isTrue && behaviour == SwitchBehaviour.Hold){
			isTrue = false;
			SendMessage("SwitchFalse",false);
		}
	}
	
	public void deactivate(bool instant = false){
		if(isActive){
			isActive = false;
			SendMessage("SwitchDeactivate",false);
		}
	}
	
	/// <summary>
	/// Reactivating a Once switch resets it to false instead of sending SwitchActivate.
	/// </summary>
	public void activate(bool instant = false){
		if(!isActive){
			isActive = true;
			if(behaviour == SwitchBehaviour.Once){
				isTrue = false;
				SendMessage("SwitchFalse",false);
			}else{	
				SendMessage("SwitchActivate",false);
			}
		}
	}
}

public enum SwitchBehaviour{
	Pulse,
	Hold,
	Once
	
}

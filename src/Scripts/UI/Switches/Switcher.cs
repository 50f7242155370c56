/*
 * Holds a three-valued state (1 true, 0 neutral, -1 false) and relays each change to every target
 * as a switchState message. A call that repeats the current state does nothing.
 */
using UnityEngine;

public class Switcher : MonoBehaviour {
	
	[SerializeField]
	protected bool isActive = true;
	
	[Range(-1, 1)]
	public int state;
	
	public GameObject[] targets;
	
	// Use this for initialization
	protected virtual void Start () {
		int initialState = state;
		// int.MinValue keeps the first message from being dropped as a repeat, so the initial
		// state reaches the targets.
		state = int.MinValue;
		if(initialState == 1){
			SendMessage("SwitchTrue",true);
		}else if(initialState == 0){
			SendMessage("SwitchNeutral",true);
		}else if(initialState == -1){
			SendMessage("SwitchFalse",true);
		}
	}
	
	public void SwitchTrue(bool instant = false){
		if(state==1){
			return;
		}
		state = 1;
		
		int pos = targets.Length;
		
		while(pos-->0){
			targets[pos].SendMessage("switchState",1);
		}
	}
	
	public void SwitchFalse(bool instant = false){
		if(state == -1){
			return;
		}
		state = -1;
		
		int pos = targets.Length;
		
		while(pos-->0){
			targets[pos].SendMessage("switchState",-1);
		}
	}
	
	public void SwitchNeutral(bool instant = false){
		if(state == 0){
			return;
		}
		state = 0;
		
		int pos = targets.Length;
		
		while(pos-->0){
			// Unlike the true and false cases, the neutral case demands a switchState receiver on
			// each target.
			targets[pos].SendMessage("switchState",0,SendMessageOptions.RequireReceiver);
		}
	}
	
	public virtual void SwitchDeactivate(bool instant = false){
		if(isActive){
			isActive = false;
		}
	}
	public virtual void SwitchActivate(bool instant = false){
		if(!isActive){
			isActive = true;
		}
	}
}

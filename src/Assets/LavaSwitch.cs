/*
 * Area switch that stays inactive until Lava broadcasts "activateSwitches"; its SwitchActivate
 * first sets the parent MovingElement to react Backward.
 */
using UnityEngine;

public class LavaSwitch : AreaSwitch
{
	private MovingElement mySwitch;
	
	void Awake(){
		onDash = true;
		isActive = false;
		mySwitch = transform.parent.GetComponent<MovingElement>();
	}
	
	protected override void Start(){
		// Replaces the base Start without calling it, so this broadcast is the only hookup made
		// here.
		GameMaster.caller.Listen("activateSwitches",SwitchActivate0);
	}
	
	void SwitchActivate0(){
		activate(false);
	}
	
	public override void SwitchDeactivate(bool instant=false)
	{
		base.SwitchDeactivate(instant);
	}
	
	public override void SwitchActivate(bool instant=false)
	{
		mySwitch.currentReaction = MovingElementReaction.Backward;
		base.SwitchActivate(instant);
	}
}

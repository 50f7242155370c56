/*
 * A button that forwards selection to a stripe controller's buy action, and a component that
 * recolours its sprites for the buyable and not-buyable states.
 */
using UnityEngine;

public class MissionItem_button : Button {

	System.Action act;
	
	public void init(MissionStripeController item) {
		this.act = item.buy;
	}
	
	public override void select (bool instant = false)  {
		// init must have been called first, since act is only set there.
		act();
	}
	
	void onCannotBeBought() {
		
	}
	
	void onCanBeBought() {
			
	}
}

public class MissionItem_canBuy : MonoBehaviour, IMission_Component {

	tk2dSprite[] sprites;
	MissionStripe stripe;

	void onCannotBeBought() {
		foreach(tk2dSprite sprite in sprites) {
			sprite.color = new Color(1,1,1,0);
		}
	}
	
	void onCanBeBought() {
		foreach(tk2dSprite sprite in sprites) {
			// Only the sprite whose name matches this object's name stays in full colour; every
			// other one turns opaque black.
			if(sprite.name == name) {
				sprite.color = new Color(1,1,1,1);
			} else {
				sprite.color = new Color(0,0,0,1);
			}			
		}
	}
	
	public void init (MissionStripe item) {
		stripe = item;
		// Includes a sprite on this object itself, not just on its children.
		sprites = GetComponentsInChildren<tk2dSprite>();
	}
	
	public void update () {
	} 
	
	public void newMission () {
	}
	
	public void highlight () {
	}


}

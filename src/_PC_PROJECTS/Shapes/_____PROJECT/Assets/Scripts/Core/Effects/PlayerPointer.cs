/*
 * A follower whose sprite is picked by prefixing p to the player string, so "2" selects "p2".
 */
using UnityEngine;

public class PlayerPointer : FollowingEffect {
	
	public void changeGraph(string player){
		this.spr.SetSprite("p" + player);
	}
}

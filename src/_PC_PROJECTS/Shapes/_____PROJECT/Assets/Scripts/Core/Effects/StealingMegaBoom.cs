using UnityEngine;

// the StealingCross's blast (the "stealingExplosion" prefab): a MegaBoom whose victims lose their points to its master
// (MainChar.weakCollision, tag "stealingMegaBoom") instead of being frozen as by a Bomb's
public class StealingMegaBoom : MegaBoom {

	public override void init (){
		base.init ();
		this.colIdentity = "stealingMegaBoom";
	}
}

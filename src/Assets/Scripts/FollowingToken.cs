/*
 * A medal token follower that skips the jump and rides on update at 13.3 above its target. It
 * registers with the character at slot `ind` and returns to the pool when "transitEndExit" is
 * called.
 */
using UnityEngine;

public class FollowingToken : FollowingGoat {


int ind;

public void beginFollow2(Transform trans, string medal, int ind, MainChar chr){
	Master.caller.Listen("transitEndExit", end);
	beginFollow(trans);
	upd = update;
	this.ind = ind;
	effectStarted = true;
	myMaster = chr;
	chr.AddFollow(this, ind);
	spr.SetSprite("tokenFol_"+medal);
	diff = 13.3f;
	vY = 0;
}

void end(){
	pool.pool();
}

protected override void update(){

	base.update();
	Vector3 t = transform.position;
	// z sits 40 below the master's z, plus 0.1 per slot, so tokens with higher indexes get larger
	// z values.
	t.z = myMaster.transform.position.z-40 + ind*0.1f;//order in layer
	transform.position = t;
}
}

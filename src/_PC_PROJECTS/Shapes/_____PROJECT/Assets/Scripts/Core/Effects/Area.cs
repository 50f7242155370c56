using UnityEngine;

// An area of effect that follows its owner and warns before it goes off (beginLastCall). The AI keeps away
// from it: each time the interest is propagated over the path nodes, myThreat is taken from the nodes it covers.
public class Area : FollowingEffect {
	public float myThreat;

	public override void init2(Transform toFol, float range){
		myThreat = 0;
		base.init2(toFol, range);
	}

	public virtual void beginLastCall(){
	}

	public virtual void disappear(){
		this.finishEffect();
	}

	protected void onPropagate(){
		if(AIPathNode.nodes0 == null){
			return;
		}
		Vector3 center = this.transform.position;
		float radius = 250 * this.transform.localScale.x;	// the reach of a MegaBoom of this scale
		int i = AIPathNode.nodes0.Length;
		while(i-- > 0){
			AIPathNode node = AIPathNode.nodes0[i];
			if(((Vector2)(node.transform.position - center)).magnitude < radius){
				node.propagatedInterestWithGoat -= this.myThreat;
				node.propagatedInterestWithoutGoat -= this.myThreat;
			}
		}
	}
}

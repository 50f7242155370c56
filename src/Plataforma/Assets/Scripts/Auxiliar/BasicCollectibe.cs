/*
 * Collects on touch, then replies to the toucher with collectorCollision unless already answering,
 * marking the reply as an answer so the exchange stops there.
 */
using UnityEngine;

public class BasicCollectible : MonoBehaviour 
{
	protected string colIdentity = "basicCollectible";
	
	protected virtual void collectibleCollision(CollisionInfo inf)
	{
		collect(inf.toucher);
		
		if(!inf.answering)
			inf.toucher.SendMessage("collectorCollision", new CollisionInfo(this, colIdentity, true), SendMessageOptions.DontRequireReceiver);
	}
	
	protected virtual void collect(MonoBehaviour toucher)
	{
	}
}

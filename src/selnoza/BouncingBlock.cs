/*
 * Forwards each collision to the parent of the other collider as a "bounceOff" message carrying
 * this collider; parents without a handler are skipped.
 */
using UnityEngine;

public class BouncingBlock : MonoBehaviour 
{
	void OnCollisionEnter(Collision collisionInfo)
	{
		collisionInfo.collider.transform.parent.SendMessage("bounceOff", this.collider, SendMessageOptions.DontRequireReceiver);
	}
}

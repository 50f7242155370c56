/*
 * Base for objects that react when the main character touches them; the default touch reports an
 * empty string.
 */
using UnityEngine;

public class DashReacter : MonoBehaviour {
	public AIPathNode myNode;


	public virtual string touch (MainChar mChar, Vector3 normal) {
		return string.Empty ;
	}


	protected void removeChildPlatformers (){
		// Includes entities on this object itself, not only on its children.
		PlatformingEntity[] platformers = GetComponentsInChildren<PlatformingEntity>();
		foreach(PlatformingEntity entity in platformers) {
			entity.resetParent();
		}
	}
}

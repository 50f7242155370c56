using UnityEngine;

// The owner of ColliderContainers: told of every trigger they enter, with the layer name of the other collider.
public interface ICollidable
{
	void enterCollision(GameObject other, string type, Bounds bounds);
	Collider getCollider(string type);
}

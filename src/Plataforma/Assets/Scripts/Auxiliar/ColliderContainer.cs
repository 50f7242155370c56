/*
 * Forwards trigger entries to an ICollidable mediator and passes the other collider's layer name.
 * When the other collider belongs to another container, that container's mediator object is
 * reported instead; contacts between two parts of the same mediator are ignored.
 */
using UnityEngine;

public class ColliderContainer : MonoBehaviour 
{
	public MonoBehaviour mediator;
	ICollidable _mediator;

	[SerializeField]
	bool receiveSignal;
	
	void Awake()
	{
		_mediator = (ICollidable)mediator;
	}
	
	public void setMediator(ICollidable mediator)
	{
		_mediator = mediator;
		this.mediator = (MonoBehaviour)mediator;
	}
	
	void OnTriggerEnter(Collider other) 
	{
		if(receiveSignal)
		{
			ColliderContainer otherContainer = other.GetComponent<ColliderContainer>();
			if(otherContainer == null)
				_mediator.enterCollision(other.gameObject, LayerMask.LayerToName(other.gameObject.layer), other.bounds);
			else if(otherContainer.mediator != mediator)
				_mediator.enterCollision(otherContainer.mediator.gameObject, LayerMask.LayerToName(other.gameObject.layer), other.bounds);
		}
	}
}

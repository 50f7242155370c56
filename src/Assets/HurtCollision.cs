/*
 * Hurt source that answers collisions by sending CollisionInfo messages tagged with colIdentity,
 * both to objects it enters and to anything overlapping its trigger.
 */
using UnityEngine;

public class HurtCollision : MonoBehaviour, ICollidable
{
	
	[SerializeField] string colIdentity = "genericHurt";
	
	void Start(){
		
	}
	
	void Update(){
		
	}
	
	public void enterCollision(GameObject other,string type,Bounds bounds){
		other.SendMessage(type,new CollisionInfo(this,colIdentity,false),SendMessageOptions.DontRequireReceiver);
	}
	
	protected virtual void attackCollision(CollisionInfo inf){
		// Only messages that are not themselves answers get a weakCollision reply, and that reply
		// is marked as an answer, so two hurt objects do not keep replying to each other.
		if(!inf.answering){
			inf.toucher.SendMessage("weakCollision",new CollisionInfo(this,colIdentity,true),SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public Collider getCollider(string type){
		Collider[] c = GetComponentsInChildren<Collider>();
		// NameToLayer gives -1 for an unknown layer name, so no collider matches and null is
		// returned.
		int t = LayerMask.NameToLayer(type);
		foreach(Collider col in c){
			if(col.gameObject.layer==t){ return col; }
		}
		return null;
	}
	
	void OnTriggerStay(Collider other){
		ColliderContainer cc = other.GetComponent<ColliderContainer>();
		// Runs on every physics step the overlap lasts and targets the container's mediator rather
		// than the touched collider.
		if(cc){ cc.mediator.SendMessage("weakCollision",new CollisionInfo(this,colIdentity,true),SendMessageOptions.DontRequireReceiver); }
	}
}

/*
 * Moves an object by its own vX and vY each time Puppet invokes update. Trigger contacts reported
 * by ColliderContainer become SendMessage calls named after the contacting layer. Attack and weak
 * messages each get one reply of the opposite kind, marked answering so that replies are not
 * answered again.
 */
using UnityEngine;

[RequireComponent(typeof(Puppet))]
public class BasicSimpleEntity : MonoBehaviour, ICollidable
{
	[HideInInspector]
	public float vX;
	[HideInInspector]
	public float vY;
	
	[HideInInspector]
	protected Puppet pup;
	protected Transform myTrans;
	
	bool _visible = true;
	/// <summary>
	/// Switches renderers on this object and its direct children only, and only when the value
	/// changes.
	/// </summary>
	public bool visible
	{
		get { return _visible; }
		
		set
		{
			Transform trans = null;
			int h = transform.childCount;
			if(value)
			{
				if(!_visible)
				{
					if(renderer != null)
						renderer.enabled = value;
					
					while(h-- > 0)
					{
						trans = transform.GetChild(h);
						if(trans.renderer)
							trans.renderer.enabled = value;
					}
				}
			}
			else if(_visible)
			{
				if(renderer != null)
					renderer.enabled = value;
				
				while(h-- > 0)
				{
					trans = transform.GetChild(h);
					if(trans.renderer)
						trans.renderer.enabled = value;
				}
			}
			
			_visible = value;
		}
	}
	
	protected string colIdentity = "basic";
	
	public virtual void init()
	{
		pup = GetComponent<Puppet>();
		pup.SetUpdate(update, "mainUpdate");
		myTrans = transform;
	}
	
	public virtual void update()
	{
		// Moves in the parent's space, so the direction of movement does not depend on this
		// object's own Y flip from looksStraight.
		myTrans.Translate(new Vector3(vX, vY, 0), myTrans.parent);
	}
	
	public void enterCollision(GameObject other, string type, Bounds bounds)
	{
		// The type string becomes the message name, so a receiver needs a method named after that
		// layer.
		other.SendMessage(type, new CollisionInfo(this, colIdentity), SendMessageOptions.DontRequireReceiver);
	}
	
	protected virtual void attackCollision(CollisionInfo inf)
	{
		if(!inf.answering)
			inf.toucher.SendMessage("weakCollision", new CollisionInfo(this, colIdentity, true), SendMessageOptions.DontRequireReceiver);
	}
	
	protected virtual void weakCollision(CollisionInfo inf)
	{
		if(!inf.answering)
			inf.toucher.SendMessage("attackCollision", new CollisionInfo(this, colIdentity, true), SendMessageOptions.DontRequireReceiver);
	}
	
	bool _looksStraight = true;
	public virtual bool looksStraight
	{
		get { return _looksStraight; }
		set
		{
			if(value != _looksStraight)
			{
				_looksStraight = value;
				Vector3 rot = myTrans.localRotation.eulerAngles;
				float curr = rot.y;
				rot.y = value ? 0 : 180;
				myTrans.localRotation = Quaternion.Euler(rot);
			}
		}
	}
	
	public Collider getCollider(string type)
	{
		Collider[] all = GetComponentsInChildren<Collider>();
		// A layer name the project does not know gives -1, which matches no collider, so null is
		// returned.
		int layer = LayerMask.NameToLayer(type);
		foreach(Collider col in all)
		{
			if(col.gameObject.layer == layer)
				return col;
		}
		
		return null;
	}
}

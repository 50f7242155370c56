using UnityEngine;

public class ControllerSelectable : UI{

	//we use this just to make sure recursive loops don't happen
	private bool calling;
	
	//we use this to know if a component is avialable for interaction or not
	public bool available = true;

	//just a wrapper function to selecting a referenced component aka "select()" on an object
	public virtual void select(bool instant = false){

		// SendMessage("select") reaches this method again on the same object; the calling flag
		// stops that re-entry.
		if(!calling && available)
		{
			calling = true;

			//and "select" on the other components of this object
			SendMessage("select", instant, SendMessageOptions.DontRequireReceiver);

			calling = false;
		}
	}

	/// <summary>
	/// These set the base field, which Button's own available property hides.
	/// </summary>
	internal void onAvailable()
	{
		available = true;
	}
	internal void onUnavailable()
	{
		available = false;
	}
}

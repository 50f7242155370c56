/*
 * Button is a ControllerSelectable that runs on a mouse click or a select() call. It calls, by
 * reflection, the public method on the FPI singleton named by selectFunction and passes itself. It
 * then sends "onSelect" to its own components and "onUnselect" to the other buttons in its group.
 * In init it joins its named group and listens on UI.staticCaller for broadcasts that switch its
 * BoxCollider on or off, either for every button or by UI_Class; OnDestroy undoes both
 * registrations. Setting available sends onAvailable or onUnavailable, and makes the object
 * briefly active so the message can reach it.
 */
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;

public class Button : ControllerSelectable{
	[SerializeField] public string selectFunction;
	private MethodInfo SF;
	private MethodInfo SFG;
	private MethodInfo HF;
	private MethodInfo UF;
	private MethodInfo iHF;
	private MethodInfo iUF;
	private FPI fpi;
	
	private bool _available = true;
	public string group = string.Empty;

	public override void init()	//does everything "init" does super, and adds a click<->select function reference
	{
		base.init();
		init2();
		fpi = FPI.instance;
		// GetMethod returns null when FPI has no public method with this name, and select() then
		// only sends onSelect.
		SF = fpi.GetType().GetMethod(selectFunction);
		// Joining the group here is what lets select() find its peers in UI.buttonGroups.
		if(group != string.Empty)UI.addButtonToGroup(this, group);
		UI.staticCaller.Listen("disableAllBut", onDisableAllBut);
		UI.staticCaller.Listen("disableAll", onDisableAll);
		UI.staticCaller.Listen("disableButtonClass", onDisableButtonClass);
		UI.staticCaller.Listen("enableButtonClass", onEnableButtonClass);
		UI.staticCaller.Listen("enableAll", onEnableAll);
	}
	
	private void onEnableAll()
	{
		GetComponent<BoxCollider>().enabled = true;
	}
	private void onEnableButtonClass(string val)
	{
		if(UI_Class == val) GetComponent<BoxCollider>().enabled = true;
	}
	
	private void onDisableAll()
	{
		GetComponent<BoxCollider>().enabled = false;
	}
	private void onDisableAllBut(string val)
	{
		// Disables every button whose UI_Class differs from val, so only that class stays
		// clickable.
		if(UI_Class != val) GetComponent<BoxCollider>().enabled = false;
	}
	private void onDisableButtonClass(string val)
	{
		if(UI_Class == val) GetComponent<BoxCollider>().enabled = false;
	}
	
	private void init2()
	{
		
	}
	
	private void OnMouseDown()
	{
		select();
	}
	
	public override void select(bool instant = false)
	{
		if(_available)
		{
			if(SF == null)
			{
				SendMessage("onSelect", instant, SendMessageOptions.DontRequireReceiver);
				return;
			}
			// The button is passed as the only argument, so the target method must take one
			// parameter that accepts a Button.
			SF.Invoke(fpi, new object[]{this});
			SendMessage("onSelect", instant, SendMessageOptions.DontRequireReceiver);
			// The other group members get onUnselect so their reactions can revert, while this
			// button keeps its onSelect state.
			if(group != string.Empty)
				foreach(Button b in UI.buttonGroups[group]) if(b != this) b.SendMessage("onUnselect", instant, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public bool available
	{
		get
		{
			return _available;
		}
		set
		{
			if(value != _available)
			{
				// SendMessage does not reach inactive objects, so the object is activated here,
				// and below it is moved to the root if an inactive parent still hides it.
				bool localActiveState = gameObject.activeSelf;
				if(!localActiveState)gameObject.SetActive(true);
				bool globalActiveState = gameObject.activeInHierarchy;
				Transform parent = transform.parent;
				if(!globalActiveState)transform.parent = null;
				if(value)
				{
					SendMessage("onAvailable", SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					SendMessage("onUnavailable", SendMessageOptions.DontRequireReceiver);
				}
				// Restores the original active flag and parent once the message is delivered.
				gameObject.SetActive(localActiveState);
				if(!globalActiveState)transform.parent = parent;
			}
			// Stored even when unchanged; select() checks this flag before doing anything.
			_available = value;
		}
	}
	
	void OnDestroy()
	{
		UI.staticCaller.CancelListen("disableAllBut", onDisableAllBut);
		UI.staticCaller.CancelListen("disableAll", onDisableAll);
		UI.staticCaller.CancelListen("disableButtonClass", onDisableButtonClass);
		UI.staticCaller.CancelListen("enableButtonClass", onEnableButtonClass);
		UI.staticCaller.CancelListen("enableAll", onEnableAll);
		// Removing the button from its group stops later group selections from messaging a
		// destroyed button.
		if(group != string.Empty) UI.buttonGroups[group].Remove(this);
	}
}

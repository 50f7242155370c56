/*
 * Drives controller navigation for one UI page. Start builds a command map and collects the
 * selectables this page owns. onShow and onHide keep a static list of shown pages so that only one
 * page per selection layer takes input. onInput either moves the selection to the nearest suitable
 * button along an axis, through selectNearest, or runs a command and forwards the input as a
 * message.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ControllerPage : MonoBehaviour {
    /// <summary>
    /// Selectables whose nearest ControllerPage ancestor is this page, rebuilt by updateButtons.
    /// </summary>
    private ControllerSelectable[] myButtons;
    public ControllerSelectable defaultButton;
    [NonSerialized]
    public ControllerSelectable selectedButton;
    /// <summary>
    /// Shown pages on the same layer exclude each other; -1 affects every layer.
    /// </summary>
    public int selectionLayer;
    [SerializeField]
    private InputType navigation = InputType.None;
    [SerializeField]
    private List<InputType> commandTriggers;
    [SerializeField]
    private List<string> commandFunctions;

    /// <summary>
    /// Input type to command name, filled in Start from commandTriggers and commandFunctions taken
    /// as parallel lists.
    /// </summary>
    Dictionary<InputType, string> commands = new Dictionary<InputType, string>();
    private FPI fpi;
    private bool isEnabled;
    private UI uiElem;
    private bool inTreshold;

    //Every page should declare these three values. The value of grid will determine ways of navigating towards a certain button.
    [SerializeField]
    private bool grid;
    /// <summary>
    /// Static, so any of these three blocks input on every page.
    /// </summary>
    public static bool inputBlocked;
    public static bool inputBlocked2;
    public static bool inputBlocked3;
    public int nextTresholdTime = 10;

    /// <summary>
    /// Shown pages in show order; the last entry is the newest.
    /// </summary>
    public static List<ControllerPage> currentControllerPages = new List<ControllerPage>();

    public void Start()
    {
        fpi = FPI.instance;
        // Runs k from 0 to commandFunctions.Count - 1, so commandTriggers needs at least that many
        // entries, and a repeated trigger keeps its first command.
        for (int k = -1; ++k < commandFunctions.Count; )
        {
            if (!commands.ContainsKey(commandTriggers[k]))
            {
                commands.Add(commandTriggers[k], commandFunctions[k]);
            }
        }
        updateButtons();
    }

    //This is how we get every button on that page
    private void updateButtons()
    {
		// This also returns selectables inside nested pages, which the loops below remove.
		var allSelectables = new List<ControllerSelectable>(GetComponentsInChildren<ControllerSelectable>());
		var toBeDeleted = new List<ControllerSelectable>();
		
		uiElem = GetComponent<UI>();
		foreach (ControllerSelectable btn in allSelectables)
        {
            if (!ImHisParent(btn))
            {
                toBeDeleted.Add(btn);
            }
        }
        foreach (ControllerSelectable deleted in toBeDeleted)
        {
            allSelectables.Remove(deleted);
        }
        myButtons = allSelectables.ToArray();
    }

    void onShow()
    {
        // onInput ignores everything from here until the delayed unTreshold call, nextTresholdTime
        // later.
        inTreshold = true;
        selectDefault();
        PuppetMaster.WaitToDo(unTreshold, nextTresholdTime);
		bool hasBlockedALayer = false;
        // Example: showing a layer-2 page while a layer-2 and a layer-3 page are shown disables
        // the layer-2 one and leaves layer 3 alone. Any shown page on layer -1 keeps this page
        // disabled, though it is still added to the list.
        foreach (ControllerPage controllerPage in currentControllerPages)
        {
            if (controllerPage.selectionLayer == -1)
            {
				hasBlockedALayer = true;
            }
            else if (controllerPage.selectionLayer == selectionLayer || selectionLayer == -1)
            {
                controllerPage.disable();
            }
        }
        if (!hasBlockedALayer)
        {
            enable();
        }
        currentControllerPages.Add(this);
    }

    void unTreshold()
    {
        inTreshold = false;
    }

    void selectDefault()
    {
        selectButton(defaultButton);
    }

    public void selectButton(ControllerSelectable toSelect)
    {
        if (selectedButton != null)
        {
            selectedButton.SendMessage("onUnhighlight", true, SendMessageOptions.DontRequireReceiver);
        }
        // The selection is only replaced when a default exists; otherwise the old button is
        // highlighted again.
        if (defaultButton != null)
        {
            selectedButton = toSelect;
            checkIfSelectedButtonIsAvailable();
        }
        if (selectedButton != null)
        {
            selectedButton.SendMessage("onHighlight", true, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void checkIfSelectedButtonIsAvailable()
    {
        // Requires selectedButton to be set. The search starts from defaultButton, and
        // selectNearest returns its start button when nothing qualifies. So when the unavailable
        // button is the default itself, an unchanged result means the +1 side was empty, and the
        // -1 side is tried.
        if (!selectedButton.available)
        {
			var old = selectedButton;
            if (navigation == InputType.Horizontal || navigation == InputType.None)
            {
                selectedButton = selectNearest(InputType.Horizontal, defaultButton, 1);
				if (old == selectedButton)
				{
                    selectedButton = selectNearest(InputType.Horizontal, defaultButton, -1);
				}
            }
            else
            {
                selectedButton = selectNearest(InputType.Vertical, defaultButton, 1);
				if (old == selectedButton)
				{
					selectedButton = selectNearest(InputType.Vertical, defaultButton, -1);
				}
            }
        }
    }

    //Testing if "btn" has this controllerPage as a parent
    private bool ImHisParent(ControllerSelectable btn)
    {
        Transform parent = btn.transform;
        // Climbs from the selectable's own object until some ControllerPage is found, so a button
        // inside a nested page belongs to that page, not this one.
        while (parent.GetComponent<ControllerPage>() == null) { parent = parent.parent; }
        return (parent == transform);
    }

    public void disable()
    {
        isEnabled = false;
    }

    public void enable()
    {
        isEnabled = true;
    }

    //Input received, input types are : Vertical, Horizontal, Shoulders, Select (a) and Cancel (b) in this game
    public void onInput(InputType type, int inputPolar)
    {
        if (inputBlocked || inputBlocked2 || inputBlocked3)
        {
            return;
        }
        if (isEnabled && !inTreshold)
        {
            if (selectedButton != null && (navigation == type || (navigation == InputType.None && (type == InputType.Horizontal || type == InputType.Vertical))))
            {
                // A zero value on a navigation axis does nothing: this branch is skipped and the
                // command branch below is not reached.
                if (inputPolar != 0)
                {
                    var prev = selectedButton;
                    selectedButton = selectNearest(type, selectedButton, inputPolar);
					// selectNearest already highlighted the new button, so only the old one is
					// updated here, and only when the selection moved.
					if (selectedButton != prev)
					{
						prev.SendMessage("onUnhighlight", false, SendMessageOptions.DontRequireReceiver);
					}
                    return;
                }
            }
            else
            {
                // Reached for non-navigation inputs, and for navigation inputs when nothing is
                // selected.
                string commandToDo;
                if (commands.TryGetValue(type, out commandToDo))
                {
                    if (commandToDo == "activateSelected")
                    {
                        if (selectedButton != null)
                        {
                            selectedButton.select(false);
                        }
                    }
                    else
                    {
                        // Any other command names a public method on FPI, invoked by reflection
                        // with this page's UI component as its one argument.
                        fpi.GetType().GetMethod(commandToDo).Invoke(fpi, new object[] { uiElem });
                    }
                }
                // Runs after any command, so one input can both run a command and send a message
                // named after its input type. Navigation types pass inputPolar along, and Start
                // sends nothing.
                if (navigation == type || (navigation == InputType.None && (type == InputType.Horizontal || type == InputType.Vertical)))
                {
                    SendMessage(type.ToString(), inputPolar, SendMessageOptions.DontRequireReceiver);
                }
                else if (type != InputType.Start)
                {
                    SendMessage(type.ToString(), SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    //Input was already validated for navigation, changes the selectButton
    public void highlightSelectable(ControllerSelectable selectable)
    {
        if (selectedButton != null)
        {
            selectedButton.SendMessage("onUnhighlight", false, SendMessageOptions.DontRequireReceiver);
        }
        selectedButton = selectable;
        selectedButton.SendMessage("onHighlight", false, SendMessageOptions.DontRequireReceiver);
    }

    //This determines the next selected Selectable depending on the input we received
    private ControllerSelectable selectNearest(InputType inputType, ControllerSelectable selectedButton, int inputPolar)
    {
        float smallestDistance = 100000;
        float secondSmallestDistance = 100000;
		ControllerSelectable[] buttons = myButtons;
		var selectedPosition = selectedButton.transform.position;
        
        if (inputType == InputType.Horizontal || inputType == InputType.Shoulders)
        {
			buttons = Array.FindAll(myButtons, element => checkIfisGoodButtonHorizontal(element, selectedPosition, inputPolar));
            // checkProx measures from the page's selectedButton field, not from this method's
            // parameter of the same name.
            Array.Sort(buttons, checkProx);
            // With no candidate the start button comes back unchanged, which callers use to detect
            // an empty direction.
            if (buttons.Length == 0)
            {
                checkForLoop();
                return selectedButton;
            }
            selectedButton = buttons[0];
			selectedButton.SendMessage("onHighlight", false, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
			buttons = Array.FindAll(myButtons, element => checkIfisGoodButtonVertical(element, selectedPosition, inputPolar));
            Array.Sort(buttons, checkProx);
            if (buttons.Length == 0)
            {
                checkForLoop();
                return selectedButton;
            }
            selectedButton = buttons[0];
			selectedButton.SendMessage("onHighlight", false, SendMessageOptions.DontRequireReceiver);
        }
        return selectedButton;
    }

    private int checkProx(ControllerSelectable x, ControllerSelectable y)
    {
        // Squared distances 2.7 and 1.2 give (int)1.5 = 1, so x sorts after y; gaps below 1
        // truncate to 0 and count as ties.
        return (int)((x.transform.position - selectedButton.transform.position).sqrMagnitude - (y.transform.position - selectedButton.transform.position).sqrMagnitude);
    }

    void checkForLoop()
    {
    }

    private bool checkIfisGoodButtonHorizontal(ControllerSelectable obj, Vector3 pos, int polar)
    {
        if (obj == null)
        {
			// A null entry, such as a destroyed selectable, is skipped now, and myButtons is
			// rebuilt on a later step.
			PuppetMaster.WaitToDo(updateButtons, 0, "updateBUttons");
            return false;
        }
        if (!obj.enabled || !obj.available || !obj.gameObject.activeSelf)
        {
            return false;
        }
		// The cast drops z, so depth never affects direction or distance.
		var direction = (Vector2)(obj.transform.position - pos);
		var treshold = 0.75f;

        if (grid)
        {
            treshold = 0.25f;
        }

        // With polar ±1 the dot is the cosine of the angle from the axis: 0.75 allows about 41
        // degrees either side, and the grid value 0.25 about 75. A button at (2, 1) from the start
        // gives 0.89 and qualifies, while (1, 2) gives 0.45 and needs grid. The sqrMagnitude test
        // excludes anything at the start position, including the start button.
        return (Vector2.Dot(direction.normalized, new Vector2(polar, 0)) > treshold && direction.sqrMagnitude > 0);
    }

    private bool checkIfisGoodButtonVertical(ControllerSelectable obj, Vector3 pos, int polar)
    {
        if (obj == null)
        {
			PuppetMaster.WaitToDo(updateButtons, 0, "updateBUttons");
            return false;
        }
        if (!obj.enabled || !obj.available || !obj.gameObject.activeSelf)
        {
            return false;
        }
		var direction = (Vector2)(obj.transform.position - pos);
		var treshold = 0.75f;

        if (grid)
        {
            treshold = 0.25f;
        }

        return (Vector2.Dot(direction.normalized, new Vector2(0, polar)) > treshold && direction.sqrMagnitude > 0);
    }

    void onHide()
    {
		if (selectedButton != null) { selectedButton.SendMessage("onUnhighlight", true, SendMessageOptions.DontRequireReceiver); }
        disable();
        currentControllerPages.Remove(this);
        int k = currentControllerPages.Count;
        // Walks newest to oldest and enables only the first page on this layer, or any page if
        // this one is -1.
        while (0 < k--)
        {
            ControllerPage controllerPage = currentControllerPages[k];
            if (controllerPage.selectionLayer == selectionLayer || selectionLayer == -1)
            {
                controllerPage.enable();
                break;
            }
        }
    }

    internal void DefaultToSelected()
    {
        // The next onShow then starts from the current selection.
        defaultButton = selectedButton;
    }
}

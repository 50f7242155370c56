/*
 * Polls one input source each frame and turns it into menu input for a ControllerPage on the same
 * GameObject, or into "Horizontal" and "Vertical" messages when there is no page. Input comes from
 * a MultiPlayerInterface on the GameObject when present, otherwise from Unity's named input axes
 * and buttons. Axes are rounded to whole steps and fire when they change, with optional
 * auto-repeat while held. Buttons fire only on the frame they go down. The last* fields keep the
 * previous frame's values for these comparisons.
 */
using UnityEngine;

public class ControllerInterface : MonoBehaviour
{

    private ControllerPage page;

    private int lastHorizontalAxis;
    private int lastVerticalAxis;
    private bool lastStartBP;
    private bool lastConfirmBP;
    private bool lastCancelBP;
    private MultiPlayerInterface mp;
    private bool lastYBP;
    private bool lastXBP;
    /// <summary>
    /// When true, a held direction fires again: the first repeat comes after a delay of 15 and
    /// later repeats after 5, both queued through PuppetMaster.WaitToDo with canRepeat.
    /// </summary>
    public bool recurrentInputs=false;
    /// <summary>
    /// Set by canRepeat once a delay passes; both axes share it, and it is cleared whenever an axis
    /// fires with recurrentInputs on.
    /// </summary>
    bool repeat=false;


    void Start()
    {
        page = GetComponent<ControllerPage>();
        mp = GetComponent<MultiPlayerInterface>();
    }

    void Update()
    {
        int hA;
        int vA;
        bool startBP;
        bool confirmBP;
        bool cancelBP;
        bool yBP = false;
        bool xBP = false;
        if (mp != null)
        {

            // Stick and d-pad are summed, scaled by 0.75 and rounded, so a lone stick at 0.6 gives
            // 0.45 → 0 while 0.7 gives 0.525 → 1; the sum can pass 1 because GetAxis adds up
            // players.
            float preXAxis = mp.GetAxis(ControllerAxis.AXIS_LX) + mp.GetAxis(ControllerAxis.AXIS_DPAD_X);
            float preYAxis = mp.GetAxis(ControllerAxis.AXIS_LY) + mp.GetAxis(ControllerAxis.AXIS_DPAD_Y);
            preYAxis *= 0.75f;
            preXAxis *= 0.75f;
            hA = Mathf.RoundToInt(preXAxis);
            vA = Mathf.RoundToInt(preYAxis);
            // Start and cancel also accept players 5 and 6 read straight from OuyaKeys, outside
            // the MultiPlayerInterface player filter.
            startBP = mp.GetButton(ControllerButton.BUTTON_START) || OuyaKeys.GetButton(ControllerButton.BUTTON_START, 5) || OuyaKeys.GetButton(ControllerButton.BUTTON_START, 6);
            confirmBP = mp.GetButton(ControllerButton.BUTTON_O);
            cancelBP = mp.GetButton(ControllerButton.BUTTON_A) || OuyaKeys.GetButton(ControllerButton.BUTTON_A, 5) || OuyaKeys.GetButton(ControllerButton.BUTTON_A, 6);
            yBP = mp.GetButton(ControllerButton.BUTTON_Y);
            xBP = mp.GetButton(ControllerButton.BUTTON_X);
        }
        else
        {
            // Without a MultiPlayerInterface the X button is never read, so xBP stays false.
            hA = Mathf.RoundToInt(Input.GetAxis("LX"));
            vA = Mathf.RoundToInt(Input.GetAxis("LY"));
            startBP = Input.GetButton("START");
            confirmBP = Input.GetButton("O");
            cancelBP = Input.GetButton("A");
            yBP = Input.GetButton("Y");

        }
        if (hA != 0)
        {
            // Fires only when the direction differs from last frame or a repeat delay has elapsed.
            if (hA != lastHorizontalAxis || repeat)
            {
                if (recurrentInputs)
                {
                    // A new direction drops any pending repeat, so the longer first delay of 15
                    // applies again.
                    if(hA != lastHorizontalAxis)
                    {
                        repeat = false;
                    }
                    if (!repeat)
                    {
                        PuppetMaster.WaitToDo(canRepeat, 15, "repeat");
                    }
                    else
                        PuppetMaster.WaitToDo(canRepeat, 5, "repeat");
                    repeat = false;
                }
                // A ControllerPage gets onInput; otherwise the value goes out by SendMessage,
                // which tolerates having no receiver.
                if (page)
                {
                    page.onInput(InputType.Horizontal, hA);
                }
                else
                {
                    SendMessage("Horizontal", hA, SendMessageOptions.DontRequireReceiver);
                }

            }
        }
        if (vA != 0)
        {
            if (vA != lastVerticalAxis || repeat)
            {
                if (recurrentInputs)
                {
                    if (vA != lastVerticalAxis)
                    {
                        repeat = false;
                    }
                    if (!repeat)
                    {
                        PuppetMaster.WaitToDo(canRepeat, 15, "repeat");
                    }
                    else
                        PuppetMaster.WaitToDo(canRepeat, 5, "repeat");
                    repeat = false;
                }
                if (page)
                {
                    // Only the page receives the vertical value negated; the SendMessage path
                    // passes vA unchanged.
                    page.onInput(InputType.Vertical, vA * -1);
                }
                else
                {
                    SendMessage("Vertical", vA, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        // Buttons act only on the press edge (down now, up last frame), and only when a page
        // exists.
        if (yBP && !lastYBP)
        {
            if (page)
            {
                page.onInput(InputType.Other1, 0);
            }
        }
        if (xBP && !lastXBP)
        {
            if (page)
            {
                page.onInput(InputType.Other2, 0);
            }
        }
        if (startBP && !lastStartBP)
        {
            if (page)
            {
                page.onInput(InputType.Start, 0);
            }
        }
        if (confirmBP && !lastConfirmBP)
        {
            if (page)
            {
                page.onInput(InputType.Confirm, 0);
            }
        }
        if (cancelBP && !lastCancelBP)
        {
            if (page)
            {
                page.onInput(InputType.Cancel, 0);
            }
        }
        // These are stored after all the checks above because every edge and change test compares
        // against the previous frame.
        lastXBP = xBP;
        lastYBP = yBP;
        lastStartBP = startBP;
        lastStartBP = startBP;
        lastConfirmBP = confirmBP;
        lastCancelBP = cancelBP;
        lastHorizontalAxis = hA;
        lastVerticalAxis = vA;
    }


    void canRepeat()
    {
        repeat = true;
    }
}

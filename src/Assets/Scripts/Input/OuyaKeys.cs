using UnityEngine;

// Reads the players' pads from Input; GetButton is the held state (callers add edges and dead zones).
// Players 1 to 4 are joysticks 1 to 4: buttons Joystick{p}Button0.. in ControllerButton's order
// (0 a, 1 b, 2 x, 3 y, 4 lb, 5 rb, 6 select, 7 start, 8 storeMovieAction); axes named "Joy{p}X", "Joy{p}Y"
// (left stick), "Joy{p}RX", "Joy{p}RY" (right stick), "Joy{p}DX", "Joy{p}DY" (d-pad), y positive downwards.
// Players 5 and 6 are the two halves of the keyboard, which also play as players 1 and 2:
//   5: W A S D move, Space a, Escape b, LeftShift x, R y, Q lb, E rb, Tab select, Return start
//   6: arrows move, K a, L b, J x, I y, U lb, O rb, Backspace select, P start
public static class OuyaKeys
{
    static readonly string[] axisNames = { "X", "Y", "RX", "RY", "DX", "DY" };

    static readonly KeyCode[][] keyButtons = {
        new KeyCode[] { KeyCode.Space, KeyCode.Escape, KeyCode.LeftShift, KeyCode.R, KeyCode.Q, KeyCode.E, KeyCode.Tab, KeyCode.Return, KeyCode.None },
        new KeyCode[] { KeyCode.K, KeyCode.L, KeyCode.J, KeyCode.I, KeyCode.U, KeyCode.O, KeyCode.Backspace, KeyCode.P, KeyCode.None }
    };

    // left, right, up, down
    static readonly KeyCode[][] keyMoves = {
        new KeyCode[] { KeyCode.A, KeyCode.D, KeyCode.W, KeyCode.S },
        new KeyCode[] { KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.UpArrow, KeyCode.DownArrow }
    };

    static int keyboardFrame = -2;

    // true when a keyboard key was read held this frame or the last one
    public static bool useKeyboard
    {
        get { return Time.frameCount - keyboardFrame <= 1; }
        set { keyboardFrame = value ? Time.frameCount : -2; }
    }

    static int keyboardOf(int player)
    {
        if (player == 1 || player == 5)
            return 0;
        if (player == 2 || player == 6)
            return 1;
        return -1;
    }

    static bool key(KeyCode code)
    {
        if (code != KeyCode.None && Input.GetKey(code))
        {
            keyboardFrame = Time.frameCount;
            return true;
        }
        return false;
    }

    public static bool GetButton(ControllerButton button, int player)
    {
        bool pressed = player >= 1 && player <= 4 && Input.GetKey((KeyCode)((int)KeyCode.Joystick1Button0 + (player - 1) * 20 + (int)button));
        int k = keyboardOf(player);
        if (k >= 0 && key(keyButtons[k][(int)button]))
            pressed = true;
        return pressed;
    }

    public static float GetAxis(ControllerAxis axis, int player)
    {
        float value = player >= 1 && player <= 4 ? Input.GetAxis("Joy" + player + axisNames[(int)axis]) : 0;
        int k = keyboardOf(player);
        if (k >= 0 && axis == ControllerAxis.LeftStickX)
            value += (key(keyMoves[k][1]) ? 1 : 0) - (key(keyMoves[k][0]) ? 1 : 0);
        else if (k >= 0 && axis == ControllerAxis.LeftStickY)
            value += (key(keyMoves[k][3]) ? 1 : 0) - (key(keyMoves[k][2]) ? 1 : 0);
        return Mathf.Clamp(value, -1, 1);
    }
}

// The axes of a pad, each from -1 to 1; y axes are positive downwards.
public enum ControllerAxis
{
    LeftStickX,
    LeftStickY,
    RightStickX,
    RightStickY,
    AXIS_DPAD_X,
    AXIS_DPAD_Y,

    AXIS_LX = LeftStickX,
    AXIS_LY = LeftStickY,
    aX = LeftStickX,
    aY = LeftStickY,
    h = AXIS_DPAD_X,
    v = AXIS_DPAD_Y
}

// The buttons of a pad. The code spells them three ways (the Ouya names of the menus, the names of the
// characters' controls and the names of the interface); spellings of the same pad button share a value.
public enum ControllerButton
{
    a,                  // bottom button: confirm, jump
    b,                  // right button: cancel, back
    x,                  // left button: dash, shield
    y,                  // top button
    lb,
    rb,
    select,
    start,              // pause
    storeMovieAction,   // the store demo's extra button

    A = a,
    X = x,
    Start = start,

    BUTTON_O = a,
    BUTTON_A = b,
    BUTTON_X = x,
    BUTTON_Y = y,
    BUTTON_START = start
}

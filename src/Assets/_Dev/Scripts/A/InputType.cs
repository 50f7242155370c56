// What a pad input means to a menu page; the names are also the messages the page sends (Horizontal(int), Confirm()...).
public enum InputType
{
    None,
    Horizontal,
    Vertical,
    Shoulders,
    Start,
    Other1,
    Other2,
    Confirm,
    Cancel
}

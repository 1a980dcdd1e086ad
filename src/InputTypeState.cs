public enum InputTypeState
{
    mouse, joypad
}

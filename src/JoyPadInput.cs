public interface JoyPadInput
{
    JoyState inputJoyBtn(BtnType btn, JoyState nowJoyState);
}

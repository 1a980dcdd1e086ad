public enum MoveStyle
{
    none, moveBox, moveButton
}

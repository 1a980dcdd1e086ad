public enum StageState
{
    None, playerDragReset
}

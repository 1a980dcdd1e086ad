public enum MoveState
{
    Start, Stop
}

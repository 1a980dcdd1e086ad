/// <summary>
/// Enumerations of rotation-limit modes, AI action states and action events.
/// </summary>
public enum AIRotateType
{
    MaxRotLimit, NotRotLimit
}

public enum AIActionType
{
    Idle, Look, Chase, Attack, etc
}

public enum ActionType
{
    ActiveOn, ActiveOff, SelectOn, SelectCancle, SelectOff,
    Option, Start, End, Look, InputEnd
}

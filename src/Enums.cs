/// <summary>
/// Two enums: one of four lettered values, one of boss states ending in None.
/// </summary>
public enum Enums
{
    A,B,C,D
}



public enum BossState
{
    Idle, Move, Attack, Fire, Ready, None
}

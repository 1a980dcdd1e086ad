/// <summary>
/// State enumerations for two bosses, each starting with a None member.
/// </summary>
public enum Boss_SpiderState
{
    None, Idle, Move, Attack, Sleep, WakeUp, Looking, EggMonney
}

public enum Boss_MummyState
{ 
    None, Idle, Search, Look,  RunRD, Run, RunEnd, FireRD, Fire, StompRD, Stomp
}

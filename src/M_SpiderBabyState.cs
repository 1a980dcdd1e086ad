/// <summary>
/// Names must match the strings passed to NewAI_SpiderBabyRoot.changeState(string).
/// </summary>
public enum M_SpiderBabyState
{
    None, Idle, Search, Move, Attack, Jump, DeathJump, Death
}

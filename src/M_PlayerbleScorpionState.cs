/// <summary>
/// Names must match the strings passed to NewAI_PlayableScorpionTrans.changeState(string).
/// </summary>
public enum M_PlayerbleScorpionState
{
    None, Move, LookAt, Attack, Dash, Death
}

/// <summary>
/// Names must match the strings passed to NewAI_EagleBig.changeState(string).
/// </summary>
public enum M_EagleState
{
    None, Start, Follow, Attack, End, GameOver
}

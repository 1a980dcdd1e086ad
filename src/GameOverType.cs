/// <summary>
/// Causes of game over, with None first so it is the default.
/// </summary>
public enum GameOverType
{
    None, Trap, CobraBreak, FadeOut, OffGround, Fire, Stomp, test
}

/// <summary>
/// Three difficulty levels, with Easy as the zero-valued default.
/// </summary>
public enum Difficulty
{
    Easy, Medium, Hard
}

/// <summary>
/// Single achievement identifier string held as a compile-time constant.
/// </summary>
public static class GPGSIds
{
    public const string achievement = "<ACHIEVEMENT_ID>";
}

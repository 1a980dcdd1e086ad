/// <summary>
/// Achievement identifier strings held as compile-time constants, so callers refer to each one by
/// field name rather than repeating the string.
/// </summary>
public static class EM_GPGSIds
{
    public const string achievement_4 = "<ACHIEVEMENT_ID_4>";
    public const string achievement_5 = "<ACHIEVEMENT_ID_5>";
    public const string achievement_6 = "<ACHIEVEMENT_ID_6>";
    public const string achievement_7 = "<ACHIEVEMENT_ID_7>";
    public const string achievement_2 = "<ACHIEVEMENT_ID_2>";
    public const string achievement_3 = "<ACHIEVEMENT_ID_3>";
    public const string achievement = "<ACHIEVEMENT_ID_1>";
}

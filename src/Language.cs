/// <summary>
/// Ordinals are saved and compared: None is 0 and the languages run 1 to 5, so language button i
/// matches code i + 1 (InGame_ButtonManager).
/// </summary>
public enum Language
{
    None = 0, KOR = 1, ENG = 2, CHI_1 = 3, CHI_2 = 4, JPN = 5
}

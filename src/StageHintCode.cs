/// <summary>
/// Each stage's value is the base of its hints in the Tip table: the index is the value plus the
/// hint number (ActionUIHintSet).
/// </summary>
public enum StageHintCode
{
    TEMPLE = 0, Stage1 = 10, Stage2 = 20, Stage3 = 30, Stage4 = 40, Stage5 = 50, NIGHTMARE = 60
}

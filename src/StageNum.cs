/// <summary>
/// Ordinals are compared and cast: the stage select panels are 0..6, from TEMPLE to NIGHTMARE, and
/// NONE + 1 is panel 0. MUSEUM sits below 0, where the left move is otherwise blocked (LeftClikced).
/// </summary>
public enum StageNum
{
    MUSEUM = -2, NONE = -1, TEMPLE = 0, Stage1 = 1, Stage2 = 2, Stage3 = 3, Stage4 = 4, Stage5 = 5, NIGHTMARE = 6, MidStage = 7
}

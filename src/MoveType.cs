public enum MoveType
{
    none, trapBreak
}

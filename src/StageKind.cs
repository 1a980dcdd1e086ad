public enum StageKind
{
    TUTORIAL, JUNGLE
}

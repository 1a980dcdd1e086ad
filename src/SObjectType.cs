public enum SObjectType
{
    None, Move, MoveBox, AniRotate
}

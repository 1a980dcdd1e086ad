public enum GrabKind
{
    Item, Throw
}

public enum SMoveType
{
    None, Chess
}

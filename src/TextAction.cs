public enum TextAction
{
    None, Fade01
}

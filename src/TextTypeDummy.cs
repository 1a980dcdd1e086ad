public enum TextTypeDummy
{
    Monologue, Intro, Script, UI
}

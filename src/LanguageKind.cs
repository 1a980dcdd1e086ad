public enum LanguageKind
{
    KOR, JAP
}

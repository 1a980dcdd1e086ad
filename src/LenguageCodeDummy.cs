public enum LenguageCodeDummy
{
    KOR, USA, CHN
}

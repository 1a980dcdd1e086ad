public enum multiClipType
{
    None, All, Random, Rotate, RandomRotate
}

public enum SoundType
{
    BGM, Effect, SubEffect, PrivateEffect
}

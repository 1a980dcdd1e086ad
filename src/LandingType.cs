public enum LandingType
{
    LandAll, ScareAll, InstantLand, destroyBirds
}

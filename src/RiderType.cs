public enum RiderType
{
    None, Scorpion
}

public enum TriggerType
{
    None, Count
}

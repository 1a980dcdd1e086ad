/// <summary>
/// A concrete trigger whose reset and close do nothing.
/// </summary>
public class EventTriggerBase : EventTrigger
{
    public override void closeTrigger()
    {
    }

    public override void resetTrigger()
    {
    }
}

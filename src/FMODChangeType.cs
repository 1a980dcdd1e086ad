/// <summary>
/// Change modes: None, Timer, Range, Rotate, Power and DelayTime.
/// </summary>
public enum FMODChangeType
{
    None,Timer,Range,Rotate,Power,DelayTime
}

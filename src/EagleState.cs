/// <summary>
/// Ordered state names from rotate through End, with Null as the last member.
/// </summary>
public enum EagleState
{
    rotate,Start,WayPoint,Target,Hunt,End,Null
}

/// <summary>
/// Camera angles in 90-degree steps, with none as the last member.
/// </summary>
public enum CamAngleType
{
    Angle_0
    ,Angle_90
    ,Angle_180
    ,Angle_270,none
}

/// <summary>
/// Enum of lifecycle points from awake to destroy, with none as the default.
/// </summary>
public enum CheckFun
{
    none,awake,start,enable,disable,destroy
}

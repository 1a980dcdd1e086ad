/// <summary>
/// A marker: nothing is called through it.
/// </summary>
public interface MoveRotateGimmick
{
}

/// <summary>
/// Button identifiers: two lettered buttons and a menu button.
/// </summary>
public enum BtnType
{
    A,B, Menu
}

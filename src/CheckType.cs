/// <summary>
/// Comparison modes named UP, DOWN, EQUAL and their combined inclusive forms.
/// </summary>
public enum CheckType
{
    UP,DOWN,EQUAL,UP_AND_EQUAL,DOWN_AND_EQUAL
}

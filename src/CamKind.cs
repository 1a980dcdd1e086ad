/// <summary>
/// Two camera kinds, rotate or change, with rotate as the default value.
/// </summary>
enum CamKind
{
    rotate, change
}

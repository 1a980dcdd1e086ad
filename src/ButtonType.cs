/// <summary>
/// Internal enum of six button modes, with none as the default value.
/// </summary>
enum ButtonType
{
    none, playerLockOff, allDown, targetOnly, playerLockOn, targetNotCollider
}

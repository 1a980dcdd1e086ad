/// <summary>
/// What the player rides (PlayerCtrl.ridingObjSetting); reserved, nothing sets it yet.
/// </summary>
public class PlayerRiding
{
}

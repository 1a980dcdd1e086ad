/// <summary>
/// Names must match the IK names switched on in PlayerCtrl.setFocus, which receives ToString("g").
/// </summary>
public enum PlayerIK
{
    HeadIK, LeftHandIK, RightHandIK, LeftChainIK, RightChainIK, LeftShoulderIK, RightShoulderIK, LeftFootIK, RightFootIK, EyeIK
}

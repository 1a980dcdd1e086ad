public enum PlayerBody
{
    Head, LeftHand, RightHand, Spine, Hip, PlayerPivot
}

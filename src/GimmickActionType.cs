public enum GimmickActionType
{
    none, gimmickActiveOn, gimmickActiveOff, gimmickSelectOn, gimmickSelectOff, gimmickAction, gimmickLookOn, gimmickReady, gimmickEnd, camRotate
}

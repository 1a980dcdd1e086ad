/// <summary>
/// An action entry that fires when the call count passes
/// solidTooth.checkRange(checkType, count, callNum, callMin).
/// </summary>
[System.Serializable]
public class CountActionCall : ActionEvnetBasicSet
{
    public CheckType checkType;
    public int callNum;
    public int callMin;
}

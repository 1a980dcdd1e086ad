/// <summary>
/// One Animator parameter to send (AnimationManager.sendParameter); changer blends Float and
/// Speed over changer.time when that is above 0.
/// </summary>
[System.Serializable]
public class AniParameter
{
    public string name;
    public ParameterType type;
    public bool valueBool;
    public float valueFloat;
    public int valueInt;
    public ChangerFloat changer = new ChangerFloat();
}

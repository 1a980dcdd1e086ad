/// <summary>
/// 섹션 태그 변경
/// </summary>

[UnityEngine.AddComponentMenu("ActionSolid/Change/ActionChangeSectionTag")]
public class ActionChangeSectionTag : ActionEvent
{
    [UnityEngine.SerializeField]
    string sectionTag;
    public override void action()
    {
        // Sets a static GameManager field, so the tag is shared globally, not per instance.
        GameManager.sectionTag = sectionTag;
        base.action();
    }
}

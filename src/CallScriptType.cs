/// <summary>
/// Kinds of script a call can target: dialogue, narration, tutorial, item detail.
/// </summary>
public enum CallScriptType
{
    Dialogue,Narration,Tutorial,ItemDetail
}

/// <summary>
/// none is last, so a default-initialised field holds reCall.
/// </summary>
public enum ChangeEnameType
{
    reCall,oneMore,none
}

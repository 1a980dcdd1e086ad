/// <summary>
/// reCall is first, so a default-initialised field holds reCall.
/// </summary>
public enum ChangeEnameType
{
    reCall,oneMore,none,doOnce
}

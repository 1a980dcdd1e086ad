public enum ScriptType
{
}

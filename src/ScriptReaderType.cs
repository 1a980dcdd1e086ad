public enum ScriptReaderType
{
    oneReader, againReader
}

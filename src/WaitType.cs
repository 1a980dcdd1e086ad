public enum WaitType
{
    False, CallBlock, FalseAndAction
}

public interface ResetActionTAG
{
    void sendTag(string tag);
}

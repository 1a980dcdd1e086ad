public interface I_BalanceTagDelay
{
    void setBalanceTagDelay(string tag, float delay);
    float getValue(string tag);
}

public interface I_Init
{
    void init();
}

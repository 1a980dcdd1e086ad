public interface I_AIStateChange
{
    void changeState(string stateName);
}

public interface ISpeedChanger
{
    void speedSet(float speed);
    void speedAdd(float speed);
}

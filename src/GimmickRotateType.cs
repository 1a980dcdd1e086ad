public enum GimmickRotateType
{
    one, all
}

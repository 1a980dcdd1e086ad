public enum UP_PosType
{
    none, OneHand, TwoHand, CrossHand
}

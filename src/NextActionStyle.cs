public enum NextActionStyle
{
    none, rotation, recall, all, dont
}

public enum characterKind
{
    None, Aiden, Crow, Mom, Dad, Grm, Cam1, Cam2, Cam3, Cam4
}

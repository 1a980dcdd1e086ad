public enum GizmoStyle
{
    Sphere, Box, LineWorld, LineLocal, LineSphere
}

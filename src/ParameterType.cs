public enum ParameterType
{
    Trigger, Bool, Float, Int, Speed, Time, ModelMesh, FloatReversalTime
}

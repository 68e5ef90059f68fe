/// <summary>
/// The kind of material value a ShaderAnimation tweens.
/// </summary>
public enum ShaderAnimationType
{
    Float,
    Vector,
    Color
}

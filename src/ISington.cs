/// <summary>
/// A behaviour that SingtonMng keeps as the one persistent instance of its type.
/// </summary>
public interface ISington
{
    /// <summary>
    /// Called once, when SingtonMng finds or makes the instance.
    /// </summary>
    void SingtonInit();
}

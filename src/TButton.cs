using UnityEngine.UI;

/// <summary>
/// The project's button, a plain Button that screens look up by this type.
/// </summary>
public class TButton : Button
{
}

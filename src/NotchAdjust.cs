/// <summary>
/// Whether the screen has a notch (set by Begin when the screen is taller than 2:1).
/// </summary>
public static class NotchAdjust
{
    public static bool isNotch;
}

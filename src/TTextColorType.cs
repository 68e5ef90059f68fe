/// <summary>
/// How a TText is coloured: its flat colour, or a top to bottom gradient.
/// </summary>
public enum TTextColorType
{
    Normal,
    Gradient
}

/// <summary>
/// A graphic that can be drawn normal (0), grey (1) or as an outline (2).
/// </summary>
public interface IGrayable
{
    void ChangeGray(int gray);
}

/// <summary>
/// Holds an integer code and a string data payload as public fields.
/// </summary>
public class JsonBean
{
    public int code;
    public string data;
}

using System.Text;

public static class SlothALG
{
    /// <summary>
    /// The lower-case hex of the UTF-8 bytes of s: "launcher" gives "6c61756e63686572".
    /// </summary>
    public static string EncodeHexString(string s)
    {
        var sb = new StringBuilder();
        foreach (var b in Encoding.UTF8.GetBytes(s))
        {
            sb.Append(b.ToString("x2"));
        }
        return sb.ToString();
    }
}

// Stand-in for the Unity engine (SceneManagement, Networking.UnityWebRequest): LoadScene rebuilds the scene the host registered with EngineHost.RegisterScene.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine.SceneManagement
{
    public partial class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => EngineHost.LoadScene(sceneBuildIndex);
    }
}

namespace UnityEngine.Networking
{
    public partial class UnityWebRequest
    {
        public static string EscapeURL(string s)
        {
            if (string.IsNullOrEmpty(s)) return s;
            var sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(s))
            {
                char c = (char)b;
                if (c == ' ') sb.Append('+');
                else if (b < 128 && (char.IsLetterOrDigit(c) || "-_.!*'()".IndexOf(c) >= 0)) sb.Append(c);
                else sb.Append('%').Append(b.ToString("x2"));
            }
            return sb.ToString();
        }

        public static string UnEscapeURL(string s)
        {
            if (string.IsNullOrEmpty(s)) return s;
            var bytes = new List<byte>();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '+') bytes.Add((byte)' ');
                else if (c == '%' && i + 2 < s.Length && Uri.IsHexDigit(s[i + 1]) && Uri.IsHexDigit(s[i + 2]))
                {
                    bytes.Add(Convert.ToByte(s.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else bytes.AddRange(Encoding.UTF8.GetBytes(c.ToString()));
            }
            return Encoding.UTF8.GetString(bytes.ToArray());
        }
    }
}

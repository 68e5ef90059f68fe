using System;
using System.IO;
using System.Text;

/// <summary>
/// A debugger message. On the wire (little-endian): int32 length of the rest of the frame,
/// int32 type, then the payload: each string as int32 byte count + UTF-8 bytes.
/// </summary>
public class Packet
{
    public int Type { get; private set; }
    MemoryStream body = new MemoryStream();
    int readPos;

    public Packet(int type)
    {
        Type = type;
    }

    public void WriteString(string s)
    {
        var bytes = Encoding.UTF8.GetBytes(s ?? "");
        body.Write(BitConverter.GetBytes(bytes.Length), 0, 4);
        body.Write(bytes, 0, bytes.Length);
    }

    /// <summary>
    /// The next string of the payload, or null when all are read.
    /// </summary>
    public string ReadString()
    {
        var buf = body.GetBuffer();
        if (readPos + 4 > body.Length)
        {
            return null;
        }
        int n = BitConverter.ToInt32(buf, readPos);
        var s = Encoding.UTF8.GetString(buf, readPos + 4, n);
        readPos += 4 + n;
        return s;
    }

    public byte[] ToFrame()
    {
        var frame = new byte[8 + body.Length];
        BitConverter.GetBytes(4 + (int)body.Length).CopyTo(frame, 0);
        BitConverter.GetBytes(Type).CopyTo(frame, 4);
        Array.Copy(body.GetBuffer(), 0, frame, 8, body.Length);
        return frame;
    }

    /// <summary>
    /// A packet from a frame's content after the length field: the type, then the payload.
    /// </summary>
    public static Packet FromFrame(byte[] content)
    {
        var p = new Packet(BitConverter.ToInt32(content, 0));
        p.body.Write(content, 4, content.Length - 4);
        return p;
    }
}

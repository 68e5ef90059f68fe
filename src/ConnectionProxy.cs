/*
 * Packets travel as frames: a four-byte length, then that many content bytes, which
 * Packet.FromFrame turns back into a packet. SetClient must run before Send, since it sets the
 * stream. A failed read or write ends in Close, and the closed flag lets Close act only once,
 * whichever thread gets there first.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// One debugger connection: sends packets, and reads them on a background thread, handing each
/// to onReceiveEvent (on that thread). onCloseEvent runs once when the connection ends.
/// </summary>
public class ConnectionProxy
{
    public Action<Packet> onReceiveEvent;
    public Action onCloseEvent;
    TcpClient client;
    NetworkStream stream;
    /// <summary>
    /// 0 while open and 1 once Close has begun; it is swapped atomically so that the reader and a
    /// sender cannot both close.
    /// </summary>
    int closed;

    public void SetClient(TcpClient tcpClient)
    {
        client = tcpClient;
        stream = client.GetStream();
        new Thread(ReadLoop) { IsBackground = true }.Start();
    }

    public void Send(Packet p)
    {
        var frame = p.ToFrame();
        try
        {
            // Sends from several threads take turns, so each frame goes out whole.
            lock (this)
            {
                stream.Write(frame, 0, frame.Length);
            }
        }
        catch (Exception)
        {
            Close();
        }
    }

    public void Close()
    {
        if (Interlocked.Exchange(ref closed, 1) == 1)
        {
            return;
        }
        client.Close();
        if (onCloseEvent != null)
        {
            onCloseEvent();
        }
    }

    void ReadLoop()
    {
        try
        {
            var head = new byte[4];
            while (closed == 0)
            {
                ReadFull(head);
                // For example, a type-3 packet with no strings has a head of 4, so content holds
                // only the four type bytes.
                var content = new byte[BitConverter.ToInt32(head, 0)];
                ReadFull(content);
                var p = Packet.FromFrame(content);
                // SLuaBreakPoint sets the handler just after SetClient.
                while (onReceiveEvent == null && closed == 0)
                {
                    Thread.Sleep(1);
                }
                var handler = onReceiveEvent;
                if (handler != null)
                {
                    handler(p);
                }
            }
        }
        catch (Exception)
        {
        }
        Close();
    }

    void ReadFull(byte[] buf)
    {
        // Read may return fewer bytes than asked for, so this loops until buf is full; a return of
        // 0 means the peer has closed.
        for (int got = 0; got < buf.Length; )
        {
            int n = stream.Read(buf, got, buf.Length - got);
            if (n <= 0)
            {
                throw new EndOfStreamException();
            }
            got += n;
        }
    }
}

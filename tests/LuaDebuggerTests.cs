// Lua debugger: a TCP client on 127.0.0.1:13214 runs Lua, gets prints and errors, and trades packets.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Sockets;
using System.Threading;
using SLua;
using UnityEngine;
using Xunit;

public class LuaDebuggerTests : World
{
    public LuaDebuggerTests()
    {
        new LuaSvr();
        SLuaBreakPoint.instance.StartDebug();
    }

    public override void Dispose()
    {
        // The singletons are torn down and one frame is run so the destroys take effect before the
        // next test.
        SingtonMng.Destroy();
        Frames(1);
        base.Dispose();
    }

    static TcpClient Connect()
    {
        // Retries every 5 ms; the filter lets the SocketException escape once 5 s have passed, and
        // reads time out after 5 s.
        for (var sw = Stopwatch.StartNew(); ; Thread.Sleep(5))
        {
            try
            {
                return new TcpClient("127.0.0.1", 13214) { ReceiveTimeout = 5000 };
            }
            catch (SocketException) when (sw.ElapsedMilliseconds < 5000)
            {
            }
        }
    }

    static void Send(TcpClient c, int type, string s)
    {
        var p = new Packet(type);
        p.WriteString(s);
        var frame = p.ToFrame();
        c.GetStream().Write(frame, 0, frame.Length);
    }

    // Steps frames until the client has data, then reads one packet.
    static Packet Next(TcpClient c)
    {
        var s = c.GetStream();
        // Frames are stepped while waiting because the game side is expected to answer only as
        // frames run.
        for (var sw = Stopwatch.StartNew(); !s.DataAvailable; Thread.Sleep(2))
        {
            Assert.True(sw.ElapsedMilliseconds < 5000, "no packet from the game");
            Frames(1);
        }
        // A frame is a 4-byte length read with BitConverter in the machine's byte order, followed
        // by that many bytes of content.
        var len = new byte[4];
        s.ReadExactly(len);
        var content = new byte[BitConverter.ToInt32(len, 0)];
        s.ReadExactly(content);
        return Packet.FromFrame(content);
    }

    static void AssertPacket(int type, string text, Packet p)
    {
        Assert.Equal(type, p.Type);
        Assert.Equal(text, p.ReadString());
    }

    [Fact]
    public void LuaDebugger_RunsClientLuaAndTradesPackets()
    {
        using var c = Connect();
        // A type 99 packet is run as Lua, and what it prints comes back as type 301.
        Send(c, 99, "x = 6 * 7 print('x is ' .. x)");
        AssertPacket(301, "x is 42", Next(c));

        SLuaBreakPoint.Write(5, "hello");
        AssertPacket(5, "hello", Next(c));

        // SLuaBreakPoint.Read blocks until a packet arrives, so it runs on a background thread
        // joined with a 5 s limit.
        Send(c, 7, "step");
        Packet read = null;
        var t = new Thread(() => read = SLuaBreakPoint.Read()) { IsBackground = true };
        t.Start();
        Assert.True(t.Join(5000));
        AssertPacket(7, "step", read);

        // Destroying the debugger object closes the connection, so a read returns 0, the end of
        // the stream.
        UnityEngine.Object.Destroy(SLuaBreakPoint.instance.gameObject);
        Frames(1);
        Assert.Equal(0, c.GetStream().Read(new byte[1]));
    }

    [Fact]
    public void LuaDebugger_ErrorsComeBackAndOtherPacketsGoToMsgIn()
    {
        var got = new List<string>();
        SLuaBreakPoint.instance.msgIn = p => got.Add(p.Type + ":" + p.ReadString());
        using var c = Connect();
        // The type 8 packet is not run as Lua but is handed to msgIn, while the Lua error comes
        // back as a 301 packet containing "boom".
        Send(c, 8, "a");
        Send(c, 99, "error('boom')");
        var p = Next(c);
        Assert.Equal(301, p.Type);
        Assert.Contains("boom", p.ReadString());
        Assert.Equal(new[] { "8:a" }, got);
    }

    [Fact]
    public void LuaDebugger_NextClientTakesOverWhenTheFirstLeaves()
    {
        var first = Connect();
        Send(first, 99, "print('one')");
        AssertPacket(301, "one", Next(first));

        using var second = Connect();
        Send(second, 99, "print('two')");
        // The second client's print is only expected to come back after the first client closes.
        Frames(5);
        first.Close();
        AssertPacket(301, "two", Next(second));
    }
}

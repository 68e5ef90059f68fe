/*
 * Lets a debugger on the same machine connect over TCP and drive Lua. StartDebug starts a thread
 * that listens on the loopback address and accepts clients asynchronously. The accept callback
 * only stores the socket, and Update on the main thread then wraps it in a ConnectionProxy.
 * Incoming packets land in a synchronized queue, and Update takes one per frame: it runs type 99
 * as a Lua string and passes other types to msgIn. Lua log and error output goes back to the
 * debugger as type 301 packets.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Net.Sockets;
using System.Threading;
using System.Net;
using SLua;

[CustomLuaClass]
public class SLuaBreakPoint : MonoBehaviour, ISington
{
    public static SLuaBreakPoint instance { get { return SingtonMng.GetMono<SLuaBreakPoint>(); } }

    TcpClient _tcpClient;
    ConnectionProxy client;
    TcpListener server;
    Thread handle_listen;
    ArrayList packetQueue;
    public Action<Packet> msgIn;


    static void OnRuntimeMethodLoad()
    {
        instance.StartDebug();
    }

    bool hasDebugger
    {
        get
        {
            return false;
        } 
    } 

    /// <summary>
    /// Write sends nothing when no debugger is connected.
    /// </summary>
    public static void Write(int cmd, string s)
    {
        if (instance.client != null)
        {
            Packet pa = new Packet(cmd);
            pa.WriteString(s);
            instance.client.Send(pa);
        }
    }

    /// <summary>
    /// Read blocks the calling thread, spinning until a packet arrives or the connection closes,
    /// and then returns the oldest packet or null. It shares the queue with Update, so each packet
    /// is taken by only one of them.
    /// </summary>
    public static Packet Read()
    {
        while (instance.packetQueue.Count == 0 && instance.client != null) ;

        if (instance.packetQueue.Count > 0)
        {
            Packet pa = (Packet)instance.packetQueue[0];
            instance.packetQueue.RemoveAt(0);
            return pa;
        }

        return null;
    }

    public void StartDebug()
    {
        UnityEngine.Debug.Log("===========SLuaBreakPoint START=========");
        // The synchronized wrapper puts adds from the receive callback and removals in Update and
        // Read under one lock.
        packetQueue = ArrayList.Synchronized(new ArrayList());

        handle_listen = new Thread(listenThread);
        handle_listen.Start();

        LuaState.logDelegate += LuaLog;
        LuaState.errorDelegate += LuaLog;
    }

    void DebugerIn()
    {
        UnityEngine.Debug.Log("==============Debugger Connected==============");

        if (client != null)
            client.Close();

        client = new ConnectionProxy();
        client.SetClient(_tcpClient);
        // Clearing _tcpClient stops Update from wrapping the same socket again.
        _tcpClient = null;
        client.onReceiveEvent = (Packet p) =>
        {
            packetQueue.Add(p);
        };
        // On close, the client and any queued packets are dropped, so Update can pick up the next
        // accepted socket.
        client.onCloseEvent = () =>
        {
            client = null;
            packetQueue.Clear();
        };
    }

    void LuaLog(string s)
    {
        if (client != null)
        {
            Packet pa = new Packet(301);
            pa.WriteString(s);
            client.Send(pa);
        }
    }

    void Update()
    {
        // socket connection detect
        if (_tcpClient != null && client == null)
        {
            DebugerIn();
        }

        // Only one packet is handled per frame, so a burst of packets is spread across several
        // frames.
        if (packetQueue.Count > 0)
        {
            Packet pa = (Packet)instance.packetQueue[0];
            instance.packetQueue.RemoveAt(0);
            // lua code
            if (pa.Type == 99)
            {
                try
                {
                    // Lua errors are reported back to the debugger rather than thrown out of
                    // Update.
                    LuaState.main.doString(pa.ReadString());
                }
                catch (Exception err)
                {
                    LuaLog(err.ToString());
                }
            }
            else if (msgIn != null)
            {
                msgIn(pa);
            }
        }
    }

    void listenThread()
    {
        try
        {
            int port = 13214;
            IPAddress ip = IPAddress.Parse("127.0.0.1");
            server = new TcpListener(ip, port);
            UnityEngine.Debug.Log(server.LocalEndpoint);
            server.Start();
            BeginAccept();
        }
        catch (System.Exception err)
        {

            Debug.LogError(err);
        }
    }

    void BeginAccept()
    {
        // set async accept
        try
        {
            // The accept is asynchronous, so listenThread returns right after this call, and
            // OnConnected re-arms it for the next client.
            server.BeginAcceptTcpClient(OnConnected, null);
        }
        catch (System.Exception err)
        {

            Debug.LogError(err);
        }
    }

    void OnConnected(IAsyncResult rs)
    {
        try
        {
            TcpClient tcpClient = server.EndAcceptTcpClient(rs);
            string address = ((IPEndPoint)tcpClient.Client.RemoteEndPoint).Address.ToString();
            string port = ((IPEndPoint)tcpClient.Client.RemoteEndPoint).Port.ToString();
            UnityEngine.Debug.Log(address + ":" + port + " Connected!");
            // Only the socket is stored here, since this callback runs off the main thread and
            // Update does the rest.
            _tcpClient = tcpClient;
        
            BeginAccept();
        }
        catch (System.Exception err)
        {

            Debug.LogError(err);
        }
    }

    void OnDestroy()
    {
        LuaState.logDelegate -= LuaLog;
        LuaState.errorDelegate -= LuaLog;
        if (server != null)
        {
            server.Stop();
            server = null;
        }

        if (client != null)
            client.Close(); 
    }

	public void SingtonInit()
	{

	}
}

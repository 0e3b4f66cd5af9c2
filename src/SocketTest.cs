using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using System.Net;
using System.Net.Sockets;

/// <summary>
/// 发送相关的
/// </summary>
public class TestSocket : MonoBehaviour
{

}
/// <summary>
///  简易的Socket封装 使用public type SocketEvent(object obj);委托
///  拆包已经写好使用方法如下：建议编写一个SocketManager 类替代方法体package FunEvent,
///    
///    
///   U3dSocket.GetInstance().RegisEvent((int)MessageHead.M1, movePlayer);
///    private void movePlayer(object obj)
///    {
///       U3dPack pack = obj as U3dPack;
///     }
/// </summary>
public class U3dSocket
{
    private static U3dSocket instance;
    private Socket clientSocket;
    private IPAddress ipAddress;
    private IPEndPoint ipEndpoint;

    public delegate void SocketEvent(object obj);
    // Read by the receive thread while handlers are registered on others.
    private ConcurrentDictionary<int, SocketEvent> socketEventDic = new ConcurrentDictionary<int, SocketEvent>();

    /// <summary>
    /// 使用单例模式，因为不需要全局
    /// </summary>
    private U3dSocket()
    {
        // The constructor connects right away and blocks the calling thread for up to 5000 ms.
        // U3D_SOCKET_HOST / U3D_SOCKET_PORT point it elsewhere, e.g. at 127.0.0.1.
        ipAddress = IPAddress.Parse(Environment.GetEnvironmentVariable("U3D_SOCKET_HOST") ?? "192.168.1.1");
        ipEndpoint = new IPEndPoint(ipAddress, int.Parse(Environment.GetEnvironmentVariable("U3D_SOCKET_PORT") ?? "10060"));
        Connect();
    }

    /// <summary>
    /// The first call creates the instance and performs the blocking connect.
    /// </summary>
    public static U3dSocket GetInstance()
    {
        if (instance == null)
        {
            instance = new U3dSocket();
        }
        return instance;
    }

    public void RegisEvent(int packHeader, SocketEvent funEvent)
    {
        // The first handler for a header wins. Later registrations are ignored and only logged.
        if (!socketEventDic.ContainsKey(packHeader))
        {
            socketEventDic[packHeader] = funEvent;
        }
        else
        {
            Debug.Log("该协议号已经注册");
        }
    }
    /// <summary>
    /// log
    /// </summary>
    /// <param name="asyncConnect"></param>
    private void connectCallback(IAsyncResult asyncConnect)
    {
        Debug.Log("connectSuccess");
    }

    /// <summary>
    /// 接收
    /// </summary>
    private void ReceiveSorket()
    {
        while (true)
        {
            // Closed() sets clientSocket to null while this loop may still run.
            if (clientSocket?.Connected != true)
            {
                Debug.Log("连接失败，准备重连");
                clientSocket?.Close();
                break;
            }
            try
            {
                // Each read uses a fresh 4096-byte buffer. DecomposePack receives only the bytes
                // read.
                byte[] data = new byte[1024 * 4];
                int length = clientSocket.Receive(data);
                // Receive returning 0 means the peer closed the connection: the socket is closed and
                // the check above ends the loop.
                if (length <= 0)
                {
                    clientSocket?.Close();
                    continue;
                }
                // Four bytes or fewer cannot hold more than the 2-byte header plus the 2-byte
                // length.
                if (length > 4)
                {
                    DecomposePack(data.Take(length).ToArray());
                }
                else
                {
                    Debug.Log("length is not  >  4");
                }
            }
            catch (System.Exception e)
            {
                Debug.Log("Failed to clientSocket error." + e);
                clientSocket?.Close();
                break;
            }
        }
    }

    public void Connect()
    {
        // The first connect, or a socket closed by Closed() or by the receive loop, needs a new
        // socket.
        if (clientSocket?.Connected != true)
        {
            clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        }
        IAsyncResult result = clientSocket.BeginConnect(ipEndpoint, new AsyncCallback(connectCallback), clientSocket);
        bool seccess = result.AsyncWaitHandle.WaitOne(5000, true);
        if (!seccess)
        {
            Closed();
            Debug.Log("connect Time Out");
        }
        else
        {
            // The receive loop runs on a background thread so that it does not keep the process
            // alive.
            Thread thread = new Thread(new ThreadStart(ReceiveSorket));
            thread.IsBackground = true;
            thread.Start();
        }
    }

    private void DecomposePack(byte[] msg)
    {
        // Layout: a 2-byte header id, a 2-byte body length, then the body. BitConverter uses the
        // platform byte order, so on little-endian hardware 01 00 05 00 gives header 1 and body
        // length 5.
        int position = 0;
        List<byte> allData = new List<byte>(msg);
        while (position < allData.Count)
        {
            if (allData.Count - position < 4)
            {
                Debug.LogError("数据长度不足");
                break;
            }
            List<byte> header = allData.GetRange(position, 2);
            position += 2;
            List<byte> length = allData.GetRange(position, 2);
            position += 2;

            short bodyLength = BitConverter.ToInt16(length.ToArray(), 0);
            short headValue = BitConverter.ToInt16(header.ToArray(), 0);

            // Each registered frame goes to its handler as a U3dPack. The loop ends after the last
            // frame, on the first unregistered header or on a body longer than the bytes left.
            if ((allData.Count - position) >= bodyLength)
            {
                if (socketEventDic.ContainsKey(headValue))
                {
                    U3dPack pack = new U3dPack();
                    pack.header = headValue;
                    pack.body = allData.GetRange(position, bodyLength).ToArray();
                    position += bodyLength;
                    socketEventDic[headValue](pack);
                }
                else
                {
                    Debug.LogError("该函数没有注册");
                    break;
                }
            }
            else
            {
                Debug.LogError("数据长度不足");
                break;
            }
        }
    }


    /// <summary>
    /// 发送几个字节回调
    /// </summary>
    /// <param name="asyncSend"></param>
    private void sendCallback(IAsyncResult asyncSend)
    {
    }
    /// <summary>
    /// 关闭连接
    /// </summary>
    public void Closed()
    {
        if (clientSocket != null && clientSocket.Connected)
        {
            clientSocket.Shutdown(SocketShutdown.Both);
        }
        clientSocket?.Close();
        // clientSocket is null after this, even when it was never connected.
        clientSocket = null;
    }
}

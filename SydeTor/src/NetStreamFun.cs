using System;
using System.Text;
using System.Net.Sockets;
/// <summary>
/// 处理网络流对象类
/// </summary>
public class NetStreamFun
{
    public NetStreamFun()
    { }
    /// <summary>
    ///  流对象转化为字符串
    /// </summary>
    /// <param name="NS">网络流对象</param>
    /// <param name="int_size">等于大小</param>
    /// <returns></returns>
    public string get_NS_str(NetworkStream NS, int int_size)
    {
        byte[] bytes = new byte[int_size];
        //在实际从stream写入、读取数据时，
        //读取数据的数量可能小于请求的字节量，必须返回接受到的实际字节数
        int readn = NS.Read(bytes, 0, int_size);
        // A single Read returns at most int_size bytes, and an empty string once the peer closes;
        // what has already arrived beyond that is read before decoding.
        while (readn > 0 && NS.DataAvailable)
        {
            Array.Resize(ref bytes, readn + int_size);
            readn += NS.Read(bytes, readn, int_size);
        }
        byte[] bytes2 = new byte[readn];
        Array.Copy(bytes, 0, bytes2, 0, readn);
        string readOut = Encoding.UTF8.GetString(bytes2);

        return readOut;
    }
    /// <summary>
    /// 服务器给客户端发送信息
    /// </summary>
    /// <param name="tcpc_Client">客户端对象</param>
    /// <param name="int_size">发送缓冲长度</param>
    /// <param name="Send_Content">发送内容字符串</param>
    public void Send_tcpc_Client(TcpClient tcpc_Client,
        int int_size, string Send_Content)
    {
        byte[] bytes = new byte[int_size];
        bytes = Encoding.UTF8.GetBytes(Send_Content);
        // When the socket reports it is disconnected, the message is dropped without any error.
        if (tcpc_Client.Client.Connected)
            tcpc_Client.Client.Send(bytes);
    }
}

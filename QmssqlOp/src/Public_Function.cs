/*
 * Moves UTF-8 text over a TCP connection. get_NS_str reads from a NetworkStream until no more
 * bytes are waiting, then decodes them. Send_tcpc_Client encodes a string and sends it on the
 * client's socket.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Threading;   //再叫上多线程操作的名称空间方便的多线程封装
using System.Xml.XPath;
using LogProcessCenter;


public class Public_Function
{
    public Public_Function()
    {
    }

    /// <summary>
    /// 接收字符串
    /// </summary>
    /// <param name="NS"></param>
    public string get_NS_str(NetworkStream NS, int int_size)
    {
        byte[] bytes = new byte[int_size];
        int numBytesRead = NS.Read(bytes, 0, int_size);
        // 已到的其余部分接着读完再一起解码,长消息和被拆开的多字节字符都不截断
        while (numBytesRead > 0 && NS.DataAvailable)
        {
            // Growing to numBytesRead + int_size always leaves exactly int_size free bytes for the
            // next Read. For example, 100 bytes read with a size of 1024 gives a buffer of 1124.
            Array.Resize(ref bytes, numBytesRead + int_size);
            numBytesRead += NS.Read(bytes, numBytesRead, int_size);
        }
        byte[] Order_byte = new byte[numBytesRead];
        Array.Copy(bytes, 0, Order_byte, 0, numBytesRead);

        string ReceiveMessage = System.Text.Encoding.UTF8.GetString(Order_byte);
        return ReceiveMessage;
    }

    /// <summary>
    /// 发送字符串
    /// </summary>
    /// <param name="tcpc_Client">TcpClient对象</param>
    /// <param name="int_size">发送字节数组大小</param>
    /// <param name="Send_Content">发送的字符串</param>
    public void Send_tcpc_Client(TcpClient tcpc_Client, int int_size, string Send_Content)
    {
        byte[] Send_Byte = new byte[int_size];
        Send_Byte = System.Text.Encoding.UTF8.GetBytes(Send_Content);
        // When the socket is not connected, nothing is sent and no error is reported.
        if (tcpc_Client.Client.Connected)  //如果是已连接，则直接发送
        {
            tcpc_Client.Client.Send(Send_Byte);
        }
    }
}

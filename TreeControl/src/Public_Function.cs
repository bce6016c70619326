/*
 * Reads data from a NetworkStream and decodes it as UTF-8, and sends strings as UTF-8 over a
 * TcpClient's socket.
 */
using System;
using System.Text;
using System.Net.Sockets;

public  class Public_Function
{
    public Public_Function()
    {
    }

    public String get_NS_str(NetworkStream NS, int int_size)
    {
        Byte[] readBuff = new Byte[int_size];
        int i = NS.Read(readBuff, 0, int_size);
        // 已到的其余部分接着读完再一起解码,长消息和被拆开的多字节字符都不截断
        while (i > 0 && NS.DataAvailable)
        {
            // Each pass grows the buffer by int_size: with int_size 1024 and a full first read, it
            // becomes 2048 and the next read lands at offset 1024.
            Array.Resize(ref readBuff, i + int_size);
            i += NS.Read(readBuff, i, int_size);
        }
        // Only the i bytes actually read are decoded, so unused buffer space adds no characters.
        Byte[] WriteBuff = new Byte[i];
        Array.Copy(readBuff, 0, WriteBuff, 0, i);
        String str = System.Text.Encoding.UTF8.GetString(WriteBuff);
        return str;
    }


    public void Send_tcpc_Client(TcpClient tcpc_Client, int int_size, string Send_Content)
    {
        Byte[] byteDatetime = new Byte[int_size];

        // The whole encoded string is sent; int_size does not limit it.
        byteDatetime = System.Text.Encoding.UTF8.GetBytes(Send_Content);

        if (tcpc_Client.Client.Connected)
            tcpc_Client.Client.Send(byteDatetime);  //将客户端信息，发送的服务器上
    }

}

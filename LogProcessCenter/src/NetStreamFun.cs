using System;
using System.Text;
using System.Net.Sockets;

public class NetStreamFun
{
    public NetStreamFun()
    {
    }

    public string get_NS_str(NetworkStream NS, int int_size)
    {

        byte[] readBytes = new byte[int_size];
        // One Read returns whatever has arrived, from 1 up to int_size bytes, and 0 once the peer
        // has closed; the rest that has already arrived is read before decoding.
        int RecvTempSize = NS.Read(readBytes, 0, int_size);
        while (RecvTempSize > 0 && NS.DataAvailable)
        {
            Array.Resize(ref readBytes, RecvTempSize + int_size);
            RecvTempSize += NS.Read(readBytes, RecvTempSize, int_size);
        }
        byte[] YesBytes = new byte[RecvTempSize];

        Array.Copy(readBytes, 0, YesBytes, 0, RecvTempSize);
        string str = System.Text.Encoding.UTF8.GetString(YesBytes);

        return str;
    }

    public void Send_tcpc_Client(TcpClient tcpc_Client, int int_size, string Send_Content)
    {
        // This buffer is replaced on the next line; the message length, not int_size, sets how
        // many bytes are sent.
        byte[] Send_Content_Bytes = new byte[int_size];
        Send_Content_Bytes = System.Text.Encoding.UTF8.GetBytes(Send_Content);

        if (tcpc_Client.Client.Connected)
            tcpc_Client.Client.Send(Send_Content_Bytes);
    }


}

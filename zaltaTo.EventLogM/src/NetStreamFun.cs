/*
 * Reads and writes UTF-8 text on a TCP connection: get_NS_str joins one read with whatever bytes
 * are already waiting into one decoded string, and Send_tcpc_Client sends only while the socket
 * reports connected.
 */
using System;
using System.Text;
using System.Net.Sockets;

public class NetStreamFun
{
	public NetStreamFun()
	{
	}
	public string get_NS_str(NetworkStream NS,int int_size)
	{
		byte[] b=new byte[int_size];
		int readsize=NS.Read(b,0,int_size);
		// 已到的其余部分接着读完再一起解码,长消息和被拆开的多字节字符都不截断
		while (readsize > 0 && NS.DataAvailable)
		{
		    // Grows the buffer so there is always room for another full int_size read after the
		    // bytes gathered so far.
		    Array.Resize(ref b, readsize + int_size);
		    readsize += NS.Read(b, readsize, int_size);
		}
		byte[] m=new byte[readsize];
		System.Array.Copy(b,0,m,0,readsize);
		String str_content=System.Text.Encoding.UTF8.GetString(m);
		return str_content;
	}
	public void Send_tcpc_Client(TcpClient tcpc_Client,int int_size,string Send_Content)
	{
		byte[] send= new byte [int_size];
		send =  System.Text.Encoding.UTF8.GetBytes(Send_Content);
        if (tcpc_Client.Client.Connected)
            tcpc_Client.Client.Send(send);
	}
}

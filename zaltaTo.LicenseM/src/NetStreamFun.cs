/*
 * Moves UTF-8 text over TCP: get_NS_str blocks for a first chunk of up to int_size bytes, keeps
 * reading while more data has already arrived and decodes it all at once; Send_tcpc_Client encodes
 * a string and sends it in one Socket.Send.
 */
using System;
using System.Text;
using System.Net.Sockets;


public class NetStreamFun{
    
    public NetStreamFun(){}		
     public string get_NS_str(NetworkStream NS, int int_size){
         Byte[] Bytes = new Byte[int_size];
         Int32 size = NS.Read(Bytes, 0, Bytes.Length);
         // 已到的其余部分接着读完再一起解码,长消息和被拆开的多字节字符都不截断
         while (size > 0 && NS.DataAvailable)
         {
             // Growing to size + int_size leaves room for the next read; a closed stream makes the
             // first Read return 0 and the result "".
             Array.Resize(ref Bytes, size + int_size);
             size += NS.Read(Bytes, size, int_size);
         }
         Byte[] Bytes_content = new Byte[size];
         Array.Copy(Bytes, 0, Bytes_content, 0, size);
         string str_content = System.Text.Encoding.UTF8.GetString(Bytes_content);
         return str_content;
        }


    public void Send_tcpc_Client(TcpClient tcpc_Client, int int_size, string Send_Content)
    {
            Byte[] Bytes_Send = new Byte[int_size];
            Bytes_Send = System.Text.Encoding.UTF8.GetBytes(Send_Content);
          
            if (tcpc_Client.Client.Connected)
              tcpc_Client.Client.Send(Bytes_Send);
       
    }

  
}

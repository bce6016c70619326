using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Timers;
using System.Text;


public class NetStreamFun
{
   public NetStreamFun()
   {

   }

   public string get_NS_str(NetworkStream NS, int int_size)
   {
      byte[] bytes_buff = new byte[int_size];
      // Read returns as soon as any bytes arrive; what has already arrived beyond that is read
      // too. 0 means the peer closed and yields an empty string.
      int int_len = NS.Read(bytes_buff, 0, int_size);
      while (int_len > 0 && NS.DataAvailable)
      {
         System.Array.Resize(ref bytes_buff, int_len + int_size);
         int_len += NS.Read(bytes_buff, int_len, int_size);
      }

      byte[] bytes_buff_fin = new byte[int_len];
      System.Array.Copy(bytes_buff, 0, bytes_buff_fin, 0, int_len);

      string str_rec = Encoding.UTF8.GetString(bytes_buff_fin);

      return str_rec;
   }

   //通过客户端发送数据给服务器。
   public void Send_tcpc_Client(TcpClient tcpc_Client, int int_size, string Send_Content)
   {
      byte[] msgBuffer = new byte[int_size];
      msgBuffer = Encoding.UTF8.GetBytes(Send_Content);
      // The message is sent whole at its own UTF-8 length, not int_size.
      if (tcpc_Client.Client.Connected) tcpc_Client.Client.Send(msgBuffer);
   }

   
}

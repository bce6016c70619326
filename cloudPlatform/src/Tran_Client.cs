/*
 * Sends and receives text messages and files over an open TcpClient, using NetStreamFun for the
 * framed text reads and writes. A file transfer is a fixed exchange: the file name, then the
 * length as decimal text, then the raw bytes. After each step the receiver answers with one byte,
 * and the sender waits for that byte before going on. SendFile and ReceiveFile are the two ends of
 * this exchange and must be called as a pair on the two peers.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.IO;
public class Tran_Client
{
    //缓冲区大小  
    const Int32 buff_size = 10000;
    //打包直接的字符处理模块
    NetStreamFun buff_process = new NetStreamFun();
    //接收返回信息专用
    byte[] buff_back = new byte[1];

    public Tran_Client()
    {
    }
    /// <summary>
    /// Connection errors are swallowed, so the returned client may be unconnected and callers must
    /// check its state.
    /// </summary>
    public System.Net.Sockets.TcpClient ConnectNet(string remoteip, string port)
    {
        System.Net.Sockets.TcpClient tcpc = new System.Net.Sockets.TcpClient();

        try
        {
            tcpc.Client.Connect(remoteip, Convert.ToInt32(port));
        }
        catch { }

        return tcpc;

    }
    /// <summary>
    /// Returns true if the send raised no exception; the error text then holds the message and
    /// stack trace.
    /// </summary>
    public bool Send_Info(System.Net.Sockets.TcpClient tcpc, String content, ref string error)
    {

        bool RtnM = false;
        try
        {
            buff_process.Send_tcpc_Client(tcpc, buff_size, content);
            RtnM = true;
        }
        catch (Exception e)
        {
            error = e.Message + " " + e.StackTrace;
        }
        return RtnM;
    }
    /// <summary>
    /// Sends content and then blocks until one reply is read from the same stream, returning an
    /// empty string on any failure.
    /// </summary>
    public string Get_Info(System.Net.Sockets.TcpClient tcpc, String content, ref string error)
    {
        string RtnM = "";

        try
        {
            NetworkStream Get_stream = tcpc.GetStream();
            buff_process.Send_tcpc_Client(tcpc, buff_size, content);
            RtnM = buff_process.get_NS_str(Get_stream, buff_size);
        }
        catch (Exception e)
        {
            error = e.Message + " " + e.StackTrace;
        }
        return RtnM;
    }
    public string Get_Info(System.Net.Sockets.TcpClient tcpc, ref string error)
    {
        string RtnM = "";

        try
        {
            NetworkStream Get_stream = tcpc.GetStream();

            RtnM = buff_process.get_NS_str(Get_stream, buff_size);
        }
        catch (Exception e)
        {
            error = e.Message + " " + e.StackTrace;
        }
        return RtnM;
    }
    /// <summary>
    /// Returns "true" on success or the exception message. Nstream must belong to Tclient, because
    /// the acknowledgement bytes are read from it. The data is written straight to the socket in
    /// chunks of up to 10000 bytes.
    /// </summary>
    public string SendFile(TcpClient Tclient, NetworkStream Nstream, string SourceFile,   string DesFile)
    {
        string RtnM = "false";
        byte[] buff_back = new byte[1];
        try
        {
            byte[] SendBytes = new byte[buff_size];
            FileStream fs = new FileStream(SourceFile, FileMode.Open, FileAccess.Read);

            BinaryReader br = new BinaryReader(fs);
            br.BaseStream.Seek(0, SeekOrigin.Begin);

            long fileLenth = fs.Length;

            if (Tclient.Client.Connected)
            {
                byte[] NameBytes = new byte[buff_size];
                NameBytes = System.Text.Encoding.UTF8.GetBytes(DesFile);
                Tclient.Client.Send(NameBytes);
            }
            // Waits for the receiver's one-byte acknowledgement of the name, so the length is not
            // sent back to back with it.
            Nstream.Read(buff_back, 0, 1);
            if (Tclient.Client.Connected)
            {
                byte[] LenBytes = new byte[buff_size];
                LenBytes = System.Text.Encoding.UTF8.GetBytes(fileLenth.ToString().Trim());
                Tclient.Client.Send(LenBytes);
            }
            Nstream.Read(buff_back, 0, 1);

            Int32 len = 0;
            long sumLen = 0L;
            if (fileLenth > 0)
            {

                while (sumLen < fileLenth)
                {//将文件循环读入字节文件buffer并发送

                    len = br.Read(SendBytes, 0, SendBytes.Length);

                    byte[] res = new byte[len];
                    System.Array.Copy(SendBytes, 0, res, 0, len);
                    if (Tclient.Client.Connected)
                    {
                        Tclient.Client.Send(res);
                    }

                    sumLen += len;


                }
                // The final acknowledgement is only awaited for a non-empty file, matching
                // ReceiveFile, which only sends it in that case.
                Nstream.Read(buff_back, 0, 1);
            }
            br.Close();
            fs.Close();
            RtnM = "true";
        }
        catch (Exception e)
        {
            RtnM = e.Message;
        }
        return RtnM;

    }
    /// <summary>
    /// Writes the incoming file under the name the peer sent, replacing any existing file of that
    /// name, and acknowledges the name, the length and the completed data with one byte each.
    /// </summary>
    public void ReceiveFile( TcpClient Tclient, NetworkStream Nstream)
    {

        byte[] buff_back = new byte[1];
        string fileName = buff_process.get_NS_str(Nstream, buff_size);
        // The name comes from the peer: only a path inside this program's folder is written.
        if (!Path.GetFullPath(fileName).StartsWith(Path.GetFullPath(System.Windows.Forms.Application.StartupPath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
            throw new IOException("文件路径无效:" + fileName);
        Tclient.Client.Send(buff_back);
        if (File.Exists(fileName)) File.Delete(fileName);

        FileStream fs = new FileStream(fileName, FileMode.CreateNew, FileAccess.Write);

        BinaryWriter br = new BinaryWriter(fs);

        String lenstr = buff_process.get_NS_str(Nstream, buff_size);
        Tclient.Client.Send(buff_back);

        byte[] rev = new byte[buff_size];
        Int32 len = buff_size;
        long revLen = 0;
        // For a length of 0 the file is created empty and no data or final acknowledgement
        // follows.
        if (Convert.ToInt64(lenstr.ToString().Trim()) > 0)
        {
            while (true)
            {
                len = Nstream.Read(rev, 0, buff_size);
                if (len <= 0) break;

                br.Write(rev, 0, len);
                revLen += len;
                // Stops once the byte count reaches the announced length; a closed stream ends the
                // loop earlier.
                if (! (revLen < Convert.ToInt64(lenstr))) break;
            }

            Tclient.Client.Send(buff_back);
        }
        fs.Flush();
        br.Close();
        fs.Close();


    }
   
}

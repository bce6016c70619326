/*
 * Exchanges text and files with a remote peer over a TcpClient. Text goes through the shared
 * NetStreamFun helper with a 10000-byte buffer size, and each text method turns exceptions into an
 * error string. ReceiveFile and SendFile follow one step order: path, then length as decimal text,
 * then raw bytes. The receiver answers each step with a one-byte reply, and the sender waits for
 * that reply before its next step.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.IO;
using zaltaTo.EventLogM;

public class Tran_Client
{
	/// <summary>
	/// Chunk size for file transfers, and the size passed to every NetStreamFun call.
	/// </summary>
	private const int buff_size=10000;
	NetStreamFun buff_process=new NetStreamFun();
	byte[] buff_back =new byte[1];

	public Tran_Client()
	{

    }
    /// <summary>
    /// The port is parsed with Convert.ToInt32, and any connect failure, including a bad port
    /// string, is swallowed. The returned client may therefore be unconnected.
    /// </summary>
    public TcpClient ConnectNet(string remoteip, string port)
    {
        TcpClient tcpc = new TcpClient();
        try
        {
            tcpc.Client.Connect(remoteip, Convert.ToInt32(port));
        }
        catch
        {
        }
        return tcpc;
    }


	/// <summary>
	/// Returns true only when the helper's send throws nothing; otherwise error gets the message
	/// and stack trace.
	/// </summary>
	public bool Send_Info(TcpClient tcpc,string content, ref string error)
	{

        bool bnext = false;
        try
        {
            buff_process.Send_tcpc_Client(tcpc, buff_size, content);
            bnext = true;
        }
        catch (System.Exception exp)
		{
			error=exp.Message + " " + exp.StackTrace;
        }
        return bnext;
	}
	/// <summary>
	/// Sends content, then reads the reply from the same stream; it returns an empty string if
	/// either step throws.
	/// </summary>
	public string Get_Info(TcpClient tcpc,string content, ref string error)
	{
        string str_info = "";
        try
        {
            NetworkStream nstream = tcpc.GetStream();
            buff_process.Send_tcpc_Client(tcpc, buff_size, content);
            str_info = buff_process.get_NS_str(nstream, buff_size);
        }
        catch (System.Exception exp)
        {
            error = exp.Message + " " + exp.StackTrace;
        }
        return str_info;
	}
    /// <summary>
    /// Waits for one string from the peer without sending anything first.
    /// </summary>
    public string Get_Info(TcpClient tcpc, ref string error)
    {
        string str_info = "";
        try
        {
            NetworkStream nstream = tcpc.GetStream();
            str_info = buff_process.get_NS_str(nstream, buff_size);
        }
        catch (System.Exception exp)
        {
            error = exp.Message + " " + exp.StackTrace;
        }
        return str_info;
    }

    #region 由用户端主动接收服务器端发送过来的文件
    public void ReceiveFile(TcpClient Tclient, NetworkStream Nstream)
    {
        byte[] buff_back = new byte[1];
        // The first message is the target path and the second is the length, and each is
        // acknowledged with the one-byte buff_back so the sender moves on.
        string PathName = buff_process.get_NS_str(Nstream, buff_size);
        // The name comes from the peer: only a path inside this program's folder is written.
        if (!Path.GetFullPath(PathName).StartsWith(Path.GetFullPath(System.Windows.Forms.Application.StartupPath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
            throw new IOException("文件路径无效:" + PathName);
        Tclient.Client.Send(buff_back);
        // Removes an existing file so that CreateNew does not throw.
        if (File.Exists(PathName)) File.Delete(PathName);
        FileStream fs = new FileStream(PathName, FileMode.CreateNew, FileAccess.Write);
        BinaryWriter bw = new BinaryWriter(fs);
        string info_content = buff_process.get_NS_str(Nstream, buff_size);

        Tclient.Client.Send(buff_back);
        byte[] buff = new byte[buff_size];
        int readsize = buff_size;
        long hasWrite = 0;
        // A zero length skips the loop and the final reply, which leaves an empty file.
        if (Convert.ToInt64(info_content.ToString().Trim()) > 0)
        {
            while (true)
            {
                // Read can return fewer bytes than buff_size; a length of 25000 can arrive as
                // 10000, 10000 and 5000, and a hasWrite of 25000 ends the loop.
                readsize = Nstream.Read(buff, 0, buff_size);
                // 0 means the peer closed before the whole file came.
                if (readsize <= 0) break;
                bw.Write(buff, 0, readsize);
                hasWrite += readsize;
                if (hasWrite >= Convert.ToInt64(info_content))
                    break;
            }
            // The final reply tells the sender that all bytes were written.
            Tclient.Client.Send(buff_back);
        }
        fs.Flush();
        bw.Close();
        fs.Close();
    }
    #endregion

    #region 由用户端主動发送文件到 服务器
        /// <summary>
        /// 由用户端主动发送文件到 服务器
        /// </summary>
        public string SendFile(TcpClient Tclient, NetworkStream Nstream, String SourceFile, String DesFile)
        {
            // The result is the text "true" on success or the exception message.
            string bresult = "false";
            byte[] backbuff = new byte[1];
            try
            {
                byte[] sendfilebuff = new byte[buff_size];
                FileStream fs = new FileStream(SourceFile, FileMode.Open, FileAccess.Read);
                BinaryReader br = new BinaryReader(fs);
                br.BaseStream.Seek(0, SeekOrigin.Begin);
                long fileLenth = fs.Length;
                if (Tclient.Client.Connected)
                {
                    byte[] buff_desfile = new byte[buff_size];
                    buff_desfile = System.Text.Encoding.UTF8.GetBytes(DesFile);
                    Tclient.Client.Send(buff_desfile);
                }
                // Blocks for the receiver's one-byte reply to the path before sending the length.
                Nstream.Read(backbuff, 0, 1);
                if (Tclient.Client.Connected)
                {
                    byte[] buff_fileLenth = new byte[buff_size];
                    buff_fileLenth = System.Text.Encoding.UTF8.GetBytes(fileLenth.ToString().Trim());
                    Tclient.Client.Send(buff_fileLenth);
                }
                Nstream.Read(backbuff, 0, 1);
                int readsize = 0;
                long hasWrite = 0;
                if (fileLenth > 0)
                {
                    // Each chunk is copied into an exact-size array so that only the bytes
                    // actually read are sent.
                    while (hasWrite < fileLenth)
                    {
                        readsize = br.Read(sendfilebuff, 0, sendfilebuff.Length);
                        byte[] sendbufffile = new byte[readsize];
                        System.Array.Copy(sendfilebuff, 0, sendbufffile, 0, readsize);
                        if (Tclient.Client.Connected)
                        {
                            Tclient.Client.Send(sendbufffile);
                        }
                        hasWrite += readsize;
                    }
                    // Waits for the receiver's final reply before closing the file.
                    Nstream.Read(backbuff, 0, 1);
                }
                br.Close();
                fs.Close();
                bresult = "true";
            }
            catch (System.Exception exp)
            {
                bresult = exp.Message;
            }
            return bresult;
        }

    #endregion
}

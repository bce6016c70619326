/*
 * Provides the TCP side of the tree control: it opens connections to a peer host, sends a request
 * and reads replies through Public_Function, and moves files in chunks of buff_size. SendFile and
 * ReceiveFile are the two ends of one protocol and must keep the same step order: the name, a
 * one-byte acknowledgement, the size as text, an acknowledgement, then the file bytes and a last
 * acknowledgement. The request methods report errors through a ref string and a return value.
 * ReceiveFile lets its exceptions reach the caller.
 */
using System;
using System.Net.Sockets;
using System.IO;

using zaltaToseparate;

public class NetTran
{
    /// <summary>
    /// Chunk size passed to the Public_Function helpers, and the largest number of bytes each
    /// file-transfer read or send handles.
    /// </summary>
    const int buff_size = 10000;

    private Public_Function buff_process = new Public_Function();
    private Byte[] buff_back = new Byte[1];


    public NetTran() { }

    #region(分发给其他服务主机)
    //分发给其他服务主机
    public TcpClient ConnectNet(string remoteip, string port)
    {

          //定义客户端连接
        TcpClient myclient = new TcpClient();
            // 连接主机。
        try 
        {
            // Connection failures are swallowed here, so callers must test Connected on the
            // returned client, as FillDirTree and AddDirs do.
            myclient.Client.Connect(remoteip, Convert.ToInt32(port));
        }
        catch { }
        
        return myclient;
    }


    #region(发数据到其他服务主机)
    /// <summary>
    /// Returns true only if Send_tcpc_Client returns without throwing; otherwise error gets the
    /// message and stack trace, and it is left untouched on success.
    /// </summary>
    public bool Send_Info(TcpClient tcpc, string content, ref string error)
    {
        bool bres = false;
        try
        {
            //发送请求
            buff_process.Send_tcpc_Client(tcpc, buff_size, content);
            bres = true;
        }
        catch (Exception ex)
        {
            error = ex.Message + " " + ex.StackTrace;
        }
        return bres;

    }
    #endregion


    #region(接收其他服务主机返回的数据)
    /// <summary>
    /// Sends the request, then reads one reply on the same stream; on an exception it returns ""
    /// and fills error, so an empty result needs error checked to tell failure from an empty reply.
    /// </summary>
    public String Get_Info(TcpClient tcpc, String content, ref string error)
    {
        String strget = "";
        try
        {
            //设置写入流
            NetworkStream Nstream = tcpc.GetStream();

            //发送请求
            buff_process.Send_tcpc_Client(tcpc, buff_size, content);
            strget = buff_process.get_NS_str(Nstream, buff_size);
        }
        catch (Exception ex)
        {
            error = ex.Message + " " + ex.StackTrace;
        }
        return strget;
     }
    /// <summary>
    /// Reads only, without sending, to fetch a further reply on a connection where a request was
    /// already sent.
    /// </summary>
    public String Get_Info(TcpClient tcpc, ref string error)
    {
        String strget = "";
        try
        {
            //设置写入流
            NetworkStream Nstream = tcpc.GetStream();

            strget = buff_process.get_NS_str(Nstream, buff_size);

        }
        catch (Exception ex)
        {
            error = ex.Message + " " + ex.StackTrace;
        }
        return strget;
    }
    #endregion
    #endregion

    #region(向其他主机传输文件)
    /// <summary>
    /// Returns the text "true" on success or the exception message; each stage waits for the
    /// receiver's one-byte reply before going on, matching ReceiveFile's order.
    /// </summary>
    public string SendFile(TcpClient Tclient, NetworkStream Nstream, string SourceFile, string DesFile)
    {
        string rtn = "false";
        Byte[] result = new Byte[1];
        try
        {  //将要传送的文件读取到流里面
           Byte[] ReadBuff = new Byte[buff_size];
            //将要传送的图片读入读入流中
            System.IO.FileStream myfilestream = new System.IO.FileStream(SourceFile, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                 //设置二进制读取模式读取文件.
                    System.IO.BinaryReader binary = new System.IO.BinaryReader(myfilestream);
                    binary.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);

                    long lenFile = myfilestream.Length; //文件长度

                    //写入路径
                    if (Tclient.Client.Connected)
                    {
                        Byte[] DatatoSendStreamP = new Byte[buff_size];
                        //写入文件名
                        DatatoSendStreamP = System.Text.Encoding.Default.GetBytes(DesFile);
                        Tclient.Client.Send(DatatoSendStreamP);
                    }
                    //获取返回数据
                    Nstream.Read(result, 0, 1);


                    //写入文件大小
                    if (Tclient.Client.Connected)
                    {
                        Byte[] DatatoSendStreamS = new Byte[buff_size];
                        // The size goes out as decimal text, e.g. a 25000-byte file is sent as
                        // "25000".
                        DatatoSendStreamS = System.Text.Encoding.Default.GetBytes(lenFile.ToString().Trim());
                        Tclient.Client.Send(DatatoSendStreamS);
                    }
                    //获取返回数据
                    Nstream.Read(result, 0, 1);

                    int i = 0;
                    long lenTransed = 0;
                     if (lenFile > 0)
                    {
                        // With 25000 bytes and a 10000 buffer the reads give 10000, 10000 and
                        // 5000, and lenTransed reaches 25000 to end the loop.
                        while (lenTransed < lenFile)
                        {
                            i = binary.Read(ReadBuff, 0, ReadBuff.Length);
                            // Copies exactly i bytes so the short last chunk does not carry stale
                            // bytes from the previous read.
                            Byte[] WriteBuff = new Byte[i];
                            Array.Copy(ReadBuff, 0, WriteBuff, 0, i);
                            if (Tclient.Client.Connected)
                            {
                                Tclient.Client.Send(WriteBuff);  //Send
                            }
                            lenTransed += i;

                           

                        }//while结束
                        //获取返回数据
                        Nstream.Read(result, 0, 1);  //Read
                       
                    }//if 结束
                    binary.Close();
                    myfilestream.Close();
                    rtn = "true";
        }
        catch (Exception ex)
        {
            rtn = ex.Message;
        }
        return rtn;
    }

    #region(接收文件)
    public void ReceiveFile(TcpClient Tclient, NetworkStream Nstream)
    {
            Byte[] result = new Byte[1];
            //读取文件名
            string strfile_numP = buff_process.get_NS_str(Nstream, buff_size);
            // The name comes from the peer: only a path inside this program's folder is written.
            if (!Path.GetFullPath(strfile_numP).StartsWith(Path.GetFullPath(System.Windows.Forms.Application.StartupPath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                throw new IOException("文件路径无效:" + strfile_numP);
            //返回消息 
            Tclient.Client.Send(result);
            // Removing an existing file first lets the CreateNew open below succeed instead of
            // throwing.
            if (System.IO.File.Exists(strfile_numP)) System.IO.File.Delete(strfile_numP);
            System.IO.FileStream fileStream = new System.IO.FileStream(strfile_numP, System.IO.FileMode.CreateNew, System.IO.FileAccess.Write);
            System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(fileStream);
            //文件大小
            string strfile_numS = buff_process.get_NS_str(Nstream, buff_size);
            //返回消息 
            Tclient.Client.Send(result);

            Byte[] b = new Byte[buff_size];          //设置读取单位
            int breadsize = buff_size;             //设置初始读取量
            long lbread = 0;                       //设置已读量
            // The size text must parse as a number or Convert throws; a size of zero skips both
            // the body and the final acknowledgement.
            if (Convert.ToInt64(strfile_numS.ToString().Trim()) > 0)
            {
                while (true)
                {
                    // Read may return fewer bytes than asked, so the real count is what gets
                    // written and added up.
                    breadsize = Nstream.Read(b, 0, buff_size);
                    // A zero read means the peer closed the stream, which ends the loop even if
                    // fewer bytes than the size arrived.
                    if (breadsize <= 0) break;
                    binaryWriter.Write(b, 0, breadsize);
                    lbread += breadsize;
                    // Stops once the running total reaches the size: 25000 is reached after reads
                    // of 10000, 10000 and 5000.
                    if (lbread >= Convert.ToInt64(strfile_numS)) break;
                    else continue;
                }
                //返回消息 
                Tclient.Client.Send(result);
            }
            fileStream.Flush();
            binaryWriter.Close();
            fileStream.Close();
    }
    #endregion

    #endregion
    /// <summary>
    /// Pads the title with spaces to 40 characters and appends the content, so "[ExecFun]" (9
    /// characters) gets 31 spaces; a title longer than 40 gives "-1".
    /// </summary>
    public static string FormatTitleInfo(string _Title, string _TitleContent)
    {
        string retStr = "-1";
        if (_Title.Length <= 40)
        {
            retStr = _Title;
            for (int i = _Title.Length; i < 40; i++)
                retStr += " ";
            retStr += _TitleContent;

        }
        return retStr;
    }
}

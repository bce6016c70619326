/*
 * Exchanges text and files with a remote host over a TcpClient, passing string sends and reads to
 * a NetStreamFun helper with a fixed buffer size. SendFile and ReceiveFile run a lock-step
 * protocol: the destination path, then the size as decimal text, then the raw bytes, each followed
 * by a one-byte reply from the receiver. Both ends must therefore follow this order on one
 * connection. Failures come back as a false flag, an empty string or a message, except in
 * ReceiveFile.
 */
using System;
using System.Text;
using System.Windows;
using System.Net.Sockets;
using System.IO;
 
public class Tran_Client
{



    /// <summary>
    /// Size in bytes of every file chunk, and the buffer size handed to the helper for text.
    /// </summary>
    const int buff_size = 10000;

    NetStreamFun buff_process = new NetStreamFun();
    Byte[] buff_back = new Byte[1];
   
    public Tran_Client()
    {
        
    }
    //连接远程主机	
    public TcpClient ConnectNet(String remoteip, String port)
    {
        TcpClient client = new TcpClient();
        try
        {
            client.Client.Connect(remoteip, Convert.ToInt32(port));
        }
        catch
        {
        }

        return client;
    }

    /// <summary>
    /// Returns true only if the helper call does not throw; on failure error gets the message plus
    /// stack trace, and on success it is left untouched.
    /// </summary>
    public bool Send_Info(TcpClient tcpc, String content, ref String error)
    {
        bool flag = false;
        try
        {

            buff_process.Send_tcpc_Client(tcpc, buff_size, content);
            flag = true;

        }
        catch (Exception ex)
        {
            error = ex.Message+" "+ex.StackTrace;

        }
        return flag;
    }


    /// <summary>
    /// Request-reply form: sends content, then blocks reading the answer from the same stream;
    /// returns an empty string if either step throws.
    /// </summary>
    public string Get_Info(TcpClient tcpc, String content,ref String error)
    {
        String getInfo = "";
        try
        {

            NetworkStream NS = tcpc.GetStream();
            buff_process.Send_tcpc_Client(tcpc, buff_size, content);
            getInfo = buff_process.get_NS_str(NS, buff_size);


        }
        catch (Exception ex)
        {
            error = ex.Message + " " + ex.StackTrace;
            

        }
        return getInfo;
    }


    /// <summary>
    /// Reads one message without sending anything first.
    /// </summary>
    public string Get_Info(TcpClient tcpc,ref String error)
    {
        String getInfo = "";
        try
        {
            NetworkStream NS = tcpc.GetStream();
            getInfo = buff_process.get_NS_str(NS, buff_size);


        }
        catch (Exception ex)
        {
            error = ex.Message + " " + ex.StackTrace;


        }
        return getInfo;
    }



    /// <summary>
    /// Returns the string "true" on success, or the exception message.
    /// </summary>
    public String SendFile(TcpClient Tclient, NetworkStream Nstream, String SourceFile, String DesFile)
    {
        String result = "false";
        Byte[] flagByte = new Byte[1];
        try
        {
            Byte[] buffer = new Byte[buff_size];

            FileStream SourceFileStream = new FileStream(SourceFile, FileMode.Open, FileAccess.Read);
            BinaryReader BinaryFileReader = new BinaryReader(SourceFileStream);

            BinaryFileReader.BaseStream.Seek(0, SeekOrigin.Begin);
            long filesize = SourceFileStream.Length;
            //发送文件路径
            if (Tclient.Client.Connected)
            {
                Byte[] desbuffer = new Byte[buff_size];
                desbuffer = Encoding.UTF8.GetBytes(DesFile);
                Tclient.Client.Send(desbuffer);
            }

            // Waits for the receiver's one-byte reply so path and size do not run together in the
            // stream; the byte's value is ignored.
            Nstream.Read(flagByte, 0, 1);


            //发送文件大小
            if (Tclient.Client.Connected)
            {
                Byte[] sizebuffer = new Byte[buff_size];
                // A 25000-byte file sends the five characters "25000".
                sizebuffer = Encoding.UTF8.GetBytes(filesize.ToString().Trim());
                Tclient.Client.Send(sizebuffer);

            }
            Nstream.Read(flagByte, 0, 1);

            int read_int = 0;
            long sendfilesize = 0;
            //发送文件
            if (filesize > 0)
            {
                // Each pass sends at most buff_size bytes, so 25000 bytes go out as 10000, 10000
                // and 5000.
                while (sendfilesize < filesize)
                {
                    read_int = BinaryFileReader.Read(buffer, 0, buffer.Length);
                    Byte[] content_byte = new Byte[read_int];
                    Array.Copy(buffer, 0, content_byte, 0, read_int);
                    if (Tclient.Client.Connected)
                    {
                        Tclient.Client.Send(content_byte);
                    }
                    sendfilesize = sendfilesize + read_int;

                }

                // Awaited only when bytes were sent, matching ReceiveFile, which skips its last
                // reply for an empty file.
                Nstream.Read(flagByte, 0, 1);
            }
            BinaryFileReader.Close();
            SourceFileStream.Close();


            result = "true";


        }
        catch (Exception er)
        {
            result = er.Message;
        }
        return result;
    }

    /// <summary>
    /// Counterpart of SendFile; unlike the other methods it lets exceptions, including the path
    /// check, reach the caller.
    /// </summary>
    public void ReceiveFile(TcpClient Tclient, NetworkStream Nstream)
    {


        Byte[] flagByte = new Byte[1];

 

        String DesFile = buff_process.get_NS_str(Nstream, buff_size);
        // The name comes from the peer: only a path inside this program's folder is written.
        if (!Path.GetFullPath(DesFile).StartsWith(Path.GetFullPath(System.Windows.Forms.Application.StartupPath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
            throw new IOException("文件路径无效:" + DesFile);
        Tclient.Client.Send(flagByte);

        //接收文件

        if (File.Exists(DesFile))
        {
            // Deleted first so the CreateNew open below does not fail on an existing file.
            File.Delete(DesFile);
        }
        FileStream SourceStream = new FileStream(DesFile, FileMode.CreateNew, FileAccess.Write);
        BinaryWriter BinaryFileWriter = new BinaryWriter(SourceStream);


        //接收文件大小

        String filesize = buff_process.get_NS_str(Nstream, buff_size);
        Tclient.Client.Send(flagByte);

        Byte[] buffer = new Byte[buff_size];

        int writetosource;
        writetosource = buff_size;
        long receivefilesize = 0;
        // For size 0 nothing is read, no final reply is sent and the file stays empty.
        if (Convert.ToInt64(filesize.ToString().Trim()) > 0)
        {

            while (true)
            {

                // A return of 0 means the peer closed the stream, which ends the loop before the
                // full size arrives.
                writetosource = Nstream.Read(buffer, 0, buff_size);
                if (writetosource == 0)
                    break;
                BinaryFileWriter.Write(buffer, 0, writetosource);
                receivefilesize = receivefilesize + writetosource;
                // Stops once the count reaches the announced size; extra bytes in that last read
                // are already written.
                if (receivefilesize >= Convert.ToInt64(filesize))
                    break;
            }


            Tclient.Client.Send(flagByte);


        }
        SourceStream.Flush();
        BinaryFileWriter.Close();
        SourceStream.Close();
      

    }




 
}

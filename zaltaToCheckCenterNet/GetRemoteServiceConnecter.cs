using System;
using System.Net.Sockets;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using brasaRia;

namespace zaltaToCheckCenterNet
{
    /// <summary>
    /// 取得中心(或主机)上 tcp://ip:port/RemoteService 的远程对象;连不上时返回null并给出错误,
    /// 调用方以null判断"无法连接中心服务器"
    /// </summary>
    public class GetRemoteServiceConnecter
    {
        public RemoteService GetRemoteService(string ip, string port, ref string error)
        {
            RemoteService remote = null;
            try
            {
                using (TcpClient probe = new TcpClient())
                    probe.Connect(ip.Trim(), Convert.ToInt32(port.Trim()));
                // The lock makes the check and the registration one step, because registering a
                // channel under a name that already exists throws.
                lock (typeof(GetRemoteServiceConnecter))
                {
                    if (ChannelServices.GetChannel("tcp") == null)
                        ChannelServices.RegisterChannel(new TcpClientChannel(), false);
                }
                remote = (RemoteService)Activator.GetObject(typeof(RemoteService), "tcp://" + ip.Trim() + ":" + port.Trim() + "/RemoteService");
            }
            catch (Exception ee)
            {
                error = ee.Message;
            }
            return remote;
        }
    }
}

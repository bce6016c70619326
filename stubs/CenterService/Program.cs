// Stand-in for the center server program and the host agent, which are not in this code base.
// It hosts the project's own brasaRia.RemoteService over .NET Remoting at
// tcp://<ip>:<rmport>/RemoteService, with config\system.ini [CENTER] read beside it; its folder is
// the center's data root. It runs until stopped.
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using System.Windows.Forms;

namespace CenterService
{
    static class Program
    {
        static void Main()
        {
            IniFile ini = new IniFile(Application.StartupPath + "\\config\\system.ini");
            string rmport = ini.IniReadValue("CENTER", "rmport").Trim();
            ChannelServices.RegisterChannel(new TcpChannel(Convert.ToInt32(rmport)), false);
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(brasaRia.RemoteService), "RemoteService", WellKnownObjectMode.SingleCall);
            Console.WriteLine("center: RemoteService at port " + rmport + ", data root " + Application.StartupPath);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}

/*
 * Re-establishes a dropped TcpClient connection for one task of one user. It retries once a second
 * until a minute budget runs out or the task may no longer run. Both public methods share the same
 * loop: read the port from config, open a fresh client through ConnectNet, and record the outcome
 * in TolerantSystem's shared state table. Each new client replaces the caller's object through the
 * ref parameter.
 */
using System;
using System.Windows.Forms;
using System.Net.Sockets;
using LogProcessCenter;

namespace TolerantSystem 
{
	/// <summary>
	/// TolerantCallBase 的摘要说明。
	/// 能够保证的断线重连的程序调用接口设计
	/// </summary>
	public class TolerantCallBase
	{
		#region 向外接口的定义函数
		/// <summary>
		/// 重连原连接的远端ip
		/// </summary>
		/// <param name="tcp">需要重连的连接</param>
		/// <param name="ReConnectTime">重连时间(分钟)</param>
		/// <param name="TaskID">任务ID</param>
		/// <param name="UserID">用户ID</param>
		/// <returns>返回1重连成功，2重连失败</returns>
		public int ReConnect(ref TcpClient tcp,int ReConnectTime, string TaskID ,string UserID)
		{
			int ret=0;
		
			// An already connected client skips the loop and returns 1 without touching the task
			// state.
			if(!tcp.Connected)
			{
				// The address is read from the old socket before that socket is replaced; if
				// reading it throws, ip is empty.
				string ip=GetRemoteIP(tcp);
				DateTime tstart = System.DateTime.Now;

				IniFile iniF = new IniFile (Application.StartupPath +"\\config\\system.ini");

				string port="6000";
    
				try 
				{
					// The port comes from section LOCAL, key port. A missing file or key reads as
					// "", and then 6000 is kept.
					port=  iniF.IniReadValue("LOCAL","port").Trim();
					if (port == "") port = "6000";
				}
				catch
				{
					port="6000";
				}

				while(true)
				{
					DateTime tend = System.DateTime.Now;
	
					TimeSpan tspan=tend.Subtract(tstart);

					// With ReConnectTime 0 or less this is true on the first pass, so no attempt
					// is made and the method returns 2. With 5, attempts go on for about five
					// minutes.
					if(tspan.TotalMinutes>= ReConnectTime)
					{
						break;
					}

					// InterrupProcess blocks while the task is suspended, and that waiting still
					// counts against the time budget; it returns false once the task is stopped or
					// SystemIrq is cleared.
					if(!TolerantSystem.InterrupProcess(TaskID,UserID))
					{
						break;
					}

					tcp= ConnectNet(ip,port);
					
					if(tcp.Connected) 
					{
						// The lock makes reading and rewriting the state one step, so a stop or
						// suspend set by another thread is not overwritten with start.
						// ModifyTaskState takes the same lock again, which the same thread is
						// allowed to do.
						lock(TolerantSystem.UserIdHt)
						{
							string stat=TolerantSystem.GetTaskState(TaskID,UserID);
							if(stat!="stop" && stat!="suspend") TolerantSystem.ModifyTaskState(TaskID,UserID,"start");
						}
						LogProcessCenter.LogProcessCenter.LogProcessWork("重连"+ip+"成功!",TaskID,UserID);
						break;
					}
					// The task is marked reconnect, which lets InterrupProcess keep returning true
					// while retries go on. A stop or suspend set during the attempt is kept, under
					// the state table's lock.
					lock(TolerantSystem.UserIdHt)
					{
						string stat=TolerantSystem.GetTaskState(TaskID,UserID);
						if(stat!="stop" && stat!="suspend") TolerantSystem.ModifyTaskState(TaskID,UserID,"reconnect");
					}

					LogProcessCenter.LogProcessCenter.LogProcessWork("重连"+ip+"失败!",TaskID,UserID);

					System.Threading.Thread.Sleep(1000);	// 每次连接接口失败后延时1秒再连接接口
				}
			}

			if(!tcp.Connected)
			{
				// Any failure ends as stop, even over a suspend, so later InterrupProcess calls
				// for this task return false.
				TolerantSystem.ModifyTaskState(TaskID,UserID,"stop");
				ret=2;
			}
			else{
				ret=1;
			}
			return(ret);
		}
		/// <summary>
		/// 以有ip的方式，重连指定的ip
		/// </summary>
		/// <param name="tcp">需要重连的连接</param>
		/// <param name="ReConnectTime">重连时间(分钟)</param>
		/// <param name="RemoteIP">被连接的ip</param>
		/// <param name="TaskID">任务ID</param>
		/// <param name="UserID">用户ID</param>
		/// <returns>返回1重连成功，2重连失败</returns>
		public int ReConnectForRemoteIP(ref TcpClient tcp,int ReConnectTime, string RemoteIP,string TaskID,string UserID)
		{
			int ret=0;
		
			if(!tcp.Connected)
			{
				// RemoteIP must not be null, because Trim is called on it.
				string ip=RemoteIP.Trim();

				DateTime tstart = System.DateTime.Now;

				IniFile iniF = new IniFile (Application.StartupPath +"\\config\\system.ini");

				string port="6000";
    
				try 
				{
					port=  iniF.IniReadValue("LOCAL","port").Trim();
					if (port == "") port = "6000";
				}
				catch
				{
					port="6000";
				}

				while(true)
				{
					DateTime tend = System.DateTime.Now;
	
					TimeSpan tspan=tend.Subtract(tstart);

					if(tspan.TotalMinutes>= ReConnectTime)
					{
						break;
					}

					if(!TolerantSystem.InterrupProcess(TaskID,UserID))
					{
						break;
					}

					tcp= ConnectNet(ip,port);
					
					if(tcp.Connected) 
					{
						lock(TolerantSystem.UserIdHt)
						{
							string stat=TolerantSystem.GetTaskState(TaskID,UserID);
							if(stat!="stop" && stat!="suspend") TolerantSystem.ModifyTaskState(TaskID,UserID,"start");
						}
						LogProcessCenter.LogProcessCenter.LogProcessWork("重连"+ip+"成功!",TaskID,UserID);
						break;
					}
					lock(TolerantSystem.UserIdHt)
					{
						string stat=TolerantSystem.GetTaskState(TaskID,UserID);
						if(stat!="stop" && stat!="suspend") TolerantSystem.ModifyTaskState(TaskID,UserID,"reconnect");
					}

					LogProcessCenter.LogProcessCenter.LogProcessWork("重连"+ip+"失败!",TaskID,UserID);

					System.Threading.Thread.Sleep(1000);	// 每次连接接口失败后延时1秒再连接接口
				}
			}

			if(!tcp.Connected)
			{
				TolerantSystem.ModifyTaskState(TaskID,UserID,"stop");
				ret=2;
			}
			else{
				ret=1;
			}
			return(ret);
		}
		#endregion
		#region 网络函数区
		/// <summary>
		/// Connection errors are swallowed, including a port string that Convert.ToInt32 rejects;
		/// callers test Connected on the returned client.
		/// </summary>
		public TcpClient ConnectNet(string remoteip,string port)
		{
			TcpClient tcp = new TcpClient();
			try 
			{
				tcp.Client.Connect(remoteip,Convert.ToInt32(port));
			}
			catch
			{
			}
			return (tcp);
		}

		public System.Net.Sockets.Socket GetSocket(TcpClient cln)
		{ 
			System.Net.Sockets.Socket socket=cln.Client; 
			return (socket);
		}

		public string GetRemoteIP(TcpClient cln)
		{
			string ip="";
			try
			{
				string s=GetSocket(cln).RemoteEndPoint.ToString();
				// Keeps the text before the first colon, so host:port gives host; any exception
				// yields an empty string.
				ip=s.Split(':')[0];
			}
			catch
			{
			}
			return (ip);
		}

		public string GetLocalIP(TcpClient cln)
		{
			string ip="";
			try
			{
				string s=GetSocket(cln).LocalEndPoint.ToString();
				// Uses the same parsing as GetRemoteIP, applied to the local endpoint.
				ip=s.Split(':')[0];
			}
			catch
			{
			}
			return (ip);
		}

		#endregion
	}

}

using System.Windows.Forms;
using System.Net.Sockets;
using LogProcessCenter;

namespace TolerantSystem 
{
	/// <summary>
	/// TolerantCall 的摘要说明。
	/// 能够保证的断线重连的程序调用接口设计
	/// </summary>
	public class TolerantCall
	{
		public TolerantCall()
		{
		}

		/// <summary>
		/// Every overload delegates to this one instance, so the wrappers keep no retry state of
		/// their own.
		/// </summary>
		private TolerantCallBase tlcb = new TolerantCallBase();

		/// <summary>
		/// 以有ip的方式，重连指定的ip
		/// </summary>
		/// <param name="tcp">需要重连的连接</param>
		/// <param name="ReConnectTime">重连时间(分钟)</param>
		/// <param name="RemoteIP">被连接的ip</param>
		/// <param name="TaskID">任务ID</param>
		/// <param name="UserID">用户ID</param>
		/// <returns>返回1重连成功，2重连失败</returns>
		public int ReConnect(ref TcpClient tcp,int ReConnectTime, string RemoteIP,string TaskID,string UserID)
		{
			// The given RemoteIP is dialled instead of the address read from the current
			// connection.
			return tlcb.ReConnectForRemoteIP(ref tcp,ReConnectTime,RemoteIP,TaskID,UserID);
		}
		
		/// <summary>
		/// 断线重连的调用函数
		/// </summary>
		/// <param name="ReConnectTime">重连时间(分钟)</param>
		/// <param name="tcp">需要重连的TcpClient</param>
		/// <returns>返回1重连成功，2重连失败</returns>
		public int ReConnect(ref TcpClient tcp,int ReConnectTime,string TaskID,string UserID)
		{
			// The address comes from the connection itself, so tcp must still report its remote
			// endpoint.
			return tlcb.ReConnect(ref tcp, ReConnectTime, TaskID, UserID);
		}
		/// <summary>
		/// 断线重连的调用函数
		/// </summary>
		/// <param name="tcp">需要重连的TcpClient</param>
		/// <returns>返回1重连成功，2重连失败</returns>
		public int ReConnect(ref TcpClient tcp,string TaskID,string UserID)
		{
			// LogProcessCenter.Reconnected is used as the retry limit in minutes.
			return tlcb.ReConnect(ref tcp,LogProcessCenter.LogProcessCenter.Reconnected ,TaskID,UserID);
		}

	}
}

/*
 * Keeps a process-wide table of task states per user, which worker loops poll to decide whether to
 * run, pause or quit. ModifyTaskState writes under a lock on UserIdHt, GetTaskState reads without
 * one, and InterrupProcess polls GetTaskState and SystemIrq.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Net.Sockets;
using LogProcessCenter;

namespace TolerantSystem 
{
	public class TaskInfoStuct
	{
		public string state = "stop";	// start , suspend , reconnect , stop
	}

	/// <summary>
	/// TolerantSystem 的摘要说明。
	/// 任务容错及断线重连系统
	/// </summary>
	public class TolerantSystem
	{
		public static Hashtable TaskTcpClientHT = new Hashtable();

		/// <summary>
		/// 以用户ID为键，值为该用户下 任务名->状态 的Hashtable
		/// </summary>
		public static Hashtable UserIdHt = new Hashtable();

		/*
		 * "start" ,"suspend","reconnect","stop"
		 */
		#region 开放函数
		/// <summary>
		/// 获得某个任务当前的运行状态
		/// </summary>
		/// <param name="taskname"></param>
		/// <param name="userid"></param>
		/// <returns></returns>
		public static string GetTaskState(string taskname, string userid)
		{
			// An unknown user, an unknown task or any exception during lookup all report stop.
			string state="stop";

			try{

				if(!UserIdHt.ContainsKey(userid))
				return(state);

				Hashtable ht = (Hashtable)UserIdHt[userid];
			
				if(!ht.ContainsKey(taskname))
				return(state);

				state=ht[taskname].ToString();

			}catch(Exception){}

			return(state);
		}


		/// <summary>
		/// 修改TASK状态值
		/// </summary>
		public static void ModifyTaskState(string taskname,string userid,string _state)
		{
			Hashtable ht,mekht;
				
			// The lock is taken on UserIdHt itself, the object the reconnect loops also lock.
			lock(mekht=UserIdHt)
			{
				if(!UserIdHt.ContainsKey(userid))
				{
					// The first state recorded for a user creates that user's inner table.
					ht = new Hashtable();
					ht.Add(taskname,_state);
					
					UserIdHt.Add(userid,ht);
				}
				else
				{
					ht = (Hashtable)UserIdHt[userid];

					if(!ht.ContainsKey(taskname))
					{
						ht.Add(taskname,_state);
						UserIdHt[userid] = ht;
					}
					else
					{
						ht[taskname] = _state;
					}

				}
			}
		}


		/// <summary>
		/// 利用TASK之间一个模拟信号量来控制各个TASK的运行状态，包括系统的运行状态也有个系统变量来控制，
		/// 各个TASK的运行状态只有4种，一种是正常运行中(start),另一种是挂起,(suspend)，接口断线重连,(reconnect),以及停止(stop)
		/// </summary>
		/// <param name="taskname"></param>
		/// <param name="userid"></param>
		/// <returns>任务是否可以继续运行</returns>
		public static bool InterrupProcess(string taskname,string userid)
		{
			bool ret=false;

			try
			{
				while(true)
				{
					// Clearing SystemIrq makes each pending or later call return false, including
					// one waiting on a suspended task.
					if(!SystemIrq) break;	// 在此退出
				
					string stat=GetTaskState(taskname.Trim(),userid.Trim());
					if(stat=="stop") {ret=false;break;}
					if(stat=="start") {ret=true;break;}
					// Suspend polls again every 800 ms, so the caller blocks until the state
					// changes. Reconnect, or any other value, lets the task run.
					if(stat=="suspend") {ret=false;}
					else
					{
						ret=true;
						break;
					}
					if (!ret)
						System.Threading.Thread.Sleep(800);
				}
			}
			catch(Exception)
			{
			}

			return(ret);
		}


		/// <summary>
		/// 系统停止标识的变量，可以实现一种统一的系统停止机制，
		/// 那么各个TASK可以通过判断此变量的值确认运行情况和是否需要退出
		/// </summary>
		public static bool SystemIrq= true;

#endregion 开放函数


	}
}

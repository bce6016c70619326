using System.Text;
using System.Runtime.InteropServices;

namespace DorviZo
{
    public class smsend
    {
        #region 导入动态链接库Mysms.dll
        ///<summary>
        ///初始化Modem模块
        ///</summary>
        ///<param COMname="com">串口编号</param>
        ///<param baudRate="baudRate">串口波特率</param>
        [DllImport("Mysms.dll", EntryPoint = "InitModem")]
        public static extern bool InitModem(int com, int baudRate);


        ///<summary>
        ///发送SMS
        ///</summary>
        ///<param COMname="com">串口编号</param>
        ///<param baudRate="baudRate">串口波特率</param>
        ///<param COMname="context">短信内容</param>
        ///<param COMname="code">短消息中心号码</param>
        ///<param COMname="english">内容是否为英文</param>
        ///<param COMname="mianti">是否为免提拨号</param>
        ///<param COMname="report">是否为带有回执的短信</param>
        [DllImport("Mysms.dll", EntryPoint = "SendSms")]
        public static extern bool SendSms(int com, int baudRate, string context, string code, bool english, bool mianti, bool report);



        ///<summary>
        ///读取SMS
        ///</summary>
        ///<param COMname="com">串口编号</param>
        ///<param baudRate="baudRate">串口波特率</param>
        ///<param COMname="smsId">短信在Sim卡中的位置，枚举型变量</param>
        ///<param COMname="context">短信内容</param>
        ///<param COMname="code">短消息中心号码</param>
        ///<param COMname="gettime">短信发送时间</param>
        ///<param COMname="del">删除</param>
        [DllImport("Mysms.dll", EntryPoint = "ReadSms")]
        public static extern bool ReadSms(int com, int baudRate, int smsId, StringBuilder context, StringBuilder code, StringBuilder gettime, bool del);


        ///<summary>
        ///拨出电话
        ///</summary>
        ///<param COMname="com">串口编号</param>
        ///<param baudRate="baudRate">串口波特率</param>
        ///<param COMname="code">电话号码</param>
        ///<param COMname="wav">响铃时的声音文件名</param>
        [DllImport("Mysms.dll", EntryPoint = "Dail")]
        public static extern bool Dail(int com, int baudRate, string code, string wav);


        ///<summary>
        ///挂断电话
        ///</summary>
        ///<param COMname="com">串口编号</param>
        ///<param baudRate="baudRate">串口波特率</param>
        [DllImport("Mysms.dll", EntryPoint = "HangUp")]
        public static extern bool HangUp(int com, int baudRate);
        #endregion

    }
}

/*
 * Declares P/Invoke entry points into the native Mysms.dll; each passes a COM port number and baud
 * rate, for modem setup, messages, dialling and hanging up.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace TelroRen
{
    public class smsend
    {
        [DllImport("Mysms.dll")]
        public static extern bool InitModem(int com, int baudRate);

        [DllImport("Mysms.dll")]
        public static extern bool SendSms(int com, int baudRate, string context, string code, bool english, bool mianti, bool report);

        /// <summary>
        /// The native side writes into the three StringBuilder arguments, so give each enough
        /// capacity first.
        /// </summary>
        [DllImport("Mysms.dll")]
        public static extern bool ReadSms(int com, int baudRate, int smsId, System.Text.StringBuilder context, System.Text.StringBuilder code, System.Text.StringBuilder gettime, bool del);

        [DllImport("Mysms.dll")]
        public static extern bool Dail(int com, int baudRate, string code, string wav);

        [DllImport("Mysms.dll")]
        public static extern bool HangUp(int com, int baudRate);
    }
}

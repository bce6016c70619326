/*
 * Enforces a trial period with two checks that must agree: an encrypted record file of run times,
 * and four DLLs in the startup folder whose last-write times are kept equal. Check creates the
 * record on first run. On each run it decrypts the record, takes the first date as the start and
 * the last as the latest run, rejects a clock earlier than that run, returns remaining days
 * through gdays, appends the current time and restamps the DLLs. GetFirstLoginTime repeats the
 * validation but only reports the latest run. An empty return string means success; any other text
 * is the message to show.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.IO;
using System.Security.Cryptography;

/// <summary>
/// SWCheck 的摘要说明
/// </summary>
public class SWCheck
{

    public SWCheck()
    {
    }


    /// <summary>
    /// 生成MD5字符串
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string GetMd5(string str)
    {
        string str_md5 = str;

        string result = "";
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] bytes = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(str_md5));
        for (int i = 0; i < bytes.Length; i++)
        {
            result += bytes[i].ToString("X");
        }
        return result;
    }
    /// <summary>
    /// Runs the same file and DLL checks as Check and, on success, sets _lasttime to the latest
    /// recorded run without appending a new one; unlike Check it stamps the DLLs right after
    /// creating a new record, so the flag "2" check on the next call can pass.
    /// </summary>
    public string GetFirstLoginTime(string check_filename, ref DateTime _lasttime)
    {
        string strr = "";

        //判断保存认证文件是否存在

        if (!File.Exists(check_filename))
        {
            //匹配文件日期
            bool res = SWCheck.file_yz("1");
            // With no record file, three matching DLL times are read as a sign that the software
            // ran before, so first-run setup is refused.
            if (res)
            {
                strr = "软件试用期已到,请联系官方通过正规渠道购买软件0x1!";
                return strr;
            }
            //第一次运行软件
            try
            {
                //保存默认认证信息
                string lasttime = Encrypt("#y*!__z#{" + DateTime.Now.ToString().Trim() + "}", SWCheck.globle_key);
                // The record starts as the marker followed by the current time in braces, e.g.
                // #y*!__z#{T1}, written in the current culture's date format.
                StreamWriter sw1 = new StreamWriter(check_filename);
                sw1.Write(lasttime);
                sw1.Flush();
                sw1.Close();
                SWCheck.file_write_yz();
            }
            catch (Exception ex)
            {
                return ex.Message.ToString();
            }
        }
        else
        {

            // An existing record is accepted only while all four DLLs share one last-write time,
            // as file_write_yz leaves them.
            bool res = SWCheck.file_yz("2");
            if (!res)
            {
                strr = "软件试用期已到,请联系官方通过正规渠道购买软件0x2!";
                return strr;
            }
        }




        StreamReader sr = new StreamReader(check_filename);
        string msg = sr.ReadToEnd();
        sr.Close();

        try
        {
            // A wrong key, corrupt Base64 or bad padding all throw here and end in the 0x3
            // message.
            msg = Decrypt(msg, SWCheck.globle_key);//解密
        }
        catch
        {
            strr = "系统文件不完整0x3!";
            return strr;
        }
        if (msg.IndexOf("#y*!__z#") < 0)
        {
            strr = "系统文件不完整0x2!";
            return strr;
        }
        else
        {


            // For a record #y*!__z#{T1}{T2}{T3}, the last brace gives the latest run T3, and the
            // text between #{ and the first } gives the first run T1.
            int temp_index = msg.LastIndexOf("{");
            string lasttime_str = "";
            string gxrq = "";
            if (temp_index > 0)
            {
                lasttime_str = msg.Substring(temp_index);//上次运行时间
                lasttime_str = lasttime_str.Replace("{", "").Replace("}", "").Trim();

                //更新日期
                gxrq = msg.Substring(msg.IndexOf("#{") + 2, msg.IndexOf("}", 1) - msg.IndexOf("#{") - 2);

                if (lasttime_str.Trim() == "")
                {
                    strr = "系统文件被破坏x01!";
                    return strr;
                }
                DateTime temp_date1 = default(DateTime);
                try
                {
                    // Convert.ToDateTime parses with the current culture, so a record written
                    // under another date format lands in the x02 or x04 branch.
                    temp_date1 = Convert.ToDateTime(lasttime_str);
                }
                catch
                {
                    strr = "系统文件被破坏x02!";
                    return strr;
                }
                if (gxrq.Trim() == "")
                {
                    strr = "系统文件被破坏x03!";
                    return strr;
                }
                DateTime temp_date2 = default(DateTime);

                try
                {
                    // temp_date2 is parsed only so that an unreadable first-run date is rejected;
                    // this method does not use its value.
                    temp_date2 = Convert.ToDateTime(gxrq);
                }
                catch
                {
                    strr = "系统文件被破坏x04!";
                    return strr;
                }





                // Only a latest run strictly earlier than now is accepted; a clock set back before
                // it gives the time-error message.
                DateTime now = DateTime.Now;
                //运行时间 不能超过最后一次操作时间
                if (temp_date1 < now)
                {
                    _lasttime = temp_date1;
                }
                else
                {
                    strr = "对不起,系统时间出错!";
                    return strr;
                }
            }
            else
            {
                return strr;
            }
            return strr;
        }
    }
    /// <summary>
    /// days is the trial length; gdays starts at days so it holds the full length on every early
    /// return, and holds the remaining days on success.
    /// </summary>
    public string Check(string check_filename, int days, out int gdays)
    {
        int tts = days;
        gdays=days;

        string strr = "";

        //判断保存认证文件是否存在

        if (!File.Exists(check_filename))
        {
            //匹配文件日期
            bool res = SWCheck.file_yz("1");
            // This first-run branch does not stamp the DLLs; that happens at the end of this call
            // once the new record passes the checks below.
            if (res)
            {
                strr = "软件试用期已到,请联系官方通过正规渠道购买软件0x1!";
                return strr;
            }
            //第一次运行软件
            try
            {
                //保存默认认证信息
                string lasttime = Encrypt("#y*!__z#{" + DateTime.Now.ToString().Trim() + "}", SWCheck.globle_key);
                StreamWriter sw1 = new StreamWriter(check_filename);
                sw1.Write(lasttime);
                sw1.Flush();
                sw1.Close();
            }
            catch (Exception ex)
            {
                return ex.Message.ToString();
            }
        }
        else
        {

            bool res = SWCheck.file_yz("2");
            if (!res)
            {
                strr = "软件试用期已到,请联系官方通过正规渠道购买软件0x2!";
                return strr;
            }
        }




        // On a first run the record just written is read back, so it goes through the same
        // validation as an existing one.
        StreamReader sr = new StreamReader(check_filename);
        string msg = sr.ReadToEnd();
        sr.Close();

        try
        {
            msg = Decrypt(msg, SWCheck.globle_key);//解密
        }
        catch
        {
            strr = "系统文件不完整0x3!";
            return strr;
        }
        if (msg.IndexOf("#y*!__z#") < 0)
        {
            strr = "系统文件不完整0x2!";
            return strr;
        }
        else
        {


            int temp_index = msg.LastIndexOf("{");
            string lasttime_str = "";
            string gxrq = "";
            // temp_index is 8 when the record holds only the first run, since the marker takes
            // indexes 0 to 7; that single date then serves as both start and latest run.
            if (temp_index > 0)
            {
                lasttime_str = msg.Substring(temp_index);//上次运行时间
                lasttime_str = lasttime_str.Replace("{", "").Replace("}", "").Trim();

                //更新日期
                gxrq = msg.Substring(msg.IndexOf("#{")+2, msg.IndexOf("}", 1) - msg.IndexOf("#{") - 2);

                if (lasttime_str.Trim() == "")
                {
                    strr = "系统文件被破坏x01!";
                    return strr;
                }
                DateTime temp_date1 = default(DateTime);
                try
                {
                    temp_date1 = Convert.ToDateTime(lasttime_str);
                }
                catch
                {
                    strr = "系统文件被破坏x02!";
                    return strr;
                }
                if (gxrq.Trim() == "")
                {
                    strr = "系统文件被破坏x03!";
                    return strr;
                }
                DateTime temp_date2 = default(DateTime);

                try
                {
                    temp_date2= Convert.ToDateTime(gxrq);
                }
                catch
                {
                    strr = "系统文件被破坏x04!";
                    return strr;
                }



              




                DateTime now = DateTime.Now;
                //运行时间 不能超过最后一次操作时间
                if (temp_date1 < now)
                {
                    // Trial time is measured from the first run, not the latest, e.g. days = 30
                    // with 12.7 days elapsed leaves 30 - 12 = 18, while 30.5 days exceeds 30 and
                    // expires.
                    TimeSpan span = now.Subtract(temp_date2);
                    double runDays = span.TotalDays;
                    if (runDays <= days)
                    {
                        //还在试用期范围内,计算剩余天数
                        days = days - (int)runDays;
                        gdays = days;

                        //保存新的运行日期

                        msg = Encrypt(msg + "{" + DateTime.Now.ToString().Trim() + "}", SWCheck.globle_key);


                        // The new record is the decrypted text plus {now}, re-encrypted, so each
                        // successful run adds one more time entry and the file grows with every
                        // run.
                        StreamWriter sw1 = new StreamWriter(check_filename);
                        sw1.Write(msg);
                        sw1.Flush();
                        sw1.Close();
                        // Stamping all four DLLs with one time keeps the flag "2" check passing on
                        // the next run.
                        SWCheck.file_write_yz();




                        return strr;
                    }
                    else
                    {
                        strr = "软件试用期已到,请联系官方通过正规渠道购买软件!";
                        return strr;
                    }
                }
                else
                {
                    strr = "对不起,系统时间出错!";
                    return strr;
                }
            }
            else
            {
                return strr;
            }
        }
    }
    /// <summary>
    /// 文件认证
    /// </summary>
    /// <param name="flag">当前运行方式</param>
    /// <returns></returns>
    public static bool file_yz(string flag)
    {
        // Flag "1" compares three DLL times and flag "2" compares four; any exception, such as an
        // invalid startup path, leaves res false.
        bool res = false;
        try
        {
            ///正常登陆运行
            FileInfo file1 = new FileInfo(Application.StartupPath + @"\gxypys.dll");
            DateTime file1_date = file1.LastWriteTime;
            FileInfo file2 = new FileInfo(Application.StartupPath + @"\sjp0.dll");
            DateTime file2_date = file2.LastWriteTime;
            FileInfo file3 = new FileInfo(Application.StartupPath + @"\skss6.dll");
            DateTime file3_date = file3.LastWriteTime;
            DateTime file4_date;
            // Flag "1" is the no-record case, where equal times make the caller refuse; flag "2"
            // is the existing-record case, where equal times are required.
            if (flag == "1")
            {
                if (file1_date == file2_date && file2_date == file3_date)
                {
                    res = true;
                }

            }
            else
            {
                FileInfo file4 = new FileInfo(Application.StartupPath + @"\yzsw.dll");
                file4_date = file4.LastWriteTime;
                if (file1_date == file2_date && file2_date == file3_date && file3_date == file4_date)
                {
                    res = true;
                }

            }
        }
        catch
        { }
        return res;
    }

    /// <summary>
    /// 文件修改日期
    /// </summary>
    public static void file_write_yz()
    {
        // All four files get the same now value; an exception on one file, e.g. a missing DLL, is
        // swallowed and the later files keep their old times.
        try
        {

            DateTime now = DateTime.Now;
            FileInfo file1 = new FileInfo(Application.StartupPath + @"\gxypys.dll");
            file1.LastWriteTime = now;
            FileInfo file2 = new FileInfo(Application.StartupPath + @"\sjp0.dll");
            file2.LastWriteTime = now;
            FileInfo file3 = new FileInfo(Application.StartupPath + @"\skss6.dll");
            file3.LastWriteTime = now;
            FileInfo file4 = new FileInfo(Application.StartupPath + @"\yzsw.dll");
            file4.LastWriteTime = now;
        }
        catch
        {

        }
    }


    #region 加密，解密

    /// <summary>
    /// Passed through Encoding.Default and MD5 to form the TripleDES key, so changing it makes
    /// every existing record fail to decrypt with the 0x3 message.
    /// </summary>
    private static string globle_key = "REPLACE_WITH_ENCRYPTION_KEY";

    /// <summary>
    /// 默认加密
    /// </summary>
    /// <param name="original">原文</param>
    /// <returns>密文</returns>
    public static string Encrypt(string original)
    {
        return Encrypt(original, globle_key);
    }

    /// <summary>
    /// 默认解密
    /// </summary>
    /// <param name="original">原文</param>
    /// <returns>密文</returns>
    public static string Decrypt(string original)
    {
        // Decryption overloads without an encoding use Encoding.Default, matching Encrypt, so text
        // round-trips under the same machine settings.
        return Decrypt(original, globle_key, Encoding.Default);
    }

    /// <summary>
    /// 解密数据
    /// </summary>
    /// <param name="original">原文</param>
    /// <param name="key">密匙</param>
    /// <returns>密文</returns>
    public static string Decrypt(string original, string key)
    {
        return Decrypt(original, key, Encoding.Default);
    }

    /// <summary>
    /// 解密数据
    /// </summary>
    /// <param name="original">原文</param>
    /// <param name="encoding">指定编码方式</param>
    /// <returns>密文</returns>
    public static string Decrypt(string original, Encoding encoding)
    {
        return Decrypt(original, globle_key, encoding);
    }

    /// <summary>
    /// 使用缺省密钥字符串加密
    /// </summary>
    /// <param name="original">原文</param>
    /// <param name="key">密匙</param>
    /// <returns>密文</returns>
    public static string Encrypt(string original, string key)
    {
        byte[] bytes = Encoding.Default.GetBytes(original);
        byte[] bkey = Encoding.Default.GetBytes(key);

        return Convert.ToBase64String(Encrypt(bytes, bkey));
    }

    /// <summary>
    /// 使用缺省密钥字符串解密
    /// </summary>
    /// <param name="encrypted">密文</param>
    /// <param name="key">密匙</param>
    /// <param name="encoding">字符编码方案</param>
    /// <returns>返回原文</returns>
    public static string Decrypt(string encrypted, string key, Encoding encoding)
    {
        // Base64 text is decoded first; the key always goes through Encoding.Default, and the
        // encoding argument affects only the returned text.
        byte[] bytes = Convert.FromBase64String(encrypted);
        byte[] bkey = Encoding.Default.GetBytes(key);

        return encoding.GetString(Decrypt(bytes, bkey));
    }

    /// <summary>/
    /// 对数据进行MD5运算,返回128位长度[16*8]的哈希值
    /// </summary>
    /// <param name="original">要加密的数据</param>
    public static byte[] MakeMD5(byte[] original)
    {
        // The 16-byte digest serves as a two-key TripleDES key in Encrypt and Decrypt.
        MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
        byte[] keyhash = hashmd5.ComputeHash(original);
        hashmd5 = null;
        return keyhash;
    }

    /// <summary>
    /// 使用缺省密钥字符串加密
    /// </summary>
    /// <param name="original">原文</param>
    /// <param name="key">密匙</param>
    /// <returns>密文</returns>
    public static byte[] Encrypt(byte[] original, byte[] key)
    {
        TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
        des.Key = MakeMD5(key);
        // ECB uses no IV, so only the key is needed to decrypt; the default padding lets any input
        // length through TransformFinalBlock.
        des.Mode = CipherMode.ECB;

        return des.CreateEncryptor().TransformFinalBlock(original, 0, original.Length);
    }

    /// <summary>
    /// 使用缺省密钥字符串解密
    /// </summary>
    /// <param name="encrypted">密文</param>
    /// <param name="key">密匙</param>
    /// <returns>返回原文</returns>
    public static byte[] Decrypt(byte[] encrypted, byte[] key)
    {
        TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
        des.Key = MakeMD5(key);
        des.Mode = CipherMode.ECB;

        return des.CreateDecryptor().TransformFinalBlock(encrypted, 0, encrypted.Length);
    }

    /// <summary>
    /// 使用缺省密钥字符串加密
    /// </summary>
    /// <param name="original">原文</param>
    /// <returns>密文</returns>
    public static byte[] Encrypt(byte[] original)
    {
        // Uses the same key bytes as the string overloads, so the byte and string forms decrypt
        // each other's output once Base64 is handled.
        byte[] bkey = Encoding.Default.GetBytes(globle_key);

        return Encrypt(original, bkey);
    }

    /// <summary>
    /// 使用缺省密钥字符串解密
    /// </summary>
    /// <param name="encrypted"></param>
    /// <returns>返回原文</returns>
    public static byte[] Decrypt(byte[] encrypted)
    {
        byte[] bkey = Encoding.Default.GetBytes(globle_key);

        return Decrypt(encrypted, bkey);
    }

    #endregion
}

/*
 * Enforces a trial period with a time file holding Triple DES-encrypted, Base64-encoded text. The
 * text is a fixed marker followed by brace-wrapped timestamps: the first one is the first run and
 * the last one is the most recent successful check. GetFirstLoginTime and Check both create the
 * file when it is absent, then decrypt it, parse its first and last timestamps and reject a clock
 * earlier than the last one recorded. Check also works out the remaining days, appends the current
 * time and rewrites the file. Alongside the file, file_write_yz gives four DLLs next to the
 * executable one shared last-write time, and file_yz compares those times before the file is read.
 */
using System;
using System.IO;
using System.Text;

using System.Windows.Forms;
using System.Security.Cryptography;

public class SWCheck
{
    /// <summary>
    /// 计算32位MD5值
    /// </summary>
    /// <param name="str">字符转</param>
    /// <returns></returns>
    public static string GetMd5(string str)
    {
        string cl = str;
        string pwd = "";
        MD5 md5 = MD5.Create(); //实例化一个md5对像

        // 加密后是一个字节类型的数组，这里要注意编码UTF8/Unicode等的选择　
        byte[] s = md5.ComputeHash(Encoding.UTF8.GetBytes(cl));

        // Appends each hash byte in uppercase hex using the "X" format, which adds no padding:
        // byte 0x3F gives "3F" and byte 0x07 gives "7".
        for (int i = 0; i < s.Length; i++)
        {
            pwd = pwd + s[i].ToString("X");
        }

        return pwd;
    }



    /// <summary>
    /// 获取第一次登录时的时间,及系统时间,并刷新文件中的最后时间
    /// </summary>
    /// <param name="check_filename">时间文件的名字</param>
    /// <param name="_lasttime">文件中记录的最后时间</param>
    /// <returns></returns>
    public string GetFirstLoginTime(string check_filename ,ref DateTime _lasttime)
    {
        string rstr = "";
        bool ret;
        // A missing time file counts as a first run only if the three DLL times are not all equal.
        // Equal times are what file_write_yz leaves behind, so in that case the trial is reported
        // as over instead of starting again.
        if (!File.Exists(check_filename))
        {
            ret = file_yz("1");
            if (ret == true)
            {
                rstr = "软件试用期已到,请联系官方通过正规渠道购买软件0x1!";
                return rstr;
            }
            try
            {
                // The new file holds only the marker and one brace-wrapped current time, which
                // acts as both the first and the last time when it is read below.
                string st = Encrypt("#y*!__z#{" + DateTime.Now.ToString().Trim() + "}");
                FileStream fs = new FileStream(check_filename, 
                 FileMode.CreateNew, FileAccess.Write);//创建写入FileStream 
                StreamWriter sw=new StreamWriter(fs);//用StreamWrite写入 
                sw.Write(st);
                sw.Close();
                // Stamping the four DLLs with one shared time right after writing is what lets the
                // next call's file_yz("2") check pass.
                file_write_yz();
            }
            catch (Exception ex)
            {
                return ex.Message.ToString(); //返回错误 
            }
         }
        else
        {
            // An existing file is read only when all four DLL times match. A mismatch, or an
            // exception inside file_yz, gives false and ends with the expired message.
            ret = file_yz("2");
            if (ret == false)
            {
                rstr = "软件试用期已到,请联系官方通过正规渠道购买软件0x2!";
                return rstr;
            }
        }


        StreamReader sr =new StreamReader(check_filename);
       
        String temp = sr.ReadToEnd();
        sr.Close();
        
        try
        {
            // Invalid Base64, or ciphertext that fails Triple DES decryption under the built-in
            // key, throws here and maps to code 0x3.
            temp = Decrypt(temp);
        }
        catch
        {
            rstr = "系统文件不完整0x3!";
            return rstr;
        }

        // Text that decrypts without error but lacks the marker is rejected before any parsing.
        if (temp.IndexOf("#y*!__z#") <0)
        {
            rstr = "系统文件不完整0x2!";
            return rstr;
        }

        // For the text #y*!__z#{T1}{T2}{T3}, n points at the last "{", so ltt becomes T3, and fst
        // becomes T1, the text between the first "#{" and the first "}".
        int n = temp.LastIndexOf("{");

        string ltt = "";
        string fst = "";
        // If n is not positive, parsing is skipped and an empty string is returned without setting
        // _lasttime.
        if (n > 0)
        {
            ltt = temp.Substring(n);
            ltt = ltt.Replace("{", "").Replace("}", "").Trim();
            fst = temp.Substring(temp.IndexOf("#{") + 2, temp.IndexOf("}", 1) - temp.IndexOf("#{") - 2);

            if (ltt.Trim() == "")
            {
                rstr = "系统文件被破坏x01!";
                return rstr;
            }

            DateTime d0;
            try
            {
                // Convert.ToDateTime parses with the current culture, the same culture
                // DateTime.Now.ToString() used when writing. A culture change between runs can
                // therefore end in x02 or x04.
                d0 = Convert.ToDateTime(ltt);
            }
            catch
            {
                rstr = "系统文件被破坏x02!";
                return rstr;
            }

            if (fst.Trim() == "")
            {
                rstr = "系统文件被破坏x03!";
                return rstr;
            }

            DateTime d2;
            try
            {
                d2 = Convert.ToDateTime(fst);
            }
            catch
            {
                rstr = "系统文件被破坏x04!";
                return rstr;
            }



            DateTime d1 = DateTime.Now;

            // The last recorded time must be strictly earlier than now. A clock set back before
            // the latest check gives the time-error message.
            if (d0 < d1)
            {
                // _lasttime changes only on success, and every error return leaves the caller's
                // value as it was.
                _lasttime = d0;
            }
            else
            {
                rstr = "对不起,系统时间出错!";
                return rstr;
            }
        }
        // An empty string signals success; any other return is a message for display.
        return rstr;
    }

    /// <summary>
    /// 检查时,读取文件内容,时间比较,刷新文件时间
    /// </summary>
    /// <param name="check_filename">时间文件的名字</param>
    /// <param name="days">最多多少天</param>
    /// <param name="gdays">还能使用多少天</param>
    /// <returns></returns>
    public string Check(string check_filename, int days, out int gdays)
    {
        // gdays starts at the full allowance, so every error return reports days unchanged.
        int gt = days;
        gdays = gt;
        string rstr = "";
        bool ret;
        // Unlike GetFirstLoginTime, creating the file here does not stamp the DLLs. file_write_yz
        // runs only after the within-trial rewrite further down.
        if (!File.Exists(check_filename))
        {
            ret = file_yz("1");
            if (ret == true)
            {
                rstr = "软件试用期已到,请联系官方通过正规渠道购买软件0x1!";
                return rstr;
            }
            try
            {
                string st = Encrypt("#y*!__z#{" + DateTime.Now.ToString().Trim() + "}");
                FileStream fs = new FileStream(check_filename, FileMode.CreateNew, FileAccess.Write);//创建写入FileStream 
                StreamWriter sw = new StreamWriter(fs);//用StreamWrite写入 
                sw.Write(st);
                sw.Close();
            }
            catch (Exception ex)
            {
                return ex.Message.ToString(); //返回错误 
            }
        }
        else
        {
            ret = file_yz("2");
            if (ret == false)
            {
                rstr = "软件试用期已到,请联系官方通过正规渠道购买软件0x2!";
                return rstr;
            }
        }
        StreamReader sr = new StreamReader(check_filename);

        String temp = sr.ReadToEnd();
        sr.Close();

        try
        {
            temp = Decrypt(temp);
        }
        catch
        {
            rstr = "系统文件不完整0x3!";
            return rstr;
        }

        if (temp.IndexOf("#y*!__z#") < 0)
        {
            rstr = "系统文件不完整0x2!";
            return rstr;
        }

        int n = temp.LastIndexOf("{");
        
        string ltt="";
        string fst="";
        if (n > 0)
        {
            ltt = temp.Substring(n);
            ltt = ltt.Replace("{", "").Replace("}", "").Trim();
            fst = temp.Substring(temp.IndexOf("#{") + 2, temp.IndexOf("}", 1) - temp.IndexOf("#{") - 2);

            if (ltt.Trim() == "")
            {
                rstr = "系统文件被破坏x01!";
                return rstr;
            }

            DateTime d0;
            try
            {
                d0 = Convert.ToDateTime(ltt);
            }
            catch
            {
                rstr = "系统文件被破坏x02!";
                return rstr;
            }

            if (fst.Trim() == "")
            {
                rstr = "系统文件被破坏x03!";
                return rstr;
            }

            DateTime d2;
            try
            {
                d2 = Convert.ToDateTime(fst);
            }
            catch
            {
                rstr = "系统文件被破坏x04!";
                return rstr;
            }

            
           
            DateTime d1 = DateTime.Now;
            
            if (d0 < d1)
            {
                // Elapsed time is measured from the first recorded time, not the last. With days
                // 30 and a first run 10.5 days ago, s is 10.5, the check passes and gdays becomes
                // 30 - 10 = 20; at 30.2 days it fails.
                TimeSpan d3 = d1.Subtract(d2);
                double s = d3.TotalDays;
                if (s <= days)
                {
                    gt = days - (int)s;
                    gdays = gt;
                    // Appends the current time to the decrypted text and re-encrypts all of it.
                    // The file grows by one brace-wrapped time per successful check, and that
                    // newest time becomes the next call's d0.
                    temp = Encrypt(temp + "{" + DateTime.Now.ToString().Trim() + "}");
                    // FileMode.Create truncates the existing file, so the old ciphertext is fully
                    // replaced and no old bytes are left after the new Base64 text.
                    FileStream fs = new FileStream(check_filename, FileMode.Create, FileAccess.Write);//创建写入FileStream 
                    StreamWriter sw = new StreamWriter(fs);//用StreamWrite写入 
                    sw.Write(temp);
                    sw.Close();
                    // Stamping after the rewrite keeps all four DLL times equal for the next
                    // file_yz("2").
                    file_write_yz();
                    
                }
                else
                {
                    rstr = "软件试用期已到,请联系官方通过正规渠道购买软件!";
                    return rstr;
                }
            }
            else
            {
               rstr ="对不起,系统时间出错!";
               return rstr;
            }
        }
        return rstr;
    }


    /// <summary>
    /// Returns true when the compared last-write times are all equal. Flag "1" compares the first
    /// three DLLs, and any other flag adds the fourth. An exception is swallowed and gives false.
    /// </summary>
    public static bool file_yz(string flag)
    {
        bool ret = false;
        try
        {
            FileInfo fi1 = new FileInfo(Application.StartupPath + "\\gxypys.dll");
            DateTime d1 = fi1.LastWriteTime;

            FileInfo fi2 = new FileInfo(Application.StartupPath + "\\sjp0.dll");
            DateTime d2 = fi2.LastWriteTime;

            FileInfo fi3 = new FileInfo(Application.StartupPath + "\\skss6.dll");
            DateTime d3 = fi3.LastWriteTime;
            if (flag == "1")
            {
                if (d1 == d2 && d2 == d3)
                {
                    ret = true;
                }
            }
            else
            {
                FileInfo fi4 = new FileInfo(Application.StartupPath + "\\yzsw.dll");
                DateTime d4 = fi4.LastWriteTime;
                if (d1 == d2 && d2 == d3 && d3 == d4)
                {
                    ret = true;
                }
            }

        }

        catch
        {

        }
        return ret;
    }
    /// <summary>
    /// Gives all four DLLs the same time so file_yz reports equality. A single try block covers
    /// every step, so an exception on one file swallows the rest after partial stamping.
    /// </summary>
    public static void file_write_yz()
    {
        try
        {

            DateTime d = System.DateTime.Now;
            FileInfo fi1 = new FileInfo(Application.StartupPath + "\\gxypys.dll");
            fi1.LastWriteTime = d;

            FileInfo fi2 = new FileInfo(Application.StartupPath + "\\sjp0.dll");
            fi2.LastWriteTime = d;

            FileInfo fi3 = new FileInfo(Application.StartupPath + "\\skss6.dll");
            fi3.LastWriteTime = d;
            FileInfo fi4 = new FileInfo(Application.StartupPath + "\\yzsw.dll");
            fi4.LastWriteTime = d;
        }
        catch
        {
        }
    }


     /// <summary>
     /// Built-in key text for every overload without a key parameter. It becomes bytes through
     /// Encoding.Default and is hashed by MakeMD5, so only its MD5 digest reaches Triple DES.
     /// </summary>
     private static string globle_key = "kdddddddddddddslslslslsslei,xw93sdkfw#$#@%$%&^(*&*&&%&%$%#$%$#!$%#$@%#@%DFEFRRWR$%YU!~!@#$%^&*()(*&^%$#@!><MNBVCXZXCVBNJKIUYTR$#@#$%^&*()_+_)(*&^%$#@QASDFGTHJKLJHYGTFRDESWWERTYUIOKIJHJKL<KLJUYTREDSZXDE";


     #region 加密解密

     /// <summary>
     /// 字符串加密字符串,采用缺省密钥Globalkey
     /// </summary>
     /// <param name="original"></param>
     /// <returns></returns>
     public static string Encrypt(string original)
     {
         // Returns Base64 so the ciphertext can be stored as text in the time file.
         return Encrypt(original, globle_key);
     }


     /// <summary>
     /// 用缺省密钥字符串解密字符串
     /// </summary>
     /// <param name="original"></param>
     /// <returns></returns>
     public static string Decrypt(string original)
     {
         // Decodes with Encoding.Default, mirroring Encrypt(string, string), which also encodes
         // with Encoding.Default. Text round-trips only under the same default encoding.
         return Decrypt(original, globle_key, Encoding.Default);
     }

     /// <summary>
     /// 解密字符串,采用指定密钥及Default字符编码
     /// </summary>
     /// <param name="original"></param>
     /// <param name="key"></param>
     /// <returns></returns>
     public static string Decrypt(string original, string key)
     {
         return Decrypt(original, key, Encoding.Default);
     }


     /// <summary>
     /// 用缺省密钥解密字符串and用指定的字符编码解密字符串
     /// </summary>
     /// <param name="original"></param>
     /// <param name="encoding"></param>
     /// <returns></returns>
     public static string Decrypt(string original, Encoding encoding)
     {
         // Keeps the built-in key but lets the caller choose how the decrypted bytes are turned
         // into text.
         return Decrypt(original, globle_key, encoding);
     }

     /// <summary>
     /// 用指定密钥加密字符串 ,采用Default字符编码
     /// </summary>
     /// <param name="original"></param>
     /// <param name="key"></param>
     /// <returns></returns>
     public static string Encrypt(string original, string key)
     {
         //转换为字节流
         byte[] Encryptbytes = Encoding.Default.GetBytes(original);

         //使用指定密钥加密
         byte[] buff1 = Encoding.Default.GetBytes(key);
         return Convert.ToBase64String(Encrypt(Encryptbytes, buff1));
     }


     /// <summary>
     /// 用指定密钥解密字符串，并用指定字符编码解密字符串
     /// </summary>
     /// <param name="encrypted"></param>
     /// <param name="key"></param>
     /// <param name="encoding"></param>
     /// <returns></returns>
     public static string Decrypt(string encrypted, string key, Encoding encoding)
     {

         //读取字节流
         byte[] buff = Convert.FromBase64String(encrypted);

         //给定转换密钥
         byte[] kb = Encoding.Default.GetBytes(key);
         // Key bytes use Encoding.Default whatever encoding is chosen, so only the output text
         // depends on that parameter.
         return encoding.GetString(Decrypt(buff, kb));
     }

     /// <summary>
     /// 创建16字节的密钥
     /// </summary>
     /// <param name="original"></param>
     /// <returns></returns>
     public static byte[] MakeMD5(byte[] original)
     {
         // Any key length hashes to a 16-byte digest, which Triple DES accepts as a two-part key.
         MD5CryptoServiceProvider h = new MD5CryptoServiceProvider();
         byte[] keyhash = h.ComputeHash(original);
         h = null;
         return keyhash;
     }


     /// <summary>
     /// byte数组的加密，采用密钥将 byte[] original加密
     /// </summary>
     /// <param name="original"></param>
     /// <param name="key"></param>
     /// <returns></returns>
     public static byte[] Encrypt(byte[] original, byte[] key)
     {
         TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
         des.Key = MakeMD5(key);
         // ECB needs no IV, and the padding stays at the provider default, PKCS7. Output length is
         // the input rounded up to the next multiple of 8, for example 20 bytes to 24, and an
         // exact multiple gains a full block, for example 16 to 24.
         des.Mode = CipherMode.ECB;

         return des.CreateEncryptor().TransformFinalBlock(original, 0, original.Length);
     }


     /// <summary>
     /// byte的解密，采用密钥将encrypted解密
     /// </summary>
     /// <param name="encrypted"></param>
     /// <param name="key"></param>
     /// <returns></returns>
     public static byte[] Decrypt(byte[] encrypted, byte[] key)
     {
         TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
         des.Key = MakeMD5(key);
         des.Mode = CipherMode.ECB;
         // Must use the same key hash and mode as Encrypt. Bad padding or a length that is not a
         // multiple of 8 throws CryptographicException, which GetFirstLoginTime and Check map to
         // code 0x3.
         return des.CreateDecryptor().TransformFinalBlock(encrypted, 0, encrypted.Length);
     }

     /// <summary>
     /// byte[]加密(用系统缺省密钥Globalkey：）
     /// </summary>
     /// <param name="original"></param>
     /// <returns></returns>
     public static byte[] Encrypt(byte[] original)
     {
         // Converts the built-in key the same way as the string overloads, so byte and string
         // ciphertexts share one key.
         byte[] kb = Encoding.Default.GetBytes(globle_key);
         return Encrypt(original, kb);
     }

     /// <summary>
     /// byte[]解密(用系统缺省密钥Globalkey）
     /// </summary>
     /// <param name="encrypted"></param>
     /// <returns></returns>
     public static byte[] Decrypt(byte[] encrypted)
     {
         byte[] kb = Encoding.Default.GetBytes(globle_key);
         return Decrypt(encrypted, kb);
     }

#endregion

    
 }

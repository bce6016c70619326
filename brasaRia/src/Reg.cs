/*
 * Builds machine-bound registration strings. G_HD joins the first disk drive's PNP device ID and
 * byte size with the host name and a fixed suffix. jm_code hashes that text with MD5 twice, and
 * resutl_code maps any string to a digit string of at most 40 characters. FileOrder and FileAsc
 * name a file sort field and a sort direction.
 */
using System;
using System.Management;
using System.Security.Cryptography;
using System.Text;
using System.Net;


public class Reg
{

    private static string G_HD()
    {
        string s = "";
        string HardDiskSize = "";
        ManagementClass cimobject = new ManagementClass("Win32_DiskDrive");
        ManagementObjectCollection moc = cimobject.GetInstances();
        foreach (ManagementObject mo in moc)
        {

            HardDiskSize = mo.Properties["Size"].Value.ToString(); // bytes
            // Size is appended after the device ID, so s is non-empty for the first drive read and
            // the loop stops there.
            s = mo.Properties["PNPDeviceID"].Value.ToString() + HardDiskSize; ;
            if (s != "")
                break;// 好像是取第一个硬盘，由于一般只有一个，所以此处就理解为取唯一值
        }
        return s.ToString() + Dns.GetHostName() + "瑞信备份软件";
    }
    public static string jm_code()
    {
        string source = G_HD();
        MD5 md5 = MD5.Create();
        byte[] HashData = md5.ComputeHash(System.Text.Encoding.Unicode.GetBytes(source));
        string hash = "";
        // X gives no leading zero, so 0x0A becomes "A" and the hex text is 16 to 32 characters;
        // the second hash runs over that text as UTF-16.
        for (int i = 0; i < HashData.Length; i++)
        {
            hash += HashData[i].ToString("X"); // 转化为Base-16数
        }//结束

        byte[] HashData5 = md5.ComputeHash(System.Text.Encoding.Unicode.GetBytes(hash));
        string s5 = "";
        for (int i = 0; i < HashData5.Length; i++)
        {
            s5 += HashData5[i].ToString("X"); // 转化为Base-16数
        }//结束
        return s5;
    }
    public static string resutl_code(string version_)
    {
        string source = version_;
        MD5 md5 = MD5.Create();
        byte[] HashData = md5.ComputeHash(System.Text.Encoding.Unicode.GetBytes(source));
        string hash = "";
        for (int i = 0; i < HashData.Length; i++)
        {
            hash += HashData[i].ToString("X"); // 转化为Base-16数
        }//结束
        string result = "";
        for (int i = 0; i < hash.Length; i++)
        {
            char temp = System.Convert.ToChar(hash[i].ToString());
            // A char times an int uses the char code, e.g. 'A' (65) at i = 2 gives 65*2-2+18 =
            // 146, and i = 0 always gives 18.
            int temp1 = temp * i - i + 18;
            result += temp1.ToString();
        }
        if (result.Length > 40)
            result = result.Substring(result.Length - 40);
        return result;
    }


}
public enum FileOrder
{

    Name,
    Length,
    Extension,
    CreationTime,
    LastAccessTime,
    LastWriteTime

}
public enum FileAsc
{

    Asc,
    Desc
}

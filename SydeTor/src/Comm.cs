/*
 * Derives a machine-bound code by hashing the first disk drive's device ID and size together with
 * the host name, then hashing that result again. jm_code builds the double MD5 from the identity
 * string G_HD returns, and jm_code_new appends a fixed suffix and hashes once more through GetMd5.
 */
using System.Text;
using System.Collections;
using System.Security.Cryptography ;
public class Comm
{
    public static string jm_code_new()
    {
        string str = "";
        str =jm_code () + "()&*^*()((JNJK~!@#RFVBH+_)(**&^%$#@!~!@#$%";
        return GetMd5(str);     
 
    }
    private static string G_HD()
    {
        string str = "";
        string strsize = "";
        System.Management.ManagementClass cimobject = new System.Management.ManagementClass("Win32_DiskDrive");
        System.Management.ManagementObjectCollection moc = cimobject.GetInstances();
        foreach (System.Management.ManagementObject mo in moc)
        {
            // The size string is never empty, so the check below ends the loop on the first drive;
            // with no drives, only the host name and suffix remain.
            strsize = mo.Properties["Size"].Value.ToString();
            str = mo.Properties["PNPDeviceID"].Value.ToString() + strsize;
            if (str != "")
            {
                break;
            }
        }
        return str.ToString() + System.Net.Dns.GetHostName	() + "瑞信备份软件";
    }
    public static string jm_code()
    {
        string str = G_HD();
        MD5 md5 = MD5.Create();
        byte[] aa = md5.ComputeHash(Encoding.Unicode.GetBytes(str));
        string bb = "";
        for (int i = 0; i < aa.Length; i++)
        {
            // "X" does not pad, so byte 0x0A gives "A" and 0x1B gives "1B"; each hex string runs
            // 16 to 32 characters.
            bb = bb + aa[i].ToString("X");
        }
        byte[] md5str = md5.ComputeHash(Encoding.Unicode.GetBytes(bb));
        string md5single = "";
        for (int i = 0; i < md5str.Length; i++)
        {
            md5single = md5single + md5str[i].ToString("X");      
        }
        return md5single.ToString();
    }
    public static string GetMd5(string str)
    {
        string sour = str;
        string result = "";
        MD5 md5 = MD5.Create();
       byte[] md5str = md5.ComputeHash(Encoding.UTF8.GetBytes(sour));
       for (int i = 0; i < md5str.Length; i++)
        {
            result = result + md5str[i].ToString("X");
        }
       return result;
    }
    public static Hashtable TaskHtList = new Hashtable();
}

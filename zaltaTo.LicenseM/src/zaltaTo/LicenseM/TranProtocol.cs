using System;
 
namespace zaltaTo.LicenseM
{
    public class TranProtocol
    {

      
        public static string tranProContentProcess(string centertitle, string centerflag, string centercontent, string coreservertitle, string coreserverflag, string corecontent)
        {
            String str = "";


            str = FormatTitleInfo(centertitle, centerflag + centercontent + "[c*sp*c]" + FormatTitleInfo(coreservertitle, coreserverflag + corecontent));

            return str;

        }

        public static string tranProContentProcess(string centertitle, string centerflag, string centercontent)
        {
            String str = "";
            str = FormatTitleInfo(centertitle, centerflag + centercontent);
            return str;

        }
        public static string FormatTitleInfo(string _Title, string _TitleContent)
        {
            String cfg_Info = "-1";
            if (_Title.Length <= 40)
            {
                cfg_Info = _Title;
                for (int i = cfg_Info.Length; i < 40; i++)
                {
                    cfg_Info += " ";
                }
                cfg_Info += _TitleContent;
            }
            return cfg_Info;
        }
    }
}

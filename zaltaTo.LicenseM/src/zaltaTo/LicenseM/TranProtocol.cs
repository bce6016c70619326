/*
 * Builds request strings in which each title is right-padded with spaces to 40 characters and then
 * followed by its flag and content; the six-argument form nests a second padded title block after
 * a "[c*sp*c]" separator.
 */
using System;
 
namespace zaltaTo.LicenseM
{
    public class TranProtocol
    {

      
        public static string tranProContentProcess(string centertitle, string centerflag, string centercontent, string coreservertitle, string coreserverflag, string corecontent)
        {
            return FormatTitleInfo(centertitle, centerflag + centercontent + "[c*sp*c]" + FormatTitleInfo(coreservertitle, coreserverflag + corecontent));
        }

        public static string tranProContentProcess(string centertitle, string centerflag, string centercontent)
        {
            return FormatTitleInfo(centertitle, centerflag + centercontent);
        }
        public static string FormatTitleInfo(string _Title, string _TitleContent)
        {
            String result = "-1";
            // A title longer than 40 characters returns "-1" and drops the content; e.g.
            // "[SWCMD]", 7 characters long, gets 33 spaces.
            if (_Title.Length <= 40)
            {
                result = _Title;
                for (int i = result.Length; i < 40; i++)
                {
                    result += " ";
                }
                result += _TitleContent;
            }
            return result;
        }
    }
}

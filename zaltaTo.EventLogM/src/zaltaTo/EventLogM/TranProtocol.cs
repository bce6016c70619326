/*
 * Builds protocol strings in which a title is padded with spaces to 40 characters and followed by
 * a flag and its content; the six-argument overload nests a second padded title block after a
 * "[c*sp*c]" separator inside the central content.
 */
namespace zaltaTo.EventLogM
{
    public class TranProtocol
    {
        #region TranProContentProcess
        public static string tranProContentProcess(string centertitle, string centerflag, string centercontent, string coreservertitle, string coreserverflag, string corecontent)
        {
            return FormatTitleInfo(centertitle, centerflag + centercontent + "[c*sp*c]" + FormatTitleInfo(coreservertitle, coreserverflag + corecontent));
        }
        public static string tranProContentProcess(string centertitle, string centerflag, string centercontent)
        {
            return FormatTitleInfo(centertitle, centerflag + centercontent);
        }
        #endregion

        #region FormatTitleInfo
        public static string FormatTitleInfo(string _Title, string _TitleContent)
        {
            string str_title = "-1";
            // A title over 40 characters yields "-1" and the content is dropped; e.g. a
            // 9-character title such as "[ExecFun]" gets 31 spaces.
            if (_Title.Length <= 40)
            {
                str_title = _Title;
                for (int i = str_title.Length; i < 40; i++)
                    str_title += " ";
                str_title += _TitleContent;
            }
            return str_title;
        }
        #endregion
    }
}

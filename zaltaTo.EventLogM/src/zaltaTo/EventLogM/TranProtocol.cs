namespace zaltaTo.EventLogM
{
    public class TranProtocol
    {
        #region TranProContentProcess
        public static string tranProContentProcess(string centertitle, string centerflag, string centercontent, string coreservertitle, string coreserverflag, string corecontent)
        {
            string str_content = "";
            str_content = FormatTitleInfo(centertitle, (centerflag + centercontent + "[c*sp*c]" + FormatTitleInfo(coreservertitle, coreserverflag + corecontent)));
            return str_content;
        }
        public static string tranProContentProcess(string centertitle, string centerflag, string centercontent)
        {
            string str_content = "";
            str_content = FormatTitleInfo(centertitle, (centerflag + centercontent));
            return str_content;
        }
        #endregion

        #region FormatTitleInfo
        public static string FormatTitleInfo(string _Title, string _TitleContent)
        {
            string str_title = "-1";
            if (_Title.Length <= 40)
            {
                str_title = _Title;
                int titleLen = str_title.Length;
                for (int i = titleLen; i < 40; i++)
                    str_title += " ";
                str_title += _TitleContent;
            }
            return str_title;
        }
        #endregion
    }
}

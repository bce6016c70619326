/*
 * Builds fixed-width text records made of a title padded with spaces to 40 characters, followed by
 * a flag and content. The two-record overload adds a formatted core-server record after the
 * "[c*sp*c]" marker. All builders go through FormatTitleInfo.
 */
namespace zaltaTo.HandSwitch
{
    public class TranProtocol
    {
        public static string tranProContentProcess(string centertitle,string centerflag,string centercontent,string coreservertitle,string coreserverflag,string corecontent)
        {
            return FormatTitleInfo(centertitle, centerflag + centercontent + "[c*sp*c]" + FormatTitleInfo(coreservertitle, coreserverflag + corecontent));
        }

        public static string tranProContentProcess(string centertitle, string centerflag, string centercontent)
        {
            return FormatTitleInfo(centertitle, centerflag + centercontent);
        }

        public static string tranCoreContent(string coreservertitle, string coreserverflag, string corecontent)
        {
            return FormatTitleInfo(coreservertitle, coreserverflag + corecontent);
        }

        /// <summary>
        /// 格式化名称与 内容的表达方式
        /// </summary>
        /// <param name="_Title">名称</param>
        /// <param name="_TitleContent">内容</param>
        /// <returns></returns>
        public static string FormatTitleInfo(string _Title, string _TitleContent)
        {
            // A title longer than 40 characters returns "-1" instead of a record, and a nested
            // core record that fails this way is embedded as "-1".
            string result = "-1";
            if (_Title.Length <= 40)
            {
                result = _Title;

                // For the title "AB", 38 spaces are added, so the content starts at index 40. A
                // 40-character title gets no padding.
                for (int i = result.Length; i < 40; i++)
                    result = result + " ";

                result = result + _TitleContent;
            }

            return result;
        }
    }
}

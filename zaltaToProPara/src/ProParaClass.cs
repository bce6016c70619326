/*
 * A plain mutable data object with public string fields and no behavior; every field starts as an
 * empty string rather than null.
 */
namespace zaltaToProPara
{
    public class ProParaClass
    {
        // Fields
        public string TaskName = "";
        public string CurrentProTitle = "";
        public string ParentProTitle = "";
        public string CenterServiceIP = "";
        /// <summary>
        /// Ports are kept as strings, so this class does no parsing or range checking.
        /// </summary>
        public string CenterServicePort = "";
        public string CenterRemoteServicePort = "";
        public string CenterAppRootPath = "";
        public string UserId = "";
        public string RunFlag = "";
        public string FunID = "";
        public string CurrentProICO = "";
    }
}

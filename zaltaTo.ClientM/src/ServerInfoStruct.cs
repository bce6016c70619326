/*
 * Plain string record of a server's IP, host name, disk space and root path.
 */
namespace zaltaTo.ClientM
{
    public class ServerInfoStruct
    {
        public string IP = "";
        public string HostName = "";
        public string DiskSpace = "";
        public string AppRootPath = "";
    }
}

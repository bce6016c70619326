/*
 * Keeps one parameter object and one remote-service connector as static fields for the whole
 * program.
 */
using System.Windows.Forms;
using zaltaToProPara;
using zaltaToCheckCenterNet;

namespace zaltaTo.LicenseM
{
    static class Program
    {

        public static ProParaClass propara = new ProParaClass();
        public static GetRemoteServiceConnecter remotenet = new GetRemoteServiceConnecter();
    }
}

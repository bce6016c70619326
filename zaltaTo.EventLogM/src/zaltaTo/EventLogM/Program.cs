/*
 * Holds two static instances shared across the program, a ProParaClass and a remote service
 * connecter.
 */
using System.Windows.Forms;
using zaltaToProPara;
using zaltaToseparate;
using zaltaToCheckCenterNet;
namespace zaltaTo.EventLogM
{
    static class Program
    {
        public static ProParaClass propara = new ProParaClass();
        public static zaltaToCheckCenterNet.GetRemoteServiceConnecter remotenet = new zaltaToCheckCenterNet.GetRemoteServiceConnecter();
    }
}

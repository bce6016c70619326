/*
 * Exposes one shared ProParaClass and one GetRemoteServiceConnecter instance, each created once by
 * static field initializers, so all callers use the same objects.
 */
using zaltaToProPara;
using zaltaToCheckCenterNet;

namespace zaltaTo.TaskGuide
{
    static class Program
    {
        public static ProParaClass propara = new ProParaClass();
        public static GetRemoteServiceConnecter remotenet = new GetRemoteServiceConnecter();
    }
}

/*
 * Plain data holders for a call's inputs and results: funInterfPara bundles an Irq value and Data
 * with a nested funInterfSubPara for inputs and a nested funInterfSubRet for outputs. Every
 * property wraps a private field with no checks, conversion or side effects. No constructors or
 * initializers create anything, so the nested objects start null and must be assigned before their
 * members are read.
 */
namespace ParaStruct
{
    /// <summary>
    /// Declares no members, and no class in this namespace derives from it.
    /// </summary>
    public class BaseStruct
    {

    }

    public class funInterfPara
    {
        private object irq;
        public object Irq
        {
            get { return irq; }
            set { irq = value; }
        }

        /// <summary>
        /// Null until assigned, so reading Para.TaskID on a fresh instance throws
        /// NullReferenceException.
        /// </summary>
        private funInterfSubPara para;
        public funInterfSubPara Para
        {
            get { return para; }
            set { para = value; }
        }

        private object data;
        public object Data
        {
            get { return data; }
            set { data = value; }
        }

        private funInterfSubRet ret;
        public funInterfSubRet Ret
        {
            get { return ret; }
            set { ret = value; }
        }
    }

    public class funInterfSubRet
    {
        /// <summary>
        /// Both values are typed as object, so callers must cast them back to whatever type the
        /// setter stored.
        /// </summary>
        private object retPara;
        public object RetPara
        {
            get { return retPara; }
            set { retPara = value; }
        }

        private object retData;
        public object RetData
        {
            get { return retData; }
            set { retData = value; }
        }
    }

    public class funInterfSubPara
    {
        /// <summary>
        /// All eight members are object-typed and unvalidated; any value, including null, is stored
        /// and returned as is.
        /// </summary>
        private object taskID;
        public object TaskID
        {
            get { return taskID; }
            set { taskID = value; }
        }

        private object tcClient;
        public object TcClient
        {
            get { return tcClient; }
            set { tcClient = value; }
        }

        private object funID;
        public object FunID
        {
            get { return funID; }
            set { funID = value; }
        }

        private object para;
        public object Para
        {
            get { return para; }
            set { para = value; }
        }

        private object data;
        public object Data
        {
            get { return data; }
            set { data = value; }
        }

        private object htObject;
        public object HtObject
        {
            get { return htObject; }
            set { htObject = value; }
        }

        private object arrayObject;
        public object ArrayObject
        {
            get { return arrayObject; }
            set { arrayObject = value; }
        }

        private object userid;
        public object Userid
        {
            get { return userid; }
            set { userid = value; }
        }
    }   
}

/*
 * Holds twelve public static marker strings, six system and six user-app, each with its number on
 * both sides of a tag inside square brackets.
 */
namespace zaltaToseparate
{
    public class zaltaToseparate
    {
        /// <summary>
        /// These fields are not readonly, so any code can reassign them at runtime.
        /// </summary>
        public static string system_sp1 = "[1*sp*1]";
        public static string system_sp2 = "[2*sp*2]";
        public static string system_sp3 = "[3*sp*3]";
        public static string system_sp4 = "[4*sp*4]";
        public static string system_sp5 = "[5*sp*5]";
        public static string system_sp6 = "[6*sp*6]";
        /// <summary>
        /// User-app markers use appsp where system markers use sp, so no two markers share the same
        /// text.
        /// </summary>
        public static string userapp_sp1 = "[1*appsp*1]";
        public static string userapp_sp2 = "[2*appsp*2]";
        public static string userapp_sp3 = "[3*appsp*3]";
        public static string userapp_sp4 = "[4*appsp*4]";
        public static string userapp_sp5 = "[5*appsp*5]";
        public static string userapp_sp6 = "[6*appsp*6]";
    }

}

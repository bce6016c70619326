/*
 * Declares an empty class with a parameterless constructor and no members.
 */
namespace SydeTor
{
    public class ManageSystem
    {
        public ManageSystem()
        {
        }
    }
}

/*
 * Declares an empty class in the task guide namespace.
 */
namespace zaltaTo.TaskGuide
{
    public class CommClass
    {
    }
}

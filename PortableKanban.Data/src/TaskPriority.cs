/*
 * Three priority levels, numbered 0, 1 and 2 by default.
 */
namespace PortableKanban.Data
{
    public enum TaskPriority
    {
        Low,
        Medium,
        High
    }
}

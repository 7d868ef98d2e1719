/*
 * Extends ITask with a read-only Cmd string.
 */
namespace RalvaNex.Interfaces
{
    public interface IServiceTask : ITask
    {
        string Cmd { get; }
    }
}

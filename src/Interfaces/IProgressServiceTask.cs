/*
 * Extends the service task contract with ProgressMonitor over two symbol tables.
 */
namespace RalvaNex.Interfaces
{
    public interface IProgressServiceTask : IServiceTask, ITask
    {
        void ProgressMonitor(ISymTab ctrlTab, ISymTab data);
    }
}

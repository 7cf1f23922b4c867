/*
 * Plugin contract: identity and labels, a startup flag, a Run entry taking the current task, board
 * and owner window, and a view-refresh callback.
 */
using System;
using System.Windows.Forms;

namespace PortableKanban.Data
{
    public interface IKanbanPlugin
    {
        Guid Id { get; }
        string DisplayName { get; }
        string Description { get; }
        bool RunOnStartup { get; set; }
        void Run(Guid currentTaskId, Kanban kanban, IWin32Window owner);
        Action OnUpdateView { get; set; }
    }
}

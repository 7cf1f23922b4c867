/*
 * Adds one task to a board: Run stores a new task holding TaskText in the board's first column,
 * with the current user as its creator, then calls OnUpdateView when the host has set it. A board
 * with no column gets an information box and no task.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using PortableKanban.Data;

namespace PortableKanban.Examples
{
	/// <summary>
	/// Example plugin: adds a task with the text of its setting to the first column of the board.
	/// </summary>
	public class AddTaskPlugin : IKanbanPlugin
	{
		public AddTaskPlugin()
		{
			TaskText = "Task added by a plugin";
		}

		public Guid Id
		{
			// Built from a constant, so every call and every run return the same id.
			get { return new Guid("6C0F3E5A-2B7D-4C41-9E0B-5D8A7F1C2E34"); }
		}

		public string DisplayName
		{
			get { return "Add task"; }
		}

		public string Description
		{
			get { return "Adds a task with the text of its setting to the first column."; }
		}

		[PluginSetting]
		[DisplayName("Run on startup")]
		[Description("Add the task every time the program starts.")]
		public bool RunOnStartup { get; set; }

		[PluginSetting]
		[DisplayName("Task text")]
		[Description("Text of the task that the plugin adds.")]
		public string TaskText { get; set; }

		public Action OnUpdateView { get; set; }

		public void Run(Guid currentTaskId, Kanban kanban, IWin32Window owner)
		{
			// First in the order of the Columns collection.
			Column column = kanban.Columns.FirstOrDefault();

			if (column == null)
			{
				MessageBox.Show(owner, "The board has no column to add the task to.", DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			kanban.StoreTask(new Task() { ColumnId = column.Id, Text = TaskText, CreatedBy = kanban.CurrentUserId });

			if (OnUpdateView != null)
			{
				OnUpdateView();
			}
		}
	}
}

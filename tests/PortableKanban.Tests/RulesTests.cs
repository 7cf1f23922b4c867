/*
 * Checks rules that the data classes and RoamingSettings keep by themselves. These include status
 * flags that exclude each other, and time tracks whose start, stop and duration stay consistent.
 * Further checks cover validation messages, deep clones that compare equal yet share no lists, and
 * the consistency check that repairs a board. The last test covers clamping and the conversion of
 * stored plugin settings. Two tests use a board from TestBoard.Open; the others build objects
 * directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using PortableKanban.Data;
using Xunit;
using View = PortableKanban.Data.View;

namespace PortableKanban.Tests
{
	/// <summary>
	/// The rules that the data and the settings keep.
	/// </summary>
	public class RulesTests
	{
		[Fact]
		public void StatusFlagsExcludeEachOtherAndFollowTheColumn()
		{
			Task task = new Task() { Done = true };
			task.Canceled = true;
			Assert.False(task.Done);
			task.Done = true;
			Assert.False(task.Canceled);

			Column column = new Column() { AutoComplete = true };
			column.ResetCompleted = true;
			Assert.False(column.AutoComplete);
			column.AutoComplete = true;
			Assert.False(column.ResetCompleted);

			Kanban kanban = TestBoard.Open();
			kanban.StoreColumn(column);
			Task moved = new Task() { ColumnId = column.Id };
			// UpdateTaskFlags applies the column's flags to a task in it: AutoComplete marks it
			// done at progress 100, ResetCompleted clears done and sets progress to 0.
			kanban.UpdateTaskFlags(moved);
			Assert.True(moved.Done);
			Assert.Equal(100u, moved.Progress);

			column.ResetCompleted = true;
			kanban.StoreColumn(column);
			kanban.UpdateTaskFlags(moved);
			Assert.False(moved.Done);
			Assert.Equal(0u, moved.Progress);

			Task canceled = new Task() { ColumnId = column.Id, Canceled = true };
			column.AutoComplete = true;
			kanban.StoreColumn(column);
			// A canceled task stays not done even in an AutoComplete column.
			kanban.UpdateTaskFlags(canceled);
			Assert.False(canceled.Done);
		}

		[Fact]
		public void TimeTrackStopFollowsStartAndDuration()
		{
			TimeTrack track = new TimeTrack() { Start = new DateTime(2024, 1, 31, 9, 0, 0) };
			// Duration is in hours: 9:00 to 10:30 gives 1.5. Moving Start keeps the duration, so
			// 12:00 moves Stop to 13:30; a Stop before Start, or a negative duration, gives 0.
			track.Stop = new DateTime(2024, 1, 31, 10, 30, 0);
			Assert.Equal(1.5, track.Duration);
			track.Start = new DateTime(2024, 1, 31, 12, 0, 0);
			Assert.Equal(new DateTime(2024, 1, 31, 13, 30, 0), track.Stop);
			track.Stop = new DateTime(2024, 1, 31, 11, 0, 0);
			Assert.Equal(0, track.Duration);
			track.Duration = -2;
			Assert.Equal(0, track.Duration);
		}

		[Fact]
		public void EmptyNamesAndTextsAreReportedAsErrors()
		{
			// A name of only whitespace counts as empty.
			Assert.Equal("Name should not be empty", ((IDataErrorInfo)new Column() { Name = " " })["Name"]);
			Assert.Equal("Text should not be empty", ((IDataErrorInfo)new Task() { Text = "" })["Text"]);
			Assert.True(string.IsNullOrEmpty(((IDataErrorInfo)new Column() { Name = "To do" })["Name"]));
		}

		[Fact]
		public void ClonesAreEqualAndIndependent()
		{
			Task task = new Task() { Text = "original" };
			task.Tags.Add(Guid.NewGuid());
			task.Subtasks.Add(new Task.Subtask() { Text = "step" });
			Task taskCopy = task.DeepClone();
			// Clearing the copy's tags and changing its subtask text leave the original untouched,
			// and the two then compare unequal, so Equals compares contents.
			Assert.Equal(task, taskCopy);
			taskCopy.Tags.Clear();
			taskCopy.Subtasks[0].Text = "changed";
			Assert.Single(task.Tags);
			Assert.Equal("step", task.Subtasks[0].Text);
			Assert.NotEqual(task, taskCopy);

			View view = new View();
			view.Columns.Add(Guid.NewGuid());
			View viewCopy = view.DeepClone();
			Assert.Equal(view, viewCopy);
			viewCopy.Columns.Clear();
			Assert.Single(view.Columns);

			Column column = new Column();
			Column columnCopy = column.DeepClone();
			Assert.Equal(column, columnCopy);
			columnCopy.TaskOrder.Parameters.Clear();
			Assert.NotEmpty(column.TaskOrder.Parameters);

			Person group = new Person() { Group = true };
			group.Members.Add(Guid.NewGuid());
			Person groupCopy = group.DeepClone();
			Assert.Equal(group, groupCopy);
			groupCopy.Members.Clear();
			Assert.Single(group.Members);

			// Each DeepClone is found by name through reflection; the copy must be a new instance,
			// equal to the source and with the same hash code.
			foreach (object[] pair in new[] { new object[] { new User() { Password = "p" }, null }, new object[] { new Tag(), null }, new object[] { new Topic(), null }, new object[] { new TimeTrack(), null } })
			{
				object copy = pair[0].GetType().GetMethod("DeepClone").Invoke(pair[0], null);
				Assert.NotSame(pair[0], copy);
				Assert.Equal(pair[0], copy);
				Assert.Equal(pair[0].GetHashCode(), copy.GetHashCode());
			}

			// A null Parameter must not break Equals on the clone.
			ServiceMessage message = new ServiceMessage() { Parameter = null };
			Assert.Equal(message, message.DeepClone());
		}

		[Fact]
		public void ConsistencyCheckRepairsTheBoardAndReportsIt()
		{
			Kanban kanban = TestBoard.Open();
			Column column = new Column() { Name = "To do" };
			kanban.StoreColumn(column);
			Task lost = new Task() { ColumnId = Guid.NewGuid(), Text = "lost" };
			// orphan names a topic that does not exist and shares sort order "80" with twin; lost
			// names a column that does not exist.
			Task orphan = new Task() { ColumnId = column.Id, TopicId = Guid.NewGuid(), Text = "orphan", SortOrder = "80" };
			Task twin = new Task() { ColumnId = column.Id, Text = "twin", SortOrder = "80" };
			kanban.StoreTasks(new List<Task>() { lost, orphan, twin });
			kanban.StoreTimeTrack(new TimeTrack() { TaskId = orphan.Id, Duration = 1.5 });
			kanban.StoreTimeTrack(new TimeTrack() { TaskId = orphan.Id, Duration = 0.25 });
			kanban.StoreTimeTrack(new TimeTrack() { TaskId = lost.Id, Duration = 1 });
			// Spent time sums the task's tracks: 1.5 + 0.25 = 1.75 hours, shown in the dump as
			// 01:45.
			Assert.Equal(1.75, kanban.GetSpentTime(orphan.Id));
			string dump = kanban.DumpTask(kanban.GetTask(orphan.Id));
			Assert.Contains("orphan", dump);
			Assert.Contains("Column: To do", dump);
			Assert.Contains("Spent: 01:45", dump);
			Assert.Contains("Time tracking records:", dump);

			int problems;
			string report;
			// Three problems are found and repaired. The lost task is removed with its time track,
			// so three tracks become two. The unknown topic becomes Guid.Empty, and one of the two
			// equal sort orders is changed.
			kanban.CheckConsistency(out problems, out report);

			Assert.Contains("1 lost task(s) found", report);
			Assert.Contains("Topic has not found.", report);
			Assert.Contains("Sort order is not unique.", report);
			Assert.Null(kanban.GetTask(lost.Id));
			Assert.Equal(Guid.Empty, kanban.GetTask(orphan.Id).TopicId);
			Assert.Equal(2, kanban.Tasks.Select(x => x.SortOrder).Distinct().Count());
			Assert.Equal(2, kanban.TimeTracks.Count);
			Assert.Equal(3, problems);
		}

		private sealed class SettingPlugin : IKanbanPlugin
		{
			public Guid Id { get { return new Guid("0F8E1D2C-3B4A-5968-7766-554433221100"); } }
			public string DisplayName { get { return "Setting plugin"; } }
			public string Description { get { return string.Empty; } }
			public bool RunOnStartup { get; set; }
			public Action OnUpdateView { get; set; }
			/// <summary>
			/// Only properties marked PluginSetting are loaded from the stored settings.
			/// </summary>
			[PluginSetting]
			public int Count { get; set; }
			[PluginSetting]
			public TimeSpan Interval { get; set; }
			public void Run(Guid currentTaskId, Kanban kanban, IWin32Window owner) { }
		}

		[Fact]
		public void RoamingSettingsKeepTheirRules()
		{
			// DbPort is clamped to 1..65535 and DbIndex to 0..15: 70000 becomes 65535, -1 becomes
			// 0, 0 becomes 1, 20 becomes 15.
			RoamingSettings settings = new RoamingSettings() { DbPort = 70000, DbIndex = -1 };
			Assert.Equal(65535, settings.DbPort);
			Assert.Equal(0, settings.DbIndex);
			settings.DbPort = 0;
			settings.DbIndex = 20;
			Assert.Equal(1, settings.DbPort);
			Assert.Equal(15, settings.DbIndex);

			settings.FlushChanges = false;
			// Choosing the Redis source forces FlushChanges on.
			settings.DataSource = RoamingSettings.DataSourceOption.RedisServer;
			Assert.True(settings.FlushChanges);
			settings.DataSource = RoamingSettings.DataSourceOption.Local;

			SettingPlugin plugin = new SettingPlugin();
			// Stored values are strings here. LoadPluginSettings converts them to the property
			// types, reading "PT1H30M" as an ISO 8601 duration of 90 minutes. It writes the
			// converted value back into the map, so Count reads back as the int 42.
			settings.PluginsSettings[plugin.Id] = new Dictionary<string, object>() { { "Count", "42" }, { "Interval", "PT1H30M" } };
			settings.LoadPluginSettings(plugin);
			Assert.Equal(42, plugin.Count);
			Assert.Equal(TimeSpan.FromMinutes(90), plugin.Interval);
			Assert.Equal(42, settings.PluginsSettings[plugin.Id]["Count"]);

			// The clone compares equal until one field changes, and that change does not reach the
			// source, whose caption keeps its default.
			RoamingSettings copy = settings.DeepClone();
			Assert.True(copy.Equals(settings));
			copy.Caption = "another board";
			Assert.False(copy.Equals(settings));
			Assert.Equal("My Tasks", settings.Caption);
		}
	}
}

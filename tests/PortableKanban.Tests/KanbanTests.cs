/*
 * Tests of the Kanban board class, each on a fresh board that TestBoard.Open loads from a new file
 * in a new temporary folder. They check what deletes clear or remove, how a view's filters choose
 * a snapshot's tasks, how SortTasks follows sort settings, the SortOrder strings stored tasks get,
 * and what each user role may do.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PortableKanban.Data;
using Xunit;

namespace PortableKanban.Tests
{
	public class KanbanTests
	{
		[Fact]
		public void DeletesCascade()
		{
			Kanban kanban = TestBoard.Open();
			Column column = new Column();
			Person person = new Person() { Name = "Ann" };
			Topic topic = new Topic() { Name = "Web" };
			Tag tag = new Tag() { Name = "bug" };
			kanban.StoreColumn(column);
			kanban.StorePerson(person);
			kanban.StoreTopic(topic);
			kanban.StoreTag(tag);
			Task task = new Task() { ColumnId = column.Id, PersonId = person.Id, TopicId = topic.Id };
			task.Tags.Add(tag.Id);
			kanban.StoreTask(task);
			// The time track refers only to the task, so it must outlive the person, topic and tag
			// deletes below and go only with the task.
			kanban.StoreTimeTrack(new TimeTrack() { TaskId = task.Id });
			View view = new View();
			view.Columns.Add(column.Id);
			view.Persons.Add(person.Id);
			view.Topics.Add(topic.Id);
			view.Tags.Add(tag.Id);
			kanban.StoreView(view);

			// These deletes keep the task and view but clear their references: ids become
			// Guid.Empty and id lists lose the entry.
			kanban.DeletePerson(person.Id);
			kanban.DeleteTopic(topic.Id);
			kanban.DeleteTag(tag.Id);

			task = kanban.GetTask(task.Id);
			Assert.Equal(Guid.Empty, task.PersonId);
			Assert.Equal(Guid.Empty, task.TopicId);
			Assert.Empty(task.Tags);
			view = kanban.GetView(view.Id);
			Assert.Empty(view.Persons);
			Assert.Empty(view.Topics);
			Assert.Empty(view.Tags);
			Assert.Single(kanban.TimeTracks);

			// Deleting the column removes its task, the task's time track with it, and the
			// column's id from the view.
			kanban.DeleteColumn(column.Id);

			Assert.Empty(kanban.Tasks);
			Assert.Empty(kanban.TimeTracks);
			Assert.Empty(kanban.GetView(view.Id).Columns);
		}

		[Fact]
		public void SnapshotFollowsTheViewsFilters()
		{
			Kanban kanban = TestBoard.Open();
			Column shown = new Column() { Name = "Shown", SortOrder = 1 };
			Column hidden = new Column() { Name = "Hidden", SortOrder = 2 };
			Person ann = new Person() { Name = "Ann" };
			Person team = new Person() { Name = "Team", Group = true };
			team.Members.Add(ann.Id);
			kanban.StoreColumns(new List<Column>() { shown, hidden });
			kanban.StorePersons(new List<Person>() { ann, team });
			// Trace of the first snapshot: annsOld is done and assigned to the listed person;
			// teams is canceled and assigned to a group whose Members hold that person, and still
			// matches; nobodys has no person, open is not completed, and elsewhere sits in an
			// unlisted column.
			Task annsOld = new Task() { ColumnId = shown.Id, PersonId = ann.Id, Text = "ann's, done a month ago", Done = true, Completed = DateTime.Today.AddDays(-40) };
			Task teams = new Task() { ColumnId = shown.Id, PersonId = team.Id, Text = "team's, canceled today", Canceled = true, Completed = DateTime.Now };
			Task nobodys = new Task() { ColumnId = shown.Id, Text = "nobody's, done", Done = true };
			Task open = new Task() { ColumnId = shown.Id, PersonId = ann.Id, Text = "ann's, open" };
			Task elsewhere = new Task() { ColumnId = hidden.Id, PersonId = ann.Id, Text = "in the hidden column", Done = true };
			kanban.StoreTasks(new List<Task>() { annsOld, teams, nobodys, open, elsewhere });
			View view = new View() { Status = StatusOption.CompletedOrCanceled, Completed = CompletedOption.Any, WithAnyTopic = true, WithAnyTag = true };
			view.Columns.Add(shown.Id);
			view.Persons.Add(ann.Id);
			kanban.StoreView(view);
			List<ViewColumn> snapshot = new List<ViewColumn>();

			kanban.UpdateSnapshot(view.Id, snapshot);
			Assert.Equal(shown.Id, snapshot.Single().Column.Id);
			Assert.Equal(new[] { annsOld.Id, teams.Id }.OrderBy(x => x), snapshot[0].Tasks.Select(x => x.Id).OrderBy(x => x));

			// With a one-week limit and canceled tasks only, annsOld drops out twice over, being
			// done rather than canceled and completed forty days ago, while teams, canceled now,
			// stays.
			view.Completed = CompletedOption.LessThanOneWeek;
			view.Status = StatusOption.CanceledOnly;
			kanban.StoreView(view);
			kanban.UpdateSnapshot(view.Id, snapshot);
			Assert.Equal(teams.Id, snapshot[0].Tasks.Single().Id);

			// Only the open task is non-completed; with MinPriority raised to Medium the column
			// comes back with no tasks.
			view.Status = StatusOption.NonCompleted;
			view.MinPriority = TaskPriority.Medium;
			kanban.StoreView(view);
			kanban.UpdateSnapshot(view.Id, snapshot);
			Assert.Empty(snapshot[0].Tasks);

			// An unknown view falls back to the first one.
			kanban.UpdateSnapshot(Guid.NewGuid(), snapshot);
			// The board has just this one view, so the fallback has to land on it and make it
			// current.
			Assert.Equal(view.Id, kanban.CurrentViewId);
		}

		[Fact]
		public void SortsTasksByTheColumnsOrder()
		{
			Kanban kanban = TestBoard.Open();
			Task low = new Task() { Text = "b", Priority = TaskPriority.Low, SortOrder = "01" };
			Task highB = new Task() { Text = "b", Priority = TaskPriority.High, SortOrder = "02" };
			Task highA = new Task() { Text = "a", Priority = TaskPriority.High, SortOrder = "03" };
			Task[] tasks = { highA, low, highB };
			TaskSortOrder order = new TaskSortOrder() { AutoSort = true };
			order.Parameters.Add(new TaskSortOrder.Parameter() { Field = TaskSortOrder.FieldOption.Priority, SortOrder = TaskSortOrder.SortOrderOption.Descending });
			order.Parameters.Add(new TaskSortOrder.Parameter() { Field = TaskSortOrder.FieldOption.Text });

			// With AutoSort the parameters apply in turn: priority descending puts both High tasks
			// first, then text ascending puts a before b, so highA, highB, low.
			Assert.Equal(new[] { highA, highB, low }, kanban.SortTasks(tasks, order));

			order.AutoSort = false;
			// Without AutoSort the SortOrder strings decide: 01, 02, 03.
			Assert.Equal(new[] { low, highB, highA }, kanban.SortTasks(tasks, order));
		}

		[Fact]
		public void StoredTasksGetAscendingSortOrdersAndCanBePlacedBeforeAnother()
		{
			Kanban kanban = TestBoard.Open();
			List<Task> tasks = Enumerable.Range(0, 20).Select(i => new Task()).ToList();
			tasks.ForEach(kanban.StoreTask);

			for (int i = 1; i < tasks.Count; i++)
			{
				// Each SortOrder must compare ordinally above the one stored before it.
				Assert.True(string.CompareOrdinal(tasks[i - 1].SortOrder, tasks[i].SortOrder) < 0, tasks[i - 1].SortOrder + " < " + tasks[i].SortOrder);
			}

			Task moved = new Task();
			// Placing a task before tasks[10] gives it a SortOrder strictly between those of
			// tasks[9] and tasks[10].
			kanban.SetTaskSortOrder(moved, tasks[10]);
			Assert.True(string.CompareOrdinal(tasks[9].SortOrder, moved.SortOrder) < 0);
			Assert.True(string.CompareOrdinal(moved.SortOrder, tasks[10].SortOrder) < 0);
		}

		[Fact]
		public void AuthenticatesUsersAndGrantsWhatTheirRoleAllows()
		{
			Kanban kanban = TestBoard.Open();
			Assert.True(kanban.AuthenticateUser(User.AdminName, string.Empty));
			Assert.True(kanban.CurrentUserCanChangeSettings);

			User guest = new User() { Name = "guest", Password = "secret", Role = UserRole.Guest };
			User user = new User() { Name = "user", Role = UserRole.User };
			User powerUser = new User() { Name = "power", Role = UserRole.PowerUser };
			kanban.StoreUsers(new List<User>() { guest, user, powerUser });
			// A wrong password returns false and leaves the previous user, the admin, logged on.
			Assert.False(kanban.AuthenticateUser("guest", "wrong"));
			Assert.Equal(User.AdminId, kanban.CurrentUserId);

			Assert.True(kanban.AuthenticateUser("guest", "secret"));
			Assert.False(kanban.CurrentUserCanChangeSettings);
			Assert.False(kanban.CurrentUserCanCreateTasks);
			Assert.False(kanban.CurrentUserCanRunPlugins);

			Assert.True(kanban.AuthenticateUser("user", string.Empty));
			Assert.True(kanban.CurrentUserCanCreateTasks);
			Assert.False(kanban.CurrentUserCanDeleteTasks);
			Assert.True(kanban.CurrentUserCanChangePriority(new Task() { CreatedBy = user.Id }));
			Assert.False(kanban.CurrentUserCanChangePriority(new Task() { CreatedBy = powerUser.Id }));

			// A power user may delete tasks, run plugins and change priority on others' tasks, but
			// not change settings.
			Assert.True(kanban.AuthenticateUser("power", string.Empty));
			Assert.True(kanban.CurrentUserCanDeleteTasks);
			Assert.True(kanban.CurrentUserCanRunPlugins);
			Assert.True(kanban.CurrentUserCanChangePriority(new Task() { CreatedBy = user.Id }));
			Assert.False(kanban.CurrentUserCanChangeSettings);
		}
	}
}

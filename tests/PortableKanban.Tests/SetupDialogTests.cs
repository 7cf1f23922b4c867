/*
 * Fills the smaller setup dialogs through their private controls, found by field name with
 * TestBoard.Get. It then checks what each dialog writes into the object it was given once OK is
 * pressed. PressOk shows the form before clicking its AcceptButton, so the dialog's own accept
 * handling runs. SortBox writes a column's task order, ViewBox writes a view's filters, and
 * EditGroupBox exposes the chosen members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PortableKanban.Data;
using Xunit;
using View = PortableKanban.Data.View;

namespace PortableKanban.Tests
{
	public class SetupDialogTests
	{
		private static void PressOk(Form form)
		{
			form.Show();
			((Button)form.AcceptButton).PerformClick();
		}

		[Fact]
		public void SortBoxWritesTheChosenOrderToTheColumn()
		{
			Column column = new Column();
			using (SortBox box = new SortBox(column))
			{
				TestBoard.Get<CheckBox>(box, "_autoSort").Checked = true;
				DataGridView grid = TestBoard.Get<DataGridView>(box, "_parameters");
				grid.Rows.Clear();
				grid.Rows.Add("Task Text", "Descending");
				grid.Rows.Add("<none>", "Ascending");
				grid.Rows.Add("Spent time", null);
				PressOk(box);
			}

			Assert.True(column.TaskOrder.AutoSort);
			Assert.Equal(new[] { TaskSortOrder.FieldOption.Text, TaskSortOrder.FieldOption.Spent }, column.TaskOrder.Parameters.Select(x => x.Field).ToArray());
			Assert.Equal(new[] { TaskSortOrder.SortOrderOption.Descending, TaskSortOrder.SortOrderOption.Ascending }, column.TaskOrder.Parameters.Select(x => x.SortOrder).ToArray());
		}

		[Fact]
		public void ViewBoxWritesTheChosenFiltersToTheView()
		{
			Column todo = new Column() { Name = "To do" };
			Column done = new Column() { Name = "Done" };
			Person ann = new Person() { Name = "Ann" };
			Tag bug = new Tag() { Name = "bug" };
			View view = new View();
			view.Columns.Add(todo.Id);

			using (ViewBox box = new ViewBox(new List<Column>() { todo, done }, new List<Topic>(), new List<Person>() { ann }, new List<Tag>() { bug },
				false, false, false, false, false, false, DeadlineOption.Any, StatusOption.Any, CompletedOption.Any, view))
			{
				CheckedListBox columns = TestBoard.Get<CheckedListBox>(box, "_columns");
				Assert.True(columns.GetItemChecked(0));
				columns.SetItemChecked(0, false);
				columns.SetItemChecked(1, true);
				TestBoard.Get<CheckedListBox>(box, "_persons").SetItemChecked(0, true);
				TestBoard.Get<CheckBox>(box, "_withNoTags").Checked = true;
				TestBoard.Get<CheckBox>(box, "_withAnyTopic").Checked = true;
				// Index 1 of the minimum priority list is Medium; the maximum, left untouched,
				// comes out High.
				TestBoard.Get<ComboBox>(box, "_minPriority").SelectedIndex = 1;
				TestBoard.Get<ComboBox>(box, "_deadline").SelectedItem = "Overdue";
				TestBoard.Get<ComboBox>(box, "_status").SelectedItem = "Completed only";
				TestBoard.Get<ComboBox>(box, "_completed").SelectedItem = "<2 weeks";
				PressOk(box);
			}

			Assert.Equal(new[] { done.Id }, view.Columns);
			Assert.Equal(new[] { ann.Id }, view.Persons);
			Assert.Empty(view.Tags);
			Assert.True(view.WithNoTags && view.WithAnyTopic);
			Assert.False(view.WithNoPersons || view.WithAnyTag);
			Assert.Equal(TaskPriority.Medium, view.MinPriority);
			Assert.Equal(TaskPriority.High, view.MaxPriority);
			Assert.Equal(DeadlineOption.Overdue, view.Deadline);
			Assert.Equal(StatusOption.CompletedOnly, view.Status);
			Assert.Equal(CompletedOption.LessThanTwoWeeks, view.Completed);
		}

		[Fact]
		public void EditGroupBoxOffersTheOtherPersonsAndReturnsTheCheckedOnes()
		{
			Person group = new Person() { Name = "Team", Group = true };
			Person ann = new Person() { Name = "Ann" };
			Person bob = new Person() { Name = "Bob" };

			// The group itself is not offered as a member of itself; the one current member starts
			// checked.
			using (EditGroupBox box = new EditGroupBox(group.Name, group.Id, new List<Person>() { group, ann, bob }, new List<Guid>() { ann.Id }))
			{
				CheckedListBox persons = TestBoard.Get<CheckedListBox>(box, "_persons");
				Assert.Equal(new[] { ann, bob }, persons.Items.Cast<Person>());
				persons.SetItemChecked(0, false);
				persons.SetItemChecked(1, true);
				PressOk(box);
				Assert.Equal(new[] { bob.Id }, box.Members);
			}
		}
	}
}

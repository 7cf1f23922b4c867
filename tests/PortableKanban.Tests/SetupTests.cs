/*
 * Runs SetupBox against the program's data file, mostly opened from the main window's first menu
 * item. Each test checks that the edits reach both the live board, Kanban.Instance, and the file
 * read back with TestBoard.ReadProgramBoard. WriteBoard lays out three columns, two tags, three
 * tasks, one time track on the task in Doing and one view over all the columns. RunSetup passes
 * Dialogs.Answer the file names and buttons that the dialogs raised during the edit should
 * receive. The program files are cleared before and after each test.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PortableKanban.Data;
using Xunit;
using View = PortableKanban.Data.View;

namespace PortableKanban.Tests
{
	public class SetupTests : IDisposable
	{
		private readonly string _folder = TestBoard.NewFolder();

		public SetupTests()
		{
			TestBoard.ClearProgramFiles();
		}

		public void Dispose()
		{
			TestBoard.ClearProgramFiles();
		}

		private static void WriteBoard()
		{
			TestBoard.WriteProgramBoard(kanban =>
			{
				Column todo = new Column() { Name = "To do", SortOrder = 0 };
				Column doing = new Column() { Name = "Doing", SortOrder = 1 };
				Column done = new Column() { Name = "Done", SortOrder = 2 };
				Tag ui = new Tag() { Name = "ui" };
				Tag bug = new Tag() { Name = "bug" };
				kanban.StoreColumns(new List<Column>() { todo, doing, done });
				kanban.StoreTags(new List<Tag>() { ui, bug });
				Task tagged = new Task() { ColumnId = todo.Id, Text = "fix the menu" };
				tagged.Tags.AddRange(new[] { ui.Id, bug.Id });
				kanban.StoreTask(tagged);
				kanban.StoreTask(new Task() { ColumnId = doing.Id, Text = "write the help" });
				// Tasks.Last() is the task just stored in Doing, so the time track belongs to it;
				// removing Doing later takes the track with it.
				kanban.StoreTimeTrack(new TimeTrack() { TaskId = kanban.Tasks.Last().Id });
				kanban.StoreTask(new Task() { ColumnId = done.Id, Text = "plan" });
				View view = new View() { Name = "All", WithAnyPerson = true, WithAnyTag = true, WithAnyTopic = true };
				view.Columns.AddRange(new[] { todo.Id, doing.Id, done.Id });
				kanban.StoreView(view);
			});
		}

		/// <summary>
		/// Opens Setup from the main window's menu and hands the dialog to edit.
		/// </summary>
		private static List<string> RunSetup(Form1 form, Action<SetupBox> edit, string[] fileNames = null, string[] buttons = null)
		{
			return Dialogs.Answer(() => form.MainMenuStrip.Items[0].PerformClick(), fileNames, buttons, x => edit((SetupBox)x));
		}

		private static void Click(SetupBox box, string tab, string button)
		{
			// The tab is selected first so that the button sits on the shown page when clicked.
			TestBoard.Get<TabControl>(box, "tabControl1").SelectedTab = TestBoard.Get<TabPage>(box, tab);
			TestBoard.Get<Button>(box, button).PerformClick();
		}

		private static List<string> ColumnHeaders(Form1 form)
		{
			return Dialogs.AllControls(form).OfType<Label>().Select(x => x.Text).ToList();
		}

		[Fact]
		public void ColumnsEditedInSetupReachTheBoardAndTheDataFile()
		{
			WriteBoard();

			using (Form1 form = MainWindowTests.ShowMainWindow())
			{
				RunSetup(form, box =>
				{
					// Editing the dialog's private _columns list adds Review, renames the first
					// column and removes Doing.
					BindingList<Column> columns = TestBoard.Get<BindingList<Column>>(box, "_columns");
					columns.Add(new Column() { Name = "Review" });
					columns[0].Name = "Backlog";
					columns.RemoveAt(1);
					box.AcceptButton.PerformClick();
				});

				// Only two headers show, while the data file lists all three columns. Doing's task
				// and time track are gone, and the view keeps two of its three columns.
				Assert.Equal(new[] { "Backlog (1)", "Done (1)" }, ColumnHeaders(form));
				// Pressing OK must not turn on the run-at-startup registry option.
				Assert.False(RegistryOptions.RunAtStartup);
				form.Close();
			}

			Kanban kanban = TestBoard.ReadProgramBoard();
			Assert.Equal(new[] { "Backlog", "Done", "Review" }, kanban.Columns.Select(x => x.Name));
			Assert.Equal(new[] { "fix the menu", "plan" }, kanban.Tasks.Select(x => x.Text).OrderBy(x => x));
			Assert.Empty(kanban.TimeTracks);
			Assert.Equal(2, kanban.Views.Single().Columns.Count);
		}

		/// <summary>
		/// Adds two rows with the navigator's Add button, names them through the grid's cells,
		/// selects the first of them and presses the navigator's Delete button.
		/// </summary>
		private static void AddTwoDeleteOne(SetupBox box, string list, string item, string first, string second)
		{
			TestBoard.Get<TabControl>(box, "tabControl1").SelectedTab = TestBoard.Get<TabPage>(box, "tabPage" + list);
			DataGridView grid = TestBoard.Get<DataGridView>(box, "grid" + list);
			// The row count before adding is the index of the first new row.
			int row = grid.Rows.Count;
			TestBoard.Get<ToolStripButton>(box, "buttonAdd" + item).PerformClick();
			TestBoard.Get<ToolStripButton>(box, "buttonAdd" + item).PerformClick();
			grid.Rows[row].Cells["Name"].Value = first;
			grid.Rows[row + 1].Cells["Name"].Value = second;
			// Making the first new row current makes it the one Delete removes, leaving the
			// second: "Doing" for columns, "bob" for users.
			grid.CurrentCell = grid.Rows[row].Cells["Name"];
			TestBoard.Get<ToolStripButton>(box, "buttonDelete" + item).PerformClick();
		}

		[Fact]
		public void RowsAddedAndDeletedWithTheNavigatorsReachTheBoardAndTheDataFile()
		{
			using (Form1 form = MainWindowTests.ShowMainWindow())
			{
				RunSetup(form, box =>
				{
					AddTwoDeleteOne(box, "Columns", "Column", "To do", "Doing");
					AddTwoDeleteOne(box, "Users", "User", "ann", "bob");
					box.AcceptButton.PerformClick();
				});

				Assert.Equal(new[] { "Doing" }, Kanban.Instance.Columns.Select(x => x.Name));
				form.Close();
			}

			Kanban kanban = TestBoard.ReadProgramBoard();
			Assert.Equal(new[] { "Doing" }, kanban.Columns.Select(x => x.Name));
			// The admin user stays ahead of the added one.
			Assert.Equal(new[] { User.AdminName, "bob" }, kanban.Users.Select(x => x.Name));
		}

		[Fact]
		public void ExportedTasksImportMergedWithTheBoardOrInsteadOfIt()
		{
			WriteBoard();
			string csv = Path.Combine(_folder, "tasks.csv");

			using (Form1 form = MainWindowTests.ShowMainWindow())
			{
				RunSetup(form, box =>
				{
					// Export writes the tasks to the CSV, and Select then takes the same file as
					// the import source. With Merge checked, the three imported tasks join the
					// three already there, making six. Tags and columns of the same name are not
					// duplicated.
					Click(box, "tabPageExport", "buttonExportData");
					Click(box, "tabPageImport", "buttonSelect");
					TestBoard.Get<CheckBox>(box, "checkBoxMergeData").Checked = true;
					Click(box, "tabPageImport", "buttonImport");
					box.AcceptButton.PerformClick();
				}, new[] { csv, csv });

				Kanban merged = Kanban.Instance;
				Assert.Equal(6, merged.Tasks.Count);
				Assert.Equal(new[] { "bug", "ui" }, merged.Tags.Select(x => x.Name));
				Assert.All(merged.Tasks.Where(x => x.Text == "fix the menu"), x => Assert.Equal(2, x.Tags.Count));
				Assert.Equal(new[] { "To do", "Doing", "Done" }, merged.Columns.Select(x => x.Name));

				// Importing without Merge replaces the board: the file ends with the three
				// exported tasks, each in its column by name, and no views.
				RunSetup(form, box =>
				{
					Click(box, "tabPageImport", "buttonSelect");
					Click(box, "tabPageImport", "buttonImport");
					box.AcceptButton.PerformClick();
				}, new[] { csv });
				form.Close();
			}

			Kanban replaced = TestBoard.ReadProgramBoard();
			Assert.Equal(new[] { "fix the menu", "plan", "write the help" }, replaced.Tasks.Select(x => x.Text).OrderBy(x => x));
			Assert.Equal(new[] { "To do", "Doing", "Done" }, replaced.Columns.Select(x => x.Name));
			Assert.Equal(replaced.Columns.Single(x => x.Name == "Doing").Id, replaced.Tasks.Single(x => x.Text == "write the help").ColumnId);
			Assert.Empty(replaced.Views);
		}

		[Fact]
		public void RestoresTheBoardFromABackup()
		{
			WriteBoard();
			string backup = Path.Combine(_folder, "backup.pk3");
			// SetupBox is opened directly here, without the main window, so a user is signed in on
			// the board first.
			TestBoard.ReadProgramBoard().AuthenticateUser(User.AdminName, string.Empty);

			using (SetupBox box = new SetupBox())
			{
				box.Show();
				Dialogs.Answer(() => Click(box, "tabPageExport", "buttonBackupData"), new[] { backup });
			}
			Kanban kanban = Kanban.Instance;
			// Deleting a column after the backup changes the board, so the restore must bring back
			// all three columns and three tasks.
			kanban.DeleteColumn(kanban.Columns[0].Id);
			kanban.Sync();

			using (SetupBox box = new SetupBox())
			{
				box.Show();
				// The restore asks for confirmation, answered Yes; its last message reports
				// success and Restart is set.
				List<string> messages = Dialogs.Answer(() => Click(box, "tabPageExport", "buttonRestoreData"), new[] { backup }, new[] { "Yes" });
				Assert.Contains("successfully restored", messages.Last());
				Assert.True(box.Restart);
			}

			Kanban restored = TestBoard.ReadProgramBoard();
			Assert.Equal(3, restored.Columns.Count);
			Assert.Equal(3, restored.Tasks.Count);
		}

		[Fact]
		public void ConsistencyCheckRemovesALostTaskAndWritesItsReport()
		{
			WriteBoard();
			// A task whose column id matches none of the columns.
			TestBoard.WriteProgramBoard(kanban => kanban.StoreTask(new Task() { ColumnId = Guid.NewGuid(), Text = "lost task" }));

			using (Form1 form = MainWindowTests.ShowMainWindow())
			{
				// The check's message is answered OK; afterward each column shows one task and one
				// report file is written under Checkings.
				RunSetup(form, box => Click(box, "tabPageExport", "buttonConsCheck"), null, new[] { "OK" });
				Assert.Equal(new[] { "To do (1)", "Doing (1)", "Done (1)" }, ColumnHeaders(form));
				form.Close();
			}

			string report = File.ReadAllText(Directory.GetFiles(Paths.Checkings, "Checking_*.txt").Single());
			Assert.Contains("1 lost task(s) found", report);
			Assert.Contains("lost task", report);
			Assert.DoesNotContain(TestBoard.ReadProgramBoard().Tasks, x => x.Text == "lost task");
		}

		[Fact]
		public void CreatesASelfExtractingArchive()
		{
			WriteBoard();
			string sfx = Path.Combine(_folder, "board.exe");
			TestBoard.ReadProgramBoard().AuthenticateUser(User.AdminName, string.Empty);

			using (SetupBox box = new SetupBox())
			{
				box.Show();
				List<string> messages = Dialogs.Answer(() => Click(box, "tabPageExport", "buttonCreateSfx"), new[] { sfx });
				Assert.Equal(new[] { "Self-extracting archive is successfully created." }, messages);
			}

			// The archive must open as a zip with Ionic.Zip and carry a .pk3 board.
			Assert.True(Ionic.Zip.ZipFile.IsZipFile(sfx));
			using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(sfx))
			{
				Assert.Contains(zip.EntryFileNames, x => x.EndsWith(".pk3"));
			}
		}

		[Fact]
		public void AGuestSeesOnlyTheOptions()
		{
			WriteBoard();
			Kanban kanban = TestBoard.ReadProgramBoard();
			kanban.StoreUser(new User() { Name = "guest", Role = UserRole.Guest });
			kanban.AuthenticateUser("guest", string.Empty);

			using (SetupBox box = new SetupBox())
			{
				box.Show();
				// A guest's setup dialog has only the Options tab.
				Assert.Equal(new[] { "Options" }, TestBoard.Get<TabControl>(box, "tabControl1").TabPages.Cast<TabPage>().Select(x => x.Text));
			}
		}
	}
}

/*
 * Drives the main window, Form1, against the board in the program's data file. ShowMainWindow sets
 * the roaming settings for automatic logon as the given user, the admin by default with an empty
 * password, and turns off the update check. It then shows the form and pumps the message queue
 * once. The class clears the program files before each test, in its constructor, and after it,
 * through Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PortableKanban.Data;
using Xunit;

namespace PortableKanban.Tests
{
	public class MainWindowTests : IDisposable
	{
		public MainWindowTests()
		{
			Dispose();
		}

		public void Dispose()
		{
			TestBoard.ClearProgramFiles();
		}

		internal static Form1 ShowMainWindow(string userName = null)
		{
			RoamingSettings settings = Settings.Instance.RoamingSettings;
			settings.AutoLogon = true;
			settings.LogonUserName = userName ?? User.AdminName;
			settings.LogonPassword = string.Empty;
			settings.CheckForUpdateOnStartup = false;
			Form1 form = new Form1();
			form.Show();
			// DoEvents lets the form handle the messages queued by Show before the tests read its
			// controls.
			Application.DoEvents();
			return form;
		}

		[Fact]
		public void ShowsTheBoardOfItsDataFileAndReleasesItOnClose()
		{
			TestBoard.WriteProgramBoard(kanban =>
			{
				Column todo = new Column() { Name = "To do", SortOrder = 1 };
				Column done = new Column() { Name = "Done", SortOrder = 2, Limit = 5 };
				kanban.StoreColumns(new List<Column>() { todo, done });
				kanban.StoreTasks(new List<Task>() { new Task() { ColumnId = todo.Id, Text = "write" }, new Task() { ColumnId = todo.Id, Text = "test" }, new Task() { ColumnId = done.Id, Text = "plan" } });
			});
			Settings.Instance.RoamingSettings.Caption = "Test board";

			using (Form1 form = ShowMainWindow())
			{
				Assert.Equal("Test board", form.Text);
				Assert.True(File.Exists(Paths.DataFile + ".lock"));
				List<Control> controls = Dialogs.AllControls(form).ToList();
				// Headers show the name and task count, with the limit after a slash when one is
				// set: two tasks give "To do (2)", one task under a limit of 5 gives "Done (1/5)".
				Assert.Equal(new[] { "To do (2)", "Done (1/5)" }, controls.OfType<Label>().Select(x => x.Text));
				List<ListBox> columns = controls.OfType<ListBox>().ToList();
				// Sorted before comparing, since the test does not fix the order of the two tasks
				// inside the list.
				Assert.Equal(new[] { "test", "write" }, columns[0].Items.Cast<Task>().Select(x => x.Text).OrderBy(x => x));
				Assert.Equal("plan", columns[1].Items.Cast<Task>().Single().Text);
				form.Close();
			}

			Assert.False(File.Exists(Paths.DataFile + ".lock"));
			Assert.True(File.Exists(Paths.ConfigFile));
		}

		[Fact]
		public void LogonRefusesAWrongPasswordAndStaysOpen()
		{
			Kanban kanban = TestBoard.Open();
			using (LogonBox box = new LogonBox(User.AdminName))
			{
				box.Show();
				TextBox password = TestBoard.Get<TextBox>(box, "_passwordBox");
				Button ok = (Button)box.AcceptButton;
				password.Text = "wrong";

				// A wrong password raises exactly one message box and leaves the dialog open
				// without an OK result; the empty password then succeeds and makes the admin the
				// board's current user.
				Assert.Single(Dialogs.Dismiss(ok.PerformClick));
				Assert.NotEqual(DialogResult.OK, box.DialogResult);
				Assert.True(box.Visible);

				password.Text = string.Empty;
				ok.PerformClick();
				Assert.Equal(DialogResult.OK, box.DialogResult);
				Assert.Equal(User.AdminId, kanban.CurrentUserId);
			}
		}
	}
}

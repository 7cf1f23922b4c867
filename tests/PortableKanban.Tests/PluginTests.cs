/*
 * Copies the AddTaskPlugin assembly built with the tests into the program's Plugins folder and
 * checks it through the main window. The constructor clears the program files, copies the DLL, and
 * writes a board with one column and a guest user. It also clears stored plugin settings, so each
 * test starts with no saved values. PluginItem takes the single entry of the second top-level
 * menu. Clicking it adds a task for the admin, while a click by the guest adds nothing.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PortableKanban.Data;
using Xunit;

namespace PortableKanban.Tests
{
	public class PluginTests : IDisposable
	{
		private static readonly Guid _pluginId = new Guid("6C0F3E5A-2B7D-4C41-9E0B-5D8A7F1C2E34");

		/// <summary>
		/// The example plugin, built with the tests, in the Plugins folder beside the test host.
		/// </summary>
		public PluginTests()
		{
			TestBoard.ClearProgramFiles();
			Directory.CreateDirectory(Paths.Plugins);
			// CodeBase gives the test assembly's location as a URI; LocalPath turns it into the
			// folder that holds the built DLL.
			string built = Path.GetDirectoryName(new Uri(typeof(PluginTests).Assembly.CodeBase).LocalPath);
			File.Copy(Path.Combine(built, "AddTaskPlugin.dll"), Path.Combine(Paths.Plugins, "AddTaskPlugin.dll"));
			TestBoard.WriteProgramBoard(kanban =>
			{
				kanban.StoreColumn(new Column() { Name = "To do" });
				kanban.StoreUser(new User() { Name = "guest", Role = UserRole.Guest });
			});
			Settings.Instance.RoamingSettings.PluginsSettings.Clear();
		}

		public void Dispose()
		{
			TestBoard.ClearProgramFiles();
		}

		private static ToolStripItem PluginItem(Form1 form)
		{
			return ((ToolStripMenuItem)form.MainMenuStrip.Items[1]).DropDownItems.Cast<ToolStripItem>().Single();
		}

		[Fact]
		public void ThePluginIsLoadedAndItsSettingEditedInSetupIsKept()
		{
			using (Form1 form = MainWindowTests.ShowMainWindow())
			{
				ToolStripItem item = PluginItem(form);
				Assert.Equal("Add task", item.Text);
				item.PerformClick();
				Assert.Equal("To do (1)", Dialogs.AllControls(form).OfType<Label>().Single().Text);

				Dialogs.Answer(() => form.MainMenuStrip.Items[0].PerformClick(), null, null, x =>
				{
					SetupBox box = (SetupBox)x;
					// The plugin's settings appear as one property of EditablePluginSettings under
					// the plugin's display name; its "Task text" child is then edited through its
					// PropertyDescriptor.
					PropertyDescriptor plugin = TypeDescriptor.GetProperties(box.RoamingSettings.EditablePluginSettings).Cast<PropertyDescriptor>().Single();
					Assert.Equal("Add task", plugin.DisplayName);
					object settings = plugin.GetValue(null);
					PropertyDescriptor text = plugin.GetChildProperties(settings).Cast<PropertyDescriptor>().Single(y => y.DisplayName == "Task text");
					text.SetValue(settings, "edited in setup");
					box.AcceptButton.PerformClick();
				});

				item.PerformClick();
				Assert.Contains(Kanban.Instance.Tasks, x => x.Text == "edited in setup");
				form.Close();
			}

			// Load is non-public and static, so reflection reads the config back from disk to show
			// the edit was saved under the plugin's id and the "TaskText" key.
			Settings saved = (Settings)typeof(Settings).GetMethod("Load", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
			Assert.Equal("edited in setup", saved.RoamingSettings.PluginsSettings[_pluginId]["TaskText"]);
		}

		[Fact]
		public void AGuestCannotRunPlugins()
		{
			using (Form1 form = MainWindowTests.ShowMainWindow("guest"))
			{
				PluginItem(form).PerformClick();
				Assert.Empty(Kanban.Instance.Tasks);
				form.Close();
			}
		}
	}
}

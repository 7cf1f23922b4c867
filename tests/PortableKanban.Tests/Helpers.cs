using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PortableKanban;
using PortableKanban.Data;
using Xunit;

// Kanban.Instance, Settings.Instance and the files beside the test host are shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PortableKanban.Tests
{
	static class TestBoard
	{
		public static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "pk-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		/// <summary>
		/// A board on a new data file in a new folder, loaded as Kanban.Instance.
		/// </summary>
		public static Kanban Open()
		{
			return Kanban.Load(new LocalFileProvider(Path.Combine(NewFolder(), "board.pk3"), null));
		}

		/// <summary>
		/// Removes the program's files, which the tests that start its windows write beside the
		/// test host.
		/// </summary>
		public static void ClearProgramFiles()
		{
			foreach (string file in new[] { Paths.DataFile, Paths.DataFile + ".bak", Paths.DataFile + ".lock", Paths.ConfigFile })
			{
				File.Delete(file);
			}
			foreach (string folder in new[] { Paths.Checkings, Paths.Backups, Paths.Plugins })
			{
				if (Directory.Exists(folder))
				{
					Directory.Delete(folder, true);
				}
			}
		}

		/// <summary>
		/// Writes the program's board file beside the test host with what fill stores.
		/// </summary>
		public static void WriteProgramBoard(Action<Kanban> fill)
		{
			using (LocalFileProvider provider = new LocalFileProvider(Paths.DataFile, null))
			{
				Kanban kanban = Kanban.Load(provider);
				fill(kanban);
				kanban.Sync();
			}
		}

		/// <summary>
		/// Loads the program's board file again, as the next start would.
		/// </summary>
		public static Kanban ReadProgramBoard()
		{
			LocalFileProvider provider = new LocalFileProvider(Paths.DataFile, null);
			provider.Dispose();
			return Kanban.Load(provider);
		}

		public static T Get<T>(object target, string field)
		{
			return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}
	}

	static class Dialogs
	{
		public static IEnumerable<Control> AllControls(Control parent)
		{
			return parent.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(AllControls(x)));
		}

		/// <summary>
		/// Runs the action on this thread, closes every message box it shows and returns their texts.
		/// </summary>
		public static List<string> Dismiss(Action action)
		{
			return Answer(action);
		}

		/// <summary>
		/// Runs the action on this thread and answers the dialogs it opens, as a user would: a file
		/// dialog takes the next of fileNames; a message box is answered with the next of buttons
		/// when it has that button, else closed; any other dialog is handed to the next of forms.
		/// Returns the texts of the message boxes.
		/// </summary>
		public static List<string> Answer(Action action, string[] fileNames = null, string[] buttons = null, params Action<Form>[] forms)
		{
			List<string> texts = new List<string>();
			Queue<string> fileNameQueue = new Queue<string>(fileNames ?? new string[0]);
			Queue<string> buttonQueue = new Queue<string>(buttons ?? new string[0]);
			Queue<Action<Form>> formQueue = new Queue<Action<Form>>(forms);
			HashSet<Form> answered = new HashSet<Form>();
			// Mono's file dialog falls back to the desktop folder when the last folder it used is
			// gone (the tests remove theirs), and stops at an error when that is missing too.
			Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));

			using (Timer timer = new Timer() { Interval = 100 })
			{
				timer.Tick += (sender, e) =>
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().Where(x => x.Modal && x.Visible && !answered.Contains(x)).ToList())
					{
						answered.Add(form);
						List<Control> controls = AllControls(form).ToList();

						if (form.GetType().Name == "MessageBoxForm")
						{
							texts.Add(TestBoard.Get<string>(form, "msgbox_text"));
							Button button = controls.OfType<Button>().FirstOrDefault(x => buttonQueue.Count > 0 && x.Text.Replace("&", string.Empty) == buttonQueue.Peek());
							if (button != null)
							{
								buttonQueue.Dequeue();
								button.PerformClick();
							}
							else
							{
								form.Close();
							}
						}
						else if (form.GetType().Name == "DialogForm")
						{
							string fileName = fileNameQueue.Dequeue();
							Answer(form, () =>
							{
								controls.OfType<ComboBox>().First(x => x.GetType() == typeof(ComboBox) && x.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
								controls.OfType<Button>().First(x => x.Text == "Save" || x.Text == "Open").PerformClick();
							});
						}
						else if (formQueue.Count > 0)
						{
							Action<Form> answer = formQueue.Dequeue();
							Answer(form, () => answer(form));
						}
					}
				};
				timer.Start();
				action();
			}
			return texts;
		}

		/// <summary>
		/// Runs the answer from the dialog's own message loop, so that the timer, which does not
		/// tick again while its handler runs, answers the dialogs that the answer opens in turn.
		/// </summary>
		private static void Answer(Form form, Action answer)
		{
			form.BeginInvoke(answer);
		}
	}
}

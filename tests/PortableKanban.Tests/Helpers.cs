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

		public static T Get<T>(object target, string field)
		{
			return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}
	}

	static class Dialogs
	{
		/// <summary>
		/// Runs the action on this thread, closes every message box it shows and returns their texts.
		/// </summary>
		public static List<string> Dismiss(Action action)
		{
			List<string> texts = new List<string>();
			using (Timer timer = new Timer() { Interval = 100 })
			{
				timer.Tick += (sender, e) =>
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name == "MessageBoxForm").ToList())
					{
						texts.Add(TestBoard.Get<string>(form, "msgbox_text"));
						form.Close();
					}
				};
				timer.Start();
				action();
			}
			return texts;
		}
	}
}

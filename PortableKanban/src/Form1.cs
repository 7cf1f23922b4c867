using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PortableKanban.Data;
using View = PortableKanban.Data.View;

namespace PortableKanban
{
	/// <summary>
	/// The main window: opens the data source, logs the user on and shows the board, one tab per
	/// view, each column headed by its name and task count and listing its tasks.
	/// </summary>
	public sealed class Form1 : Form
	{
		private readonly MenuStrip _menu = new MenuStrip();
		private readonly TabControl _viewTabs = new TabControl() { Dock = DockStyle.Fill };
		private readonly TableLayoutPanel _board = new TableLayoutPanel() { Dock = DockStyle.Fill, RowCount = 1 };
		private readonly Timer _syncTimer = new Timer();
		private readonly List<ViewColumn> _snapshot = new List<ViewColumn>();
		private readonly SelfUpdate _selfUpdate = new SelfUpdate();
		private readonly ToolStripMenuItem _pluginsMenu = new ToolStripMenuItem("Plugins");
		private readonly List<IKanbanPlugin> _plugins = new List<IKanbanPlugin>();
		private bool _redrawing;
		private bool _restart;

		public Form1()
		{
			Text = Application.ProductName;
			ClientSize = new Size(900, 600);
			_board.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
			_viewTabs.SelectedIndexChanged += ViewTabs_SelectedIndexChanged;
			_syncTimer.Tick += (sender, e) => { Kanban.Instance.Sync(); RedrawBoard(); };
			_menu.Items.Add("Setup...", null, SetupMenuItem_Click);
			_menu.Items.Add(_pluginsMenu);
			Controls.Add(_viewTabs);
			Controls.Add(_menu);
			MainMenuStrip = _menu;
		}

		/// <summary>
		/// The task selected on the board; Guid.Empty when none is.
		/// </summary>
		public Guid CurrentTaskId { get; private set; }

		private static RoamingSettings RoamingSettings
		{
			get { return Settings.Instance.RoamingSettings; }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			if (!OpenProvider() || !LogOn())
			{
				BeginInvoke(new Action(Close));
				return;
			}

			LoadPlugins();
			ApplySettings();

			foreach (IKanbanPlugin plugin in _plugins.Where(x => x.RunOnStartup && Kanban.Instance.CurrentUserCanRunPlugins))
			{
				RunPlugin(plugin);
			}

			if (RoamingSettings.CheckForUpdateOnStartup)
			{
				_selfUpdate.CheckUpdate(true);
			}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			_syncTimer.Stop();
			_selfUpdate.Dispose();
			Kanban.Instance.Sync();
			_plugins.ForEach(RoamingSettings.SavePluginSettings);
			Settings.Instance.Save();
			// Disposing the provider releases the data file's lock.
			Kanban.Instance.Dispose();
			base.OnFormClosed(e);

			// The new copy starts once this one has let go of its data and its instance lock.
			if (_restart)
			{
				SingleInstance.Release();
				Process.Start(Application.ExecutablePath);
			}
		}

		/// <summary>
		/// Opens the data source that the settings choose. False when the data is in use elsewhere.
		/// </summary>
		private bool OpenProvider()
		{
			KanbanProvider provider;

			if (RoamingSettings.DataSource == RoamingSettings.DataSourceOption.RedisServer)
			{
				// A server that cannot be reached has been reported by the provider.
				provider = new RedisProvider(null, this);
				if (!provider.Status)
				{
					provider.Dispose();
					return false;
				}
			}
			else
			{
				LocalFileProvider local = new LocalFileProvider(Paths.DataFile, this);
				provider = local;

				// A provider that failed to load has released its lock itself, and said so.
				if (!local.IsLocked && File.Exists(Paths.DataFile + ".lock"))
				{
					MessageBox.Show(this, "Data file is in use: \"" + Paths.DataFile + "\"", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}

			Kanban.Load(provider);
			Kanban.Instance.OnUpdateView = (type, ids, operation) => RedrawBoard();
			return true;
		}

		/// <summary>
		/// Logs on with the stored name and password when the settings say so, else (or when they
		/// fail) asks for them. False when the user gives up.
		/// </summary>
		private bool LogOn()
		{
			if (RoamingSettings.AutoLogon && Kanban.Instance.AuthenticateUser(RoamingSettings.LogonUserName, RoamingSettings.LogonPassword))
			{
				return true;
			}

			using (LogonBox box = new LogonBox(RoamingSettings.LogonUserName))
			{
				return box.ShowDialog(this) == DialogResult.OK;
			}
		}

		private void SetupMenuItem_Click(object sender, EventArgs e)
		{
			using (SetupBox box = new SetupBox())
			{
				if (box.ShowDialog(this) == DialogResult.OK)
				{
					ApplySetup(box);
				}

				// A consistency check has repaired and saved the data, a restore has replaced it.
				if (box.Restart)
				{
					_restart = true;
					Close();
				}
				else if (box.Reload)
				{
					RedrawBoard();
				}
			}
		}

		/// <summary>
		/// Stores what the setup dialog changed: its lists (what was removed from them is deleted
		/// through Kanban, so its cascades run), imported tasks, cleared columns and the settings.
		/// </summary>
		private void ApplySetup(SetupBox box)
		{
			Kanban kanban = Kanban.Instance;

			if (kanban.CurrentUserCanChangeSettings)
			{
				// What was removed is deleted after the lists are stored, so that its cascades also
				// reach the dialog's copies (a view that still names a deleted column).
				List<Guid> tasks = box.Tasks != null ? Removed(kanban.Tasks, box.Tasks) : new List<Guid>();
				List<Guid> columns = Removed(kanban.Columns, box.Columns);
				List<Guid> topics = Removed(kanban.Topics, box.Topics);
				List<Guid> persons = Removed(kanban.Persons, box.Persons);
				List<Guid> tags = Removed(kanban.Tags, box.Tags);
				List<Guid> views = Removed(kanban.Views, box.Views);
				List<Guid> users = Removed(kanban.Users, box.Users);

				if (box.Tasks != null)
				{
					kanban.StoreTasks(box.Tasks);
				}
				kanban.StoreColumns(box.Columns);
				kanban.StoreTopics(box.Topics);
				kanban.StorePersons(box.Persons);
				kanban.StoreTags(box.Tags);
				kanban.StoreViews(box.Views);
				kanban.StoreUsers(box.Users);
				kanban.DeleteTasks(tasks);
				kanban.DeleteColumns(columns);
				kanban.DeleteTopics(topics);
				kanban.DeletePersons(persons);
				kanban.DeleteTags(tags);
				kanban.DeleteViews(views);
				kanban.DeleteUsers(users);
				kanban.DeleteTasks(kanban.Tasks.Where(x => box.ClearContent.Contains(x.ColumnId)).Select(x => x.Id).ToList());
			}

			bool dataSourceChanged = box.RoamingSettings.DataSource != RoamingSettings.DataSource;
			Settings.Instance.RoamingSettings = box.RoamingSettings;
			// Plugins' settings edited under Options reach the plugins.
			_plugins.ForEach(RoamingSettings.LoadPluginSettings);
			Settings.Instance.Save();
			RegistryOptions.RunAtStartup = box.RoamingSettings.RunAtStartup;

			// The old data source is saved before it is closed, even without FlushChanges.
			if (RoamingSettings.FlushChanges || dataSourceChanged)
			{
				kanban.Sync();
			}

			if (dataSourceChanged)
			{
				kanban.Dispose();
				if (!OpenProvider() || !LogOn())
				{
					Close();
					return;
				}
			}

			ApplySettings();
		}

		/// <summary>
		/// Loads every public, non-abstract IKanbanPlugin type of the assemblies in the Plugins
		/// folder into the Plugins menu, with its stored settings; only a user who may run plugins
		/// can choose them. A plugin that fails to load is reported and skipped.
		/// </summary>
		private void LoadPlugins()
		{
			if (!Directory.Exists(Paths.Plugins))
			{
				return;
			}

			foreach (string file in Directory.GetFiles(Paths.Plugins, "*.dll"))
			{
				try
				{
					foreach (Type type in Assembly.LoadFrom(file).GetExportedTypes().Where(x => x.IsClass && !x.IsAbstract && typeof(IKanbanPlugin).IsAssignableFrom(x)))
					{
						IKanbanPlugin plugin = (IKanbanPlugin)Activator.CreateInstance(type);
						RoamingSettings.LoadPluginSettings(plugin);
						plugin.OnUpdateView = PluginUpdatedView;
						_plugins.Add(plugin);
						ToolStripItem item = _pluginsMenu.DropDownItems.Add(plugin.DisplayName, null, (sender, e) => RunPlugin(plugin));
						item.ToolTipText = plugin.Description;
						item.Enabled = Kanban.Instance.CurrentUserCanRunPlugins;
					}
				}
				catch (Exception e)
				{
					MessageBox.Show(this, "Failed to load plugin: \"" + file + "\"\n\n" + e.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		private void RunPlugin(IKanbanPlugin plugin)
		{
			plugin.Run(CurrentTaskId, Kanban.Instance, this);
		}

		/// <summary>
		/// A plugin has changed the data.
		/// </summary>
		private void PluginUpdatedView()
		{
			if (RoamingSettings.FlushChanges)
			{
				Kanban.Instance.Sync();
			}

			RedrawBoard();
		}

		private static List<Guid> Removed<T>(List<T> before, List<T> after) where T : IKanbanObject<T>
		{
			return before.Select(x => x.Id).Except(after.Select(x => x.Id)).ToList();
		}

		/// <summary>
		/// Applies the settings that the window shows: caption, colours, sync interval, board.
		/// </summary>
		private void ApplySettings()
		{
			Text = RoamingSettings.Caption;
			_board.ForeColor = RoamingSettings.BoardForeColor;
			_board.BackColor = RoamingSettings.BoardBackColor;
			_syncTimer.Stop();

			if (RoamingSettings.UpdateInterval > 0)
			{
				_syncTimer.Interval = (int)RoamingSettings.UpdateInterval * 60000;
				_syncTimer.Start();
			}

			RedrawBoard();
		}

		/// <summary>
		/// Rebuilds the view tabs and the board of the chosen view from the data.
		/// </summary>
		private void RedrawBoard()
		{
			Kanban kanban = Kanban.Instance;
			List<View> views = kanban.Views;
			kanban.UpdateSnapshot(RoamingSettings.ViewId, _snapshot);
			RoamingSettings.ViewId = kanban.CurrentViewId;

			_redrawing = true;
			_board.Parent = null;
			foreach (TabPage page in _viewTabs.TabPages.Cast<TabPage>().ToList())
			{
				page.Dispose();
			}
			_viewTabs.TabPages.Clear();

			foreach (View view in views)
			{
				_viewTabs.TabPages.Add(new TabPage(view.Name) { Tag = view.Id, ForeColor = view.ForeColor, BackColor = view.BackColor });
			}

			// Without views the board shows every column.
			if (views.Count == 0)
			{
				_viewTabs.TabPages.Add(new TabPage(RoamingSettings.Caption) { Tag = Guid.Empty });
			}

			_viewTabs.SelectedTab = _viewTabs.TabPages.Cast<TabPage>().FirstOrDefault(x => (Guid)x.Tag == kanban.CurrentViewId) ?? _viewTabs.TabPages[0];
			_redrawing = false;
			FillBoard();
		}

		private void ViewTabs_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_redrawing || _viewTabs.SelectedTab == null)
			{
				return;
			}

			RoamingSettings.ViewId = (Guid)_viewTabs.SelectedTab.Tag;
			Kanban.Instance.UpdateSnapshot(RoamingSettings.ViewId, _snapshot);
			FillBoard();
		}

		/// <summary>
		/// Shows the snapshot's columns on the selected tab.
		/// </summary>
		private void FillBoard()
		{
			_board.SuspendLayout();
			foreach (Control control in _board.Controls.Cast<Control>().ToList())
			{
				control.Dispose();
			}
			_board.ColumnStyles.Clear();
			_board.ColumnCount = Math.Max(1, _snapshot.Count);
			CurrentTaskId = Guid.Empty;

			for (int i = 0; i < _snapshot.Count; i++)
			{
				_board.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f / _snapshot.Count));
				_board.Controls.Add(CreateColumn(_snapshot[i]), i, 0);
			}

			_viewTabs.SelectedTab.Controls.Add(_board);
			_board.ResumeLayout();
		}

		private Control CreateColumn(ViewColumn viewColumn)
		{
			Column column = viewColumn.Column;
			Label header = new Label() { Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.MiddleCenter };
			header.Text = column.Name + " (" + viewColumn.Tasks.Count + (column.Limit > 0 ? "/" + column.Limit : string.Empty) + ")";

			ListBox tasks = new ListBox() { Dock = DockStyle.Fill, IntegralHeight = false, DisplayMember = "Text" };
			tasks.ForeColor = _board.ForeColor;
			tasks.BackColor = _board.BackColor;
			tasks.Items.AddRange(viewColumn.Tasks.ToArray());
			tasks.SelectedIndexChanged += (sender, e) =>
			{
				Task task = tasks.SelectedItem as Task;
				CurrentTaskId = task != null ? task.Id : Guid.Empty;
			};

			Panel panel = new Panel() { Dock = DockStyle.Fill };
			panel.Controls.Add(tasks);
			panel.Controls.Add(header);
			return panel;
		}
	}
}

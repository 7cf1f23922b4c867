/*
 * Provides the setup dialog, which edits the board's columns, topics, persons, views, tags and
 * users in six grids and edits a deep clone of the roaming settings in a property grid. It also
 * hosts CSV import and export, the database check, backup and restore, and SFX creation. The
 * constructor wraps the lists returned by Kanban.Instance in BindingLists, counts tasks per
 * column, and calls BindData to build each grid's columns and toolbar binding. ImportTasks
 * replaces those BindingLists and calls BindData again. After the dialog closes, the caller reads
 * the public list properties, RoamingSettings, ClearContent, Reload, Restart and Tasks; Tasks is
 * non-null only after an import.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PortableKanban.Data;
using View = PortableKanban.Data.View;

namespace PortableKanban
{
    public partial class SetupBox : Form
    {
        /// <summary>
        /// Supplies the rows of gridColumns. The list order is the board order, which the Columns
        /// getter writes into SortOrder. ImportTasks swaps in a new list, so BindData must run
        /// after any replacement.
        /// </summary>
        private BindingList<Column> _columns;
        private BindingList<Topic> _topics;
        private BindingList<Person> _persons;
        private BindingList<View> _views;
        private BindingList<Tag> _tags;
        private BindingList<User> _users;
        /// <summary>
        /// Holds the task list only long enough for the constructor to count tasks per column, and
        /// is then set to null. ImportTasks is the only code that assigns it again.
        /// </summary>
        private List<Task> _tasks;
        /// <summary>
        /// The live roaming settings. The property grid edits the clone in RoamingSettings instead,
        /// so grid edits do not reach this object.
        /// </summary>
        private RoamingSettings _roamingSettings = Settings.Instance.RoamingSettings;
        /// <summary>
        /// The saved bounds are read here by the constructor and written back in
        /// SetupBox_FormClosing.
        /// </summary>
        private LocalSettings _localSettings = Settings.Instance.LocalSettings;
        private Kanban _kanban = Kanban.Instance;
        /// <summary>
        /// Set by buttonSelect_Click, together with _importedTasks; buttonImport_Click needs both
        /// before it does anything.
        /// </summary>
        private string _sourceFile;
        private List<SimpleTask> _importedTasks;
        /// <summary>
        /// Maps a column Id to the number of tasks it held when the dialog opened. Columns added or
        /// imported later have no entry, so their Task Count cell shows blank.
        /// </summary>
        private Dictionary<Guid, int> _taskCount = new Dictionary<Guid, int>();

        /// <summary>
        /// Returns a new list that holds the same Column objects, so edits to an item are shared
        /// with the grid.
        /// </summary>
        public List<Column> Columns
        {
            get
            {
                // Writes the grid position into SortOrder, so the order set with Move Up and Move
                // Down is kept. For rows [A, C, B], C gets 1 and B gets 2. The getter therefore
                // changes the items each time it is read.
                for (int i = 0; i < _columns.Count; i++)
                {
                    _columns[i].SortOrder = i;
                }

                return new List<Column>(_columns);
            }
        }

        /// <summary>
        /// Returns a shallow copy; the Topic objects are the ones the grid edits.
        /// </summary>
        public List<Topic> Topics
        {
            get
            {
                return new List<Topic>(_topics);
            }
        }

        public List<Person> Persons
        {
            get
            {
                return new List<Person>(_persons);
            }
        }

        /// <summary>
        /// Renumbers SortOrder from the list position, the same way Columns does, before returning
        /// a shallow copy.
        /// </summary>
        public List<View> Views
        {
            get
            {
                for (int i = 0; i < _views.Count; i++)
                {
                    _views[i].SortOrder = i;
                }

                return new List<View>(_views);
            }
        }
        
        public List<Tag> Tags
        {
            get
            {
                return new List<Tag>(_tags);
            }
        }

        public List<User> Users
        {
            get
            {
                return new List<User>(_users);
            }
        }
        
        /// <summary>
        /// Returns null unless ImportTasks has run. After a merge import it holds the board's tasks
        /// followed by the imported ones; after a replace import it holds only the imported tasks.
        /// </summary>
        public List<Task> Tasks
        {
            get
            {
                return _tasks;
            }
        }

        /// <summary>
        /// The clone shown in settingsPropertyGrid. buttonCreateSfx_Click also reads Caption from
        /// it, so a caption edited here takes effect before OK is pressed.
        /// </summary>
        public RoamingSettings RoamingSettings { get; private set; }
        /// <summary>
        /// Assigned only by buttonOk_Click. It stays null when the dialog closes any other way,
        /// such as Cancel, the database check, or a restore.
        /// </summary>
        public List<Guid> ClearContent { get; private set; }
        /// <summary>
        /// Set after the database check has found and fixed problems, just before the dialog closes
        /// itself.
        /// </summary>
        public bool Reload { get; private set; }
        /// <summary>
        /// Set only after Kanban.Restore succeeds.
        /// </summary>
        public bool Restart { get; private set; }

        public SetupBox()
        {
            InitializeComponent();
            // Uses the designer size as the floor, so the window cannot shrink below the laid-out
            // controls.
            MinimumSize = Size;

            // The stored rectangle is applied only when the user has enabled restoring window
            // locations. The values come from what SetupBox_FormClosing saved the last time.
            if (Settings.Instance.RoamingSettings.RestoreWindowsLocation)
            {
                this.BestFitToScreen(new Rectangle(_localSettings.SetupBoxLeft, _localSettings.SetupBoxTop, _localSettings.SetupBoxWidth, _localSettings.SetupBoxHeight));
            }

            Text = "Setup " + Application.ProductName;
            // A BindingList built from an existing list keeps that list as its store rather than
            // copying it. Grid edits, additions and removals therefore go into the lists that
            // Kanban.Instance returned.
            _columns = new BindingList<Column>(_kanban.Columns);
            _topics = new BindingList<Topic>(_kanban.Topics);
            _persons = new BindingList<Person>(_kanban.Persons);
            _views = new BindingList<View>(_kanban.Views);
            _tags = new BindingList<Tag>(_kanban.Tags);
            _users = new BindingList<User>(_kanban.Users);
            _tasks = _kanban.Tasks;

            // Counts each column's tasks once, when the dialog opens. For example, three tasks
            // with ColumnId equal to column A give _taskCount[A.Id] = 3.
            foreach (Column column in _columns)
            {
                _taskCount[column.Id] = _tasks.Where(x => x.ColumnId == column.Id).ToList().Count;
            }
         
            // Dropping the reference here is what makes the Tasks property return null unless an
            // import assigns _tasks again.
            _tasks = null;

            // The deep clone keeps property grid edits away from _roamingSettings; the caller
            // receives the clone through RoamingSettings.
            RoamingSettings = _roamingSettings.DeepClone();
            // RunAtStartup is not stored with the settings; the clone starts from the registry.
            RoamingSettings.RunAtStartup = RegistryOptions.RunAtStartup;
            settingsPropertyGrid.SelectedObject = RoamingSettings;
            // Must run after the lists above are assigned, because every grid and navigator is
            // bound to them.
            BindData();

            // The help resource is split at '#'. Each piece starts with a key line, and the rest
            // of the piece is the help text. For example, "Tags" + NewLine + "text" sets helpTags
            // to "text". Pieces without a NewLine, such as the empty piece before the first '#',
            // are skipped, and so are unknown keys.
            string[] help = Properties.Resources.QuickHelp.Split(new char[] { '#' });
            foreach (string str in help)
            {
                int terminator = str.IndexOf(Environment.NewLine);
                if (terminator != -1)
                {
                    switch (str.Substring(0, terminator))
                    {
                        case "Columns":
                            helpColumns.Text = str.Substring(terminator + Environment.NewLine.Length);
                            break;

                        case "Topics":
                            helpTopics.Text = str.Substring(terminator + Environment.NewLine.Length);
                            break;

                        case "Persons":
                            helpPersons.Text = str.Substring(terminator + Environment.NewLine.Length);
                            break;

                        case "Tags":
                            helpTags.Text = str.Substring(terminator + Environment.NewLine.Length);
                            break;

                        case "Views":
                            helpViews.Text = str.Substring(terminator + Environment.NewLine.Length);
                            break;

                        case "Users":
                            helpUsers.Text = str.Substring(terminator + Environment.NewLine.Length);
                            break;

                        case "Import":
                            helpImport.Text = str.Substring(terminator + Environment.NewLine.Length);
                            break;
                    }
                }
            }

            // Users without the right to change settings are left with the Options tab only: eight
            // of the nine tab pages are removed.
            if (!_kanban.CurrentUserCanChangeSettings)
            {
                tabControl1.TabPages.Remove(tabPageColumns);
                tabControl1.TabPages.Remove(tabPageExport);
                tabControl1.TabPages.Remove(tabPageImport);
                tabControl1.TabPages.Remove(tabPagePersons);
                tabControl1.TabPages.Remove(tabPageTags);
                tabControl1.TabPages.Remove(tabPageTopics);
                tabControl1.TabPages.Remove(tabPageUsers);
                tabControl1.TabPages.Remove(tabPageViews);
            }
        }

        /// <summary>
        /// Rebuilds every grid from scratch. Setting DataSource to null and clearing the columns
        /// first stops a second call, from ImportTasks, from piling up duplicate columns. With
        /// AutoGenerateColumns off, only the columns added here appear. The persons grid is the
        /// exception: it generates its columns from Person and then appends a Members button.
        /// </summary>
        private void BindData()
        {
            gridColumns.DataSource = null;
            gridColumns.Columns.Clear();
            gridColumns.AutoGenerateColumns = false;

            DataGridViewTextBoxColumn columnId = new DataGridViewTextBoxColumn();
            // The chained assignment gives the header, bound property and column name the same
            // string. Other handlers look cells up by Name, as in Cells["Id"].
            columnId.HeaderText = columnId.DataPropertyName = columnId.Name = "Id";
            // Hidden, yet read by the handlers that keep Default exclusive and compare rows by Id.
            columnId.Visible = false;
            gridColumns.Columns.Add(columnId);

            DataGridViewTextBoxColumn columnName = new DataGridViewTextBoxColumn();
            columnName.HeaderText = columnName.DataPropertyName = columnName.Name = "Name";
            gridColumns.Columns.Add(columnName);

            DataGridViewTextBoxColumn columnLimit = new DataGridViewTextBoxColumn();
            columnLimit.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnLimit.HeaderText = columnLimit.DataPropertyName = columnLimit.Name = "Limit";
            gridColumns.Columns.Add(columnLimit);
            // When a Limit cell is cleared, 0U is stored. gridColumns_CellFormatting shows 0 as
            // blank, so a blank cell and 0 map onto each other.
            gridColumns.Columns["Limit"].DefaultCellStyle.DataSourceNullValue = 0U;

            DataGridViewCheckBoxColumn columnAutoComplete = new DataGridViewCheckBoxColumn();
            columnAutoComplete.HeaderText = "Auto Complete";
            columnAutoComplete.DataPropertyName = columnAutoComplete.Name = "AutoComplete";
            gridColumns.Columns.Add(columnAutoComplete);

            DataGridViewCheckBoxColumn columnResetCompleted = new DataGridViewCheckBoxColumn();
            columnResetCompleted.HeaderText = "Reset Completed";
            columnResetCompleted.DataPropertyName = columnResetCompleted.Name = "ResetCompleted";
            gridColumns.Columns.Add(columnResetCompleted);

            // A button column. gridColumns_CellFormatting gives it the caption "Define...", and
            // gridColumns_CellContentClick opens SortBox when it is clicked.
            DataGridViewButtonColumn columnTaskOrder = new DataGridViewButtonColumn();
            columnTaskOrder.HeaderText = "Sort Order";
            columnTaskOrder.DataPropertyName = columnTaskOrder.Name = "TaskOrder";
            gridColumns.Columns.Add(columnTaskOrder);

            // Read-only. The text it displays comes from _taskCount through
            // gridColumns_CellFormatting.
            DataGridViewTextBoxColumn columnTaskCount = new DataGridViewTextBoxColumn();
            columnTaskCount.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnTaskCount.HeaderText = "Task Count";
            columnTaskCount.DataPropertyName = columnTaskCount.Name = "TaskCount";
            columnTaskCount.ReadOnly = true;
            gridColumns.Columns.Add(columnTaskCount);

            // buttonOk_Click reads this checkbox row by row to build ClearContent.
            DataGridViewCheckBoxColumn columnClearContent = new DataGridViewCheckBoxColumn();
            columnClearContent.HeaderText = "Clear Content";
            columnClearContent.DataPropertyName = columnClearContent.Name = "ClearContent";
            gridColumns.Columns.Add(columnClearContent);

            gridColumns.DataSource = _columns;

            gridTopics.DataSource = null;
            gridTopics.Columns.Clear();
            gridTopics.AutoGenerateColumns = false;

            DataGridViewTextBoxColumn topicColumnId = new DataGridViewTextBoxColumn();
            topicColumnId.HeaderText = topicColumnId.DataPropertyName = topicColumnId.Name = "Id";
            topicColumnId.Visible = false;
            gridTopics.Columns.Add(topicColumnId);

            DataGridViewTextBoxColumn topicColumnName = new DataGridViewTextBoxColumn();
            topicColumnName.HeaderText = topicColumnName.DataPropertyName = topicColumnName.Name = "Name";
            gridTopics.Columns.Add(topicColumnName);

            ColorPickerColumn topicColumnTextColor = new ColorPickerColumn();
            topicColumnTextColor.HeaderText = "Text Color";
            topicColumnTextColor.DataPropertyName = topicColumnTextColor.Name = "TaskForeColor";
            gridTopics.Columns.Add(topicColumnTextColor);

            ColorPickerColumn topicColumnBackgroundColor = new ColorPickerColumn();
            topicColumnBackgroundColor.HeaderText = "Background Color";
            topicColumnBackgroundColor.DataPropertyName = topicColumnBackgroundColor.Name = "TaskBackColor";
            gridTopics.Columns.Add(topicColumnBackgroundColor);

            // The checkbox is bound to Default. gridTopics_CellContentClick keeps at most one
            // topic checked.
            DataGridViewCheckBoxColumn topicColumnDefault = new DataGridViewCheckBoxColumn();
            topicColumnDefault.HeaderText = topicColumnDefault.DataPropertyName = topicColumnDefault.Name = "Default";
            gridTopics.Columns.Add(topicColumnDefault);

            gridTopics.DataSource = _topics;

            // This grid generates its own columns, so the Id and TimeStamp lookups need Person to
            // expose properties with those names. The Group and Default handlers likewise expect
            // Group and Default columns generated from Person.
            gridPersons.DataSource = null;
            gridPersons.Columns.Clear();
            gridPersons.DataSource = _persons;
            gridPersons.Columns["Id"].Visible = false;
            gridPersons.Columns["TimeStamp"].Visible = false;

            // Added after binding, so it comes after the generated columns. Its per-row Enabled
            // state follows the Group checkbox through gridPersons_CellFormatting.
            DataGridViewDisableButtonColumn personColumnMembers = new DataGridViewDisableButtonColumn(false);
            personColumnMembers.DataPropertyName = personColumnMembers.Name = "Members";
            personColumnMembers.HeaderText = "Group Members";
            gridPersons.Columns.Add(personColumnMembers);

            gridViews.DataSource = null;
            gridViews.Columns.Clear();
            gridViews.AutoGenerateColumns = false;

            DataGridViewTextBoxColumn viewColumnId = new DataGridViewTextBoxColumn();
            viewColumnId.HeaderText = viewColumnId.DataPropertyName = viewColumnId.Name = "Id";
            viewColumnId.Visible = false;
            gridViews.Columns.Add(viewColumnId);

            DataGridViewTextBoxColumn viewColumnName = new DataGridViewTextBoxColumn();
            viewColumnName.HeaderText = viewColumnName.DataPropertyName = viewColumnName.Name = "Name";
            gridViews.Columns.Add(viewColumnName);

            ColorPickerColumn viewColumnTextColor = new ColorPickerColumn();
            viewColumnTextColor.HeaderText = "Text Color";
            viewColumnTextColor.DataPropertyName = viewColumnTextColor.Name = "ForeColor";
            gridViews.Columns.Add(viewColumnTextColor);

            ColorPickerColumn viewColumnBackgroundColor = new ColorPickerColumn();
            viewColumnBackgroundColor.HeaderText = "Background Color";
            viewColumnBackgroundColor.DataPropertyName = viewColumnBackgroundColor.Name = "BackColor";
            gridViews.Columns.Add(viewColumnBackgroundColor);

            DataGridViewButtonColumn viewColumnData = new DataGridViewButtonColumn();
            viewColumnData.HeaderText = viewColumnData.DataPropertyName = viewColumnData.Name = "Data";
            gridViews.Columns.Add(viewColumnData);

            gridViews.DataSource = _views;

            gridTags.DataSource = null;
            gridTags.Columns.Clear();
            gridTags.AutoGenerateColumns = false;

            DataGridViewTextBoxColumn tagColumnId = new DataGridViewTextBoxColumn();
            tagColumnId.HeaderText = tagColumnId.DataPropertyName = tagColumnId.Name = "Id";
            tagColumnId.Visible = false;
            gridTags.Columns.Add(tagColumnId);

            DataGridViewTextBoxColumn tagColumnName = new DataGridViewTextBoxColumn();
            tagColumnName.HeaderText = tagColumnName.DataPropertyName = tagColumnName.Name = "Name";
            gridTags.Columns.Add(tagColumnName);

            ColorPickerColumn tagColumnColor = new ColorPickerColumn();
            tagColumnColor.HeaderText = "Tag Color";
            tagColumnColor.DataPropertyName = tagColumnColor.Name = "TagColor";
            gridTags.Columns.Add(tagColumnColor);

            DataGridViewCheckBoxColumn tagColumnDefault = new DataGridViewCheckBoxColumn();
            tagColumnDefault.HeaderText = tagColumnDefault.DataPropertyName = tagColumnDefault.Name = "Default";
            gridTags.Columns.Add(tagColumnDefault);

            gridTags.DataSource = _tags;

            gridUsers.DataSource = null;
            gridUsers.Columns.Clear();
            gridUsers.AutoGenerateColumns = false;

            DataGridViewTextBoxColumn userColumnId = new DataGridViewTextBoxColumn();
            userColumnId.HeaderText = userColumnId.DataPropertyName = userColumnId.Name = "Id";
            userColumnId.Visible = false;
            gridUsers.Columns.Add(userColumnId);

            DataGridViewTextBoxColumn userColumnName = new DataGridViewTextBoxColumn();
            userColumnName.HeaderText = userColumnName.DataPropertyName = userColumnName.Name = "Name";
            gridUsers.Columns.Add(userColumnName);

            DataGridViewTextBoxColumn userColumnInitials = new DataGridViewTextBoxColumn();
            userColumnInitials.HeaderText = userColumnInitials.DataPropertyName = userColumnInitials.Name = "Initials";
            gridUsers.Columns.Add(userColumnInitials);

            DataGridViewTextBoxColumn userColumnEmail = new DataGridViewTextBoxColumn();
            // The column Name "E-mail" differs from the bound property Email, so a lookup by
            // Cells["Email"] would not find it.
            userColumnEmail.Name = "E-mail";
            userColumnEmail.DataPropertyName = "Email";
            userColumnEmail.HeaderText = "E-mail";
            gridUsers.Columns.Add(userColumnEmail);

            DataGridViewTextBoxColumn userColumnPassword = new DataGridViewTextBoxColumn();
            userColumnPassword.HeaderText = userColumnPassword.DataPropertyName = userColumnPassword.Name = "Password";
            gridUsers.Columns.Add(userColumnPassword);

            DataGridViewComboBoxColumn userColumnRole = new DataGridViewComboBoxColumn();
            userColumnRole.Name = userColumnRole.DataPropertyName = userColumnRole.HeaderText = "Role";
            userColumnRole.FlatStyle = FlatStyle.Flat;

            // Each pair holds the enum value and the text MyEnumConverter produces for it.
            // ValueMember Item1 makes the cell value the UserRole itself, and ValueType lets the
            // bound Role property accept it.
            List<Tuple<UserRole, string>> roleComboSource = new List<Tuple<UserRole, string>>();
            EnumConverter converter = new MyEnumConverter(typeof(UserRole));

            foreach (UserRole role in Enum.GetValues(typeof(UserRole)))
            {
                roleComboSource.Add(new Tuple<UserRole, string>(role, (string)converter.ConvertTo(role, typeof(string))));
            }

            userColumnRole.DataSource = roleComboSource;
            userColumnRole.DisplayMember = "Item2";  // 1st column of combo is hidden
            userColumnRole.ValueMember = "Item1";
            userColumnRole.ValueType = typeof(UserRole);
            gridUsers.Columns.Add(userColumnRole);

            gridUsers.DataSource = _users;

            // Each BindingSource wraps the grid's own BindingList. The navigator's AddNewItem
            // button therefore adds the new item to the same list that the grid shows.
            bindingNavigatorColumns.BindingSource = new BindingSource(gridColumns.DataSource, string.Empty);
            bindingNavigatorTopics.BindingSource = new BindingSource(gridTopics.DataSource, string.Empty);
            bindingNavigatorPersons.BindingSource = new BindingSource(gridPersons.DataSource, string.Empty);
            bindingNavigatorViews.BindingSource = new BindingSource(gridViews.DataSource, string.Empty);
            bindingNavigatorTags.BindingSource = new BindingSource(gridTags.DataSource, string.Empty);
            bindingNavigatorUsers.BindingSource = new BindingSource(gridUsers.DataSource, string.Empty);

            // Clearing DeleteItem stops the navigator's built-in remove from running on the Delete
            // buttons. Only their Click handlers delete, which means rows go through DeleteRow and
            // the admin user stays protected.
            bindingNavigatorColumns.DeleteItem = null;
            bindingNavigatorTopics.DeleteItem = null;
            bindingNavigatorPersons.DeleteItem = null;
            bindingNavigatorViews.DeleteItem = null;
            bindingNavigatorTags.DeleteItem = null;
            bindingNavigatorUsers.DeleteItem = null;

            bindingNavigatorColumns.Visible = true;
            bindingNavigatorTopics.Visible = true;
            bindingNavigatorPersons.Visible = true;
            bindingNavigatorViews.Visible = true;
            bindingNavigatorTags.Visible = true;
            bindingNavigatorUsers.Visible = true;
        }

        /// <summary>
        /// Runs before the form closes with OK, which buttonOk's DialogResult supplies. Row i is
        /// matched to _columns[i], which holds because rows stay one to one with the list.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            ClearContent = new List<Guid>();

            for (int i = 0; i < _columns.Count; i++)
            {
                // Casting to bool? accepts a null cell, which counts as unchecked. For example,
                // rows [A unchecked, B checked] give ClearContent = [B.Id].
                bool? clear = (bool?)gridColumns.Rows[i].Cells["ClearContent"].Value;

                if (clear.HasValue && clear.Value)
                {
                    ClearContent.Add(_columns[i].Id);
                }
            }
        }

        private void gridColumns_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Skips header cells and any row index beyond the list, so _columns[e.RowIndex] below
            // is always in range.
            if (e.RowIndex == -1 || e.RowIndex >= _columns.Count) { return; }
            if (e.ColumnIndex == -1) { return; }

            string propertyName = gridColumns.Columns[e.ColumnIndex].DataPropertyName;

            // A limit of 0 is shown as an empty cell, and any other limit keeps default
            // formatting. For example, 5 shows as "5" and 0 as "".
            if (propertyName == "Limit")
            {
                if (gridColumns.Rows[e.RowIndex].IsNewRow)
                {
                    e.Value = string.Empty;
                    e.FormattingApplied = true;
                }
                else if (_columns[e.RowIndex].Limit == 0)
                {
                    e.Value = string.Empty;
                    e.FormattingApplied = true;
                }
            }
            else if (propertyName == "TaskCount")
            {
                if (gridColumns.Rows[e.RowIndex].IsNewRow)
                {
                    e.Value = string.Empty;
                    e.FormattingApplied = true;
                }
                else if (_taskCount.ContainsKey(_columns[e.RowIndex].Id) && _taskCount[_columns[e.RowIndex].Id] > 0)
                {
                    e.Value = _taskCount[_columns[e.RowIndex].Id].ToString();
                    e.FormattingApplied = true;
                }
                else
                {
                    e.Value = string.Empty;
                    e.FormattingApplied = true;
                }
            }
            else if (propertyName == "TaskOrder")
            {
                // Every cell of the TaskOrder button column shows the same caption, whatever value
                // is bound.
                e.Value = "Define...";
                e.FormattingApplied = true;
            }
        }

        /// <summary>
        /// Makes Default behave like a radio button across topics. Checking a row unchecks every
        /// other row, while unchecking leaves no default topic. For example, if A is the default
        /// and B gets checked, A is set to false.
        /// </summary>
        private void gridTopics_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == -1) { return; }
            if (e.RowIndex == -1) { return; }

            string propertyName = gridTopics.Columns[e.ColumnIndex].DataPropertyName;

            if (propertyName == "Default")
            {
                // EditedFormattedValue holds the value the click is about to give, because the
                // checkbox edit is not yet committed when CellContentClick fires.
                bool value = (bool)gridTopics.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue;
                Guid id = (Guid)gridTopics.Rows[e.RowIndex].Cells["Id"].Value;

                if (value)
                {
                    foreach (DataGridViewRow row in gridTopics.Rows)
                    {
                        if (row.IsNewRow) { continue; }
                        // Rows are compared by their hidden Id rather than by index.
                        if ((Guid)row.Cells["Id"].Value != id) { row.Cells[e.ColumnIndex].Value = false; }
                    }
                }
            }
        }

        /// <summary>
        /// Handles three cases. Default is kept exclusive, as for topics. Group switches the
        /// Members button on or off. Members opens the group editor.
        /// </summary>
        private void gridPersons_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == -1) { return; }
            if (e.RowIndex == -1) { return; }

            string propertyName = gridPersons.Columns[e.ColumnIndex].DataPropertyName;

            if (propertyName == "Default")
            {
                bool value = (bool)gridPersons.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue;
                Guid id = (Guid)gridPersons.Rows[e.RowIndex].Cells["Id"].Value;

                if (value)
                {
                    foreach (DataGridViewRow row in gridPersons.Rows)
                    {
                        if (row.IsNewRow) { continue; }
                        if ((Guid)row.Cells["Id"].Value != id) { row.Cells[e.ColumnIndex].Value = false; }
                    }
                }
            }
            else if (propertyName == "Group")
            {
                var membersCell = (DataGridViewDisableButtonCell)gridPersons.Rows[e.RowIndex].Cells["Members"];
                var groupCell = (DataGridViewCheckBoxCell)gridPersons.Rows[e.RowIndex].Cells["Group"];
                // Reads the committed Value, which gridPersons_CurrentCellDirtyStateChanged has
                // already pushed for the Group column. InvalidateRow repaints the button in its
                // new state.
                membersCell.Enabled = (bool)groupCell.Value;
                gridPersons.InvalidateRow(e.RowIndex);
            }
            else if (propertyName == "Members")
            {
                DataGridViewRow row = gridPersons.Rows[e.RowIndex];

                if (((DataGridViewDisableButtonCell)row.Cells["Members"]).Enabled)
                {
                    // The editor receives the group's name and Id, a snapshot of all persons, and
                    // the current member list. On OK, the returned list is written back into the
                    // bound Members cell.
                    EditGroupBox box = new EditGroupBox((string)row.Cells["Name"].Value, (Guid)row.Cells["Id"].Value, _persons.ToList(), (List<Guid>)row.Cells[e.ColumnIndex].Value);
                    if (box.ShowDialog(this) == DialogResult.OK)
                    {
                        row.Cells[e.ColumnIndex].Value = box.Members;
                        gridPersons.InvalidateRow(e.RowIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Enabled is a cell property rather than data, so it is lost when BindData recreates the
        /// cells. Syncing it here while cells are painted restores it. The row is invalidated only
        /// when the state actually changes, because invalidating triggers formatting again.
        /// </summary>
        private void gridPersons_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex == -1 || e.RowIndex >= _persons.Count) { return; }
            if (e.ColumnIndex == -1) { return; }

            string propertyName = gridPersons.Columns[e.ColumnIndex].DataPropertyName;

            if (propertyName == "Members")
            {
                var membersCell = (DataGridViewDisableButtonCell)gridPersons.Rows[e.RowIndex].Cells["Members"];
                var groupCell = (DataGridViewCheckBoxCell)gridPersons.Rows[e.RowIndex].Cells["Group"];

                if (membersCell.Enabled != (bool)groupCell.Value)
                {
                    membersCell.Enabled = (bool)groupCell.Value;
                    gridPersons.InvalidateRow(e.RowIndex);
                }

                e.Value = "Edit Group...";
                e.FormattingApplied = true;
            }
        }

        /// <summary>
        /// Commits the Group checkbox as soon as it toggles. The bound value then changes with the
        /// click, rather than when the user leaves the cell.
        /// </summary>
        private void gridPersons_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (gridPersons.Columns[gridPersons.CurrentCell.ColumnIndex].DataPropertyName == "Group")
            {
                if (gridPersons.IsCurrentCellDirty)
                {
                    gridPersons.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            }
        }

        private void buttonEditColumn_Click(object sender, EventArgs e)
        {
            if (gridColumns.CurrentCell != null)
            {
                // Passing false opens the editor without selecting the existing text.
                gridColumns.BeginEdit(false);
            }
        }

        /// <summary>
        /// Moves the current row up one place by removing the item and inserting it one index
        /// earlier; the BindingList notifies the grid, which moves the row. For example, with rows
        /// [A, B, C] and the current cell on C, the list becomes [A, C, B] and the current cell
        /// moves to row 1 in the same column. Row 0, and no current cell (Y = -1), do nothing.
        /// </summary>
        private void buttonMoveUpColumn_Click(object sender, EventArgs e)
        {
            int currentColumnIndex = gridColumns.CurrentCellAddress.X;
            int selectedRowIndex = gridColumns.CurrentCellAddress.Y;

            if (selectedRowIndex > 0)
            {
                bool selected = gridColumns.Rows[selectedRowIndex].Selected;
                Column column = _columns[selectedRowIndex];
                _columns.RemoveAt(selectedRowIndex);
                _columns.Insert(selectedRowIndex - 1, column);
                // The current cell and the selection are set again so they follow the moved item,
                // not the row index it left.
                gridColumns.CurrentCell = gridColumns.Rows[selectedRowIndex - 1].Cells[currentColumnIndex];

                if (selected)
                {
                    gridColumns.Rows[selectedRowIndex - 1].Selected = true;
                }
            }
        }

        private void buttonMoveDownColumn_Click(object sender, EventArgs e)
        {
            int currentColumnIndex = gridColumns.CurrentCellAddress.X;
            int selectedRowIndex = gridColumns.CurrentCellAddress.Y;

            // The last row cannot move down, and -1 (no current cell) is excluded.
            if (selectedRowIndex >= 0 && selectedRowIndex < _columns.Count - 1)
            {
                bool selected = gridColumns.Rows[selectedRowIndex].Selected;
                Column column = _columns[selectedRowIndex];
                _columns.RemoveAt(selectedRowIndex);
                _columns.Insert(selectedRowIndex + 1, column);
                gridColumns.CurrentCell = gridColumns.Rows[selectedRowIndex + 1].Cells[currentColumnIndex];

                if (selected)
                {
                    gridColumns.Rows[selectedRowIndex + 1].Selected = true;
                }
            }
        }

        private void buttonEditTopic_Click(object sender, EventArgs e)
        {
            if (gridTopics.CurrentCell != null)
            {
                gridTopics.BeginEdit(false);
            }
        }

        private void buttonEditPerson_Click(object sender, EventArgs e)
        {
            if (gridPersons.CurrentCell != null)
            {
                gridPersons.BeginEdit(false);
            }
        }

        /// <summary>
        /// The Delete, Move Up and Move Down buttons are disabled while the new-row placeholder is
        /// current.
        /// </summary>
        private void gridColumns_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            bool enabled = !gridColumns.Rows[e.RowIndex].IsNewRow;
            buttonDeleteColumn.Enabled = enabled;
            buttonMoveUpColumn.Enabled = enabled;
            buttonMoveDownColumn.Enabled = enabled;
        }

        private void gridColumns_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == -1) { return; }
            if (e.RowIndex == -1) { return; }

            string propertyName = gridColumns.Columns[e.ColumnIndex].DataPropertyName;

            if (propertyName == "TaskOrder")
            {
                // SortBox receives the Column object itself, so whatever it changes is made
                // directly on the item in _columns. The current cell is selected again once the
                // modal dialog returns.
                SortBox box = new SortBox(_columns[e.RowIndex]);
                box.ShowDialog(this);
                gridColumns.CurrentCell.Selected = true;
            }
        }

        /// <summary>
        /// Commits the AutoComplete and ResetCompleted checkboxes the moment they toggle, instead
        /// of when the cell is left.
        /// </summary>
        private void gridColumns_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            string propertyName = gridColumns.Columns[gridColumns.CurrentCell.ColumnIndex].DataPropertyName;

            if (propertyName == "AutoComplete" || propertyName == "ResetCompleted")
            {
                if (gridColumns.IsCurrentCellDirty)
                {
                    gridColumns.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            }
        }

        private void gridTopics_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            bool enabled = !gridTopics.Rows[e.RowIndex].IsNewRow;
            buttonDeleteTopic.Enabled = enabled;
        }

        private void gridPersons_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            bool enabled = !gridPersons.Rows[e.RowIndex].IsNewRow;
            buttonDeletePerson.Enabled = enabled;
        }

        /// <summary>
        /// Removes the row's item from the list the grid shows, so the rows stay one to one with
        /// the list. The pending edit is cancelled and the current cell cleared first: Mono's grid
        /// would otherwise keep the removed row's index as its current cell.
        /// </summary>
        private static void DeleteRow<T>(DataGridView grid, BindingList<T> list, int rowIndex)
        {
            grid.CancelEdit();
            grid.CurrentCell = null;
            list.RemoveAt(rowIndex);
            // Focus goes back to the grid, because clicking a toolbar button takes it away.
            grid.Focus();
        }

        private void buttonDeleteColumn_Click(object sender, EventArgs e)
        {
            int selectedRowIndex = gridColumns.CurrentCellAddress.Y;

            // CurrentCellAddress.Y is -1 when there is no current cell. The new-row placeholder
            // has no list item to remove.
            if (selectedRowIndex < 0) { return; }
            if (gridColumns.Rows[selectedRowIndex].IsNewRow) { return; }

            DeleteRow(gridColumns, _columns, selectedRowIndex);
        }

        private void buttonDeleteTopic_Click(object sender, EventArgs e)
        {
            int selectedRowIndex = gridTopics.CurrentCellAddress.Y;

            if (selectedRowIndex < 0) { return; }
            if (gridTopics.Rows[selectedRowIndex].IsNewRow) { return; }

            DeleteRow(gridTopics, _topics, selectedRowIndex);
        }

        private void buttonDeletePerson_Click(object sender, EventArgs e)
        {
            int selectedRowIndex = gridPersons.CurrentCellAddress.Y;

            if (selectedRowIndex < 0) { return; }
            if (gridPersons.Rows[selectedRowIndex].IsNewRow) { return; }

            DeleteRow(gridPersons, _persons, selectedRowIndex);
        }

        private void buttonDeleteView_Click(object sender, EventArgs e)
        {
            int selectedRowIndex = gridViews.CurrentCellAddress.Y;

            if (selectedRowIndex < 0) { return; }
            if (gridViews.Rows[selectedRowIndex].IsNewRow) { return; }

            DeleteRow(gridViews, _views, selectedRowIndex);
        }

        private void buttonEditView_Click(object sender, EventArgs e)
        {
            if (gridViews.CurrentCell != null)
            {
                gridViews.BeginEdit(false);
            }
        }

        /// <summary>
        /// Works like buttonMoveUpColumn_Click but on _views. The Views getter later writes the new
        /// positions into SortOrder.
        /// </summary>
        private void buttonMoveUpView_Click(object sender, EventArgs e)
        {
            int currentColumnIndex = gridViews.CurrentCellAddress.X;
            int selectedRowIndex = gridViews.CurrentCellAddress.Y;

            if (selectedRowIndex > 0)
            {
                bool selected = gridViews.Rows[selectedRowIndex].Selected;
                View view = _views[selectedRowIndex];
                _views.RemoveAt(selectedRowIndex);
                _views.Insert(selectedRowIndex - 1, view);
                gridViews.CurrentCell = gridViews.Rows[selectedRowIndex - 1].Cells[currentColumnIndex];

                if (selected)
                {
                    gridViews.Rows[selectedRowIndex - 1].Selected = true;
                }
            }
        }

        private void buttonMoveDownView_Click(object sender, EventArgs e)
        {
            int currentColumnIndex = gridViews.CurrentCellAddress.X;
            int selectedRowIndex = gridViews.CurrentCellAddress.Y;

            if (selectedRowIndex >= 0 && selectedRowIndex < _views.Count - 1)
            {
                bool selected = gridViews.Rows[selectedRowIndex].Selected;
                View view = _views[selectedRowIndex];
                _views.RemoveAt(selectedRowIndex);
                _views.Insert(selectedRowIndex + 1, view);
                gridViews.CurrentCell = gridViews.Rows[selectedRowIndex + 1].Cells[currentColumnIndex];

                if (selected)
                {
                    gridViews.Rows[selectedRowIndex + 1].Selected = true;
                }
            }
        }

        private void gridViews_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex == -1 || e.RowIndex >= _views.Count) { return; }
            if (e.ColumnIndex == -1) { return; }

            string propertyName = gridViews.Columns[e.ColumnIndex].DataPropertyName;

            if (propertyName == "Data")
            {
                // Every Data cell shows the same button caption.
                e.Value = "Edit View...";
                e.FormattingApplied = true;
            }
        }

        private void gridViews_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            bool enabled = !gridViews.Rows[e.RowIndex].IsNewRow;
            buttonDeleteView.Enabled = enabled;
            buttonMoveUpView.Enabled = enabled;
            buttonMoveDownView.Enabled = enabled;
        }

        private void gridViews_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == -1) { return; }
            if (e.RowIndex == -1) { return; }

            string propertyName = gridViews.Columns[e.ColumnIndex].DataPropertyName;

            if (propertyName == "Data")
            {
                View view = _views[e.RowIndex];
                // Opens the view editor with the view's own filter fields and the view object. It
                // passes the dialog's current lists, not the board's, so unsaved edits here are
                // visible to it. Reading Columns and Views also renumbers SortOrder.
                ViewBox form = new ViewBox(Columns, Topics, Persons, Tags, view.WithNoTopics, view.WithNoPersons, view.WithNoTags, view.WithAnyTopic, view.WithAnyPerson, view.WithAnyTag,
                                            view.Deadline, view.Status, view.Completed, view);
                form.ShowDialog(this);
                gridViews.CurrentCell.Selected = true;
            }
        }

        /// <summary>
        /// Saves the outer window bounds whatever the dialog result. The constructor reads them
        /// back the next time it opens.
        /// </summary>
        private void SetupBox_FormClosing(object sender, FormClosingEventArgs e)
        {
            _localSettings.SetupBoxLeft = Location.X;
            _localSettings.SetupBoxTop = Location.Y;
            _localSettings.SetupBoxWidth = Width;
            _localSettings.SetupBoxHeight = Height;
        }

        private void buttonEditTag_Click(object sender, EventArgs e)
        {
            if (gridTags.CurrentCell != null)
            {
                gridTags.BeginEdit(false);
            }
        }

        private void buttonDeleteTag_Click(object sender, EventArgs e)
        {
            int selectedRowIndex = gridTags.CurrentCellAddress.Y;

            if (selectedRowIndex < 0) { return; }
            if (gridTags.Rows[selectedRowIndex].IsNewRow) { return; }

            DeleteRow(gridTags, _tags, selectedRowIndex);
        }

        private void gridTags_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void gridTags_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            bool enabled = !gridTags.Rows[e.RowIndex].IsNewRow;
            buttonDeleteTag.Enabled = enabled;
        }

        /// <summary>
        /// Writes a CSV of the board's own columns and tasks, so unsaved edits in this dialog are
        /// not included. Columns appear in board order, and within each column the tasks come in
        /// that column's TaskOrder. Tasks whose ColumnId matches no column are not written.
        /// </summary>
        private void buttonExportData_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.DefaultExt = "csv";
            dialog.Filter = "CSV files|*.csv";

            if (dialog.ShowDialog() != DialogResult.OK) { return; }

            StreamWriter writer = null;

            try
            {
                // Encoding.UTF8 writes a byte order mark. The import reader detects that mark, so
                // the two round-trip.
                writer = new StreamWriter(dialog.FileName, false, Encoding.UTF8);

                var csv = new CsvHelper.CsvWriter(writer);
                // The delimiter is the current culture's list separator, a comma or a semicolon
                // depending on the culture. A file only imports correctly under a culture with the
                // same separator.
                csv.Configuration.Delimiter = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;
                csv.Configuration.HasHeaderRecord = true;
                // The header row holds SimpleTask's property names, and the import matches columns
                // by these names.
                csv.WriteHeader<SimpleTask>();
                csv.NextRecord();

                foreach (Column column in _kanban.Columns)
                {
                    foreach (Task task in _kanban.SortTasks(_kanban.Tasks.Where(x => x.ColumnId == column.Id).ToList(), column.TaskOrder))
                    {
                        SimpleTask st = new SimpleTask(task);
                        csv.WriteRecord(st);
                        csv.NextRecord();
                    }
                }
                
                writer.Close();
                // Opens the saved file with whatever program the shell associates with CSV files.
                Process.Start(new ProcessStartInfo(dialog.FileName) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Failed to save data to file: \"" + dialog.FileName + "\"\n\n" + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (writer != null)
                {
                    writer.Dispose();
                }
            }
        }

        private void buttonSelect_Click(object sender, EventArgs e)
        {
            // Loads a CSV chosen by the user into _importedTasks and shows it in gridPreview.
            // Nothing changes in the board or the grids until Import is clicked.
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.DefaultExt = "csv";
            dialog.Filter = "CSV files|*.csv";
            dialog.CheckFileExists = true;
            dialog.Multiselect = false;

            if (dialog.ShowDialog(this) != DialogResult.OK) { return; }

            _sourceFile = dialog.FileName;
            sourceFilePathLabel.Text = _sourceFile;
            // The list is reset before parsing, so a parse that fails leaves an empty list, which
            // buttonImport_Click refuses to import.
            _importedTasks = new List<SimpleTask>();
            StreamReader reader = null;

            try
            {
                // Encoding.Default is used only when the file has no byte order mark; with
                // detection on, a mark such as the one the export writes takes precedence.
                reader = new StreamReader(_sourceFile, Encoding.Default, true);

                var csv = new CsvHelper.CsvReader(reader);
                csv.Configuration.Delimiter = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;
                csv.Configuration.HasHeaderRecord = true;

                // GetRecords is lazy. ToList forces every row to be read inside the try block, so
                // parse errors are reported by the catch below.
                _importedTasks = csv.GetRecords<SimpleTask>().ToList();

                if (_importedTasks.Count > 0)
                {
                    gridPreview.DataSource = _importedTasks;
                    buttonImport.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                // Adds whatever CsvHelper stored under that key in the exception's Data to the
                // message.
                MessageBox.Show(this, "Failed to parse file: \"" + _sourceFile + "\"\n" + ex.Message + "\n" + ex.Data["CsvHelper"], Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (reader != null)
                { 
                    reader.Dispose();
                }
            }
        }

        private void buttonImport_Click(object sender, EventArgs e)
        {
            // Both guards rely on buttonSelect_Click having produced a file path and at least one
            // record.
            if (string.IsNullOrWhiteSpace(_sourceFile)) { return; }
            if (_importedTasks == null || _importedTasks.Count == 0) { return; }

            ImportTasks(_importedTasks, checkBoxMergeData.Checked);
        }

        /// <summary>
        /// Runs the board's consistency check. When problems were fixed, it offers to save and open
        /// the report, then sets Reload and closes. Closing this way yields no OK result, so
        /// ClearContent stays null.
        /// </summary>
        private void buttonConsCheck_Click(object sender, EventArgs e)
        {
            string strReport;
            int n;
            Cursor = Cursors.WaitCursor;

            _kanban.CheckConsistency(out n, out strReport);

            Cursor = Cursors.Default;

            if (n > 0)
            {
                if (MessageBox.Show(this, n.ToString() + " problem(s) found and fixed." + "\n" + "Click OK to see details." + "\n\n" + "Note: any changes you've may be ignored.", Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                {
                    // The report name carries a yyyyMMdd_HHmmss timestamp, so each run writes a
                    // new file in Paths.Checkings.
                    string strReportFile = Path.Combine(Paths.Checkings, "Checking_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".txt");
                    StreamWriter writer = null;

                    // Failures while writing or opening the report are swallowed. Reload is still
                    // set and the dialog still closes.
                    try
                    {
                        if (!Directory.Exists(Paths.Checkings)) { Directory.CreateDirectory(Paths.Checkings); }
                        
                        writer = new StreamWriter(strReportFile, false);
                        writer.Write(strReport);
                        writer.Close();

                        Process.Start(new ProcessStartInfo(strReportFile) { UseShellExecute = true });
                    }
                    catch
                    {
                    }
                    finally
                    {
                        if (writer != null) { writer.Dispose(); }
                    }
                }

                // Set whether or not the user asked to see the report.
                Reload = true;
                Close();
            }
            else
            {
                MessageBox.Show(this, "Everything is just fine.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void buttonEditUser_Click(object sender, EventArgs e)
        {
            if (gridUsers.CurrentCell != null)
            {
                gridUsers.BeginEdit(false);
            }
        }

        private void buttonDeleteUser_Click(object sender, EventArgs e)
        {
            int selectedRowIndex = gridUsers.CurrentCellAddress.Y;

            if (selectedRowIndex < 0) { return; }
            if (gridUsers.Rows[selectedRowIndex].IsNewRow) { return; }
            // The built-in admin user, identified by User.AdminId, cannot be deleted.
            if ((Guid)gridUsers.Rows[selectedRowIndex].Cells["Id"].Value == User.AdminId) { return; }

            DeleteRow(gridUsers, _users, selectedRowIndex);
        }

        private void gridUsers_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// The admin row has Delete disabled and its Role cell made read-only, so the admin cannot
        /// be demoted from this grid. ReadOnly is set per row each time a row is entered, and any
        /// other row is made editable again.
        /// </summary>
        private void gridUsers_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (gridUsers.Rows[e.RowIndex].IsNewRow)
            {
                buttonDeleteUser.Enabled = false;
            }
            else if ((Guid)gridUsers.Rows[e.RowIndex].Cells["Id"].Value == User.AdminId)
            {
                buttonDeleteUser.Enabled = false;
                gridUsers.Rows[e.RowIndex].Cells["Role"].ReadOnly = true;
            }
            else
            {
                buttonDeleteUser.Enabled = true;
                gridUsers.Rows[e.RowIndex].Cells["Role"].ReadOnly = false;
            }
        }

        /// <summary>
        /// Backs up the stored board data through Kanban.Backup, not the unsaved edits in this
        /// dialog. The default name is Backup_ plus a yyyyMMdd_HHmmss timestamp, placed in
        /// Paths.Backups.
        /// </summary>
        private void buttonBackupData_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.DefaultExt = "pk3";
            dialog.Filter = "PK3 files|*.pk3";
            dialog.OverwritePrompt = true;
            dialog.InitialDirectory = Paths.Backups;
            // The folder is created before the dialog is shown, so InitialDirectory points at a
            // folder that exists.
            if (!Directory.Exists(dialog.InitialDirectory)) { Directory.CreateDirectory(dialog.InitialDirectory); }
            dialog.FileName = ("Backup_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".pk3");
            if (dialog.ShowDialog() != DialogResult.OK) { return; }

            Cursor = Cursors.WaitCursor;
            LocalFileProvider provider = new LocalFileProvider(dialog.FileName, this);

            if (Kanban.Backup(provider))
            {
                Cursor = Cursors.Default;
                MessageBox.Show(this, "Data is successfully saved to file: \"" + dialog.FileName + "\".", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                Cursor = Cursors.Default;
                MessageBox.Show(this, "Failed to backup data to file: \"" + dialog.FileName + "\".", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // The provider is disposed after either outcome.
            provider.Dispose();
        }

        /// <summary>
        /// The user must confirm first, and No is the default button. Once a file is picked, the
        /// dialog closes whatever the result, and Restart is set only on success. Cancelling the
        /// file dialog returns without closing.
        /// </summary>
        private void buttonRestoreData_Click(object sender, EventArgs e)
        {
            DialogResult res = MessageBox.Show(this, "Your current data will be replaced with a backup. Any changes you've made may be lost. The process may take some time." + "\n\n" + "Are you sure you want to continue?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            if (res != DialogResult.Yes) { return; }

            OpenFileDialog dialog = new OpenFileDialog();
            dialog.DefaultExt = "pk3";
            dialog.Filter = "PK3 files|*.pk3";
            dialog.CheckFileExists = true;
            dialog.Multiselect = false;
            dialog.InitialDirectory = Paths.Backups;
            if (!Directory.Exists(dialog.InitialDirectory)) { Directory.CreateDirectory(dialog.InitialDirectory); }
            if (dialog.ShowDialog() != DialogResult.OK) { return; }

            Cursor = Cursors.WaitCursor;
            LocalFileProvider provider = new LocalFileProvider(dialog.FileName, this);
            if (Kanban.Restore(provider))
            {
                Cursor = Cursors.Default;
                MessageBox.Show(this, "Data is successfully restored from file: \"" + dialog.FileName + "\"." + "\n" + "The program has to be restarted.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                Restart = true;
            }
            else
            {
                Cursor = Cursors.Default;
                MessageBox.Show(this, "Failed to restore data from file: \"" + dialog.FileName + "\".", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            provider.Dispose();
            Close();
        }

        /// <summary>
        /// The same check appears in each grid: the user cannot leave a row while any of its cells
        /// carries ErrorText.
        /// </summary>
        private void gridColumns_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            foreach (DataGridViewCell cell in gridColumns.Rows[e.RowIndex].Cells)
            {
                if (cell.ErrorText != string.Empty)
                {
                    e.Cancel = true;
                    break;
                }
            }
        }

        private void gridTopics_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            foreach (DataGridViewCell cell in gridTopics.Rows[e.RowIndex].Cells)
            {
                if (cell.ErrorText != string.Empty)
                {
                    e.Cancel = true;
                    break;
                }
            }
        }

        private void gridPersons_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            foreach (DataGridViewCell cell in gridPersons.Rows[e.RowIndex].Cells)
            {
                if (cell.ErrorText != string.Empty)
                {
                    e.Cancel = true;
                    break;
                }
            }
        }

        private void gridTags_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            foreach (DataGridViewCell cell in gridTags.Rows[e.RowIndex].Cells)
            {
                if (cell.ErrorText != string.Empty)
                {
                    e.Cancel = true;
                    break;
                }
            }
        }

        private void gridViews_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            foreach (DataGridViewCell cell in gridViews.Rows[e.RowIndex].Cells)
            {
                if (cell.ErrorText != string.Empty)
                {
                    e.Cancel = true;
                    break;
                }
            }
        }

        private void gridUsers_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            foreach (DataGridViewCell cell in gridUsers.Rows[e.RowIndex].Cells)
            {
                if (cell.ErrorText != string.Empty)
                {
                    e.Cancel = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Handling DataError stops the grid from showing its default error dialog; no message is
        /// shown instead. The same holds for all six grids.
        /// </summary>
        private void gridColumns_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.Cancel = false;
        }

        private void gridTopics_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.Cancel = false;
        }

        private void gridPersons_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.Cancel = false;
        }

        private void gridTags_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.Cancel = false;
        }

        private void gridViews_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.Cancel = false;
        }

        private void gridUsers_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.Cancel = false;
        }

        /// <summary>
        /// For each non-admin user, updates Initials and Email on the first non-group person with
        /// exactly the same name, or adds a new person. Matching is by name only: users "Ann" and
        /// "ann" both produce persons, and a renamed user adds a second person rather than updating
        /// the old one.
        /// </summary>
        private void buttonCopyFromUsers_Click(object sender, EventArgs e)
        {
            foreach (User user in _users)
            {
                if (!user.IsAdmin)
                {
                    Person person = _persons.Where(x => x.Name == user.Name && !x.Group).FirstOrDefault();

                    if (person != null)
                    {
                        person.Initials = user.Initials;
                        person.Email = user.Email;
                    }
                    else
                    {
                        person = new Person();
                        person.Name = user.Name;
                        person.Initials = user.Initials;
                        person.Email = user.Email;
                        _persons.Add(person);
                    }
                }
            }
        }

        /// <summary>
        /// Does the reverse of buttonCopyFromUsers_Click. Each non-group person updates the first
        /// non-admin user with exactly the same name, or adds a new User with that name, initials
        /// and email.
        /// </summary>
        private void buttonCopyFromPersons_Click(object sender, EventArgs e)
        {
            foreach (Person person in _persons)
            {
                if (!person.Group)
                {
                    User user = _users.Where(x => x.Name == person.Name && !x.IsAdmin).FirstOrDefault();

                    if (user != null)
                    {
                        user.Initials = person.Initials;
                        user.Email = person.Email;
                    }
                    else
                    {
                        user = new User();
                        user.Name = person.Name;
                        user.Initials = person.Initials;
                        user.Email = person.Email;
                        _users.Add(user);
                    }
                }
            }
        }

        /// <summary>
        /// Turns parsed rows into tasks. When merging, it reuses the dialog's current columns,
        /// topics, persons and tags, working on copies of the lists. Otherwise it starts from empty
        /// lists and also empties the views. Names are matched exactly, and a missing name creates
        /// a new item. Users are left unchanged.
        /// </summary>
        private void ImportTasks(List<SimpleTask> importedTasks, bool merge)
        {
            int n = 0;
            // These are new List objects, so nothing reaches the grids until the BindingLists are
            // replaced below.
            List<Column> columns = merge ? new List<Column>(_columns) : new List<Column>();
            List<Task> tasks = new List<Task>();
            List<Topic> topics = merge ? new List<Topic>(_topics) : new List<Topic>();
            List<Person> persons = merge ? new List<Person>(_persons) : new List<Person>();
            List<Tag> tags = merge ? new List<Tag>(_tags) : new List<Tag>();

            foreach (SimpleTask st in _importedTasks)
            {
                Task task = new Task();
                task.Text = st.Task;

                if (!string.IsNullOrWhiteSpace(st.Column))
                {
                    // CompareTo is culture-aware and case-sensitive, so "Done" matches a column
                    // named "Done" but "done" creates a new one. The same holds for topics and
                    // tags.
                    Column column = columns.Find(delegate (Column x) { return x.Name.CompareTo(st.Column) == 0; });

                    if (column == null)
                    {
                        column = new Column();
                        column.Name = st.Column;
                        columns.Add(column);
                    }

                    // The new column's Id is used at once, so later rows naming the same column
                    // find it in columns and share that Id.
                    task.ColumnId = column.Id;
                }

                if (!string.IsNullOrWhiteSpace(st.Topic))
                {
                    Topic topic = topics.Find(delegate (Topic x) { return x.Name.CompareTo(st.Topic) == 0; });

                    if (topic == null)
                    {
                        topic = new Topic();
                        topic.Name = st.Topic;
                        topics.Add(topic);
                    }

                    task.TopicId = topic.Id;
                }

                if (!string.IsNullOrWhiteSpace(st.Person))
                {
                    // A person matches on either Name or Initials. For example, a row with "AB" is
                    // assigned to the person whose initials are "AB".
                    Person person = persons.Find(delegate (Person x) { return x.Name.CompareTo(st.Person) == 0 || x.Initials.CompareTo(st.Person) == 0; });

                    if (person == null)
                    {
                        person = new Person();
                        person.Name = st.Person;
                        persons.Add(person);
                    }

                    task.PersonId = person.Id;
                }

                // Missing priority defaults to Medium. Missing creation time defaults to now,
                // rounded to the minute.
                task.Priority = st.Priority == null ? TaskPriority.Medium : st.Priority.Value;
                task.Created = st.Created == null ? DateTime.Now.RoundMinutes() : st.Created.Value;

                if (st.Deadline.HasValue)
                {
                    task.HasDeadline = true;
                    task.Deadline = st.Deadline.Value;
                }

                // If a row has both Completed and Canceled, both flags are set, and the Canceled
                // time, assigned second, ends up in Completed.
                if (st.Completed.HasValue)
                {
                    task.Done = true;
                    task.Completed = st.Completed.Value;
                    // Imported completions are not attributed to any user.
                    task.CompletedBy = Guid.Empty;
                }

                if (st.Canceled.HasValue)
                {
                    task.Canceled = true;
                    task.Completed = st.Canceled.Value;
                    task.CompletedBy = Guid.Empty;
                }

                // Empty cells for these numeric fields become 0.
                task.Estimate = st.Estimate == null ? 0 : st.Estimate.Value;
                task.Points = st.Points == null ? 0 : st.Points.Value;
                task.Progress = st.Progress == null ? 0 : st.Progress.Value;

                if (!string.IsNullOrWhiteSpace(st.Tags))
                {
                    // The ';' separator matches the one the export writes between tag names.
                    string[] tagnames = st.Tags.Split(new char[] { ';' });

                    foreach (string tagname in tagnames)
                    {
                        Tag tag = tags.Find(delegate (Tag x) { return x.Name.CompareTo(tagname) == 0; });

                        if (tag == null)
                        {
                            tag = new Tag();
                            tag.Name = tagname;
                            tags.Add(tag);
                        }

                        task.Tags.Add(tag.Id);
                    }
                }

                task.Link = st.Link;

                tasks.Add(task);
                n++;
            }

            // The merged result is the board's tasks followed by the new ones, and it reaches the
            // caller through the Tasks property. A replace keeps only the imported tasks.
            if (merge)
            {
                _tasks = new List<Task>();
                _tasks.AddRange(_kanban.Tasks);
                _tasks.AddRange(tasks);
            }
            else
            {
                _tasks = tasks;
                _views = new BindingList<View>(new List<View>());
            }

            // The grids are bound to the old list objects, so BindData has to run after these
            // assignments to show the imported data.
            _columns = new BindingList<Column>(columns);
            _topics = new BindingList<Topic>(topics);
            _persons = new BindingList<Person>(persons);
            _tags = new BindingList<Tag>(tags);

            BindData();

            MessageBox.Show(this, n.ToString() + " task(s) are successfully imported." + "\n" + "Now you may need to setup columns, topics, persons and views.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// The grid reuses its editing control, so removing the handler before adding it keeps
        /// exactly one subscription however many edits begin.
        /// </summary>
        private void gridColumns_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            e.Control.PreviewKeyDown -= new PreviewKeyDownEventHandler(gridColumns_PreviewKeyDown);
            e.Control.PreviewKeyDown += new PreviewKeyDownEventHandler(gridColumns_PreviewKeyDown);
        }

        /// <summary>
        /// Escape first throws away the pending value and then leaves edit mode, so the cell keeps
        /// its old value. The same pattern is used for all six grids.
        /// </summary>
        private void gridColumns_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                gridColumns.CancelEdit();
                gridColumns.EndEdit();
            }
        }

        private void gridTopics_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            e.Control.PreviewKeyDown -= new PreviewKeyDownEventHandler(gridTopics_PreviewKeyDown);
            e.Control.PreviewKeyDown += new PreviewKeyDownEventHandler(gridTopics_PreviewKeyDown);
        }

        private void gridTopics_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                gridTopics.CancelEdit();
                gridTopics.EndEdit();
            }
        }

        private void gridPersons_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            e.Control.PreviewKeyDown -= new PreviewKeyDownEventHandler(gridPersons_PreviewKeyDown);
            e.Control.PreviewKeyDown += new PreviewKeyDownEventHandler(gridPersons_PreviewKeyDown);
        }

        private void gridPersons_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                gridPersons.CancelEdit();
                gridPersons.EndEdit();
            }
        }

        private void gridTags_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            e.Control.PreviewKeyDown -= new PreviewKeyDownEventHandler(gridTags_PreviewKeyDown);
            e.Control.PreviewKeyDown += new PreviewKeyDownEventHandler(gridTags_PreviewKeyDown);
        }

        private void gridTags_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                gridTags.CancelEdit();
                gridTags.EndEdit();
            }
        }

        private void gridViews_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            e.Control.PreviewKeyDown -= new PreviewKeyDownEventHandler(gridViews_PreviewKeyDown);
            e.Control.PreviewKeyDown += new PreviewKeyDownEventHandler(gridViews_PreviewKeyDown);
        }

        private void gridViews_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                gridViews.CancelEdit();
                gridViews.EndEdit();
            }
        }

        private void gridUsers_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            e.Control.PreviewKeyDown -= new PreviewKeyDownEventHandler(gridUsers_PreviewKeyDown);
            e.Control.PreviewKeyDown += new PreviewKeyDownEventHandler(gridUsers_PreviewKeyDown);
        }

        private void gridUsers_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                gridUsers.CancelEdit();
                gridUsers.EndEdit();
            }
        }

        private void buttonCreateSfx_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Executable files|*.exe";
            // The default file name is the caption edited in the cloned settings, or the product
            // name when the caption is blank.
            dialog.FileName = string.IsNullOrWhiteSpace(RoamingSettings.Caption) ? Application.ProductName : RoamingSettings.Caption;
            dialog.DefaultExt = "exe";

            if (dialog.ShowDialog() != DialogResult.OK) { return; }

            Cursor = Cursors.WaitCursor;
            var selfUpdate = new SelfUpdate();

            // The chosen path and the caption are handed to SelfUpdate.CreateSfx, and the wait
            // cursor is shown while it runs.
            selfUpdate.CreateSfx(dialog.FileName, RoamingSettings.Caption);

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// The shape of one CSV row. Its property names become the header the export writes and the
        /// import expects. Nullable fields read empty cells as null, which ImportTasks turns into
        /// defaults: Medium priority, the current time, or 0.
        /// </summary>
        private class SimpleTask
        {
            public string Task { get; set; }
            public string Topic { get; set; }
            public string Column { get; set; }
            public string Person { get; set; }
            public TaskPriority? Priority { get; set; }
            public DateTime? Created { get; set; }
            public DateTime? Deadline { get; set; }
            public DateTime? Completed { get; set; }
            public DateTime? Canceled { get; set; }
            public double? Estimate { get; set; }
            public uint? Points { get; set; }
            public uint? Progress { get; set; }
            public string Tags { get; set; }
            public string Link { get; set; }

            public SimpleTask()
            {
            }

            /// <summary>
            /// Builds an export row, turning Ids into names through Kanban.Instance. A column,
            /// topic or person that cannot be found becomes an empty string, which the import
            /// treats as not set.
            /// </summary>
            public SimpleTask(Task task)
            {
                Kanban kanban = Kanban.Instance;
                Task = task.Text;

                Column column = kanban.GetColumn(task.ColumnId);
                Column = column != null ? column.Name : string.Empty;
                Created = task.Created;

                // Deadline, Completed and Canceled stay null unless the matching flag is set, so
                // their cells are written empty.
                if (task.HasDeadline)
                {
                    Deadline = task.Deadline;
                }

                if (task.Done)
                {
                    Completed = task.Completed;
                }

                if (task.Canceled)
                {
                    // A canceled task has no separate cancel time, so the Completed timestamp is
                    // exported under Canceled. The import writes it back into Completed.
                    Canceled = task.Completed;
                }

                Priority = task.Priority;

                Topic topic = kanban.GetTopic(task.TopicId);
                Topic = topic != null ? topic.Name : string.Empty;

                Person person = kanban.GetPerson(task.PersonId);
                Person = person != null ? person.Name : string.Empty;

                Estimate = task.Estimate;
                Points = task.Points;
                Progress = task.Progress;

                StringBuilder tagNames = new StringBuilder();

                for (int i = 0; i < task.Tags.Count; i++)
                {
                    // Tag Ids that no longer resolve are skipped.
                    Tag tag = kanban.GetTag(task.Tags[i]);

                    if (tag != null)
                    {
                        tagNames.Append(tag.Name);

                        // A separator is added after every tag except the last, for example
                        // "ui;bug": ';' is what the import splits on.
                        if (i < task.Tags.Count - 1)
                        {
                            tagNames.Append(';');
                        }
                    }
                }

                Tags = tagNames.ToString();
                Link = task.Link;
            }
        }
    }
}

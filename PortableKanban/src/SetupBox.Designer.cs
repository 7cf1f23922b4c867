namespace PortableKanban
{
    partial class SetupBox
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupBox));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageOptions = new System.Windows.Forms.TabPage();
            this.settingsPropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.tabPageColumns = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.gridColumns = new System.Windows.Forms.DataGridView();
            this.bindingNavigatorColumns = new System.Windows.Forms.BindingNavigator(this.components);
            this.buttonAddColumn = new System.Windows.Forms.ToolStripButton();
            this.buttonDeleteColumn = new System.Windows.Forms.ToolStripButton();
            this.buttonEditColumn = new System.Windows.Forms.ToolStripButton();
            this.buttonMoveUpColumn = new System.Windows.Forms.ToolStripButton();
            this.buttonMoveDownColumn = new System.Windows.Forms.ToolStripButton();
            this.helpColumns = new System.Windows.Forms.TextBox();
            this.tabPageTopics = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.helpTopics = new System.Windows.Forms.TextBox();
            this.bindingNavigatorTopics = new System.Windows.Forms.BindingNavigator(this.components);
            this.buttonAddTopic = new System.Windows.Forms.ToolStripButton();
            this.buttonEditTopic = new System.Windows.Forms.ToolStripButton();
            this.buttonDeleteTopic = new System.Windows.Forms.ToolStripButton();
            this.gridTopics = new System.Windows.Forms.DataGridView();
            this.tabPagePersons = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.helpPersons = new System.Windows.Forms.TextBox();
            this.bindingNavigatorPersons = new System.Windows.Forms.BindingNavigator(this.components);
            this.buttonAddPerson = new System.Windows.Forms.ToolStripButton();
            this.buttonEditPerson = new System.Windows.Forms.ToolStripButton();
            this.buttonDeletePerson = new System.Windows.Forms.ToolStripButton();
            this.buttonCopyFromUsers = new System.Windows.Forms.ToolStripButton();
            this.gridPersons = new System.Windows.Forms.DataGridView();
            this.tabPageTags = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.helpTags = new System.Windows.Forms.TextBox();
            this.bindingNavigatorTags = new System.Windows.Forms.BindingNavigator(this.components);
            this.buttonAddTag = new System.Windows.Forms.ToolStripButton();
            this.buttonDeleteTag = new System.Windows.Forms.ToolStripButton();
            this.buttonEditTag = new System.Windows.Forms.ToolStripButton();
            this.gridTags = new System.Windows.Forms.DataGridView();
            this.tabPageViews = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.gridViews = new System.Windows.Forms.DataGridView();
            this.bindingNavigatorViews = new System.Windows.Forms.BindingNavigator(this.components);
            this.buttonAddView = new System.Windows.Forms.ToolStripButton();
            this.buttonEditView = new System.Windows.Forms.ToolStripButton();
            this.buttonDeleteView = new System.Windows.Forms.ToolStripButton();
            this.buttonMoveUpView = new System.Windows.Forms.ToolStripButton();
            this.buttonMoveDownView = new System.Windows.Forms.ToolStripButton();
            this.helpViews = new System.Windows.Forms.TextBox();
            this.tabPageUsers = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel9 = new System.Windows.Forms.TableLayoutPanel();
            this.helpUsers = new System.Windows.Forms.TextBox();
            this.bindingNavigatorUsers = new System.Windows.Forms.BindingNavigator(this.components);
            this.buttonAddUser = new System.Windows.Forms.ToolStripButton();
            this.buttonDeleteUser = new System.Windows.Forms.ToolStripButton();
            this.buttonEditUser = new System.Windows.Forms.ToolStripButton();
            this.buttonCopyFromPersons = new System.Windows.Forms.ToolStripButton();
            this.gridUsers = new System.Windows.Forms.DataGridView();
            this.tabPageImport = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.helpImport = new System.Windows.Forms.TextBox();
            this.buttonImport = new System.Windows.Forms.Button();
            this.buttonSelect = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.gridPreview = new System.Windows.Forms.DataGridView();
            this.sourceFilePathLabel = new PathLabel();
            this.checkBoxMergeData = new System.Windows.Forms.CheckBox();
            this.tabPageExport = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            this.buttonExportData = new System.Windows.Forms.Button();
            this.buttonConsCheck = new System.Windows.Forms.Button();
            this.buttonBackupData = new System.Windows.Forms.Button();
            this.buttonRestoreData = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.buttonCreateSfx = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.miniToolStrip = new System.Windows.Forms.BindingNavigator(this.components);
            this.tableLayoutPanel7.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageOptions.SuspendLayout();
            this.tabPageColumns.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigatorColumns)).BeginInit();
            this.bindingNavigatorColumns.SuspendLayout();
            this.tabPageTopics.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigatorTopics)).BeginInit();
            this.bindingNavigatorTopics.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridTopics)).BeginInit();
            this.tabPagePersons.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigatorPersons)).BeginInit();
            this.bindingNavigatorPersons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridPersons)).BeginInit();
            this.tabPageTags.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigatorTags)).BeginInit();
            this.bindingNavigatorTags.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridTags)).BeginInit();
            this.tabPageViews.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridViews)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigatorViews)).BeginInit();
            this.bindingNavigatorViews.SuspendLayout();
            this.tabPageUsers.SuspendLayout();
            this.tableLayoutPanel9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigatorUsers)).BeginInit();
            this.bindingNavigatorUsers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridUsers)).BeginInit();
            this.tabPageImport.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridPreview)).BeginInit();
            this.tabPageExport.SuspendLayout();
            this.tableLayoutPanel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.miniToolStrip)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.AutoSize = true;
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(480, 411);
            this.buttonOk.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(87, 27);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.AutoSize = true;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(573, 411);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(6, 6, 0, 0);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(87, 27);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel7
            // 
            this.tableLayoutPanel7.ColumnCount = 2;
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel7.Controls.Add(this.buttonCancel, 1, 1);
            this.tableLayoutPanel7.Controls.Add(this.tabControl1, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.buttonOk, 0, 1);
            this.tableLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel7.Location = new System.Drawing.Point(12, 12);
            this.tableLayoutPanel7.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.RowCount = 2;
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel7.Size = new System.Drawing.Size(660, 438);
            this.tableLayoutPanel7.TabIndex = 3;
            this.tableLayoutPanel7.SetColumnSpan(this.tabControl1, 2);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageOptions);
            this.tabControl1.Controls.Add(this.tabPageColumns);
            this.tabControl1.Controls.Add(this.tabPageTopics);
            this.tabControl1.Controls.Add(this.tabPagePersons);
            this.tabControl1.Controls.Add(this.tabPageTags);
            this.tabControl1.Controls.Add(this.tabPageViews);
            this.tabControl1.Controls.Add(this.tabPageUsers);
            this.tabControl1.Controls.Add(this.tabPageImport);
            this.tabControl1.Controls.Add(this.tabPageExport);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(660, 405);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPageOptions
            // 
            this.tabPageOptions.Controls.Add(this.settingsPropertyGrid);
            this.tabPageOptions.Location = new System.Drawing.Point(4, 24);
            this.tabPageOptions.Name = "tabPageOptions";
            this.tabPageOptions.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageOptions.Size = new System.Drawing.Size(652, 377);
            this.tabPageOptions.TabIndex = 3;
            this.tabPageOptions.Text = "Options";
            this.tabPageOptions.UseVisualStyleBackColor = true;
            // 
            // settingsPropertyGrid
            // 
            this.settingsPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.settingsPropertyGrid.Location = new System.Drawing.Point(3, 3);
            this.settingsPropertyGrid.Name = "settingsPropertyGrid";
            this.settingsPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.settingsPropertyGrid.Size = new System.Drawing.Size(646, 371);
            this.settingsPropertyGrid.TabIndex = 0;
            this.settingsPropertyGrid.ToolbarVisible = false;
            // 
            // tabPageColumns
            // 
            this.tabPageColumns.Controls.Add(this.tableLayoutPanel1);
            this.tabPageColumns.Location = new System.Drawing.Point(4, 24);
            this.tabPageColumns.Name = "tabPageColumns";
            this.tabPageColumns.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageColumns.Size = new System.Drawing.Size(652, 377);
            this.tabPageColumns.TabIndex = 0;
            this.tabPageColumns.Text = "Columns";
            this.tabPageColumns.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.gridColumns, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.bindingNavigatorColumns, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.helpColumns, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(646, 371);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // gridColumns
            // 
            this.gridColumns.AllowUserToAddRows = false;
            this.gridColumns.AllowUserToResizeRows = false;
            this.gridColumns.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridColumns.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gridColumns.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridColumns.Location = new System.Drawing.Point(3, 28);
            this.gridColumns.MultiSelect = false;
            this.gridColumns.Name = "gridColumns";
            this.gridColumns.Size = new System.Drawing.Size(640, 253);
            this.gridColumns.TabIndex = 0;
            this.gridColumns.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridColumns_CellContentClick);
            this.gridColumns.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.gridColumns_CellFormatting);
            this.gridColumns.CurrentCellDirtyStateChanged += new System.EventHandler(this.gridColumns_CurrentCellDirtyStateChanged);
            this.gridColumns.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.gridColumns_DataError);
            this.gridColumns.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.gridColumns_EditingControlShowing);
            this.gridColumns.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridColumns_RowEnter);
            this.gridColumns.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.gridColumns_RowValidating);
            this.gridColumns.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.gridColumns_PreviewKeyDown);
            // 
            // bindingNavigatorColumns
            // 
            this.bindingNavigatorColumns.AddNewItem = this.buttonAddColumn;
            this.bindingNavigatorColumns.CountItem = null;
            this.bindingNavigatorColumns.DeleteItem = this.buttonDeleteColumn;
            this.bindingNavigatorColumns.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.bindingNavigatorColumns.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonAddColumn,
            this.buttonEditColumn,
            this.buttonDeleteColumn,
            this.buttonMoveUpColumn,
            this.buttonMoveDownColumn});
            this.bindingNavigatorColumns.Location = new System.Drawing.Point(0, 0);
            this.bindingNavigatorColumns.MoveFirstItem = null;
            this.bindingNavigatorColumns.MoveLastItem = null;
            this.bindingNavigatorColumns.MoveNextItem = null;
            this.bindingNavigatorColumns.MovePreviousItem = null;
            this.bindingNavigatorColumns.Name = "bindingNavigatorColumns";
            this.bindingNavigatorColumns.PositionItem = null;
            this.bindingNavigatorColumns.Size = new System.Drawing.Size(646, 25);
            this.bindingNavigatorColumns.TabIndex = 1;
            this.bindingNavigatorColumns.Text = "Columns Navigator";
            // 
            // buttonAddColumn
            // 
            this.buttonAddColumn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonAddColumn.Image = ((System.Drawing.Image)(resources.GetObject("buttonAddColumn.Image")));
            this.buttonAddColumn.Name = "buttonAddColumn";
            this.buttonAddColumn.RightToLeftAutoMirrorImage = true;
            this.buttonAddColumn.Size = new System.Drawing.Size(23, 22);
            this.buttonAddColumn.Text = "Add";
            this.buttonAddColumn.ToolTipText = "Add";
            // 
            // buttonDeleteColumn
            // 
            this.buttonDeleteColumn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonDeleteColumn.Image = ((System.Drawing.Image)(resources.GetObject("buttonDeleteColumn.Image")));
            this.buttonDeleteColumn.Name = "buttonDeleteColumn";
            this.buttonDeleteColumn.RightToLeftAutoMirrorImage = true;
            this.buttonDeleteColumn.Size = new System.Drawing.Size(23, 22);
            this.buttonDeleteColumn.Text = "Delete";
            this.buttonDeleteColumn.ToolTipText = "Delete";
            this.buttonDeleteColumn.Click += new System.EventHandler(this.buttonDeleteColumn_Click);
            // 
            // buttonEditColumn
            // 
            this.buttonEditColumn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonEditColumn.Image = global::PortableKanban.Properties.Resources.Edit;
            this.buttonEditColumn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonEditColumn.Name = "buttonEditColumn";
            this.buttonEditColumn.Size = new System.Drawing.Size(23, 22);
            this.buttonEditColumn.Text = "Edit";
            this.buttonEditColumn.ToolTipText = "Edit (F2)";
            this.buttonEditColumn.Click += new System.EventHandler(this.buttonEditColumn_Click);
            // 
            // buttonMoveUpColumn
            // 
            this.buttonMoveUpColumn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonMoveUpColumn.Image = global::PortableKanban.Properties.Resources.MoveUp;
            this.buttonMoveUpColumn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonMoveUpColumn.Name = "buttonMoveUpColumn";
            this.buttonMoveUpColumn.Size = new System.Drawing.Size(23, 22);
            this.buttonMoveUpColumn.Text = "Move Up";
            this.buttonMoveUpColumn.ToolTipText = "Move Up";
            this.buttonMoveUpColumn.Click += new System.EventHandler(this.buttonMoveUpColumn_Click);
            // 
            // buttonMoveDownColumn
            // 
            this.buttonMoveDownColumn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonMoveDownColumn.Image = global::PortableKanban.Properties.Resources.MoveDown;
            this.buttonMoveDownColumn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonMoveDownColumn.Name = "buttonMoveDownColumn";
            this.buttonMoveDownColumn.Size = new System.Drawing.Size(23, 22);
            this.buttonMoveDownColumn.Text = "Move Down";
            this.buttonMoveDownColumn.Click += new System.EventHandler(this.buttonMoveDownColumn_Click);
            // 
            // helpColumns
            // 
            this.helpColumns.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.helpColumns.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.helpColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpColumns.ForeColor = System.Drawing.SystemColors.ControlText;
            this.helpColumns.Location = new System.Drawing.Point(3, 287);
            this.helpColumns.Multiline = true;
            this.helpColumns.Name = "helpColumns";
            this.helpColumns.ReadOnly = true;
            this.helpColumns.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.helpColumns.Size = new System.Drawing.Size(640, 81);
            this.helpColumns.TabIndex = 2;
            // 
            // tabPageTopics
            // 
            this.tabPageTopics.Controls.Add(this.tableLayoutPanel2);
            this.tabPageTopics.Location = new System.Drawing.Point(4, 24);
            this.tabPageTopics.Name = "tabPageTopics";
            this.tabPageTopics.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageTopics.Size = new System.Drawing.Size(652, 377);
            this.tabPageTopics.TabIndex = 1;
            this.tabPageTopics.Text = "Topics";
            this.tabPageTopics.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.helpTopics, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.bindingNavigatorTopics, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.gridTopics, 0, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(646, 371);
            this.tableLayoutPanel2.TabIndex = 4;
            // 
            // helpTopics
            // 
            this.helpTopics.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.helpTopics.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.helpTopics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopics.ForeColor = System.Drawing.SystemColors.ControlText;
            this.helpTopics.Location = new System.Drawing.Point(3, 287);
            this.helpTopics.Multiline = true;
            this.helpTopics.Name = "helpTopics";
            this.helpTopics.ReadOnly = true;
            this.helpTopics.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.helpTopics.Size = new System.Drawing.Size(640, 81);
            this.helpTopics.TabIndex = 3;
            // 
            // bindingNavigatorTopics
            // 
            this.bindingNavigatorTopics.AddNewItem = this.buttonAddTopic;
            this.bindingNavigatorTopics.CountItem = null;
            this.bindingNavigatorTopics.DeleteItem = null;
            this.bindingNavigatorTopics.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.bindingNavigatorTopics.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonAddTopic,
            this.buttonEditTopic,
            this.buttonDeleteTopic});
            this.bindingNavigatorTopics.Location = new System.Drawing.Point(0, 0);
            this.bindingNavigatorTopics.MoveFirstItem = null;
            this.bindingNavigatorTopics.MoveLastItem = null;
            this.bindingNavigatorTopics.MoveNextItem = null;
            this.bindingNavigatorTopics.MovePreviousItem = null;
            this.bindingNavigatorTopics.Name = "bindingNavigatorTopics";
            this.bindingNavigatorTopics.PositionItem = null;
            this.bindingNavigatorTopics.Size = new System.Drawing.Size(646, 25);
            this.bindingNavigatorTopics.TabIndex = 2;
            this.bindingNavigatorTopics.Text = "Topics Navigator";
            // 
            // buttonAddTopic
            // 
            this.buttonAddTopic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonAddTopic.Image = ((System.Drawing.Image)(resources.GetObject("buttonAddTopic.Image")));
            this.buttonAddTopic.Name = "buttonAddTopic";
            this.buttonAddTopic.RightToLeftAutoMirrorImage = true;
            this.buttonAddTopic.Size = new System.Drawing.Size(23, 22);
            this.buttonAddTopic.Text = "Add";
            this.buttonAddTopic.ToolTipText = "Add";
            // 
            // buttonEditTopic
            // 
            this.buttonEditTopic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonEditTopic.Image = global::PortableKanban.Properties.Resources.Edit;
            this.buttonEditTopic.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonEditTopic.Name = "buttonEditTopic";
            this.buttonEditTopic.Size = new System.Drawing.Size(23, 22);
            this.buttonEditTopic.Text = "Edit";
            this.buttonEditTopic.ToolTipText = "Edit (F2)";
            this.buttonEditTopic.Click += new System.EventHandler(this.buttonEditTopic_Click);
            // 
            // buttonDeleteTopic
            // 
            this.buttonDeleteTopic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonDeleteTopic.Image = ((System.Drawing.Image)(resources.GetObject("buttonDeleteTopic.Image")));
            this.buttonDeleteTopic.Name = "buttonDeleteTopic";
            this.buttonDeleteTopic.RightToLeftAutoMirrorImage = true;
            this.buttonDeleteTopic.Size = new System.Drawing.Size(23, 22);
            this.buttonDeleteTopic.Text = "Delete";
            this.buttonDeleteTopic.ToolTipText = "Delete";
            this.buttonDeleteTopic.Click += new System.EventHandler(this.buttonDeleteTopic_Click);
            // 
            // gridTopics
            // 
            this.gridTopics.AllowUserToAddRows = false;
            this.gridTopics.AllowUserToResizeRows = false;
            this.gridTopics.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridTopics.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.gridTopics.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridTopics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridTopics.Location = new System.Drawing.Point(3, 28);
            this.gridTopics.MultiSelect = false;
            this.gridTopics.Name = "gridTopics";
            this.gridTopics.Size = new System.Drawing.Size(640, 253);
            this.gridTopics.TabIndex = 1;
            this.gridTopics.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridTopics_CellContentClick);
            this.gridTopics.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.gridTopics_DataError);
            this.gridTopics.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.gridTopics_EditingControlShowing);
            this.gridTopics.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridTopics_RowEnter);
            this.gridTopics.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.gridTopics_RowValidating);
            this.gridTopics.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.gridTopics_PreviewKeyDown);
            // 
            // tabPagePersons
            // 
            this.tabPagePersons.Controls.Add(this.tableLayoutPanel3);
            this.tabPagePersons.Location = new System.Drawing.Point(4, 24);
            this.tabPagePersons.Name = "tabPagePersons";
            this.tabPagePersons.Padding = new System.Windows.Forms.Padding(3);
            this.tabPagePersons.Size = new System.Drawing.Size(652, 377);
            this.tabPagePersons.TabIndex = 2;
            this.tabPagePersons.Text = "Persons/Groups";
            this.tabPagePersons.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.helpPersons, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.bindingNavigatorPersons, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.gridPersons, 0, 1);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 3;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(646, 371);
            this.tableLayoutPanel3.TabIndex = 5;
            // 
            // helpPersons
            // 
            this.helpPersons.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.helpPersons.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.helpPersons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpPersons.ForeColor = System.Drawing.SystemColors.ControlText;
            this.helpPersons.Location = new System.Drawing.Point(3, 287);
            this.helpPersons.Multiline = true;
            this.helpPersons.Name = "helpPersons";
            this.helpPersons.ReadOnly = true;
            this.helpPersons.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.helpPersons.Size = new System.Drawing.Size(640, 81);
            this.helpPersons.TabIndex = 4;
            // 
            // bindingNavigatorPersons
            // 
            this.bindingNavigatorPersons.AddNewItem = this.buttonAddPerson;
            this.bindingNavigatorPersons.CountItem = null;
            this.bindingNavigatorPersons.DeleteItem = null;
            this.bindingNavigatorPersons.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.bindingNavigatorPersons.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonAddPerson,
            this.buttonEditPerson,
            this.buttonDeletePerson,
            this.buttonCopyFromUsers});
            this.bindingNavigatorPersons.Location = new System.Drawing.Point(0, 0);
            this.bindingNavigatorPersons.MoveFirstItem = null;
            this.bindingNavigatorPersons.MoveLastItem = null;
            this.bindingNavigatorPersons.MoveNextItem = null;
            this.bindingNavigatorPersons.MovePreviousItem = null;
            this.bindingNavigatorPersons.Name = "bindingNavigatorPersons";
            this.bindingNavigatorPersons.PositionItem = null;
            this.bindingNavigatorPersons.Size = new System.Drawing.Size(646, 25);
            this.bindingNavigatorPersons.TabIndex = 3;
            this.bindingNavigatorPersons.Text = "Persons Navigator";
            // 
            // buttonAddPerson
            // 
            this.buttonAddPerson.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonAddPerson.Image = ((System.Drawing.Image)(resources.GetObject("buttonAddPerson.Image")));
            this.buttonAddPerson.Name = "buttonAddPerson";
            this.buttonAddPerson.RightToLeftAutoMirrorImage = true;
            this.buttonAddPerson.Size = new System.Drawing.Size(23, 22);
            this.buttonAddPerson.Text = "Add";
            this.buttonAddPerson.ToolTipText = "Add";
            // 
            // buttonEditPerson
            // 
            this.buttonEditPerson.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonEditPerson.Image = global::PortableKanban.Properties.Resources.Edit;
            this.buttonEditPerson.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonEditPerson.Name = "buttonEditPerson";
            this.buttonEditPerson.Size = new System.Drawing.Size(23, 22);
            this.buttonEditPerson.Text = "Edit";
            this.buttonEditPerson.ToolTipText = "Edit (F2)";
            this.buttonEditPerson.Click += new System.EventHandler(this.buttonEditPerson_Click);
            // 
            // buttonDeletePerson
            // 
            this.buttonDeletePerson.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonDeletePerson.Image = ((System.Drawing.Image)(resources.GetObject("buttonDeletePerson.Image")));
            this.buttonDeletePerson.Name = "buttonDeletePerson";
            this.buttonDeletePerson.RightToLeftAutoMirrorImage = true;
            this.buttonDeletePerson.Size = new System.Drawing.Size(23, 22);
            this.buttonDeletePerson.Text = "Delete";
            this.buttonDeletePerson.ToolTipText = "Delete";
            this.buttonDeletePerson.Click += new System.EventHandler(this.buttonDeletePerson_Click);
            // 
            // buttonCopyFromUsers
            // 
            this.buttonCopyFromUsers.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.buttonCopyFromUsers.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.buttonCopyFromUsers.Image = ((System.Drawing.Image)(resources.GetObject("buttonCopyFromUsers.Image")));
            this.buttonCopyFromUsers.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonCopyFromUsers.Name = "buttonCopyFromUsers";
            this.buttonCopyFromUsers.Size = new System.Drawing.Size(99, 22);
            this.buttonCopyFromUsers.Text = "Copy from Users";
            this.buttonCopyFromUsers.ToolTipText = "Copy/update from Users";
            this.buttonCopyFromUsers.Click += new System.EventHandler(this.buttonCopyFromUsers_Click);
            // 
            // gridPersons
            // 
            this.gridPersons.AllowUserToAddRows = false;
            this.gridPersons.AllowUserToResizeRows = false;
            this.gridPersons.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridPersons.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gridPersons.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridPersons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridPersons.Location = new System.Drawing.Point(3, 28);
            this.gridPersons.MultiSelect = false;
            this.gridPersons.Name = "gridPersons";
            this.gridPersons.Size = new System.Drawing.Size(640, 253);
            this.gridPersons.TabIndex = 1;
            this.gridPersons.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridPersons_CellContentClick);
            this.gridPersons.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.gridPersons_CellFormatting);
            this.gridPersons.CurrentCellDirtyStateChanged += new System.EventHandler(this.gridPersons_CurrentCellDirtyStateChanged);
            this.gridPersons.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.gridPersons_DataError);
            this.gridPersons.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.gridPersons_EditingControlShowing);
            this.gridPersons.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridPersons_RowEnter);
            this.gridPersons.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.gridPersons_RowValidating);
            this.gridPersons.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.gridPersons_PreviewKeyDown);
            // 
            // tabPageTags
            // 
            this.tabPageTags.Controls.Add(this.tableLayoutPanel4);
            this.tabPageTags.Location = new System.Drawing.Point(4, 24);
            this.tabPageTags.Name = "tabPageTags";
            this.tabPageTags.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageTags.Size = new System.Drawing.Size(652, 377);
            this.tabPageTags.TabIndex = 6;
            this.tabPageTags.Text = "Tags";
            this.tabPageTags.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 1;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Controls.Add(this.helpTags, 0, 2);
            this.tableLayoutPanel4.Controls.Add(this.bindingNavigatorTags, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.gridTags, 0, 1);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 3;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(646, 371);
            this.tableLayoutPanel4.TabIndex = 5;
            // 
            // helpTags
            // 
            this.helpTags.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.helpTags.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.helpTags.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTags.ForeColor = System.Drawing.SystemColors.ControlText;
            this.helpTags.Location = new System.Drawing.Point(3, 287);
            this.helpTags.Multiline = true;
            this.helpTags.Name = "helpTags";
            this.helpTags.ReadOnly = true;
            this.helpTags.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.helpTags.Size = new System.Drawing.Size(640, 81);
            this.helpTags.TabIndex = 4;
            // 
            // bindingNavigatorTags
            // 
            this.bindingNavigatorTags.AddNewItem = this.buttonAddTag;
            this.bindingNavigatorTags.CountItem = null;
            this.bindingNavigatorTags.DeleteItem = this.buttonDeleteTag;
            this.bindingNavigatorTags.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.bindingNavigatorTags.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonAddTag,
            this.buttonEditTag,
            this.buttonDeleteTag});
            this.bindingNavigatorTags.Location = new System.Drawing.Point(0, 0);
            this.bindingNavigatorTags.MoveFirstItem = null;
            this.bindingNavigatorTags.MoveLastItem = null;
            this.bindingNavigatorTags.MoveNextItem = null;
            this.bindingNavigatorTags.MovePreviousItem = null;
            this.bindingNavigatorTags.Name = "bindingNavigatorTags";
            this.bindingNavigatorTags.PositionItem = null;
            this.bindingNavigatorTags.Size = new System.Drawing.Size(646, 25);
            this.bindingNavigatorTags.TabIndex = 2;
            this.bindingNavigatorTags.Text = "Tags Navigator";
            // 
            // buttonAddTag
            // 
            this.buttonAddTag.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonAddTag.Image = ((System.Drawing.Image)(resources.GetObject("buttonAddTag.Image")));
            this.buttonAddTag.Name = "buttonAddTag";
            this.buttonAddTag.RightToLeftAutoMirrorImage = true;
            this.buttonAddTag.Size = new System.Drawing.Size(23, 22);
            this.buttonAddTag.Text = "Add";
            this.buttonAddTag.ToolTipText = "Add";
            // 
            // buttonDeleteTag
            // 
            this.buttonDeleteTag.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonDeleteTag.Image = ((System.Drawing.Image)(resources.GetObject("buttonDeleteTag.Image")));
            this.buttonDeleteTag.Name = "buttonDeleteTag";
            this.buttonDeleteTag.RightToLeftAutoMirrorImage = true;
            this.buttonDeleteTag.Size = new System.Drawing.Size(23, 22);
            this.buttonDeleteTag.Text = "Delete";
            this.buttonDeleteTag.ToolTipText = "Delete";
            this.buttonDeleteTag.Click += new System.EventHandler(this.buttonDeleteTag_Click);
            // 
            // buttonEditTag
            // 
            this.buttonEditTag.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonEditTag.Image = global::PortableKanban.Properties.Resources.Edit;
            this.buttonEditTag.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonEditTag.Name = "buttonEditTag";
            this.buttonEditTag.Size = new System.Drawing.Size(23, 22);
            this.buttonEditTag.Text = "Edit";
            this.buttonEditTag.ToolTipText = "Edit (F2)";
            this.buttonEditTag.Click += new System.EventHandler(this.buttonEditTag_Click);
            // 
            // gridTags
            // 
            this.gridTags.AllowUserToAddRows = false;
            this.gridTags.AllowUserToResizeRows = false;
            this.gridTags.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridTags.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.gridTags.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridTags.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridTags.Location = new System.Drawing.Point(3, 28);
            this.gridTags.MultiSelect = false;
            this.gridTags.Name = "gridTags";
            this.gridTags.Size = new System.Drawing.Size(640, 253);
            this.gridTags.TabIndex = 3;
            this.gridTags.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridTags_CellContentClick);
            this.gridTags.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.gridTags_DataError);
            this.gridTags.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.gridTags_EditingControlShowing);
            this.gridTags.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridTags_RowEnter);
            this.gridTags.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.gridTags_RowValidating);
            this.gridTags.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.gridTags_PreviewKeyDown);
            // 
            // tabPageViews
            // 
            this.tabPageViews.Controls.Add(this.tableLayoutPanel5);
            this.tabPageViews.Location = new System.Drawing.Point(4, 24);
            this.tabPageViews.Name = "tabPageViews";
            this.tabPageViews.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageViews.Size = new System.Drawing.Size(652, 377);
            this.tabPageViews.TabIndex = 4;
            this.tabPageViews.Text = "Views";
            this.tabPageViews.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 1;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.Controls.Add(this.gridViews, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.bindingNavigatorViews, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.helpViews, 0, 2);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 3;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(646, 371);
            this.tableLayoutPanel5.TabIndex = 7;
            // 
            // gridViews
            // 
            this.gridViews.AllowUserToAddRows = false;
            this.gridViews.AllowUserToResizeRows = false;
            this.gridViews.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridViews.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.gridViews.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridViews.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridViews.Location = new System.Drawing.Point(3, 28);
            this.gridViews.MultiSelect = false;
            this.gridViews.Name = "gridViews";
            this.gridViews.Size = new System.Drawing.Size(640, 253);
            this.gridViews.TabIndex = 5;
            this.gridViews.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridViews_CellContentClick);
            this.gridViews.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.gridViews_CellFormatting);
            this.gridViews.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.gridViews_DataError);
            this.gridViews.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.gridViews_EditingControlShowing);
            this.gridViews.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridViews_RowEnter);
            this.gridViews.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.gridViews_RowValidating);
            this.gridViews.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.gridViews_PreviewKeyDown);
            // 
            // bindingNavigatorViews
            // 
            this.bindingNavigatorViews.AddNewItem = this.buttonAddView;
            this.bindingNavigatorViews.CountItem = null;
            this.bindingNavigatorViews.DeleteItem = null;
            this.bindingNavigatorViews.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.bindingNavigatorViews.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonAddView,
            this.buttonEditView,
            this.buttonDeleteView,
            this.buttonMoveUpView,
            this.buttonMoveDownView});
            this.bindingNavigatorViews.Location = new System.Drawing.Point(0, 0);
            this.bindingNavigatorViews.MoveFirstItem = null;
            this.bindingNavigatorViews.MoveLastItem = null;
            this.bindingNavigatorViews.MoveNextItem = null;
            this.bindingNavigatorViews.MovePreviousItem = null;
            this.bindingNavigatorViews.Name = "bindingNavigatorViews";
            this.bindingNavigatorViews.PositionItem = null;
            this.bindingNavigatorViews.Size = new System.Drawing.Size(646, 25);
            this.bindingNavigatorViews.TabIndex = 4;
            this.bindingNavigatorViews.Text = "Views Navigator";
            // 
            // buttonAddView
            // 
            this.buttonAddView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonAddView.Image = ((System.Drawing.Image)(resources.GetObject("buttonAddView.Image")));
            this.buttonAddView.Name = "buttonAddView";
            this.buttonAddView.RightToLeftAutoMirrorImage = true;
            this.buttonAddView.Size = new System.Drawing.Size(23, 22);
            this.buttonAddView.Text = "Add";
            this.buttonAddView.ToolTipText = "Add";
            // 
            // buttonEditView
            // 
            this.buttonEditView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonEditView.Image = global::PortableKanban.Properties.Resources.Edit;
            this.buttonEditView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonEditView.Name = "buttonEditView";
            this.buttonEditView.Size = new System.Drawing.Size(23, 22);
            this.buttonEditView.Text = "Edit";
            this.buttonEditView.ToolTipText = "Edit (F2)";
            this.buttonEditView.Click += new System.EventHandler(this.buttonEditView_Click);
            // 
            // buttonDeleteView
            // 
            this.buttonDeleteView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonDeleteView.Image = ((System.Drawing.Image)(resources.GetObject("buttonDeleteView.Image")));
            this.buttonDeleteView.Name = "buttonDeleteView";
            this.buttonDeleteView.RightToLeftAutoMirrorImage = true;
            this.buttonDeleteView.Size = new System.Drawing.Size(23, 22);
            this.buttonDeleteView.Text = "Delete";
            this.buttonDeleteView.ToolTipText = "Delete";
            this.buttonDeleteView.Click += new System.EventHandler(this.buttonDeleteView_Click);
            // 
            // buttonMoveUpView
            // 
            this.buttonMoveUpView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonMoveUpView.Image = global::PortableKanban.Properties.Resources.MoveUp;
            this.buttonMoveUpView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonMoveUpView.Name = "buttonMoveUpView";
            this.buttonMoveUpView.Size = new System.Drawing.Size(23, 22);
            this.buttonMoveUpView.Text = "Move Up";
            this.buttonMoveUpView.ToolTipText = "Move Up";
            this.buttonMoveUpView.Click += new System.EventHandler(this.buttonMoveUpView_Click);
            // 
            // buttonMoveDownView
            // 
            this.buttonMoveDownView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonMoveDownView.Image = global::PortableKanban.Properties.Resources.MoveDown;
            this.buttonMoveDownView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonMoveDownView.Name = "buttonMoveDownView";
            this.buttonMoveDownView.Size = new System.Drawing.Size(23, 22);
            this.buttonMoveDownView.Text = "Move Down";
            this.buttonMoveDownView.Click += new System.EventHandler(this.buttonMoveDownView_Click);
            // 
            // helpViews
            // 
            this.helpViews.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.helpViews.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.helpViews.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpViews.ForeColor = System.Drawing.SystemColors.ControlText;
            this.helpViews.Location = new System.Drawing.Point(3, 287);
            this.helpViews.Multiline = true;
            this.helpViews.Name = "helpViews";
            this.helpViews.ReadOnly = true;
            this.helpViews.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.helpViews.Size = new System.Drawing.Size(640, 81);
            this.helpViews.TabIndex = 6;
            // 
            // tabPageUsers
            // 
            this.tabPageUsers.Controls.Add(this.tableLayoutPanel9);
            this.tabPageUsers.Location = new System.Drawing.Point(4, 24);
            this.tabPageUsers.Name = "tabPageUsers";
            this.tabPageUsers.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageUsers.Size = new System.Drawing.Size(652, 377);
            this.tabPageUsers.TabIndex = 8;
            this.tabPageUsers.Text = "Users";
            this.tabPageUsers.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel9
            // 
            this.tableLayoutPanel9.ColumnCount = 1;
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel9.Controls.Add(this.helpUsers, 0, 2);
            this.tableLayoutPanel9.Controls.Add(this.bindingNavigatorUsers, 0, 0);
            this.tableLayoutPanel9.Controls.Add(this.gridUsers, 0, 1);
            this.tableLayoutPanel9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel9.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel9.Name = "tableLayoutPanel9";
            this.tableLayoutPanel9.RowCount = 3;
            this.tableLayoutPanel9.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel9.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.tableLayoutPanel9.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel9.Size = new System.Drawing.Size(646, 371);
            this.tableLayoutPanel9.TabIndex = 6;
            // 
            // helpUsers
            // 
            this.helpUsers.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.helpUsers.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.helpUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpUsers.ForeColor = System.Drawing.SystemColors.ControlText;
            this.helpUsers.Location = new System.Drawing.Point(3, 287);
            this.helpUsers.Multiline = true;
            this.helpUsers.Name = "helpUsers";
            this.helpUsers.ReadOnly = true;
            this.helpUsers.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.helpUsers.Size = new System.Drawing.Size(640, 81);
            this.helpUsers.TabIndex = 4;
            // 
            // bindingNavigatorUsers
            // 
            this.bindingNavigatorUsers.AddNewItem = this.buttonAddUser;
            this.bindingNavigatorUsers.CountItem = null;
            this.bindingNavigatorUsers.DeleteItem = this.buttonDeleteUser;
            this.bindingNavigatorUsers.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.bindingNavigatorUsers.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonAddUser,
            this.buttonEditUser,
            this.buttonDeleteUser,
            this.buttonCopyFromPersons});
            this.bindingNavigatorUsers.Location = new System.Drawing.Point(0, 0);
            this.bindingNavigatorUsers.MoveFirstItem = null;
            this.bindingNavigatorUsers.MoveLastItem = null;
            this.bindingNavigatorUsers.MoveNextItem = null;
            this.bindingNavigatorUsers.MovePreviousItem = null;
            this.bindingNavigatorUsers.Name = "bindingNavigatorUsers";
            this.bindingNavigatorUsers.PositionItem = null;
            this.bindingNavigatorUsers.Size = new System.Drawing.Size(646, 25);
            this.bindingNavigatorUsers.TabIndex = 2;
            this.bindingNavigatorUsers.Text = "Tags Navigator";
            // 
            // buttonAddUser
            // 
            this.buttonAddUser.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonAddUser.Image = ((System.Drawing.Image)(resources.GetObject("buttonAddUser.Image")));
            this.buttonAddUser.Name = "buttonAddUser";
            this.buttonAddUser.RightToLeftAutoMirrorImage = true;
            this.buttonAddUser.Size = new System.Drawing.Size(23, 22);
            this.buttonAddUser.Text = "Add";
            this.buttonAddUser.ToolTipText = "Add";
            // 
            // buttonDeleteUser
            // 
            this.buttonDeleteUser.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonDeleteUser.Image = ((System.Drawing.Image)(resources.GetObject("buttonDeleteUser.Image")));
            this.buttonDeleteUser.Name = "buttonDeleteUser";
            this.buttonDeleteUser.RightToLeftAutoMirrorImage = true;
            this.buttonDeleteUser.Size = new System.Drawing.Size(23, 22);
            this.buttonDeleteUser.Text = "Delete";
            this.buttonDeleteUser.ToolTipText = "Delete";
            this.buttonDeleteUser.Click += new System.EventHandler(this.buttonDeleteUser_Click);
            // 
            // buttonEditUser
            // 
            this.buttonEditUser.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonEditUser.Image = global::PortableKanban.Properties.Resources.Edit;
            this.buttonEditUser.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonEditUser.Name = "buttonEditUser";
            this.buttonEditUser.Size = new System.Drawing.Size(23, 22);
            this.buttonEditUser.Text = "Edit";
            this.buttonEditUser.ToolTipText = "Edit (F2)";
            this.buttonEditUser.Click += new System.EventHandler(this.buttonEditUser_Click);
            // 
            // buttonCopyFromPersons
            // 
            this.buttonCopyFromPersons.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.buttonCopyFromPersons.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.buttonCopyFromPersons.Image = ((System.Drawing.Image)(resources.GetObject("buttonCopyFromPersons.Image")));
            this.buttonCopyFromPersons.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonCopyFromPersons.Name = "buttonCopyFromPersons";
            this.buttonCopyFromPersons.Size = new System.Drawing.Size(112, 22);
            this.buttonCopyFromPersons.Text = "Copy from Persons";
            this.buttonCopyFromPersons.ToolTipText = "Copy/update from Persons";
            this.buttonCopyFromPersons.Click += new System.EventHandler(this.buttonCopyFromPersons_Click);
            // 
            // gridUsers
            // 
            this.gridUsers.AllowUserToAddRows = false;
            this.gridUsers.AllowUserToResizeRows = false;
            this.gridUsers.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridUsers.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.gridUsers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridUsers.Location = new System.Drawing.Point(3, 28);
            this.gridUsers.MultiSelect = false;
            this.gridUsers.Name = "gridUsers";
            this.gridUsers.Size = new System.Drawing.Size(640, 253);
            this.gridUsers.TabIndex = 3;
            this.gridUsers.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridUsers_CellContentClick);
            this.gridUsers.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.gridUsers_DataError);
            this.gridUsers.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.gridUsers_EditingControlShowing);
            this.gridUsers.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridUsers_RowEnter);
            this.gridUsers.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.gridUsers_RowValidating);
            this.gridUsers.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.gridUsers_PreviewKeyDown);
            // 
            // tabPageImport
            // 
            this.tabPageImport.Controls.Add(this.tableLayoutPanel6);
            this.tabPageImport.Location = new System.Drawing.Point(4, 24);
            this.tabPageImport.Name = "tabPageImport";
            this.tabPageImport.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageImport.Size = new System.Drawing.Size(652, 377);
            this.tabPageImport.TabIndex = 5;
            this.tabPageImport.Text = "Import";
            this.tabPageImport.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 3;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel6.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.helpImport, 0, 4);
            this.tableLayoutPanel6.Controls.Add(this.buttonImport, 2, 3);
            this.tableLayoutPanel6.Controls.Add(this.buttonSelect, 2, 0);
            this.tableLayoutPanel6.Controls.Add(this.label3, 0, 1);
            this.tableLayoutPanel6.Controls.Add(this.gridPreview, 0, 2);
            this.tableLayoutPanel6.Controls.Add(this.sourceFilePathLabel, 1, 0);
            this.tableLayoutPanel6.Controls.Add(this.checkBoxMergeData, 0, 3);
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel6.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 5;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel6.Size = new System.Drawing.Size(646, 371);
            this.tableLayoutPanel6.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 33);
            this.label1.TabIndex = 0;
            this.label1.Text = "Source file:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // helpImport
            // 
            this.helpImport.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.helpImport.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tableLayoutPanel6.SetColumnSpan(this.helpImport, 3);
            this.helpImport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpImport.ForeColor = System.Drawing.SystemColors.ControlText;
            this.helpImport.Location = new System.Drawing.Point(3, 303);
            this.helpImport.Multiline = true;
            this.helpImport.Name = "helpImport";
            this.helpImport.ReadOnly = true;
            this.helpImport.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.helpImport.Size = new System.Drawing.Size(640, 65);
            this.helpImport.TabIndex = 7;
            // 
            // buttonImport
            // 
            this.buttonImport.AutoSize = true;
            this.buttonImport.Enabled = false;
            this.buttonImport.Location = new System.Drawing.Point(556, 270);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(87, 27);
            this.buttonImport.TabIndex = 6;
            this.buttonImport.Text = "Import";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // buttonSelect
            // 
            this.buttonSelect.AutoSize = true;
            this.buttonSelect.Location = new System.Drawing.Point(556, 3);
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.Size = new System.Drawing.Size(87, 27);
            this.buttonSelect.TabIndex = 2;
            this.buttonSelect.Text = "Select...";
            this.buttonSelect.UseVisualStyleBackColor = true;
            this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 36);
            this.label3.Margin = new System.Windows.Forms.Padding(3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(51, 15);
            this.label3.TabIndex = 3;
            this.label3.Text = "Preview:";
            // 
            // gridPreview
            // 
            this.gridPreview.AllowUserToResizeRows = false;
            this.gridPreview.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridPreview.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.gridPreview.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tableLayoutPanel6.SetColumnSpan(this.gridPreview, 3);
            this.gridPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridPreview.Location = new System.Drawing.Point(3, 57);
            this.gridPreview.MultiSelect = false;
            this.gridPreview.Name = "gridPreview";
            this.gridPreview.ReadOnly = true;
            this.gridPreview.Size = new System.Drawing.Size(640, 207);
            this.gridPreview.TabIndex = 4;
            // 
            // sourceFilePathLabel
            // 
            this.sourceFilePathLabel.AutoSize = true;
            this.sourceFilePathLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sourceFilePathLabel.Location = new System.Drawing.Point(74, 0);
            this.sourceFilePathLabel.Name = "sourceFilePathLabel";
            this.sourceFilePathLabel.Size = new System.Drawing.Size(476, 33);
            this.sourceFilePathLabel.TabIndex = 1;
            // 
            // checkBoxMergeData
            // 
            this.checkBoxMergeData.AutoSize = true;
            this.tableLayoutPanel6.SetColumnSpan(this.checkBoxMergeData, 2);
            this.checkBoxMergeData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxMergeData.Location = new System.Drawing.Point(3, 270);
            this.checkBoxMergeData.Name = "checkBoxMergeData";
            this.checkBoxMergeData.Size = new System.Drawing.Size(547, 27);
            this.checkBoxMergeData.TabIndex = 5;
            this.checkBoxMergeData.Text = "Merge data";
            this.checkBoxMergeData.UseVisualStyleBackColor = true;
            // 
            // tabPageExport
            // 
            this.tabPageExport.Controls.Add(this.tableLayoutPanel8);
            this.tabPageExport.Location = new System.Drawing.Point(4, 24);
            this.tabPageExport.Name = "tabPageExport";
            this.tabPageExport.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageExport.Size = new System.Drawing.Size(652, 377);
            this.tabPageExport.TabIndex = 7;
            this.tabPageExport.Text = "Utilities";
            this.tabPageExport.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel8
            // 
            this.tableLayoutPanel8.ColumnCount = 2;
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tableLayoutPanel8.Controls.Add(this.buttonExportData, 0, 0);
            this.tableLayoutPanel8.Controls.Add(this.buttonConsCheck, 0, 1);
            this.tableLayoutPanel8.Controls.Add(this.buttonBackupData, 0, 2);
            this.tableLayoutPanel8.Controls.Add(this.buttonRestoreData, 0, 3);
            this.tableLayoutPanel8.Controls.Add(this.label2, 1, 0);
            this.tableLayoutPanel8.Controls.Add(this.label4, 1, 1);
            this.tableLayoutPanel8.Controls.Add(this.label5, 1, 2);
            this.tableLayoutPanel8.Controls.Add(this.label6, 1, 3);
            this.tableLayoutPanel8.Controls.Add(this.buttonCreateSfx, 0, 4);
            this.tableLayoutPanel8.Controls.Add(this.label7, 1, 4);
            this.tableLayoutPanel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel8.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            this.tableLayoutPanel8.RowCount = 6;
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel8.Size = new System.Drawing.Size(646, 371);
            this.tableLayoutPanel8.TabIndex = 1;
            // 
            // buttonExportData
            // 
            this.buttonExportData.AutoSize = true;
            this.buttonExportData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonExportData.Location = new System.Drawing.Point(3, 3);
            this.buttonExportData.Name = "buttonExportData";
            this.buttonExportData.Size = new System.Drawing.Size(187, 32);
            this.buttonExportData.TabIndex = 0;
            this.buttonExportData.Text = "Export tasks...";
            this.buttonExportData.UseVisualStyleBackColor = true;
            this.buttonExportData.Click += new System.EventHandler(this.buttonExportData_Click);
            // 
            // buttonConsCheck
            // 
            this.buttonConsCheck.AutoSize = true;
            this.buttonConsCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonConsCheck.Location = new System.Drawing.Point(3, 41);
            this.buttonConsCheck.Name = "buttonConsCheck";
            this.buttonConsCheck.Size = new System.Drawing.Size(187, 32);
            this.buttonConsCheck.TabIndex = 0;
            this.buttonConsCheck.Text = "Check database...";
            this.buttonConsCheck.UseVisualStyleBackColor = true;
            this.buttonConsCheck.Click += new System.EventHandler(this.buttonConsCheck_Click);
            // 
            // buttonBackupData
            // 
            this.buttonBackupData.AutoSize = true;
            this.buttonBackupData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonBackupData.Location = new System.Drawing.Point(3, 79);
            this.buttonBackupData.Name = "buttonBackupData";
            this.buttonBackupData.Size = new System.Drawing.Size(187, 32);
            this.buttonBackupData.TabIndex = 0;
            this.buttonBackupData.Text = "Backup database...";
            this.buttonBackupData.UseVisualStyleBackColor = true;
            this.buttonBackupData.Click += new System.EventHandler(this.buttonBackupData_Click);
            // 
            // buttonRestoreData
            // 
            this.buttonRestoreData.AutoSize = true;
            this.buttonRestoreData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonRestoreData.Location = new System.Drawing.Point(3, 117);
            this.buttonRestoreData.Name = "buttonRestoreData";
            this.buttonRestoreData.Size = new System.Drawing.Size(187, 32);
            this.buttonRestoreData.TabIndex = 0;
            this.buttonRestoreData.Text = "Restore database...";
            this.buttonRestoreData.UseVisualStyleBackColor = true;
            this.buttonRestoreData.Click += new System.EventHandler(this.buttonRestoreData_Click);
            // 
            // label2
            // 
            this.label2.AutoEllipsis = true;
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(196, 3);
            this.label2.Margin = new System.Windows.Forms.Padding(3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(447, 32);
            this.label2.TabIndex = 1;
            this.label2.Text = "Export tasks to CSV file. Note that subtasks and comments will not be exported.";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.AutoEllipsis = true;
            this.label4.AutoSize = true;
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Location = new System.Drawing.Point(196, 41);
            this.label4.Margin = new System.Windows.Forms.Padding(3);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(447, 32);
            this.label4.TabIndex = 1;
            this.label4.Text = "Check and fix database.";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.AutoEllipsis = true;
            this.label5.AutoSize = true;
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.Location = new System.Drawing.Point(196, 79);
            this.label5.Margin = new System.Windows.Forms.Padding(3);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(447, 32);
            this.label5.TabIndex = 1;
            this.label5.Text = "Backup database to file.";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.AutoEllipsis = true;
            this.label6.AutoSize = true;
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.Location = new System.Drawing.Point(196, 117);
            this.label6.Margin = new System.Windows.Forms.Padding(3);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(447, 32);
            this.label6.TabIndex = 1;
            this.label6.Text = "Restore database from file.";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonCreateSfx
            // 
            this.buttonCreateSfx.AutoSize = true;
            this.buttonCreateSfx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonCreateSfx.Location = new System.Drawing.Point(3, 155);
            this.buttonCreateSfx.Name = "buttonCreateSfx";
            this.buttonCreateSfx.Size = new System.Drawing.Size(187, 60);
            this.buttonCreateSfx.TabIndex = 0;
            this.buttonCreateSfx.Text = "Create SFX archive...";
            this.buttonCreateSfx.UseVisualStyleBackColor = true;
            this.buttonCreateSfx.Click += new System.EventHandler(this.buttonCreateSfx_Click);
            // 
            // label7
            // 
            this.label7.AutoEllipsis = true;
            this.label7.AutoSize = true;
            this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label7.Location = new System.Drawing.Point(196, 155);
            this.label7.Margin = new System.Windows.Forms.Padding(3);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(447, 60);
            this.label7.TabIndex = 1;
            this.label7.Text = resources.GetString("label7.Text");
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // miniToolStrip
            // 
            this.miniToolStrip.AddNewItem = null;
            this.miniToolStrip.AutoSize = false;
            this.miniToolStrip.CanOverflow = false;
            this.miniToolStrip.CountItem = null;
            this.miniToolStrip.DeleteItem = null;
            this.miniToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.miniToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.miniToolStrip.Location = new System.Drawing.Point(69, 3);
            this.miniToolStrip.MoveFirstItem = null;
            this.miniToolStrip.MoveLastItem = null;
            this.miniToolStrip.MoveNextItem = null;
            this.miniToolStrip.MovePreviousItem = null;
            this.miniToolStrip.Name = "miniToolStrip";
            this.miniToolStrip.PositionItem = null;
            this.miniToolStrip.Size = new System.Drawing.Size(646, 25);
            this.miniToolStrip.TabIndex = 2;
            // 
            // SetupBox
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(684, 462);
            this.Controls.Add(this.tableLayoutPanel7);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetupBox";
            this.Padding = new System.Windows.Forms.Padding(12);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SetupBox";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SetupBox_FormClosing);
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel7.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPageOptions.ResumeLayout(false);
            this.tabPageColumns.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigatorColumns)).EndInit();
            this.bindingNavigatorColumns.ResumeLayout(false);
            this.bindingNavigatorColumns.PerformLayout();
            this.tabPageTopics.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigatorTopics)).EndInit();
            this.bindingNavigatorTopics.ResumeLayout(false);
            this.bindingNavigatorTopics.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridTopics)).EndInit();
            this.tabPagePersons.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigatorPersons)).EndInit();
            this.bindingNavigatorPersons.ResumeLayout(false);
            this.bindingNavigatorPersons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridPersons)).EndInit();
            this.tabPageTags.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigatorTags)).EndInit();
            this.bindingNavigatorTags.ResumeLayout(false);
            this.bindingNavigatorTags.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridTags)).EndInit();
            this.tabPageViews.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridViews)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigatorViews)).EndInit();
            this.bindingNavigatorViews.ResumeLayout(false);
            this.bindingNavigatorViews.PerformLayout();
            this.tabPageUsers.ResumeLayout(false);
            this.tableLayoutPanel9.ResumeLayout(false);
            this.tableLayoutPanel9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigatorUsers)).EndInit();
            this.bindingNavigatorUsers.ResumeLayout(false);
            this.bindingNavigatorUsers.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridUsers)).EndInit();
            this.tabPageImport.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridPreview)).EndInit();
            this.tabPageExport.ResumeLayout(false);
            this.tableLayoutPanel8.ResumeLayout(false);
            this.tableLayoutPanel8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.miniToolStrip)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageOptions;
        private System.Windows.Forms.PropertyGrid settingsPropertyGrid;
        private System.Windows.Forms.TabPage tabPageColumns;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.DataGridView gridColumns;
        private System.Windows.Forms.BindingNavigator bindingNavigatorColumns;
        private System.Windows.Forms.ToolStripButton buttonAddColumn;
        private System.Windows.Forms.ToolStripButton buttonDeleteColumn;
        private System.Windows.Forms.ToolStripButton buttonEditColumn;
        private System.Windows.Forms.ToolStripButton buttonMoveUpColumn;
        private System.Windows.Forms.ToolStripButton buttonMoveDownColumn;
        private System.Windows.Forms.TextBox helpColumns;
        private System.Windows.Forms.TabPage tabPageTopics;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TextBox helpTopics;
        private System.Windows.Forms.BindingNavigator bindingNavigatorTopics;
        private System.Windows.Forms.ToolStripButton buttonAddTopic;
        private System.Windows.Forms.ToolStripButton buttonEditTopic;
        private System.Windows.Forms.ToolStripButton buttonDeleteTopic;
        private System.Windows.Forms.DataGridView gridTopics;
        private System.Windows.Forms.TabPage tabPagePersons;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TextBox helpPersons;
        private System.Windows.Forms.BindingNavigator bindingNavigatorPersons;
        private System.Windows.Forms.ToolStripButton buttonAddPerson;
        private System.Windows.Forms.ToolStripButton buttonEditPerson;
        private System.Windows.Forms.ToolStripButton buttonDeletePerson;
        private System.Windows.Forms.ToolStripButton buttonCopyFromUsers;
        private System.Windows.Forms.DataGridView gridPersons;
        private System.Windows.Forms.TabPage tabPageTags;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.TextBox helpTags;
        private System.Windows.Forms.BindingNavigator bindingNavigatorTags;
        private System.Windows.Forms.ToolStripButton buttonAddTag;
        private System.Windows.Forms.ToolStripButton buttonDeleteTag;
        private System.Windows.Forms.ToolStripButton buttonEditTag;
        private System.Windows.Forms.DataGridView gridTags;
        private System.Windows.Forms.TabPage tabPageViews;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.DataGridView gridViews;
        private System.Windows.Forms.BindingNavigator bindingNavigatorViews;
        private System.Windows.Forms.ToolStripButton buttonAddView;
        private System.Windows.Forms.ToolStripButton buttonEditView;
        private System.Windows.Forms.ToolStripButton buttonDeleteView;
        private System.Windows.Forms.ToolStripButton buttonMoveUpView;
        private System.Windows.Forms.ToolStripButton buttonMoveDownView;
        private System.Windows.Forms.TextBox helpViews;
        private System.Windows.Forms.TabPage tabPageUsers;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel9;
        private System.Windows.Forms.TextBox helpUsers;
        private System.Windows.Forms.BindingNavigator bindingNavigatorUsers;
        private System.Windows.Forms.ToolStripButton buttonAddUser;
        private System.Windows.Forms.ToolStripButton buttonDeleteUser;
        private System.Windows.Forms.ToolStripButton buttonEditUser;
        private System.Windows.Forms.ToolStripButton buttonCopyFromPersons;
        private System.Windows.Forms.DataGridView gridUsers;
        private System.Windows.Forms.TabPage tabPageImport;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox helpImport;
        private System.Windows.Forms.Button buttonImport;
        private System.Windows.Forms.Button buttonSelect;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DataGridView gridPreview;
        private PathLabel sourceFilePathLabel;
        private System.Windows.Forms.CheckBox checkBoxMergeData;
        private System.Windows.Forms.TabPage tabPageExport;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
        private System.Windows.Forms.Button buttonExportData;
        private System.Windows.Forms.Button buttonConsCheck;
        private System.Windows.Forms.Button buttonBackupData;
        private System.Windows.Forms.Button buttonRestoreData;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.BindingNavigator miniToolStrip;
        private System.Windows.Forms.Button buttonCreateSfx;
        private System.Windows.Forms.Label label7;
    }
}

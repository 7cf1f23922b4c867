using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PortableKanban.Data;

namespace PortableKanban
{
	/// <summary>
	/// Edits a column's task order in place: automatic sorting on or off and the ordered list of
	/// fields to sort by. OK writes it to the column; Cancel leaves it as it was.
	/// </summary>
	public sealed class SortBox : Form
	{
		private readonly Column _column;
		private readonly CheckBox _autoSort = new CheckBox() { Text = "Sort tasks automatically by:", Dock = DockStyle.Top, Height = 30 };
		private readonly DataGridView _parameters = new DataGridView() { Dock = DockStyle.Fill, AllowUserToResizeRows = false, RowHeadersWidth = 30 };
		private readonly MyEnumConverter _fields = new MyEnumConverter(typeof(TaskSortOrder.FieldOption));
		private readonly MyEnumConverter _orders = new MyEnumConverter(typeof(TaskSortOrder.SortOrderOption));

		public SortBox(Column column)
		{
			_column = column;
			_autoSort.Checked = column.TaskOrder.AutoSort;
			_parameters.Columns.Add(CreateColumn("Field", _fields, typeof(TaskSortOrder.FieldOption)));
			_parameters.Columns.Add(CreateColumn("Order", _orders, typeof(TaskSortOrder.SortOrderOption)));

			foreach (TaskSortOrder.Parameter parameter in column.TaskOrder.Parameters)
			{
				_parameters.Rows.Add(_fields.ConvertToString(parameter.Field), _orders.ConvertToString(parameter.SortOrder));
			}

			Panel content = new Panel();
			content.Controls.Add(_parameters);
			content.Controls.Add(_autoSort);
			DialogLayout.Build(this, "Sort order of " + column.Name, content, new Size(360, 300)).Click += OkButton_Click;
		}

		private static DataGridViewComboBoxColumn CreateColumn(string name, MyEnumConverter converter, Type enumType)
		{
			DataGridViewComboBoxColumn column = new DataGridViewComboBoxColumn() { Name = name, HeaderText = name, Width = 150 };
			column.Items.AddRange(Enum.GetValues(enumType).Cast<object>().Select(x => converter.ConvertToString(x)).ToArray());
			return column;
		}

		/// <summary>
		/// Rows without a field, and the &lt;none&gt; field, are left out; a missing order is
		/// ascending.
		/// </summary>
		private void OkButton_Click(object sender, EventArgs e)
		{
			_parameters.EndEdit();
			TaskSortOrder order = new TaskSortOrder() { AutoSort = _autoSort.Checked };

			foreach (DataGridViewRow row in _parameters.Rows.Cast<DataGridViewRow>().Where(x => !x.IsNewRow && x.Cells[0].Value != null))
			{
				TaskSortOrder.Parameter parameter = new TaskSortOrder.Parameter() { Field = (TaskSortOrder.FieldOption)_fields.ConvertFromString((string)row.Cells[0].Value) };
				if (row.Cells[1].Value != null)
				{
					parameter.SortOrder = (TaskSortOrder.SortOrderOption)_orders.ConvertFromString((string)row.Cells[1].Value);
				}
				if (parameter.Field != TaskSortOrder.FieldOption.None)
				{
					order.Parameters.Add(parameter);
				}
			}

			_column.TaskOrder = order;
		}
	}
}

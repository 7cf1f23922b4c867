using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PortableKanban
{
	/// <summary>
	/// Lays out the program's small dialogs: their content above an OK and a Cancel button.
	/// </summary>
	internal static class DialogLayout
	{
		/// <summary>
		/// Returns the OK button, which closes the dialog with DialogResult.OK.
		/// </summary>
		public static Button Build(Form form, string title, Control content, Size size)
		{
			form.Text = title;
			form.StartPosition = FormStartPosition.CenterParent;
			form.ShowInTaskbar = false;
			form.MinimizeBox = false;
			form.ClientSize = size;

			Button okButton = new Button() { Text = "OK", DialogResult = DialogResult.OK };
			Button cancelButton = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel };
			FlowLayoutPanel buttons = new FlowLayoutPanel() { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
			buttons.Controls.Add(cancelButton);
			buttons.Controls.Add(okButton);
			form.AcceptButton = okButton;
			form.CancelButton = cancelButton;

			content.Dock = DockStyle.Fill;
			form.Controls.Add(content);
			form.Controls.Add(buttons);
			return okButton;
		}
	}

	/// <summary>
	/// Drop-down list of an enum's values, shown by their descriptions (MyEnumConverter).
	/// </summary>
	internal sealed class EnumComboBox : ComboBox
	{
		private readonly Array _values;

		public EnumComboBox(Type enumType, object value)
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
			Width = 130;
			_values = Enum.GetValues(enumType);
			MyEnumConverter converter = new MyEnumConverter(enumType);
			Items.AddRange(_values.Cast<object>().Select(x => converter.ConvertToString(x)).ToArray());
			SelectedIndex = Array.IndexOf(_values, value);
		}

		public object Value
		{
			get { return _values.GetValue(SelectedIndex); }
		}
	}
}

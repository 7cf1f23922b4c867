using System;
using System.Drawing;
using System.Windows.Forms;

namespace PortableKanban
{
	/// <summary>
	/// Edits a custom date and time format string and shows what it gives for the current time.
	/// </summary>
	public sealed class DateTimeFormatBox : Form
	{
		private readonly TextBox _formatBox = new TextBox();
		private readonly Label _sampleLabel = new Label();

		public DateTimeFormatBox()
		{
			Text = "Date and time format";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(320, 110);

			_formatBox.SetBounds(12, 12, 296, 20);
			_formatBox.TextChanged += (s, e) => UpdateSample();
			_sampleLabel.SetBounds(12, 42, 296, 20);

			Button okButton = new Button() { Text = "OK", DialogResult = DialogResult.OK };
			okButton.SetBounds(152, 76, 75, 23);
			Button cancelButton = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel };
			cancelButton.SetBounds(233, 76, 75, 23);
			AcceptButton = okButton;
			CancelButton = cancelButton;

			Controls.AddRange(new Control[] { _formatBox, _sampleLabel, okButton, cancelButton });
		}

		public string CustomFormat
		{
			get { return _formatBox.Text; }
			set { _formatBox.Text = value; }
		}

		/// <summary>
		/// An invalid format shows the error text instead of a sample.
		/// </summary>
		private void UpdateSample()
		{
			try
			{
				_sampleLabel.Text = DateTime.Now.ToString(_formatBox.Text);
			}
			catch (FormatException e)
			{
				_sampleLabel.Text = e.Message;
			}
		}
	}
}

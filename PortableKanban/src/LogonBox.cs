/*
 * Shows a fixed-size logon dialog whose OK button does not close it by itself. OkButton_Click asks
 * Kanban.Instance to authenticate the typed pair and sets DialogResult.OK only on success, which
 * ends the modal ShowDialog. Cancel closes it with DialogResult.Cancel, and the caller reads
 * nothing from the form but that result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PortableKanban.Data;

namespace PortableKanban
{
	/// <summary>
	/// Asks for a user name and password and logs the user on through Kanban.AuthenticateUser. A
	/// wrong pair is refused with a message and the prompt stays open.
	/// </summary>
	public sealed class LogonBox : Form
	{
		private readonly TextBox _userNameBox = new TextBox();
		private readonly TextBox _passwordBox = new TextBox() { UseSystemPasswordChar = true };

		public LogonBox(string userName)
		{
			Text = "Log on - " + Application.ProductName;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(300, 110);

			Label userNameLabel = new Label() { Text = "User name:" };
			userNameLabel.SetBounds(12, 15, 80, 20);
			_userNameBox.SetBounds(95, 12, 193, 20);
			// A null or empty stored name falls back to User.AdminName, so the name box is never
			// empty when the dialog opens.
			_userNameBox.Text = String.IsNullOrEmpty(userName) ? User.AdminName : userName;
			Label passwordLabel = new Label() { Text = "Password:" };
			passwordLabel.SetBounds(12, 45, 80, 20);
			_passwordBox.SetBounds(95, 42, 193, 20);

			// Unlike Cancel, this button sets no DialogResult, so OK or Enter only runs
			// OkButton_Click and a failed logon keeps the dialog open.
			Button okButton = new Button() { Text = "OK" };
			okButton.SetBounds(132, 76, 75, 23);
			okButton.Click += OkButton_Click;
			Button cancelButton = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel };
			cancelButton.SetBounds(213, 76, 75, 23);
			AcceptButton = okButton;
			CancelButton = cancelButton;

			Controls.AddRange(new Control[] { userNameLabel, _userNameBox, passwordLabel, _passwordBox, okButton, cancelButton });
			// Focus starts on the password, since the name box is always pre-filled.
			ActiveControl = _passwordBox;
		}

		private void OkButton_Click(object sender, EventArgs e)
		{
			if (Kanban.Instance.AuthenticateUser(_userNameBox.Text, _passwordBox.Text))
			{
				DialogResult = DialogResult.OK;
				return;
			}

			MessageBox.Show(this, "Wrong user name or password.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			// Selecting the rejected password lets the user type over it at once.
			_passwordBox.SelectAll();
			_passwordBox.Focus();
		}
	}
}

/*
 * Text box that edits a duration stored as a double count of hours, usable alone or as a
 * DataGridView cell editor. Each text change is parsed with the TryParseEx extension. A successful
 * parse updates the stored hours, restores the normal text color, raises ValueChanged and marks
 * the grid cell dirty. A failed parse only turns the text red. Setting Value or leaving the
 * control rewrites the text from the stored hours, which runs the same parse path again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PortableKanban.Extensions;

namespace PortableKanban
{
	/// <summary>
	/// Represents a primitive TimeSpan control.
	/// </summary>
	public class TimeSpanPicker : TextBox, IDataGridViewEditingControl
	{
		#region Variables
		private double _timeSpan;
		/// <summary>
		/// Normal text color, restored after a parse error; a grid cell style replaces it.
		/// </summary>
		private Color _foreColor;
		private DataGridView _dataGridView;
		private bool _valueChanged;
		private int _rowIndex;
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the TimeSpanPicker class.
		/// </summary>
		public TimeSpanPicker()
		{
			_foreColor = ForeColor;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the time span value in hours.
		/// </summary>
		public double Value
		{
			get { return _timeSpan; }
			set
			{
				_timeSpan = value;
				// Writing Text fires OnTextChanged, so setting Value also raises ValueChanged and
				// notifies the grid.
				base.Text = TimeSpan.FromHours(_timeSpan).ToStringEx();
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// Occurs when the time span value has changed.
		/// </summary>
		public event EventHandler ValueChanged;
		#endregion

		#region Methods
		/// <summary>
		/// Occurs when the text has changed.
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			TimeSpan timeSpan;

			if (Text.TryParseEx(out timeSpan))
			{
				_timeSpan = timeSpan.TotalHours;

				if (ForeColor != _foreColor)
				{
					ForeColor = _foreColor;
				}

				if (ValueChanged != null)
				{
					ValueChanged(this, e);
				}

				NotifyDataGridViewOfValueChange();
			}
			else
			{
				// The stored hours keep their last valid value while the text is red.
				ForeColor = Color.Red;
			}
		}

		/// <summary>
		/// Occurs on lost focus.
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			// Replaces unparsable text with the last valid hours, so leaving the control reverts
			// bad input.
			base.Text = TimeSpan.FromHours(_timeSpan).ToStringEx();
			NotifyDataGridViewOfValueChange();
		}
		#endregion

		#region IDataGridViewEditingControl
		public object EditingControlFormattedValue
		{
			// The grid always reads the value from the stored hours, and values it assigns are
			// ignored.
			get { return TimeSpan.FromHours(_timeSpan).ToStringEx(); }
			set { /* do nothing */ }
		}

		public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
		{
			return EditingControlFormattedValue;
		}

		public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
		{
			base.Font = dataGridViewCellStyle.Font;
			base.BackColor = dataGridViewCellStyle.BackColor;
			_foreColor = ForeColor = dataGridViewCellStyle.ForeColor;
		}

		public int EditingControlRowIndex
		{
			get { return _rowIndex; }
			set { _rowIndex = value; }
		}

		public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
		{
			// Takes only the keys that the grid itself does not claim.
			return !dataGridViewWantsInputKey;
		}

		public void PrepareEditingControlForEdit(bool selectAll)
		{
			/* do nothing */
		}

		public bool RepositionEditingControlOnValueChange
		{
			get { return false; }
		}

		public DataGridView EditingControlDataGridView
		{
			get { return _dataGridView; }
			set { _dataGridView = value; }
		}

		public bool EditingControlValueChanged
		{
			get { return _valueChanged; }
			set { _valueChanged = value; }
		}

		public Cursor EditingPanelCursor
		{
			get { return base.Cursor; }
		}

		protected virtual void NotifyDataGridViewOfValueChange()
		{
			// Marking the cell dirty lets the grid commit the edited value.
			_valueChanged = true;

			if (_dataGridView != null)
			{
				_dataGridView.NotifyCurrentCellDirty(true);
			}
		}
		#endregion
	}
}

using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace PortableKanban
{
	/// <summary>
	/// Button column whose cells can be disabled one by one; the constructor's value is the cells'
	/// starting state.
	/// </summary>
	public class DataGridViewDisableButtonColumn : DataGridViewButtonColumn
	{
		public DataGridViewDisableButtonColumn(bool enabled)
		{
			CellTemplate = new DataGridViewDisableButtonCell() { Enabled = enabled };
		}
	}

	/// <summary>
	/// Button cell drawn disabled while Enabled is false. It still raises clicks; the grid's
	/// handler checks Enabled.
	/// </summary>
	public class DataGridViewDisableButtonCell : DataGridViewButtonCell
	{
		public bool Enabled { get; set; }

		public override object Clone()
		{
			DataGridViewDisableButtonCell cell = (DataGridViewDisableButtonCell)base.Clone();
			cell.Enabled = Enabled;
			return cell;
		}

		protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates elementState, object value, object formattedValue,
			string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			if (Enabled)
			{
				base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
				return;
			}

			using (Brush background = new SolidBrush(cellStyle.BackColor))
			{
				graphics.FillRectangle(background, cellBounds);
			}
			PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);

			Rectangle button = new Rectangle(cellBounds.X + 2, cellBounds.Y + 2, cellBounds.Width - 5, cellBounds.Height - 5);
			ButtonRenderer.DrawButton(graphics, button, formattedValue as string, cellStyle.Font, false, PushButtonState.Disabled);
		}
	}
}

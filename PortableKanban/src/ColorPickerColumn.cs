using System;
using System.Drawing;
using System.Windows.Forms;

namespace PortableKanban
{
	/// <summary>
	/// Grid column for Color properties: each cell shows its colour, and a click lets the user
	/// choose another.
	/// </summary>
	public class ColorPickerColumn : DataGridViewColumn
	{
		public ColorPickerColumn()
			: base(new ColorPickerCell())
		{
		}
	}

	public class ColorPickerCell : DataGridViewTextBoxCell
	{
		public override Type ValueType
		{
			get { return typeof(Color); }
		}

		/// <summary>
		/// Opens the colour dialog instead of a text editor; a chosen colour becomes the value.
		/// </summary>
		protected override void OnClick(DataGridViewCellEventArgs e)
		{
			base.OnClick(e);

			using (ColorDialog dialog = new ColorDialog() { Color = Value is Color ? (Color)Value : Color.Black })
			{
				if (dialog.ShowDialog(DataGridView) == DialogResult.OK)
				{
					Value = dialog.Color;
				}
			}
		}

		protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue,
			string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			bool selected = (cellState & DataGridViewElementStates.Selected) != 0;
			using (Brush background = new SolidBrush(selected ? cellStyle.SelectionBackColor : cellStyle.BackColor))
			{
				graphics.FillRectangle(background, cellBounds);
			}

			if (value is Color)
			{
				Rectangle swatch = new Rectangle(cellBounds.X + 4, cellBounds.Y + 4, cellBounds.Width - 9, cellBounds.Height - 9);
				using (Brush brush = new SolidBrush((Color)value))
				{
					graphics.FillRectangle(brush, swatch);
				}
				graphics.DrawRectangle(Pens.Black, swatch);
			}

			PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
		}

		public override Type EditType
		{
			get { return null; }
		}
	}
}

/*
 * A label that draws its text on one line, centred both ways, ending it with an ellipsis when it
 * does not fit.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PortableKanban
{
	internal class MyLabel: Label
	{
		protected override void OnPaint(PaintEventArgs e)
		{
			using (StringFormat format = new StringFormat())
			using (SolidBrush brush = new SolidBrush(this.ForeColor))
			{
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				format.Trimming = StringTrimming.EllipsisCharacter;
				format.FormatFlags = StringFormatFlags.NoWrap;
				// The layout rectangle covers the whole control from its own origin.
				e.Graphics.DrawString(this.Text, this.Font, brush, new RectangleF(0, 0, this.Bounds.Width, this.Bounds.Height), format);
			}
		}
	}
}

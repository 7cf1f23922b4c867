/*
 * A label that draws its text on one line, left-aligned and vertically centred, shortening a long
 * path in the middle.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PortableKanban
{
	internal class PathLabel: Label
	{
		protected override void OnPaint(PaintEventArgs e)
		{
			using (StringFormat format = new StringFormat())
			using (SolidBrush brush = new SolidBrush(this.ForeColor))
			{
				format.Alignment = StringAlignment.Near;
				format.LineAlignment = StringAlignment.Center;
				// EllipsisPath removes the centre of the text and keeps as much of the last
				// slash-delimited segment as fits.
				format.Trimming = StringTrimming.EllipsisPath;
				format.FormatFlags = StringFormatFlags.NoWrap;
				e.Graphics.DrawString(this.Text, this.Font, brush, new RectangleF(0, 0, this.Bounds.Width, this.Bounds.Height), format);
			}
		}
	}
}

/*
 * Places a form at a saved rectangle kept on the screens. The rectangle is clipped to the box
 * spanning all screens' working areas, and its top-left corner is then pushed inside the working
 * area of the screen at that corner.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PortableKanban {
    public static class FormExtensions {
        public static void BestFitToScreen(this Form form, Rectangle rect) {
            if (rect.Width <= 0 || rect.Height <= 0) {
                return;
            }
            var minPoint = new Point(Int32.MaxValue, Int32.MaxValue);
            var maxPoint = new Point(Int32.MinValue, Int32.MinValue);

            foreach (var screen in Screen.AllScreens) {
                minPoint.X = Math.Min(minPoint.X, screen.WorkingArea.Left);
                minPoint.Y = Math.Min(minPoint.Y, screen.WorkingArea.Top);
                maxPoint.X = Math.Max(maxPoint.X, screen.WorkingArea.Right);
                maxPoint.Y = Math.Max(maxPoint.Y, screen.WorkingArea.Bottom);
            }
            // Example: two 1920×1040 working areas side by side span 0..3840. A rect at X=3500
            // with width 800 is clipped to width 340.
            var bounds = Rectangle.Intersect(rect, new Rectangle(minPoint.X, minPoint.Y, maxPoint.X - minPoint.X, maxPoint.Y - minPoint.Y));
            var workingArea = Screen.GetWorkingArea(bounds.Location);
            bounds.X = Math.Max(bounds.X, workingArea.X);
            bounds.Y = Math.Max(bounds.Y, workingArea.Y);

            // An empty intersection leaves the form's start position untouched.
            if (bounds.Width > 0 && bounds.Height > 0) {
                form.StartPosition = FormStartPosition.Manual;
                form.SetDesktopBounds(bounds.X, bounds.Y, bounds.Width, bounds.Height);
            }
        }
    }
}

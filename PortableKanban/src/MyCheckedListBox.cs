/*
 * Draws list entries that are inactive topics, persons, tags or users in the system gray-text
 * colour, while other entries keep their usual colour. OnDrawItem checks the entry's type, then
 * passes a copy of the draw arguments with the chosen foreground to the base drawing.
 */
using System.Drawing;
using System.Windows.Forms;
using PortableKanban.Data;

namespace PortableKanban
{
    internal class MyCheckedListBox : CheckedListBox
    {
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0 || Items.Count == 0)
                return;

            var inactive = false;
            var item = Items[e.Index];
            if (item is Topic)
                inactive = ((Topic)item).Inactive;
            if (item is Person)
                inactive = ((Person)item).Inactive;
            if (item is Tag)
                inactive = ((Tag)item).Inactive;
            if (item is User)
                inactive = ((User)item).Inactive;

            var newEventArgs = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, e.State,
                inactive ? SystemColors.GrayText : e.ForeColor, e.BackColor);
            base.OnDrawItem(newEventArgs);
        }
    }
}

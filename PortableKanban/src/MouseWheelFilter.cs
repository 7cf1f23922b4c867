using System;
using System.Windows.Forms;
using System.Drawing;

namespace PortableKanban
{
	/// <summary>
	/// Use attach mouse wheel filter onto your form to support mouse wheel scrolling in the controls,
	/// with focus on other controls or non-scrollable controls. 
	/// </summary>
	public class MouseWheelFilter : IMessageFilter
	{
		public MouseWheelFilter()
		{
		}

		public bool PreFilterMessage(ref Message m)
		{
			if(m.Msg == 522 || m.Msg == 526) // WM_MOUSEWHEEL = 0x20A, WM_MOUSEHWHEEL = 0x20E
			{
				IntPtr window = Win32.WindowFromPoint((Win32.POINT)new Point((int)(long)m.LParam));
				// Only forwards when the pointer is over a different window than the one receiving
				// the message, which avoids resending it to itself.
				if(window != m.HWnd)
				{
					Win32.SendMessage(window, m.Msg, m.WParam, m.LParam);
					return true;
				}
			}
			return false;
		}
	}
}

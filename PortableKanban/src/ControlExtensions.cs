/*
 * Control helpers: SuspendDrawing and ResumeDrawing send the same native message with 0 and then
 * 1, and ResumeDrawing also repaints; SafeInvoke runs an action on the control's own thread.
 */
using System;
using System.Windows.Forms;

namespace PortableKanban {
    public static class ControlExtensions {
        public static void SuspendDrawing(this Control ctrl) {
            NativeMethods.SendMessage(ctrl.Handle, 11, IntPtr.Zero, IntPtr.Zero);
        }

        public static void ResumeDrawing(this Control ctrl) {
            NativeMethods.SendMessage(ctrl.Handle, 11, (IntPtr)1, IntPtr.Zero);
            ctrl.Refresh();
        }

        public static void SafeInvoke<T>(this T ctrl, Action<T> action) where T : Control {
            if (ctrl.InvokeRequired) {
                // Re-enters this same method on the control's thread, where InvokeRequired is
                // false; Invoke blocks until the action has run there.
                ctrl.Invoke(new Action<T, Action<T>>(SafeInvoke), new object[] { ctrl, action });
            } else {
                action(ctrl);
            }
        }
    }
}

/*
 * Sends a progress bar's window handle the message 1040 with a state code as wParam through user32
 * SendMessage; the summary form uses codes 1, 2 and 3 for closest, farthest and other rows.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZenviTo
{
    internal static class ProgressBarColor
    {
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern nint SendMessage(nint hWnd, uint Msg, nint w, nint l);

        internal static void SetState(this ProgressBar pBar, int state)
        {
            SendMessage(pBar.Handle, 1040u, (nint)state, (nint)0);
        }
    }
}

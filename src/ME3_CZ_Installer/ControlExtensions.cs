using System;
using System.Windows.Forms;

namespace ME3_CZ_Installer
{
    static class ControlExtensions
    {
        /// <summary>
        /// Runs the action on the control's thread, without waiting for it when called from
        /// another thread.
        /// </summary>
        public static void InvokeExAsync(this Control control, Action action)
        {
            if (control.InvokeRequired)
                control.BeginInvoke(action);
            else
                action();
        }
    }
}

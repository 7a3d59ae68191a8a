/*
 * One octet field of CIPTextBox. The parent does the key filtering, focus moves and range checks
 * through the field's events; the field itself only refuses paste, which would bypass the parent's
 * KeyPress filter.
 */
using System.Windows.Forms;

namespace Components.CIPTextBox
{
    public class CIPSubTextBox : TextBox
    {
        /// <summary>
        /// WM_PASTE returns before the base handler, so no clipboard text reaches the octet.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == CIPTextBox.WM_PASTE)
            {
                m.Result = System.IntPtr.Zero;
                return;
            }
            base.WndProc(ref m);
        }
    }
}

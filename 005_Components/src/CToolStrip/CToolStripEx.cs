/*
 * Lets a ToolStrip act on the click that activates its inactive window. When ClickThrough is set,
 * WndProc rewrites the window's answer to WM_MOUSEACTIVATE from activate-and-eat to activate. The
 * window is then activated and the click still reaches the items.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;


namespace Components.CToolStrip
{
    public class CToolStripEx : ToolStrip
    {
        /// <summary>
        /// The Win32 mouse-activation message and its MA_ return codes.
        /// </summary>
        internal const uint WM_MOUSEACTIVATE = 33;
        internal const uint MA_ACTIVATE = 1;
        internal const uint MA_ACTIVATEANDEAT = 2;
        internal const uint MA_NOACTIVATE = 3;
        internal const uint MA_NOACTIVATEANDEAT = 4;

        /// <summary>
        /// Off by default, which leaves the standard activation behaviour.
        /// </summary>
        private bool clickThrough = false;

        #region Initialization
        public CToolStripEx()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adding the strip to the container ties its disposal to the container's.
        /// </summary>
        public CToolStripEx(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        #endregion

        #region Public Control
        public bool ClickThrough
        {
            get { return this.clickThrough; }
            set { this.clickThrough = value; }
        }

        #endregion

        #region Protected
        protected override void WndProc(ref Message m)
        {
            // Base runs first so m.Result holds the default answer; only MA_ACTIVATEANDEAT is
            // changed, and other answers pass through untouched.
            base.WndProc(ref m);
            if (clickThrough && m.Msg == WM_MOUSEACTIVATE && (uint)m.Result == MA_ACTIVATEANDEAT)
            {
                m.Result = (IntPtr)MA_ACTIVATE;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the container that InitializeComponent created.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion
    }
}

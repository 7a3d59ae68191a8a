/*
 * Extends the divider combo box with a PasteReceived event, raised whenever its edit area receives
 * a paste message. The constructor finds the combo's child EDIT window and subclasses it with a
 * DisallowPaste NativeWindow. Its WndProc raises PasteActionReceived and then lets the paste go
 * ahead. p_PasteActionReceived passes that on as PasteReceived, with the combo box as sender.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Components.CEventTextBox
{
	/// <summary>
	/// Summary description for CEventBox.
	/// </summary>
	public class CEventBox : Components.CImageComboBox.CDividerCombox
	{
        [DllImport("user32.dll", CharSet=CharSet.Ansi, SetLastError=true)]
		static extern System.IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);
		
		#region Variables
		
		/// <summary>
		/// Windows message that asks an edit control to paste clipboard text.
		/// </summary>
		private const int WM_PASTE = 0x0302;
		private System.ComponentModel.IContainer components;
		#endregion Variables
		
		#region Event
		
		public event System.EventHandler PasteReceived;
		#endregion
		
		#region Constructor
		
		public CEventBox()
		{
		    try
		    {
		        InitializeComponent();
		    
		        // Reading Handle creates the combo's window so that its EDIT child can be found;
		        // any exception in this setup is only logged, and PasteReceived is then not
		        // hooked.
		        IntPtr txtHandle=FindWindowEx(this.Handle,IntPtr.Zero, "EDIT",null);
		        // Hook a subclass into the textbox control to catch paste
		        DisallowPaste p=new DisallowPaste();
		        p.PasteActionReceived +=new EventHandler(p_PasteActionReceived);
		        p.AssignHandle(txtHandle);
		    }
		    catch(Exception e)
		    {
                LoggerIF.CErrorLog.writeError("[CEventBox -Constructor] " + e.Message.ToString());
			}
		}
		#endregion Constructor
		
		#region Subclassing
		
		/// <summary>
		/// A class to capture the paste action before it actually happens
		/// </summary>
		public class DisallowPaste : NativeWindow
		{
			#region Event
			
			public event EventHandler PasteActionReceived;
			#endregion Event
			
			#region Override
			
			/// <summary>
			/// Raises the event before base.WndProc runs, so handlers see the text as it was before
			/// the paste, which still takes place afterwards.
			/// </summary>
			protected override void WndProc(ref Message m)
			{
				// Valid paste action
				
				if (m.Msg == WM_PASTE)
		        {
					if (this.PasteActionReceived != null)
					{
						this.PasteActionReceived(this, new EventArgs() ); // Fireup the event
					}
		        }
				// Hand over control to the base class so that it can process any other events
				base.WndProc(ref m);
			}
			#endregion Override
		}
		#endregion Subclassing
		
		#region Private Method
		
		/// <summary>
		/// This method is being fired when the paste action is received and passes it on.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void p_PasteActionReceived(object sender, System.EventArgs e)
		{
			// Passes the event on with the combo box as sender, keeping the original EventArgs.
			if (PasteReceived != null)
			{
				PasteReceived(this, e);
			}
		}
		#endregion Private Method
		
		#region Overrides
		
		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			base.OnKeyDown (e);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion Overrides
		
		#region InitializeComponent
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion		
	}
}

/*
 * Limits a combo box's edit text to an extension of up to five characters: either digits, or a
 * code led by the special character. Every text change sets a mode from the first character, and
 * OnKeyPress uses that mode to decide which keys get through. Paste messages on the edit area are
 * swallowed by a subclassed window. The handler then inserts the clipboard text itself, with every
 * non-digit removed.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Components.CExtensionTextBox
{
    /// <summary>
    /// Summary description for CExtensionTextBox.
    /// </summary>
    public class CExtensionTextBox : System.Windows.Forms.ComboBox
    {
        [DllImport("user32.dll", CharSet=CharSet.Ansi, SetLastError=true)]
        static extern System.IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);
	
        private const int WM_PASTE = 0x0302;
        /// <summary>
        /// Character that leads a secret code; the only non-digit, non-control key accepted.
        /// </summary>
        private char m_SpecialChar = '*';
        /// <summary>
        /// Default while the text is empty, NormalMode when it starts with a digit, SecretMode
        /// otherwise.
        /// </summary>
        private ExtensionMode m_Mode;
        private System.ComponentModel.IContainer components;
	
        public CExtensionTextBox()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            m_Mode = ExtensionMode.Default;
            this.ImeMode	    = System.Windows.Forms.ImeMode.Disable;
            // Caps typed input at five characters; FilterInvalidCharacter also uses it to refuse
            // longer pasted text.
            this.MaxLength	    = 5;
            this.MaxDropDownItems	=10;
			
            // Reading Handle creates the combo's window so that its EDIT child can be found and
            // subclassed; exceptions here are not caught.
            IntPtr txtHandle=FindWindowEx(this.Handle,IntPtr.Zero, "EDIT",null);
            // Hook a subclass into the textbox control to catch paste
            DisallowPaste p=new DisallowPaste();
            p.PasteActionReceived +=new EventHandler(p_PasteActionReceived);
            p.AssignHandle(txtHandle);
        }
        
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
            /// Returning with Result 0 and without calling base.WndProc stops the edit control's
            /// own paste; p_PasteActionReceived inserts the filtered text instead.
            /// </summary>
            protected override void WndProc(ref Message m)
            {
		        // Valid paste action
                if (m.Msg == WM_PASTE)
                {
                    if (this.PasteActionReceived != null)
                    {
                        // Fireup the event
                        this.PasteActionReceived(this, new EventArgs() );
                    }
                    // Valid paste action, hence nothing to process further
                    m.Result = (IntPtr)0;
                    return;
                }
                // Hand over control to the base class so that it can process any other events
                base.WndProc(ref m);
            }
			
            #endregion Override
        }
		
        #endregion Subclassing
		
        #region Private Method
		
        private void p_PasteActionReceived(object sender, System.EventArgs e)
        {
            // Only text data is pasted; other clipboard formats are ignored.
            IDataObject dataInClipboard = Clipboard.GetDataObject();
            if (dataInClipboard.GetDataPresent(DataFormats.Text))
            {
                int iCarPos = this.SelectionStart;
                int iTextLength = this.Text.Length;
                
                string pasteString = Clipboard.GetText();
                // Null when the clipboard text holds no digit, and empty when it is longer than
                // MaxLength; in both cases, and when the digits would make the text longer than
                // MaxLength, the text ends up unchanged.
                pasteString = FilterInvalidCharacter(pasteString);
                if (pasteString != null && iTextLength + pasteString.Length <= this.MaxLength)
                {
                    // Inserts at the caret without replacing any selected text.
                    this.Text = this.Text.Insert(iCarPos, pasteString);
                    
                    // when inserting successful, the length of text will be changed.
                    if (iTextLength != this.Text.Length)
                    {
                        // Moves the caret past the inserted text: with "12", caret 1 and pasted
                        // "34", the text becomes "1342" and the caret 1 - (2 - 4) = 3.
                        iCarPos -= iTextLength - this.Text.Length;
                    }
                    this.SelectionStart = iCarPos;
                }
            }
        }

        #endregion Private Method
		
        #region Override Method
		
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Digits, the special character and control keys such as Backspace pass the first
            // test; everything else is swallowed. SecretMode then rejects digits and NormalMode
            // rejects the special character, while Default, with empty text, accepts both.
            if (char.IsDigit( e.KeyChar ) || e.KeyChar.Equals(m_SpecialChar) || char.IsControl( e.KeyChar ))
            {
                if (m_Mode == ExtensionMode.SecretMode && char.IsDigit(e.KeyChar))
                {
                    e.Handled = true;
                }
                else if (m_Mode == ExtensionMode.NormalMode && e.KeyChar.Equals(m_SpecialChar))
                {
                    e.Handled = true;
                }
            }
            else
            {
                e.Handled = true;
            }
            base.OnKeyPress (e);
        }

        /// <summary>
        /// The mode follows the first character after every change, typed or pasted; deleting back
        /// to empty returns to Default.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            if (this.Text.Length != 0)
            {
                this.ModeAssigning(this.Text[0]);
            }
            else
            {
                this.m_Mode = ExtensionMode.Default;
            }
            base.OnTextChanged (e);
        }
		
        #endregion Override Method
		
        #region Private Method
		
        /// <summary>
        /// Any non-digit first character gives SecretMode, not only the special character.
        /// </summary>
        private void ModeAssigning(char firstChar)
        {
            if (char.IsDigit(firstChar))
            {
                this.m_Mode = ExtensionMode.NormalMode;
            }
            else
            {
                this.m_Mode = ExtensionMode.SecretMode;
            }
        }
		
        /// <summary>
        /// Returns the digits in their original order and drops every other character, the special
        /// character included, so "2-41" gives "241". The length is checked before filtering, so
        /// "12-345", six characters, is refused even though it holds five digits.
        /// </summary>
        private string  FilterInvalidCharacter(string text)
        {
            if (text.Length > this.MaxLength)
            {
                return "";
            }
            else
            {
                // checking wether the whole string is valid
                string result  = null;
                string charVal = "0123456789";
                foreach (char ch in text)
                {
                    if (charVal.Contains(ch.ToString()))
                    {
                        result += ch;
                    }
                }
                return result;
            }
        }
		
        #endregion Private Method
		
        #region Overrides
		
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
		
        #endregion
		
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

        #region Enum

        private enum ExtensionMode
        {
            NormalMode = 0,
            SecretMode = 1,
            Default = 2,
        }

        #endregion
    }
}

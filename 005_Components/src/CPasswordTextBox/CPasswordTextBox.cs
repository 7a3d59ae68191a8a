/*
 * A password TextBox limited to 16 characters that masks input with the system password character.
 * Paste messages never reach the base control, and an empty context menu replaces the default edit
 * menu. A KeyPress handler attached in InitializeComponent filters control characters.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Components.CPasswordTextBox {
	public class CPasswordTextBox : System.Windows.Forms.TextBox{
        //Ctrl+V를 통한 Paste기능을 막는다.
        private const int WM_PASTE = 0x0302;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// 생성자
		/// </summary>
		public CPasswordTextBox()
		{
			InitializeComponent();
            // Because the assigned menu has no items, right-clicking offers no Cut, Copy or Paste.
            this.ContextMenuStrip = new ContextMenuStrip();
		}

        public CPasswordTextBox(IContainer container)
        {
            // Registering with the container ties this control's disposal to the container's.
            container.Add(this);
            InitializeComponent();
            this.ContextMenuStrip = new ContextMenuStrip();
        }

        /// <summary>
        /// Windows 메시지를 처리하는 가상 메서드.
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)        
        {
            // WM_PASTE returns before the base handler, so Ctrl+V, Shift+Insert and any other
            // paste request insert nothing.
            if (m.Msg == WM_PASTE)
        	{
                 m.Result = System.IntPtr.Zero;
                 return;
        	}
            base.WndProc(ref m);
        }


        /// <summary>
        /// Password 제어 최종 방어선
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CPasswordTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            //CTRL + V키를 통한 붙여넣기 차단 (Ctrl+V, Ctrl+C and Ctrl+X give the characters 22, 3 and 24)
            if (e.KeyChar == (char)(Keys.V - Keys.A + 1) || e.KeyChar == (char)(Keys.C - Keys.A + 1) || e.KeyChar == (char)(Keys.X - Keys.A + 1))
            {
                e.Handled = true;
            }
        }

		/// <summary>
		/// 리소스를 정리한다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// 디자이너 폼 맞추는 함수
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.SuspendLayout();
			this.MaxLength = 16;
			this.PasswordChar = '●';
            this.UseSystemPasswordChar = true;
            this.KeyPress += new KeyPressEventHandler(CPasswordTextBox_KeyPress);
			this.ResumeLayout(false);
		}
		#endregion
	}
}

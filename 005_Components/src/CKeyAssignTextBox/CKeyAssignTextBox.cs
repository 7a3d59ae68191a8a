/*
 * A TextBox for entering key assignments. Delete clears the whole text, a typed space never enters
 * it, and both paste and the right-click menu are suppressed at the message level.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Components.CKeyAssignTextBox {
	public class CKeyAssignTextBox : System.Windows.Forms.TextBox{
        /// <summary>
        /// Windows MessageID를 정의한다.
        /// (https://msdn.microsoft.com/ko-kr/library/windows/desktop/ms645616(v=vs.85).aspx)
        /// </summary>
        private const int WM_CHAR = 0x0102; //문자가 가상 키 변환 결과로 디바이스-독립적인 데이터와 함께 대상 창으로 전송됨
        private const int WM_PASTE = 0x0302;
        private const int WM_CONTEXTMENU = 0x7B;        
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_SYSKEYDOWN = 0x0104;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// 생성자
		/// </summary>
        public CKeyAssignTextBox() 
		{
			InitializeComponent();
		}

        /// <summary>
        /// 키를 처리하는 가상 메서드
        /// Delete 키 입력 시 빈 칸을 입력
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // ProcessCmdKey sees key-down messages before the control handles them.
            if (msg.Msg == WM_KEYDOWN || msg.Msg == WM_SYSKEYDOWN)
            {
                // keyData includes modifier bits, so only an unmodified Delete matches. After
                // clearing the text, the base method still runs.
                switch (keyData)
                {
                    case Keys.Delete:
                        Text = "";
                        msg.Result = System.IntPtr.Zero;
                        break;
                }

            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Windows 메시지를 처리하는 가상 메서드.
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // WM_PASTE and WM_CONTEXTMENU return before reaching the base, so no text is pasted
            // and no menu opens.
            switch (m.Msg)
            {
                case WM_PASTE:
                case WM_CONTEXTMENU:
                    m.Result = System.IntPtr.Zero;
                    return;
                case WM_CHAR:
                    int nKeyValue = (int)m.WParam;
                    // wParam 32 is the space character, and dropping that WM_CHAR keeps spaces out
                    // of the text. Every other character reaches the base.
                    bool isSpace = nKeyValue == 32;

                    if (isSpace) return;

                    break;
            }
            base.WndProc(ref m);
        }

		/// <summary>
		/// 리소스를 정리한다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The container created in InitializeComponent is disposed only on an explicit
			// dispose, not during finalization.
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
		}
		#endregion
	}
}

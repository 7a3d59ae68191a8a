/*
 * The application's message box: GetInstances returns the one instance, and showMsg shows a modal
 * dialog with the warning image, the text and an OK button, and returns when the user closes it.
 * Each call builds its own dialog on the calling thread and disposes it afterwards.
 */
using System.Drawing;
using System.Windows.Forms;
using LanguageController;

namespace Components.CDialog
{
    public class CMessageBox
    {
        public enum buttontype
        {
            Ok
        }

        public enum iconType
        {
            Warning
        }

        private static CMessageBox m_Instance;

        public static CMessageBox GetInstances()
        {
            if (m_Instance == null)
            {
                m_Instance = new CMessageBox();
            }
            return m_Instance;
        }

        /// <summary>
        /// Shows text under caption with the warning image and an OK button, which is both the
        /// accept and the cancel button, so Enter and Escape close the dialog too.
        /// </summary>
        public DialogResult showMsg(string text, buttontype button, string caption, iconType icon)
        {
            using (Form dlgMessage = new Form())
            {
                PictureBox picIcon = new PictureBox();
                picIcon.Image = global::Components.Properties.Resources.MsgBox_warning;
                picIcon.SizeMode = PictureBoxSizeMode.StretchImage;
                picIcon.Bounds = new Rectangle(12, 12, 32, 32);

                Label lblText = new Label();
                lblText.AutoSize = true;
                lblText.MaximumSize = new Size(320, 0);
                lblText.Location = new Point(56, 12);
                lblText.Text = text;

                Button btnOk = new Button();
                btnOk.Text = LanguageControllerMain.GetInstance.GetText(LanguageConstantString.Button_OK);
                btnOk.DialogResult = DialogResult.OK;

                dlgMessage.Controls.Add(picIcon);
                dlgMessage.Controls.Add(lblText);
                dlgMessage.Controls.Add(btnOk);
                int iWidth = System.Math.Max(lblText.PreferredSize.Width + 68, 200);
                int iTextBottom = System.Math.Max(lblText.PreferredSize.Height + 12, 44);
                btnOk.Location = new Point((iWidth - btnOk.Width) / 2, iTextBottom + 12);

                dlgMessage.Text = caption;
                dlgMessage.ClientSize = new Size(iWidth, btnOk.Bottom + 12);
                dlgMessage.FormBorderStyle = FormBorderStyle.FixedDialog;
                dlgMessage.MaximizeBox = false;
                dlgMessage.MinimizeBox = false;
                dlgMessage.ShowInTaskbar = false;
                dlgMessage.StartPosition = FormStartPosition.CenterScreen;
                dlgMessage.AcceptButton = btnOk;
                dlgMessage.CancelButton = btnOk;
                return dlgMessage.ShowDialog();
            }
        }
    }
}

/*
 * Shows an IPv4 address as four borderless three-digit CIPSubTextBox fields laid over a plain
 * TextBox (tbIP), which draws the frame, with dot labels between the fields. All four fields share
 * one set of key handlers. Focus moves forward on '.', on a complete third digit, or on Right/Up
 * at the end of a field, and moves back on Backspace or Left/Down at the start. Range checks allow
 * 1–223 for the first part and 0–255 for the others; they run while typing, when a field is left
 * and in CheckValidIPTextBoxValue, and each one warns and clamps the field. Text joins and splits
 * the four parts, and any field change raises IPTextChanged.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using LanguageController;

namespace Components.CIPTextBox
{
    public class CIPTextBox : UserControl
    {
        #region MainMsg
        private static string MBX_IP = LanguageControllerMain.GetInstance.GetText("IP");
        #endregion

        #region MessageID

        /// <summary>
        /// Windows MessageID를 정의한다.
        /// (https://msdn.microsoft.com/ko-kr/library/windows/desktop/ms645616(v=vs.85).aspx)
        /// </summary>
        internal const int WM_PASTE = 0x0302;

        #endregion

        CIPSubTextBox txtField1;
        CIPSubTextBox txtField4;
        CIPSubTextBox txtField3;
        CIPSubTextBox txtField2;
        Label lblDot1;
        Label lblDot3;
        Label lblDot2;
        /// <summary>
        /// Sits behind the fields at (0,1) as the visible frame. It is not a tab stop and has
        /// shortcuts off, and a click on it sends focus to the first field.
        /// </summary>
        TextBox tbIP;

        /// <summary>
        /// Backing delegate for IPTextChanged. txtField_TextChanged invokes it for a change in any
        /// of the four fields.
        /// </summary>
        private EventHandler m_OnIPTextChanged;
        public event EventHandler IPTextChanged
        {
            add
            {
                m_OnIPTextChanged += value;
            }
            remove
            {
                m_OnIPTextChanged -= value;
            }
        }

        public override string Text
        {
            get
            {
                string FirstAddress = txtField1.Text.Trim();
                string SecondAddress = txtField2.Text.Trim();
                string ThirdAddress = txtField3.Text.Trim();
                string FourthAddress = txtField4.Text.Trim();

                if (FirstAddress.Length > 0)
                {
                    int FirstValue = int.Parse(txtField1.Text);
                    FirstAddress = FirstValue.ToString();
                }
                if (SecondAddress.Length > 0)
                {
                    int SecondValue = int.Parse(txtField2.Text);
                    SecondAddress = SecondValue.ToString();
                }
                if (ThirdAddress.Length > 0)
                {
                    int ThirdValue = int.Parse(txtField3.Text);
                    ThirdAddress = ThirdValue.ToString();
                }
                if (FourthAddress.Length > 0)
                {
                    int FourthValue = int.Parse(txtField4.Text);
                    FourthAddress = FourthValue.ToString();
                }
                // Empty parts stay empty but keep their dots, so four empty fields give "..." and
                // a partly filled box gives, for example, "192.168..".
                return FirstAddress + "." + SecondAddress + "." + ThirdAddress + "." + FourthAddress;
            }
            set
            {
                // Null, empty or rejected input clears all four fields instead of throwing. Each
                // assignment raises TextChanged, so IPTextChanged can fire up to four times per
                // set.
                if (string.IsNullOrEmpty(value) || !ValidSetText(value))
                {
                    txtField1.Text = "";
                    txtField2.Text = "";
                    txtField3.Text = "";
                    txtField4.Text = "";
                    return;
                }

                StringBuilder SB = new StringBuilder();
                txtField1.Text = value.Substring(0, value.IndexOf('.'));
                SB = SB.Append(value.Substring(value.IndexOf('.') + 1));
                txtField2.Text = SB.ToString().Substring(0, SB.ToString().IndexOf('.'));
                SB = SB.Remove(0, SB.Length);
                // Skips the first two parts plus their two dots using the lengths just assigned:
                // 3+3+2=8 leaves "0.1", so field3 gets "0" and field4 gets the text after the last
                // dot, "1".
                SB = SB.Append(value.Substring(txtField1.Text.Length + txtField2.Text.Length + 2));
                txtField3.Text = SB.ToString(0, SB.ToString().IndexOf('.'));
                txtField4.Text = value.Substring(value.LastIndexOf('.') + 1);
            }
        }

        public CIPTextBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fields sit at x=3, 44, 85 and 126 with a width of 31 each, and the dots sit at 34, 75
        /// and 116. Only txtField1 is a tab stop, so tabbing into the control always lands on the
        /// first part.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbIP = new System.Windows.Forms.TextBox();
            this.lblDot1 = new System.Windows.Forms.Label();
            this.lblDot3 = new System.Windows.Forms.Label();
            this.lblDot2 = new System.Windows.Forms.Label();
            this.txtField2 = new Components.CIPTextBox.CIPSubTextBox();
            this.txtField3 = new Components.CIPTextBox.CIPSubTextBox();
            this.txtField4 = new Components.CIPTextBox.CIPSubTextBox();
            this.txtField1 = new Components.CIPTextBox.CIPSubTextBox();
            this.SuspendLayout();
            // 
            // tbIP
            // 
            this.tbIP.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbIP.Location = new System.Drawing.Point(0, 1);
            this.tbIP.MaxLength = 0;
            this.tbIP.Name = "tbIP";
            this.tbIP.ShortcutsEnabled = false;
            this.tbIP.Size = new System.Drawing.Size(160, 21);
            this.tbIP.TabIndex = 0;
            this.tbIP.TabStop = false;
            this.tbIP.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbIP.Click += new System.EventHandler(this.tbIP_Click);
            // 
            // lblDot1
            // 
            this.lblDot1.AutoSize = true;
            this.lblDot1.BackColor = System.Drawing.SystemColors.Window;
            this.lblDot1.Location = new System.Drawing.Point(34, 3);
            this.lblDot1.Name = "lblDot1";
            this.lblDot1.Size = new System.Drawing.Size(10, 15);
            this.lblDot1.TabIndex = 5;
            this.lblDot1.Text = ".";
            // 
            // lblDot3
            // 
            this.lblDot3.AutoSize = true;
            this.lblDot3.BackColor = System.Drawing.SystemColors.Window;
            this.lblDot3.Location = new System.Drawing.Point(116, 3);
            this.lblDot3.Name = "lblDot3";
            this.lblDot3.Size = new System.Drawing.Size(10, 15);
            this.lblDot3.TabIndex = 7;
            this.lblDot3.Text = ".";
            // 
            // lblDot2
            // 
            this.lblDot2.AutoSize = true;
            this.lblDot2.BackColor = System.Drawing.SystemColors.Window;
            this.lblDot2.Location = new System.Drawing.Point(75, 3);
            this.lblDot2.Name = "lblDot2";
            this.lblDot2.Size = new System.Drawing.Size(10, 15);
            this.lblDot2.TabIndex = 8;
            this.lblDot2.Text = ".";
            // 
            // txtField2
            // 
            this.txtField2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtField2.Location = new System.Drawing.Point(44, 3);
            this.txtField2.MaxLength = 3;
            this.txtField2.Name = "txtField2";
            this.txtField2.Size = new System.Drawing.Size(31, 14);
            this.txtField2.TabIndex = 1;
            this.txtField2.TabStop = false;
            this.txtField2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtField2.Leave += new System.EventHandler(this.txtField_Leave);
            this.txtField2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtField_KeyUp);
            this.txtField2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtField_KeyPress);
            this.txtField2.TextChanged += new System.EventHandler(this.txtField_TextChanged);
            this.txtField2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtField_KeyDown);
            // 
            // txtField3
            // 
            this.txtField3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtField3.Location = new System.Drawing.Point(85, 3);
            this.txtField3.MaxLength = 3;
            this.txtField3.Name = "txtField3";
            this.txtField3.Size = new System.Drawing.Size(31, 14);
            this.txtField3.TabIndex = 2;
            this.txtField3.TabStop = false;
            this.txtField3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtField3.Leave += new System.EventHandler(this.txtField_Leave);
            this.txtField3.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtField_KeyUp);
            this.txtField3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtField_KeyPress);
            this.txtField3.TextChanged += new System.EventHandler(this.txtField_TextChanged);
            this.txtField3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtField_KeyDown);
            // 
            // txtField4
            // 
            this.txtField4.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtField4.Location = new System.Drawing.Point(126, 3);
            this.txtField4.MaxLength = 3;
            this.txtField4.Name = "txtField4";
            this.txtField4.Size = new System.Drawing.Size(31, 14);
            this.txtField4.TabIndex = 3;
            this.txtField4.TabStop = false;
            this.txtField4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtField4.Leave += new System.EventHandler(this.txtField_Leave);
            this.txtField4.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtField_KeyUp);
            this.txtField4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtField_KeyPress);
            this.txtField4.TextChanged += new System.EventHandler(this.txtField_TextChanged);
            this.txtField4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtField_KeyDown);
            // 
            // txtField1
            // 
            this.txtField1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtField1.Location = new System.Drawing.Point(3, 3);
            this.txtField1.MaxLength = 3;
            this.txtField1.Name = "txtField1";
            this.txtField1.Size = new System.Drawing.Size(31, 14);
            this.txtField1.TabIndex = 0;
            this.txtField1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtField1.Leave += new System.EventHandler(this.txtField_Leave);
            this.txtField1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtField_KeyUp);
            this.txtField1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtField_KeyPress);
            this.txtField1.TextChanged += new System.EventHandler(this.txtField_TextChanged);
            this.txtField1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtField_KeyDown);
            // 
            // CIPTextBox
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblDot2);
            this.Controls.Add(this.lblDot3);
            this.Controls.Add(this.lblDot1);
            this.Controls.Add(this.txtField2);
            this.Controls.Add(this.txtField3);
            this.Controls.Add(this.txtField4);
            this.Controls.Add(this.txtField1);
            this.Controls.Add(this.tbIP);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "CIPTextBox";
            this.Size = new System.Drawing.Size(160, 23);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// TextChanged 이벤트의 발생시 이벤트 핸들러를 호출한다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtField_TextChanged(object sender, EventArgs e)
        {
            // Fires for every change in any field, including changes made by the Text setter and
            // by the clamping in txtField_Leave and txtField_KeyUp.
            if (m_OnIPTextChanged != null)
                m_OnIPTextChanged(this, new EventArgs());
        }

        /// <summary>
        /// An empty or non-digit part fails. The first part must be 1–223 and the others 0–255, so
        /// "0" fails in txtField1 but passes in txtField2, and "224" fails only in txtField1.
        /// </summary>
        private bool IsIPValid(TextBox current)
        {
            if (current.TextLength == 0 || !this.IsDigitInput(current.Text))
                return false;

            int Value = int.Parse(current.Text.Trim());
            if ((current == this.txtField1 && Value > 0 && Value <= 223) || (current != this.txtField1 && Value >= 0 && Value <= 255))
                return true;
            return false;
        }
        /// <summary>
        /// Only ASCII digits pass. A string that is empty after trimming returns true because the
        /// loop never runs, so callers check the length first.
        /// </summary>
        private bool IsDigitInput(string text)
        {
            string sText = text.Trim();
            string valids = "0123456789";
            foreach (char cr in sText)
            {
                if (!valids.Contains(cr.ToString()))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Places the caret at the start of the next field and returns that field. From the fourth
        /// field it returns null, which tells callers there is nowhere to go.
        /// </summary>
        private TextBox FocusNext(TextBox current)
        {
            if (current == this.txtField1)
            {
                txtField2.Focus();
                txtField2.SelectionStart = 0;
                return this.txtField2;
            }
            if (current == this.txtField2)
            {
                txtField3.Focus();
                txtField3.SelectionStart = 0;
                return this.txtField3;
            }
            if (current == this.txtField3)
            {
                txtField4.Focus();
                txtField4.SelectionStart = 0;
                return this.txtField4;
            }
            return null;
        }

        /// <summary>
        /// Places the caret at the end of the previous field, so a further Backspace keeps deleting
        /// there. From the first field it returns null.
        /// </summary>
        private TextBox FocusPrev(TextBox current)
        {
            if (current == this.txtField2)
            {
                txtField1.Focus();
                txtField1.SelectionStart = this.txtField1.TextLength;
                return this.txtField1;
            }
            if (current == this.txtField3)
            {
                txtField2.Focus();
                txtField2.SelectionStart = this.txtField2.TextLength;
                return this.txtField2;
            }
            if (current == this.txtField4)
            {
                txtField3.Focus();
                txtField3.SelectionStart = this.txtField3.TextLength;
                return this.txtField3;
            }
            return null;
        }

        /// <summary>
        /// Only digits, control characters and '.' reach the field. The '.' is always swallowed and
        /// advances focus only when the current part is valid and nothing is selected: typing "19"
        /// then '.' moves to field2 with its text selected.
        /// </summary>
        private void txtField_KeyPress(object sender, KeyPressEventArgs e)
        {
            string valids = "0123456789";
            if (valids.Contains(e.KeyChar.ToString()) || char.IsControl(e.KeyChar) || e.KeyChar == '.')
            {
                if (e.KeyChar == '.')
                {
                    e.Handled = true;
                    if (IsIPValid((TextBox)sender) && ((TextBox)sender).SelectionLength == 0)
                    {
                        TextBox Next = this.FocusNext((TextBox)sender);
                        if (Next != null)
                        {
                            Next.SelectAll();
                            return;
                        }
                    }
                }
                else if (e.KeyChar == 8 && ((TextBox)sender).SelectionLength == 0 && ((TextBox)sender).SelectionStart == 0)
                {
                    // Backspace with the caret at position 0 and no selection jumps to the end of
                    // the previous part.
                    this.FocusPrev((TextBox)sender);
                    return;
                }
            }
            else
            {
                e.Handled = true;
            }

        }

        /// <summary>
        /// Key values 37 (Left) and 40 (Down) with the caret at 0 go back a field. Values 38 (Up)
        /// and 39 (Right) with the caret at the end go forward.
        /// </summary>
        private void txtField_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 37 || e.KeyValue == 40)
            {
                if (((TextBox)sender).SelectionStart == 0)
                {
                    this.FocusPrev((TextBox)sender);
                    return;
                }
            }
            if (e.KeyValue == 38 || e.KeyValue == 39)
            {
                if (((TextBox)sender).SelectionStart == ((TextBox)sender).TextLength)
                {
                    this.FocusNext((TextBox)sender);
                }
            }
        }

        /// <summary>
        /// Blank fields are left alone. A non-empty invalid part triggers a warning, gets clamped,
        /// and keeps focus, so the user cannot leave it out of range.
        /// </summary>
        private void txtField_Leave(object sender, EventArgs e)
        {
            if (IsIPValid((TextBox)sender) == false && ((TextBox)sender).TextLength != 0)
            {
                // FormKC normalization maps compatibility forms such as full-width digits to plain
                // ones before parsing.
                string str = ((TextBox)sender).Text.Normalize(System.Text.NormalizationForm.FormKC);
                if (((TextBox)sender) == txtField1)
                {
                    CDialog.CMessageBox.GetInstances().showMsg(LanguageControllerMain.GetInstance.GetText("Please specify a value between 1 and 223", LanguageDataManager.AvailableCategory.Message), CDialog.CMessageBox.buttontype.Ok, "Communication Assistant", CDialog.CMessageBox.iconType.Warning);
                    // The first part clamps to 1 when its value is 0 and to 223 otherwise, so
                    // "000" becomes "1" and "300" becomes "223".
                    if (int.Parse(str) == 0)
                        ((TextBox)sender).Text = "1";
                    else
                        ((TextBox)sender).Text = "223";
                }
                else
                {
                    // Every other part clamps to 255 whatever it held, so "999" becomes "255".
                    CDialog.CMessageBox.GetInstances().showMsg(LanguageControllerMain.GetInstance.GetText("Please specify a value between 0 and 255", LanguageDataManager.AvailableCategory.Message), CDialog.CMessageBox.buttontype.Ok, "Communication Assistant", CDialog.CMessageBox.iconType.Warning);
                    ((TextBox)sender).Text = "255";
                }
                ((TextBox)sender).Focus();
                ((TextBox)sender).DeselectAll();
            }
        }

        /// <summary>
        /// Runs after the third character is typed, because MaxLength is 3 and the caret is then at
        /// 3.
        /// </summary>
        private void txtField_KeyUp(object sender, KeyEventArgs e)
        {
            if (((TextBox)sender).SelectionStart == 3)
            {
                // Key values 48–57 are the top-row digits and 96–105 are the keypad digits. Other
                // keys that leave the caret at 3 do nothing here.
                if ((e.KeyValue > 47 && e.KeyValue < 58) || (e.KeyValue > 95 && e.KeyValue < 106))
                {
                    if (IsIPValid((TextBox)sender) == false)
                    {
                        string strText = ((TextBox)sender).Text;
                        if (((TextBox)sender) == txtField1)
                        {
                            if (strText == "000")
                            {
                                ((TextBox)sender).Text = "1";
                            }
                            else
                                ((TextBox)sender).Text = "223";
                            CDialog.CMessageBox.GetInstances().showMsg(LanguageControllerMain.GetInstance.GetText("Please specify a value between 1 and 223", LanguageDataManager.AvailableCategory.Message), CDialog.CMessageBox.buttontype.Ok, "IP", CDialog.CMessageBox.iconType.Warning);
                        }
                        else
                        {
                            ((TextBox)sender).Text = "255";
                            CDialog.CMessageBox.GetInstances().showMsg(LanguageControllerMain.GetInstance.GetText("Please specify a value between 0 and 255", LanguageDataManager.AvailableCategory.Message), CDialog.CMessageBox.buttontype.Ok, "IP", CDialog.CMessageBox.iconType.Warning);
                        }
                        ((TextBox)sender).Focus();
                        ((TextBox)sender).DeselectAll();
                        // Stops here so focus stays on the clamped field instead of advancing.
                        return;
                    }
                    // A valid three-digit part advances automatically, selecting the next part so
                    // typing replaces it: "192" jumps to field2.
                    TextBox next = this.FocusNext((TextBox)sender);
                    if (next != null)
                        next.SelectAll();
                }
            }
        }

        /// <summary>
        /// txtField1~4 에 Focus중인지 확인한다.
        /// </summary>
        public override bool Focused
        {
            // True when any of the four fields has focus. tbIP and the UserControl itself do not
            // count.
            get
            {
                if (txtField1.Focused == true || txtField2.Focused == true || txtField3.Focused == true || txtField4.Focused == true)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// 설정할 IP 문자열의 형식과 각 자리의 범위를 검사한다.
        /// </summary>
        /// <param name="Text"></param>
        /// <returns></returns>
        private bool ValidSetText(string Text)
        {
            // Starts true, so a null string returns true and any part that breaks no check is
            // accepted.
            bool check = true;
            if (Text != null)
            {
                string[] Value = Text.Split(new char[] { '.' });
                // A string that does not split into exactly four parts, such as "1.2.3", is
                // rejected.
                if (Value.Length == 4)
                {
                    int iValue = 0;
                    for (int i = 0; i < Value.Length; i++)
                    {
                        // Blank parts are skipped, so "10..0.1" passes and the setter then leaves
                        // the second field empty.
                        if (Value[i] != null && Value[i].Trim() != "")
                        {
                            if (!this.IsDigitInput(Value[i]))
                            {
                                check = false;
                                break;
                            }
                            // A digit run too long for an int is out of range as well.
                            if (!int.TryParse(Value[i].Trim(), out iValue) || i == 0 && (iValue < 1 || iValue > 223) || i != 0 && (iValue < 0 || iValue > 255))
                            {
                                check = false;
                                break;
                            }
                        }
                    }
                }
                else
                    check = false;
            }
            return check;
        }
        /// <summary>
        /// Ip Textbox이 모두 경고 메시지 없이 채워져 있는지 검사한다.
        /// </summary>
        /// <returns></returns>
        public bool CheckValidIPTextBoxValue()
        {
            // The first pass clamps and warns for only the first non-empty invalid field, in field
            // order, and returns false. A second call is needed to reach the next bad field.
            if (!IsIPValid(this.txtField1) && this.txtField1.Text != "")
            {
                if (int.Parse(this.txtField1.Text.Trim().Normalize(System.Text.NormalizationForm.FormKC)) == 0)
                    this.txtField1.Text = "1";
                else
                    this.txtField1.Text = "223";

                CDialog.CMessageBox.GetInstances().showMsg(LanguageControllerMain.GetInstance.GetText("Please specify a value between 1 and 223", LanguageDataManager.AvailableCategory.Message), CDialog.CMessageBox.buttontype.Ok, "IP", CDialog.CMessageBox.iconType.Warning);
                return false;
            }

            if (!IsIPValid(this.txtField2) && this.txtField2.Text != "")
            {
                this.txtField2.Text = "255";
                CDialog.CMessageBox.GetInstances().showMsg(LanguageControllerMain.GetInstance.GetText("Please specify a value between 0 and 255", LanguageDataManager.AvailableCategory.Message), CDialog.CMessageBox.buttontype.Ok, "IP", CDialog.CMessageBox.iconType.Warning);
                return false;
            }
            if (!IsIPValid(this.txtField3) && this.txtField3.Text != "")
            {
                this.txtField3.Text = "255";
                CDialog.CMessageBox.GetInstances().showMsg(LanguageControllerMain.GetInstance.GetText("Please specify a value between 0 and 255", LanguageDataManager.AvailableCategory.Message), CDialog.CMessageBox.buttontype.Ok, "IP", CDialog.CMessageBox.iconType.Warning);
                return false;
            }
            if (!IsIPValid(this.txtField4) && this.txtField4.Text != "")
            {
                this.txtField4.Text = "255";
                CDialog.CMessageBox.GetInstances().showMsg(LanguageControllerMain.GetInstance.GetText("Please specify a value between 0 and 255", LanguageDataManager.AvailableCategory.Message), CDialog.CMessageBox.buttontype.Ok, "IP", CDialog.CMessageBox.iconType.Warning);
                return false;
            }
            // The second pass fails silently on an empty field, so true means all four parts are
            // filled and in range.
            if (!IsIPValid(this.txtField1) && this.txtField1.Text == "")
                return false;
            if (!IsIPValid(this.txtField2) && this.txtField2.Text == "")
                return false;
            if (!IsIPValid(this.txtField3) && this.txtField3.Text == "")
                return false;
            if (!IsIPValid(this.txtField4) && this.txtField4.Text == "")
                return false;
            return true;
        }
        /// <summary>
        /// A click on the frame between the fields focuses the first part and selects its text.
        /// </summary>
        private void tbIP_Click(object sender, EventArgs e)
        {
            txtField1.Focus();
            txtField1.SelectAll();
        }
    }
}

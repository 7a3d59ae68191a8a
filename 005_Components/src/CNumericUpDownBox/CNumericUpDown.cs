/*
 * A NumericUpDown that accepts digits only, reverts its text when it exceeds Maximum, and can show
 * values as two digits with a leading zero. m_IsRegCheck enables the cleanup in
 * OnTextBoxTextChanged, and it is cleared just before internal Text writes so they skip that
 * cleanup. m_IsSkipTextChanged marks an arrow step that may need zero padding, and m_IsValidation
 * lets one padded write bypass base handling. OnTextChanged stores every resulting text in
 * m_strPrevValue, re-arms m_IsRegCheck and raises NumericTextChanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using LanguageController;

namespace Components.CNumericUpDownBox
{
    public class CNumericUpDown : NumericUpDown
    {
        /// <summary>
        /// 정규식(숫자만 입력가능)
        /// </summary>
        public static string REGEXP_INTEGER = @"^[0-9]*$";

        /// <summary>
        /// 화살표 버튼 클릭 또는 텍스트 박스 입력에 대한 Text 값 변경 이벤트
        /// </summary>
        private EventHandler m_OnNumericTextChanged;
        public event EventHandler NumericTextChanged
        {
            add
            {
                m_OnNumericTextChanged += value;
            }
            remove
            {
                m_OnNumericTextChanged -= value;
            }
        }

        private const int m_iInitPosition = 0;
        private bool m_IsDoubleDigit;
        private bool m_IsSkipTextChanged;
        private bool m_IsValidation;
        private bool m_IsRegCheck = true;
        /// <summary>
        /// The last text seen by OnTextChanged. The reverts in OnTextChanged and CheckRegExp
        /// restore this value.
        /// </summary>
        private string m_strPrevValue = string.Empty;
        /// <summary>
        /// The whole-text pattern that CheckRegExp tests first. It is empty unless a caller sets
        /// it.
        /// </summary>
        public string RegExpStr = string.Empty;

        private System.ComponentModel.IContainer components;

        public CNumericUpDown()
        {
            InitializeComponent();

            m_IsDoubleDigit = false;
            m_IsSkipTextChanged = false;
            m_IsValidation = false;
        }

        /// <summary>
        /// NumericUpDownBox에 들어가는 값을 이중의 자리 숫자로 사용(ex. 00 ~ 99)
        /// true : 이중의 자리
        /// false : 한 자리
        /// </summary>
        public bool IsDoubleDigit
        {
            // Write-only switch that turns on zero padding after arrow steps and when leaving the
            // control.
            set
            {
                m_IsDoubleDigit = value;
            }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // Writing the text it already shows raises no TextChanged, as on Windows; Mono
                // raises it after typed input, and CheckRegExp's rewrite then recursed forever.
                if (base.Text != value)
                    base.Text = value;
            }
        }

        /// <summary>
        /// 위쪽 방향으로 증감 버튼을 누를 경우 호출
        /// </summary>
        public override void UpButton()
        {
            // Re-arms cleanup before the base step. In double-digit mode it flags the step, so a
            // one-character result such as "9" is shown as "09".
            m_IsRegCheck = true;

            if (m_IsDoubleDigit)
            {
                m_IsSkipTextChanged = true;
            }

            base.UpButton();
            m_IsSkipTextChanged = false;

            SelectAll();
        }

        /// <summary>
        /// 아래쪽 방향으로 증감 버튼을 누를 경우 호출
        /// </summary>
        public override void DownButton()
        {
            // Same flow as UpButton. In double-digit mode, stepping down from 10 leaves "9", which
            // is then padded to "09".
            m_IsRegCheck = true;

            if (m_IsDoubleDigit)
            {
                m_IsSkipTextChanged = true;
            }

            base.DownButton();
            m_IsSkipTextChanged = false;

            SelectAll();
        }

        /// <summary>
        /// 텍스트 박스 영역 클릭시 발생하는 이벤트 호출
        /// 텍스트 중 선입력된 텍스트가 존재할 경우 텍스트 전체를 선택 상태로 set
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            SelectAll();

            base.OnClick(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Non-digit, non-control characters are swallowed. char.IsDigit also admits non-ASCII
            // decimal digits.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }

            base.OnKeyPress(e);
        }

        protected override void OnTextBoxTextChanged(object source, EventArgs e)
        {
            // Cleanup runs only for text of two or more characters and only when no internal write
            // has disabled it. Double-digit mode clears UserEdit first.
            if (m_IsRegCheck && Text.Length >= 2)
            {
                if (m_IsDoubleDigit)
                    UserEdit = false;
                
                CheckRegExp();
            }

            // 유효성 검사용 로직
            if (m_IsValidation)
            {
                // Consumes the flag for exactly one change, so that single write bypasses the base
                // handling.
                m_IsValidation = false;
            }
            else
            {
                // 공통 기능 수행없이 한글자만 입력된다면 강제로 앞에 0을 붙여줌
                if (m_IsSkipTextChanged && Text.Length == 1)
                {
                    // Both flags are cleared before the prefixed write. That write reenters this
                    // method, finds m_IsSkipTextChanged false, and goes to the base handler.
                    m_IsSkipTextChanged = false;
                    m_IsRegCheck = false;
                    Text = Text.Insert(0, "0");
                }
                else
                {
                    base.OnTextBoxTextChanged(source, e);
                }
            }
            
        }

        protected override void OnTextChanged(EventArgs e)
        {
            decimal value;
            // A value above Maximum, or text longer than Maximum's digit count, reverts to
            // m_strPrevValue. With Maximum 59, typing "5" after "6" gives "65", so the text
            // returns to "6" and is selected.
            if( Decimal.TryParse(this.Text, out value) )
            {
                if (value > Maximum || Text.Length > Maximum.ToString().Length)
                {
                    m_IsRegCheck = false;
                    this.Text = m_strPrevValue;
                    SelectAll();
                }
            }

            // Recorded after any revert, so the next revert has a target.
            m_strPrevValue = Text;

            base.OnTextChanged(e);

            if (m_OnNumericTextChanged != null)
            {
                m_OnNumericTextChanged(this, new EventArgs());
            }

            // Re-arms cleanup after every change, so a cleared m_IsRegCheck covers only the write
            // that cleared it.
            m_IsRegCheck = true;
        }

        public void CheckRegExp()
        {
            // Empty text is left as is, so a cleared box stays empty until OnLeave fills it.
            if(Text == null || Text == "")
                return;

            string strTemp = "";
            //정규식 검사
            if (RegExpStr != null && !string.Empty.Equals(RegExpStr))
            {
                // When the whole text fails RegExpStr, leading digits are collected and other
                // characters skipped until there are as many digits as Maximum has. With Maximum
                // 99, "1a23" yields "12".
                if (!Regex.IsMatch(Text, RegExpStr))
                {
                    char[] chars = Text.ToCharArray();
                    for (int i = 0; i < chars.Length; i++)
                    {
                        if (Regex.IsMatch(chars[i].ToString(), REGEXP_INTEGER))
                        {
                            strTemp += chars[i].ToString();

                            if (strTemp.Length >= Maximum.ToString().Length)
                            {
                                decimal IntVal;
                                if (Decimal.TryParse(strTemp, out IntVal))
                                {
                                    // An over-range candidate loses its last digit (Maximum 59,
                                    // "75" becomes "7"), and one below Minimum falls back to the
                                    // previous text.
                                    if (IntVal > Maximum && strTemp.Length > 1)
                                    {
                                        strTemp = strTemp.Remove(strTemp.Length - 1);
                                        break;
                                    }
                                    else if (IntVal < Minimum && strTemp.Length > 1)
                                    {
                                        strTemp = m_strPrevValue;
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }
                }
                else
                {
                    strTemp = this.Text;
                }
            }
            else
            {
                // Without a pattern the whole text is kept.
                strTemp = this.Text;
            }

            //숫자만 입력했는지 확인
            if (strTemp != null && !"".Equals(strTemp))
            {
                // Whatever happens in this check, the value finally written is strTemp.
                decimal value;
                if (Decimal.TryParse(this.Text, out value) == true)
                {
                    if (value > Maximum)
                    {
                        this.Text = m_strPrevValue;
                        this.SelectAll();
                    }
                }

                this.Text = strTemp;
                return;
            }

            // When no digits survive, the previous text is restored and selected.
            this.Text = m_strPrevValue;
            this.SelectAll();
        }

        /// <summary>
        /// NumericUpDown 영역을 벗어날 경우 호출
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLeave(EventArgs e)
        {
            // In double-digit mode a single character is padded, so "5" becomes "05".
            // m_IsValidation makes that write skip the base handling.
            if (m_IsDoubleDigit)
            {
                if (Text.Length == 1)
                {
                    m_IsValidation = true;
                    m_IsRegCheck = false;
                    Text = Text.Insert(0, "0");
                }
            }

            // Empty text is replaced with a value built from Minimum. Cleanup is disabled for that
            // write and re-armed afterwards.
            if (Text.Equals(string.Empty))
            {
                if (m_IsDoubleDigit)
                {
                    m_IsSkipTextChanged = true;
                    m_IsRegCheck = false;
                    Text = Minimum.ToString("00");
                }
                else
                {
                    m_IsRegCheck = false;
                    Text = Minimum.ToString();
                }
            }

            m_IsRegCheck = true;

            base.OnLeave(e);
        }

        /// <summary>
        /// 텍스트 상자 내에 값을 전체 선택
        /// </summary>
        public void SelectAll()
        {
            int position = Text.Length;
            this.Select(0, position);
        }

        /// <summary>
        /// 초기값 대입
        /// double형으로 셋팅시 자동으로 소수점 아래 두자리까지만 표시되기 때문에
        /// 정수값을 초기값으로 셋팅할 경우 쓰임
        /// </summary>
        /// <param name="iInitValue"></param>
        public void SetInitValue(decimal iInitValue)
        {
            // The comparison and the write both use the "00" format, which pads to at least two
            // digits: 5 gives "05" and 123 stays "123". Both apply even when double-digit mode is
            // off.
            if (!Text.Equals(iInitValue.ToString("00")))
            {
                if (m_IsDoubleDigit)
                {
                    m_IsValidation = true;
                }
                
                m_IsRegCheck = false;
                // Cleanup is disabled so the value is written as given. In double-digit mode,
                // m_IsValidation also skips the base handling once.
                Text = iInitValue.ToString("00");
            }

            m_IsRegCheck = true;
        }

        /// <summary>
        /// 리소스를 정리한다.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only when disposing explicitly, then defers to the
            // base class.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 디자이너 폼 맞추는 함수
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}

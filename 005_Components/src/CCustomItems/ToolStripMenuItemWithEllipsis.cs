using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Components.CCustomItems
{
    public class ToolStripMenuItemWithEllipsis: ToolStripMenuItem
    {
        private string _DisplayText;
        private string _ToolTipText;
        private IContainer components;

        public ToolStripMenuItemWithEllipsis()
        {
            InitializeComponent();
        }

        public ToolStripMenuItemWithEllipsis(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        /// <summary>Implement my own "ellipsization" of long text</summary>
        public override string Text
        {
            get 
            {
                    return base.Text;
            }

            set
            {
                    base.Text = value;
                    _ToolTipText = RemoveUnwantedChar(value);
                    _DisplayText = TruncateStringWithEllipsis(value);

                    base.Text = _DisplayText;
            }
        }

        private string RemoveUnwantedChar(string text)
        {
            string returnString = text;

            //menu 생성 시 & 문자가 들어가면 access key로 자동 변환 되므로, 첫 번째 '&' 문자를 제거해준다.
            string strAmpersand = "&";
            int ampersandIndex = text.IndexOf(strAmpersand);
            if (ampersandIndex >= 0)
            {
                returnString = text.Remove(ampersandIndex, strAmpersand.Length);
            }
            return returnString;
        }

        private string TruncateStringWithEllipsis(string text)
        {
            if (this.Owner != null)
            {
                using (Graphics g = this.Owner.CreateGraphics())//parent menu object가 아직 생성되지 않을 수 있으므로 owner로 설정
                {//메뉴 길이보다 길 때 자르기를 시작.
                    // ...을 붙여줘야하므로 준위 길이만큼 빼줌. 위치 조정
                    int iActualMenuWidth = this.Owner.Width - this.Owner.Padding.Left - 35;

                    Size stringSize = TextRenderer.MeasureText(g, text, this.Owner.Font);

                    if (stringSize.Width <= iActualMenuWidth)
                    {
                        //if the text width is less than or equal to the total menu width,
                        //don't truncate. Just return original string and clear the tooltip text
                        ToolTipText = String.Empty;
                        return text;
                    }

                    //menu의 너비보다 텍스트 사이즈가 클 경우 툴팁에 임시로 담아주고 menu에는 block을 담아줌.
                    ToolTipText = _ToolTipText;

                    //add block string to end of truncated string
                    String block = "...";
                    String centerResult = string.Empty;

                    int cutLength = text.Length;
                    int cutLocation = 0;

                    //Divide target block length by 2, increment the target begin position by the same length to cut a block
                    while (cutLength > 1)
                    {
                        //cut half the target length
                        cutLength = cutLength - (cutLength / 2);

                        //increment target start position by block length
                        int endPosition = cutLocation + cutLength;

                        //assure that end position is not beyond end of string
                        if (endPosition <= text.Length)
                        {
                            //create a candidate truncated string 
                            //bind truncated string with block string
                            string TruncatedString = text.Substring(0, endPosition) + block;

                            //test the candidate truncated string length
                            stringSize = TextRenderer.MeasureText(g, TruncatedString, this.Owner.Font);

                            if (stringSize.Width <= iActualMenuWidth)
                            {//the truncated string with block string is now less than or equal
                                //to required size so let's save it
                                cutLocation += cutLength;

                                //save the centered result string
                                centerResult = TruncatedString;
                            }
                        }

                    }

                    if (cutLocation == 0)//not a single block could cut off, so return a single block
                        return block;

                    //return the calculated displayable substring
                    return centerResult;
                }
            }
            else //owner가 아직 생성되지 않았으면 원래 text를 그대로 return
                return text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }//public class ToolStripMenuItemWithEllipsis: ToolStripMenuItem
}

/*
 * A column header cell split by a diagonal line, with one label on each side. Paint has the base
 * draw the header with blank text, then draws the silver line in the chosen direction and both
 * labels. When a label does not fit its half of the cell, it raises WidthNotEnoughEvent or
 * HeightNotEnoughEvent with the size needed, passed in EventArgs<float>.Value1. These events fire
 * on every paint for as long as the space stays too small.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Components.CCustomItems
{
    public class CDividerColumnHeader : DataGridViewColumnHeaderCell
    {
        /// <summary>
        /// Sets the line's direction; the two labels are placed on opposite sides of it.
        /// </summary>
        public enum DividerDirection
        {
            TopLeft2BottomRight,
            BottomLeft2TopRight
        }

        private DividerDirection dividerDirection;

        //너비가 부족한 경우
        public event EventHandler<EventArgs<float>> WidthNotEnoughEvent;

        //높이가 부족한 경우
        public event EventHandler<EventArgs<float>> HeightNotEnoughEvent;

        public DividerDirection Divider_Direction
        {
            get
            {
                return dividerDirection;
            }
            set
            {
                this.dividerDirection = value;
            }
        }

        /// <summary>
        /// Shown as a placeholder label until a caller sets its own text.
        /// </summary>
        private string text1 = "text1";
        public String Text1
        {
            get { return this.text1; }
            set { text1 = value; }
        }

        private string text2 = "text2";
        public String Text2
        {
            get { return this.text2; }
            set { text2 = value; }
        }

        public CDividerColumnHeader()
        {
        }

        protected override void Paint(Graphics graphics,
            Rectangle clipBounds,
            Rectangle cellBounds,
            int rowIndex,
            DataGridViewElementStates dataGridViewElementState,
            object value,
            object formattedValue,
            string errorText,
            DataGridViewCellStyle cellStyle,
            DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
        {
            //reloaddisplay가 되면서 text가 두줄되는것과 관계가 없는 행에 글씨가 두줄로 붙어서 나옴.
            //base.Paint 하단에서 ed.PaintBackground(clipBounds, true); 하면서
            //2줄로 떠보임.
            //background를 없애도록 하여 2줄로 값을 확인할수 없도록 변경
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, value, " ", errorText, cellStyle,
            advancedBorderStyle, paintParts);

            Point start = new Point();
            Point end = new Point();
            Point text1Location = new Point();
            Point text2Location = new Point();
            // TopLeft2BottomRight puts Text1 at the left edge at mid-height, below the line, and
            // Text2 at mid-width along the top, above it. BottomLeft2TopRight puts Text1 at the
            // top-left and Text2 at the cell center.
            switch (this.dividerDirection)
            {
                case DividerDirection.TopLeft2BottomRight:
                    start = new Point(cellBounds.Left, cellBounds.Top);
                    end = new Point(cellBounds.Right, cellBounds.Bottom - 2);
                    text1Location = new Point(cellBounds.Left + 2, cellBounds.Top + (cellBounds.Bottom - cellBounds.Top) / 2);
                    text2Location = new Point(cellBounds.Left + (cellBounds.Right - cellBounds.Left) / 2, cellBounds.Top + 2);
                    break;
                case DividerDirection.BottomLeft2TopRight:
                    start = new Point(cellBounds.Left, cellBounds.Bottom - 2);
                    end = new Point(cellBounds.Right, cellBounds.Top);
                    text1Location = new Point(cellBounds.Left + 2, cellBounds.Top + 2);
                    text2Location = new Point(cellBounds.Left + (cellBounds.Right - cellBounds.Left) / 2, cellBounds.Top + (cellBounds.Bottom - cellBounds.Top) / 2);
                    break;
            }

            graphics.DrawLine(Pens.Silver, start, end);
            graphics.DrawString(this.text1, cellStyle.Font, Brushes.Black, text1Location);
            graphics.DrawString(this.text2, cellStyle.Font, Brushes.Black, text2Location);

            //도착지의 width가 부족한 경우 이벤트 발생
            if (graphics.MeasureString(this.text1, cellStyle.Font).Width > cellBounds.Width / 2 - 4 ||
                graphics.MeasureString(this.text2, cellStyle.Font).Width > cellBounds.Width / 2 - 4)
            {
                // Each label may use half the width less 4 pixels, so a 100 px cell allows 46. The
                // reported width is the two label widths added, with no margin.
                float width = graphics.MeasureString(this.text1, cellStyle.Font).Width + graphics.MeasureString(this.text2, cellStyle.Font).Width;
                if (this.WidthNotEnoughEvent != null)
                {
                    // Raised during painting, so a handler that resizes the column causes another
                    // paint.
                    WidthNotEnoughEvent(this, new EventArgs<float>(width));
                }
            }

            //도착지의 height가 loseHeader보다 큰 경우 이벤트 발생
            if (graphics.MeasureString(this.text1, cellStyle.Font).Height > cellBounds.Height / 2 - 2 ||
                graphics.MeasureString(this.text2, cellStyle.Font).Height > cellBounds.Height / 2 - 2)
            {
                // Each label may use half the height less 2 pixels. The reported height is both
                // label heights plus 4, so two 15 px labels report 34.
                float height = graphics.MeasureString(this.text1, cellStyle.Font).Height + graphics.MeasureString(this.text2, cellStyle.Font).Height + 4;
                if (HeightNotEnoughEvent != null)
                {
                    HeightNotEnoughEvent(this, new EventArgs<float>(height));
                }
            }
        } //protected override void Paint
    } //public class CDividerColumnHeader : DataGridViewColumnHeaderCell
}

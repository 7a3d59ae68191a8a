/*
 * A DataGridView text column and cell that draw an image next to the cell text. The column holds a
 * default image and widens its default left padding by that image's width. Each TextAndImageCell
 * may hold its own image and falls back to the column's when it has none. Paint draws the normal
 * text cell first, then places the image unscaled near the left edge for centered cells or just
 * right of the measured text otherwise. Both Clone overrides copy the image fields, so grid-made
 * copies of columns and cell templates keep them.
 */
using System;
using System.Windows.Forms;
using Components.CCustomItems;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Components.CCustomItems
{
    public class CDataGridViewTextAndImageColumn : DataGridViewTextBoxColumn
    {
        System.Drawing.Image imageValue;
        Size imageSize;

        public CDataGridViewTextAndImageColumn()
        {
            // Every new cell in this column is cloned from this template.
            this.CellTemplate = new TextAndImageCell();
        }

        public override object Clone()
        {
            // base.Clone creates the copy, and the private image fields are then assigned by
            // reference.
            CDataGridViewTextAndImageColumn c =
                base.Clone() as CDataGridViewTextAndImageColumn;
            c.imageValue = this.imageValue;
            c.imageSize = this.imageSize;
            return c;
        }

        public Image Image
        {
            get
            {
                return imageValue;
            }
            set
            {
                if (this.Image != value)
                {
                    this.imageValue = value;
                    this.imageSize = value == null ? Size.Empty : value.Size;
                    // Left padding becomes the image width, for example 16 for a 16x16 image; top,
                    // right and bottom keep the inherited values. A null image sets the width to
                    // 0.
                    if (this.InheritedStyle != null)
                    {
                        Padding inheritedPadding = this.InheritedStyle.Padding;
                        this.DefaultCellStyle.Padding = new Padding(imageSize.Width,
                        inheritedPadding.Top, inheritedPadding.Right, inheritedPadding.Bottom);
                    }
                }
            }
        }

        private TextAndImageCell TextAndImageCellTemplate
        {
            get
            {
                return this.CellTemplate as TextAndImageCell;
            }
        }

        internal Size ImageSize
        {
            get
            {
                return this.imageSize;
            }
        }
    }

    public class TextAndImageCell : DataGridViewTextBoxCell
    {
        private Image imageValue;
        private Size imageSize;
        private string imagePath;

        public override object Clone()
        {
            TextAndImageCell c = base.Clone() as TextAndImageCell;
            c.imageValue = this.imageValue;
            c.imageSize = this.imageSize;
            c.imagePath = this.imagePath;
            return c;
        }

        public DataGridViewContentAlignment StyleAlignment
        {
            get
            {
                return Style.Alignment;
            }
            set
            {
                Style.Alignment = value;
            }
        }

        public Image Image
        {
            get
            {
                // A detached cell, or one in a column of another type, uses only its own image.
                // Otherwise its own image wins and the column's image is the fallback.
                if (this.OwningColumn == null ||
                    this.OwningTextAndImageColumn == null)
                {
                    return this.imageValue;
                }
                if (this.imageValue != null)
                {
                    return this.imageValue;
                }
                else
                {
                    return this.OwningTextAndImageColumn.Image;
                }
            }
            set
            {
                if (this.imageValue != value)
                {
                    this.imageValue = value;

                    // Setting null keeps the previous imageSize.
                    if (value != null)
                    {
                        this.imageSize = value.Size;
                    }

                    // Copies the current inherited padding into this cell's own style.
                    Padding inheritedPadding = this.InheritedStyle.Padding;
                    this.Style.Padding =
                        new Padding(inheritedPadding.Left, inheritedPadding.Top,
                            inheritedPadding.Right, inheritedPadding.Bottom);
                }
            }
        }

        //Html에 귀속시키기 위해 원본 이미지 파일 path를 저장
        public string ImagePath
        {
            get
            {
                return imagePath;
            }

            set
            {
                imagePath = value;
            }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds,
            Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value,
            object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle,
            DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState,
                value, formattedValue, errorText, cellStyle,
                advancedBorderStyle, paintParts);

            // Goes through the Image property, so the column's image is drawn when the cell has
            // none.
            if (Image != null)
            {
                // The container scopes the clip set below, and EndContainer restores the graphics
                // state for the rest of the grid's painting.
                GraphicsContainer container = graphics.BeginContainer();

                graphics.SetClip(cellBounds);

                // Text width is measured with a fixed 9-pt bold Arial rather than the cell style
                // font. For example, non-centered text 40 px wide in a cell at X=100 puts the
                // image at 100 + 40 + 10 = 150; MiddleCenter puts it at 105.
                Font calculateFont =
                    new Font("Arial", 9, FontStyle.Bold);
                string tempString = Convert.ToString(value);
                SizeF sizeNeeded = graphics.MeasureString(tempString, calculateFont);
                calculateFont.Dispose();
                //적혀지는 텍스트 길이 만큼 image가 cell 중간에 그려지도록 함.
                int setImageX = 0;
                // StyleAlignment reads the cell's own Style, not the inherited style.
                if (StyleAlignment == DataGridViewContentAlignment.MiddleCenter)
                {
                    setImageX = cellBounds.X + 5;
                }
                else
                {
                    setImageX = cellBounds.Location.X + (int)sizeNeeded.Width + 10;
                }

                // Drawn at native size 3 pixels below the cell top; anything past the cell bounds
                // is clipped.
                graphics.DrawImageUnscaled(Image, setImageX, cellBounds.Location.Y + 3);

                graphics.EndContainer(container);
            }
        }

        private CDataGridViewTextAndImageColumn OwningTextAndImageColumn
        {
            get
            {
                return this.OwningColumn as CDataGridViewTextAndImageColumn;
            }
        }
    }
}

/*
 * Extends DataGridView so that mouse moves over data rows are dropped unless a button is held and
 * the pointer has left a drag-sized box around the press point. It also repaints on horizontal
 * scrolling when rows are selected. Mouse down sets the box, mouse up clears it, and mouse move
 * checks it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Components
{
    /// <summary>
    /// Summary description for CExtensionSettingGrid.
    /// </summary>
    public class CExtensionSettingGrid : System.Windows.Forms.DataGridView
    {
        /// <summary>
        /// Empty while no button is down; otherwise a box the size of SystemInformation.DragSize,
        /// centred on the press point.
        /// </summary>
        private Rectangle dragBoxFromMouseDown;

        public CExtensionSettingGrid()
        {
        }

        protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseDown (e);
            Size dragSize = SystemInformation.DragSize;
            //  Create a rectangle using the DragSize, with the mouse position being
            //  at the center of the rectangle.
            dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2),e.Y - (dragSize.Height / 2)),dragSize);
        }

        protected override void OnCellMouseUp(DataGridViewCellMouseEventArgs e)
        {
            // Reset the drag rectangle when the mouse button is raised.
            dragBoxFromMouseDown = Rectangle.Empty;
            base.OnCellMouseUp (e);
        }

        protected override void OnCellMouseMove(DataGridViewCellMouseEventArgs e)
        {		
            // Unless a button is held and the mouse left the drag rectangle, only the header row gets the move.
            if (e.RowIndex == -1 || e.Button == MouseButtons.None ||
                dragBoxFromMouseDown == Rectangle.Empty ||
                dragBoxFromMouseDown.Contains(e.Location))
            {
                // Filtered moves still reach the base for the header row (-1).
                if(e.RowIndex >= 0)
                    return ;
            }
            base.OnCellMouseMove (e);
        }

        protected override void OnScroll (ScrollEventArgs e)
        {
            base.OnScroll (e);
            // Horizontal scrolling with any selected row forces a full repaint.
            if (this.SelectedRows != null && this.SelectedRows.Count > 0 && e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
            {
                this.Invalidate ();
            }
        }
    }
}

/*
 * A ListView that custom-draws contact items in LargeIcon view and reworks range selection for
 * mouse and keyboard. Mouse and key handlers record an anchor (startIndex) and an end (lastIndex),
 * and OnVirtualItemsSelectionRangeChanged rebuilds Shift-click ranges from them. ProcessCmdKey
 * uses a second anchor, m_startIndex, and the row width from GetRowItemCount to grow or shrink a
 * Shift+arrow selection, then scrolls through ScrollBarChecking. Native item state and subitem
 * images are set with SendMessage and the LVITEM struct. Most handlers log exceptions through
 * CErrorLog rather than letting them propagate.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;
using LoggerIF;

namespace Components.CContactList
{
    internal class CCustomListView : ListView
    {
        /// <summary>
        /// End of the Shift-click range. It stays -1 until a Shift press lands on an item, and each
        /// plain press on an item resets it to -1.
        /// </summary>
        int lastIndex = -1;
        /// <summary>
        /// Anchor of the mouse or arrow-key range, paired with lastIndex in
        /// OnVirtualItemsSelectionRangeChanged.
        /// </summary>
        int startIndex = -1;
        /// <summary>
        /// Anchor for Shift+arrow handling in ProcessCmdKey. It is refreshed from the selected item
        /// whenever exactly one item is selected.
        /// </summary>
        int m_startIndex = -1;

        // Constants that we need in the interop calls
        private const int LVM_SETEXTENDEDLISTVIEWSTYLE = 0x1036;
        private const int LVS_EX_SUBITEMIMAGES = 0x00000002;
        /// <summary>
        /// A const may refer to LVM_FIRST declared below, because C# resolves const dependencies
        /// regardless of order, so this is 0x1000 + 76 = 0x104C, the Unicode form of the set-item
        /// message.
        /// </summary>
        private const int LVM_SETITEM = LVM_FIRST + 76;
        private const int LVIF_TEXT = 0x0001;
        private const int LVIF_IMAGE = 0x0002;
        private const int LVIF_PARAM = 0x0004;
        private const int LVIF_STATE = 0x0008;
        private const int LVIF_INDENT = 0x0010;
        private const int LVIF_NORECOMPUTE = 0x0800;
        private const int LVM_FIRST = 0x1000;
        private const int LVM_SETITEMSTATE = LVM_FIRST + 43;

        /// <summary>
        /// True when the latest mouse press hit no item. OnMouseUp then takes the first selected
        /// item, such as one picked by a drag, as the new anchor.
        /// </summary>
        private bool bStartAtEmptySpace;

        /// <summary>
        /// Holds ProceedSelection's result and is reset to false at the start of each call, so any
        /// path that throws returns false.
        /// </summary>
        bool m_proceedSelection;

        // Declare the SendMessage method that allows us to communicate the unmanged ListView
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        // Declare the SendMessage method that allows us to communicate with the unmanaged ListView
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessageLVI(IntPtr hWnd, int msg, int wParam, ref LVITEM lvi);

        // Declare the LV_ITEM Struct that we are going to need for the interop calls
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct LVITEM
        {
            /// <summary>
            /// Passed by reference and marshaled sequentially, so the field order and types must
            /// mirror the native LVITEM layout. SetSubItemImage fills only mask, iItem, iSubItem
            /// and iImage; SetItemState fills only state and stateMask.
            /// </summary>
            public int mask;
            public int iItem;
            public int iSubItem;
            public int state;
            public int stateMask;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pszText;
            public int cchTextMax;
            public int iImage;
            public int lParam;
            public int iIndent;
            public int iGroupId;
            public int cColumns;
            public IntPtr puColumns;
        };

        private IContainer components;

        /// <summary>
        /// Only this constructor turns on double buffering; the container overload leaves
        /// DoubleBuffered at its default.
        /// </summary>
        public CCustomListView()
        {
            InitializeComponent();
            this.DoubleBuffered = true;
        }

        public CCustomListView(IContainer container)
        {
            // Adding itself to the designer container ties this control's disposal to that
            // container.
            container.Add(this);
            InitializeComponent();
        }

        /// <summary>
        /// Only LargeIcon view gets custom drawing; other views fall back to default rendering.
        /// base.OnDrawItem runs in both cases, so DrawItem subscribers are still raised.
        /// </summary>
        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            if (this.View == View.LargeIcon)
            {
                OwnerDrawLargeIconContact(e);
            }
            else
            {
                e.DrawDefault = true;
            }
            base.OnDrawItem(e);
        }

        /// <summary>
        /// Items that are not CCustomContactListViewItem are left untouched by this method. For
        /// contact items the order is a white background, then the images, then a translucent
        /// highlight when the item is selected.
        /// </summary>
        private void OwnerDrawLargeIconContact(DrawListViewItemEventArgs e)
        {
            if (e.Item != null)
            {
                if (e.Item is CCustomContactListViewItem)
                {
                    CCustomContactListViewItem customItem = (CCustomContactListViewItem)e.Item;
                    // Custom drawing paints over whatever was in the bounds, so the area is
                    // cleared to white first.
                    e.Graphics.FillRectangle(Brushes.White, e.Bounds);

                    DrawImage(e);

                    if (customItem.Selected == true)
                    {
                        // An alpha of 100 out of 255 tints the icons without hiding them, and
                        // drawing it last lets it cover them.
                        Brush highlightBrush = new SolidBrush(Color.FromArgb(100, SystemColors.Highlight));
                        e.Graphics.FillRectangle(highlightBrush, e.Bounds);
                        highlightBrush.Dispose();
                    }
                }
            }
        }

        private void DrawImage(DrawListViewItemEventArgs e)
        {
            // LargeIcon 모양일 때에
            // 연락처 상태를 나타내는 이미지를 그린다.
            CCustomContactListViewItem contactItem = (CCustomContactListViewItem)e.Item;

            // 큰 모양이냐 / 작은 모양이냐에 따라 이미지 크기가 달라진다.
            if (contactItem.IconCAStatus != null)
            {
                // Takes the combined width of both icons and subtracts the 10-pixel overlap before
                // centering. Example: 32 px and 16 px icons in 100 px bounds at X=0 give (100 -
                // 38) / 2 = 31, so the first icon is drawn at 31 and the second at 31 + 32 - 10 =
                // 53.
                int iImageSize = contactItem.IconCAStatus.Width;
                if (contactItem.IconAbsentMessage != null)
                {
                    iImageSize += contactItem.IconAbsentMessage.Width;
                }

                int iPositionOfImageX = CalcPositionOfIconX(e.Bounds.X, e.Bounds.Width, iImageSize - 10);
                e.Graphics.DrawImage(contactItem.IconCAStatus, iPositionOfImageX, e.Bounds.Y);

                if (contactItem.IconAbsentMessage != null)
                {
                    // Overlaps the status icon by 10 pixels and sits 2 pixels below the bounds
                    // top.
                    e.Graphics.DrawImage(contactItem.IconAbsentMessage, iPositionOfImageX + contactItem.IconCAStatus.Width - 10, e.Bounds.Y + 2);
                }
            }
        }

        /// <summary>
        /// Centers a width inside the bounds using integer division. An icon wider than the bounds
        /// gets an X left of the bounds start; for example, width 50 in 40 px bounds at X=0 gives
        /// -5.
        /// </summary>
        private int CalcPositionOfIconX(int iBaundStartPositionX, int iBaundWidth, int iIconWidth)
        {
            int iPositionOfIconX = iBaundStartPositionX;
            //연락처 아이콘을 중간으로 정렬
            iPositionOfIconX = iBaundStartPositionX + ((iBaundWidth - iIconWidth) / 2);
            return iPositionOfIconX;
        }

        //=========
        //외부에서 호출하는 함수(함수명 변경금지)
        //=========
        public void SetSubItemImage(int itemIndex, int subItemIndex, int imageIndex)
        {
            // The mask holds only LVIF_IMAGE, so the native control changes just the image index
            // of the given item and subitem and leaves its text and state alone.
            LVITEM lvItem = new LVITEM();
            lvItem.mask = LVIF_IMAGE;
            lvItem.iItem = itemIndex;
            lvItem.iSubItem = subItemIndex;
            lvItem.iImage = imageIndex;

            // Sent synchronously. Reading Handle creates the native control first if it does not
            // exist yet.
            SendMessageLVI(this.Handle, LVM_SETITEM, 0, ref lvItem);
        }

        /// <summary>
        /// Hides rather than overrides the base property, so the scroll back to the first item
        /// happens only when callers hold a CCustomListView reference.
        /// </summary>
        public new int VirtualListSize
        {
            get
            {
                return base.VirtualListSize;
            }
            set
            {
                base.VirtualListSize = value;

                if (this.Items.Count > 0)
                {
                    this.EnsureVisible(0);
                }
            }
        }

        public void SelectAllItems()
        {
            // A wParam of -1 makes the native control apply the state to every item. Mask and
            // value 2 are the selected-state bit, so every item becomes selected.
            SetItemState(-1, 2, 2);
        }

        public void SetItemState(int itemIndex, int mask, int value)
        {
            // The item index travels in wParam and the change in the struct: stateMask picks which
            // state bits change and state gives their new values.
            LVITEM lvItem = new LVITEM();
            lvItem.stateMask = mask;
            lvItem.state = value;

            SendMessageLVI(this.Handle, LVM_SETITEMSTATE, itemIndex, ref lvItem);
        }

        /// <summary>
        /// Runs its own logic only while Shift is held: it clears a multi-item selection, then
        /// selects every item from startIndex to lastIndex inclusive, in whichever order the two
        /// were set. For example, startIndex 7 and lastIndex 3 select items 3 to 7.
        /// </summary>
        protected override void OnVirtualItemsSelectionRangeChanged(ListViewVirtualItemsSelectionRangeChangedEventArgs e)
        {
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                // Clearing first keeps items outside the new range from staying selected.
                if (this.SelectedIndices.Count > 1)
                    this.SelectedIndices.Clear();

                // Skipped until both ends are known, for instance before any Shift press has set
                // lastIndex.
                if (startIndex > -1 && lastIndex > -1)
                {
                    if (startIndex > lastIndex)
                    {
                        for (int i = lastIndex; i < startIndex+1; i++)
                        {
                            this.Items[i].Selected = true;
                        }
                    }
                    else
                    {
                        for (int i = startIndex; i < lastIndex+1; i++)
                        {
                            this.Items[i].Selected = true;
                        }
                    }

                }
            }
            base.OnVirtualItemsSelectionRangeChanged(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Gives a Shift-click made before any anchor exists a default anchor at item 0.
            if (startIndex == -1 && lastIndex == -1)
                startIndex = 0;

            // A plain press on an item starts a new range: the item becomes the anchor and the old
            // end is dropped.
            if ((Control.ModifierKeys & Keys.Shift) == 0)
            {
                ListViewItem item = GetItemAt(e.X, e.Y);
                if (item != null)
                {
                    startIndex = item.Index;
                    lastIndex = -1;

                    bStartAtEmptySpace = false;
                }
                else
                    bStartAtEmptySpace = true;
            }

            // A Shift press moves only the range end and keeps the anchor, so the range handler
            // fills from the anchor to this item.
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                ListViewItem item = GetItemAt(e.X, e.Y);
                if (item != null)
                {
                    lastIndex = item.Index;

                    bStartAtEmptySpace = false;
                }
                else
                    bStartAtEmptySpace = true;
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // After a press that began on empty space, the lowest selected index becomes the
            // anchor for later Shift-clicks.
            if (bStartAtEmptySpace && this.SelectedIndices.Count > 0)
            {
                startIndex = this.SelectedIndices[0];
            }

            base.OnMouseUp(e);
        }

        /// <summary>
        /// Arrow keys move the selection, so the first selected item afterwards becomes the anchor
        /// for the next Shift-click.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            try
            {
                switch (e.KeyCode)
                {
                    case Keys.Left:
                    case Keys.Up:
                    case Keys.Right:
                    case Keys.Down:
                        if (this.SelectedIndices.Count > 0)
                        {
                            startIndex = this.SelectedIndices[0];
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                CErrorLog.writeError("[CCustomListView - OnKeyUp] " + ex.Message);
            }
            base.OnKeyUp(e);
        }

        /// <summary>
        /// Estimates how many icons fit in one row: client width divided by the first item's width,
        /// but never below 1. For example, a 400 px client with 90 px items gives 4. It returns 4
        /// when the list is empty or the calculation throws.
        /// </summary>
        private int GetRowItemCount()
        {
            int rowItemCount = 4;
            try
            {
                if (this.Items.Count > 0)
                {
                    // A zero item width makes the integer division throw; the exception is logged
                    // and the default of 4 is returned.
                    rowItemCount = Math.Max(1, this.ClientSize.Width / this.Items[0].Bounds.Width);
                }
            }
            catch (Exception ex)
            {
                CErrorLog.writeError("[CCustomListView - GetRowItemCount] " + ex.Message);
            }
            return rowItemCount;
        }

        /// <summary>
        /// Down이나 Right 키가 눌렸을 때,
        /// View의 마지막 라인에 도달하면 처리하지 않고,
        /// 그 이전 라인까지는 처리하도록 구분하는 함수.
        /// </summary>
        /// <param name="index">처리 대상 Item의 인덱스</param>
        /// <returns></returns>
        private bool ProceedSelection(int index)
        {
            m_proceedSelection = false;
            try
            {
                int rowItemCount = GetRowItemCount();

                // With more items than fit in one row, the item may move only if it sits left of
                // the last column. With one row or fewer, it may always move, and out-of-range
                // indexes are logged and give false.
                if (this.Items.Count > rowItemCount)
                {
                    // All rows share the same column positions, so the X of the first row's last
                    // item marks the rightmost column.
                    int endOfIndex = this.Items[rowItemCount - 1].Position.X;
                    int selectIndex = this.Items[index].Position.X;

                    if (selectIndex < endOfIndex)
                    {
                        m_proceedSelection = true;
                    }
                }
                else
                {
                    m_proceedSelection = true;
                }
            }
            catch (Exception ex)
            {
                CErrorLog.writeError("[CCustomListView - ProceedSelection] " + ex.Message);
            }
            return m_proceedSelection;
        }

        /// <summary>
        /// Up이나 Left 키가 눌렸을 때,
        /// View의 첫 번째 라인에 도달하면 처리하지 않고,
        /// 그 이전 라인까지는 처리하도록 구분하는 함수.
        /// </summary>
        /// <param name="index">처리 대상 Item의 인덱스</param>
        /// <returns></returns>
        private bool RevertSelection(int index)
        {
            bool revertSelection = false;
            try
            {
                // True only when the item's X is above 0, meaning Shift+Left may step past it. An
                // invalid index is logged and gives false.
                int selectIndex = this.Items[index].Position.X;
                if (selectIndex > 0)
                {
                    revertSelection = true;
                }
            }
            catch (Exception ex)
            {
                CErrorLog.writeError("[CCustomListView - RevertSelection] " + ex.Message);
            }
            return revertSelection;
        }

        /// <summary>
        /// Shrinks a vertical Shift selection by one row from i_startIndex. Moving up (bIsRevert)
        /// deselects indexes above the new edge; moving down deselects those below it. It then
        /// scrolls to that edge. It returns true when fewer than two full rows were selected, and
        /// ProcessCmdKey then reselects from the anchor toward its target.
        /// </summary>
        private bool ClearSelection(bool bIsRevert, int i_startIndex)
        {
            bool endOfLine = false;
            int index = i_startIndex;
            // Counts full rows with integer division, so 9 selected items in rows of 4 give 2.
            int selectedCount = this.SelectedIndices.Count / GetRowItemCount();

            // Both branches compute the same edge; only the returned endOfLine flag differs.
            if (bIsRevert)
            {
                if (selectedCount > 1)
                {
                    index = i_startIndex - GetRowItemCount();
                }
                else
                {
                    index = i_startIndex - GetRowItemCount();
                    endOfLine = true;
                }

                // Deselection is skipped when the edge falls before the first item.
                if (index >= 0)
                {
                    foreach (int i in this.SelectedIndices)
                    {
                        if (i > index)
                            this.Items[i].Selected = false;
                    }
                }
                ScrollBarChecking(false, index);
            }
            else
            {
                if (selectedCount > 1)
                {
                    index = i_startIndex + GetRowItemCount();
                }
                else
                {
                    index = i_startIndex + GetRowItemCount();
                    endOfLine = true;
                }

                foreach (int i in this.SelectedIndices)
                {
                    if (i < index)
                        this.Items[i].Selected = false;
                }
                ScrollBarChecking(true, index);
            }
            return endOfLine;
        }

        /// <summary>
        /// A click that leaves exactly one item selected makes that item the Shift+arrow anchor.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (this.SelectedIndices.Count == 1)
            {
                m_startIndex = this.SelectedIndices[0];
            }
            base.OnMouseClick(e);
        }

        //Keys Keyboard으로 contact 선택 시 Scroll bar 연동
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                // Read before any key check, so Shift+Up and Shift+Down move the selection by a
                // whole row of icons.
                int rowItemCount = GetRowItemCount();

                // Shift pressed alone is consumed here and never reaches base handling.
                if (keyData.Equals(Keys.ShiftKey | Keys.Shift))
                {
                    return true;
                }
                //Select by Ctrl+A
                if (keyData == (Keys.A | Keys.Control))
                {
                    // Ctrl+A does not return. The switch below has no case for it, so base
                    // handling still runs afterwards.
                    SelectAllItems();
                }

                if (this.SelectedIndices.Count > 0)
                {
                    // The first and last entries of the selected-index collection bound the
                    // current selection.
                    int startPoint = this.SelectedIndices[0];
                    int endPoint = this.SelectedIndices[this.SelectedIndices.Count - 1];

                    // A lone selected item resets the anchor, so each new Shift+arrow run starts
                    // from it.
                    if (this.SelectedIndices.Count == 1)
                        m_startIndex = this.SelectedIndices[0];

                    switch (keyData)
                    {
                        // If the anchor lies past the selection start, the selection sits left of
                        // the anchor, and Shift+Right shrinks it by deselecting its first item.
                        // Otherwise it grows by selecting the item after endPoint, unless endPoint
                        // is in the last column or is the last item.
                        case Keys.Right | Keys.Shift:
                            if (m_startIndex > startPoint)
                            {
                                if (ProceedSelection(startPoint))
                                {
                                    this.Items[startPoint].Selected = false;
                                }
                            }
                            else
                            {
                                if (ProceedSelection(endPoint) && endPoint + 1 < this.Items.Count)
                                {
                                    this.Items[endPoint + 1].Selected = true;
                                }
                            }
                            return true;

                        // Mirrors Shift+Right. When the anchor is at or after the end, the
                        // selection grows to the item before startPoint; otherwise its last item
                        // is deselected. Both steps stop at the leftmost column.
                        case Keys.Left | Keys.Shift:

                            if (m_startIndex >= endPoint)
                            {
                                if (RevertSelection(startPoint))
                                {
                                    this.Items[startPoint - 1].Selected = true;
                                }
                            }
                            else
                            {
                                if (RevertSelection(endPoint))
                                {
                                    this.Items[endPoint].Selected = false;
                                }
                            }
                            return true;

                        // Uses the edge farther from the anchor: the highest index, or the lowest
                        // when the highest is not past the anchor. For example, anchor 10 with
                        // items 2 to 10 selected in rows of 4 gives edge 2 and target 6.
                        case Keys.Down | Keys.Shift:

                            int maxOfIndex = this.SelectedIndices[this.SelectedIndices.Count - 1];

                            if (maxOfIndex <= m_startIndex)
                            {
                                maxOfIndex = this.SelectedIndices[0];
                            }

                            int target = maxOfIndex + rowItemCount;

                            // Selection at or above the anchor: one row is removed from its top.
                            // If that leaves under two rows, the selection is rebuilt from the
                            // anchor down to target. Nothing changes when target is past the last
                            // item.
                            if (m_startIndex >= endPoint && this.Items.Count > target)
                            {
                                if (ClearSelection(false, maxOfIndex) == true)
                                {
                                    for (int i = m_startIndex; i <= target; i++)
                                    {
                                        this.Items[i].Selected = true;
                                    }
                                    ScrollBarChecking(true, -1);
                                }
                            }
                            else if (m_startIndex <= endPoint && this.Items.Count > target)
                            {
                                // Selection below the anchor grows from the edge to the same
                                // column one row down. For example, edge 10 in rows of 4 selects
                                // 10 to 14.
                                for (int i = maxOfIndex; i <= (maxOfIndex + rowItemCount); i++)
                                {
                                    this.Items[i].Selected = true;
                                }
                                ScrollBarChecking(true, -1);
                            }

                            // Returns true even when nothing changed at the last row, so the key
                            // never reaches default ListView handling.
                            return true;

                        case Keys.Up | Keys.Shift:

                            // Picks the edge the same way as Shift+Down; target2 is one row above
                            // it and must not be negative.
                            int minOfIndex = this.SelectedIndices[this.SelectedIndices.Count - 1];

                            if (minOfIndex <= m_startIndex)
                            {
                                minOfIndex = this.SelectedIndices[0];
                            }

                            int target2 = minOfIndex - rowItemCount;

                            // Selection at or above the anchor grows upward, selecting from
                            // target2 to the edge.
                            if (m_startIndex >= endPoint && target2 >= 0)
                            {
                                for (int i = target2; i <= minOfIndex; i++)
                                {
                                    this.Items[i].Selected = true;
                                }
                                ScrollBarChecking(false, -1);
                            }
                            else if (m_startIndex < endPoint && target2 >= 0)
                            {
                                // Selection below the anchor: one row is removed from its bottom.
                                // If under two rows remain, the selection is rebuilt from target2
                                // down to the anchor.
                                if (ClearSelection(true, minOfIndex) == true)
                                {
                                    for (int i = target2; i <= m_startIndex; i++)
                                    {
                                        this.Items[i].Selected = true;
                                    }
                                    ScrollBarChecking(false, -1);
                                }
                            }
                            return true;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from any branch is logged, and the key then goes to base handling.
                CErrorLog.writeError("[CCustomListView - RevertSelection] " + ex.Message);
            }

            // Reached for keys without a case above, when nothing is selected, and after an
            // exception.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// With index -1, scrolls the last selected item into view when moving down or the first
        /// selected item when moving up; otherwise scrolls the given item into view.
        /// </summary>
        private void ScrollBarChecking(bool bIsDown, int index)
        {
            if (bIsDown)
            {
                if (index == -1)
                {
                    this.Items[this.SelectedIndices[this.SelectedIndices.Count - 1]].EnsureVisible();
                    return;
                }
            }
            else
            {
                if (index == -1)
                {
                    this.Items[this.SelectedIndices[0]].EnsureVisible();
                    return;
                }
            }
            this.Items[index].EnsureVisible();
        }

        /// <summary>
        /// The designer container is disposed only on explicit disposal, not when called from the
        /// finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
           this.components = new Container();
        }
        #endregion
    }
}

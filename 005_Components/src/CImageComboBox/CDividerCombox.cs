/*
 * Draws a combo box list in which chosen indexes get a divider line along their top and others are
 * greyed and skipped when selected, and shows tooltips for entries whose text is cut off.
 * OnDrawItem paints each entry and trims long text with an ellipsis. For a truncated, highlighted
 * entry in the open list, it arms ToolTipTimer, which shows the full text a second later. Mouse
 * enter and hover over the closed box show a second tooltip when the selected text is wider than
 * the last measured width. Each shown tooltip starts tmrCounterClose, which hides everything after
 * five seconds.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using LoggerIF;

namespace Components.CImageComboBox
{
	/// <summary>
	/// Summary description for CDividerCombox.
	/// </summary>
	public class CDividerCombox : ComboBox
	{
		#region Properties

		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer ToolTipTimer;

		#endregion
		
		#region Variables Declaration

        /// <summary>
        /// Item indexes that get a divider along their top edge; filled by DrawLine, emptied by
        /// ResetDrawLine, duplicates allowed.
        /// </summary>
        private System.Collections.ArrayList NoOfLine = new System.Collections.ArrayList();
		private System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip();
		/// <summary>
		/// Only stored and returned by LineWidth; the divider pen in OnDrawItem is always 1 pixel
		/// wide.
		/// </summary>
		private int m_LineWidth = 1;
		private System.Drawing.Brush HighLightBrush = System.Drawing.SystemBrushes.HighlightText;
		private System.Drawing.Brush NormalText = new SolidBrush(Color.Black);
		private System.Drawing.Brush DisabledBrush = new SolidBrush(Color.White);
		private System.Drawing.Brush GrayBrush = new SolidBrush(SystemColors.GrayText);
		/// <summary>
		/// Index of the highlighted list entry whose tooltip timer is armed; -1 means none, so the
		/// next truncated highlight arms it again.
		/// </summary>
		private int iIndex = -1;
        /// <summary>
        /// Set when the list closes and cleared by the first hover afterwards, so hover shows its
        /// tooltip at most once per close.
        /// </summary>
        private bool bIsAfterDropDownClosed;
        /// <summary>
        /// Width that closed-box text is measured against; starts at the control width and then
        /// follows the bounds width of each drawn item that is not wider than the control.
        /// </summary>
        private int iListCtrlWidth;
        /// <summary>
        /// Last selection accepted by OnSelectedIndexChanged after skipping disabled entries; it
        /// decides which way the next skip walks.
        /// </summary>
        private int m_iCurrentCommitedIndex;
		/// <summary>
		/// Indexes drawn grey and stepped over when selected.
		/// </summary>
		private System.Collections.ArrayList DisabledIndex = new System.Collections.ArrayList();
		/// <summary>
		/// Bounds of the entry whose tooltip is pending; ToolTipTimer_Tick shows the text at its
		/// bottom-right corner.
		/// </summary>
		private System.Drawing.Rectangle m_Bound = Rectangle.Empty;

        /// <summary>
        /// Index last armed for the list tooltip; OnMouseEnter uses it to show that entry's text
        /// without measuring again.
        /// </summary>
        private int iMouseEnter = -1;
        private System.Windows.Forms.Timer tmrCounterClose;
        private System.Windows.Forms.ToolTip tt_mouseEnterToolTips = new ToolTip();
		#endregion

		#region Constructor
		public CDividerCombox()
		{
            this.InitializeComponent();
			this.iListCtrlWidth = this.Width;
            this.tt_mouseEnterToolTips.InitialDelay = 1000;			//Time before the tool tip displayed

			// Owner drawing is what makes OnDrawItem run for every entry.
			this.DrawMode = DrawMode.OwnerDrawFixed;
			this.toolTip.Active = true;
            this.tt_mouseEnterToolTips.Active = true;
		}

		#endregion

		#region Method

		/// <summary>
		/// This function sets where each line would be drawn.
		/// </summary>
		/// <param name="intPos"></param>
		public void DrawLine(int intPos)
		{
			// Added without checks, so an index beyond the item count simply never matches a drawn
			// entry.
			this.NoOfLine.Add(intPos);
		}
		
		/// <summary>
		/// Clears both the dividers and the disabled indexes, so a caller rebuilding the list must
		/// add each of them again.
		/// </summary>
		public void ResetDrawLine()
		{
			if (this.NoOfLine != null && this.NoOfLine.Count > 0)
			{
				this.NoOfLine.Clear();
			}
			if (this.DisabledIndex != null && this.DisabledIndex.Count > 0)
			{
				this.DisabledIndex.Clear();
			}
		}
		/// <summary>
		/// This function sets the Index for which the Item will be disabled.
		/// </summary>
		/// <param name="i_Index"></param>
		public void DisabledItems(int i_Index)
		{
			this.DisabledIndex.Add(i_Index);
		}
		#endregion

		#region Properties

		public int LineWidth
		{
			get
			{
				return this.m_LineWidth;
			}
			set
			{
				this.m_LineWidth = value;
			}
		}
		public int LastLineIndex
		{
			get
			{
				// With more than two dividers recorded, returns the second one added; otherwise
				// returns 1.
				if (this.NoOfLine.Count > 2)
				{
					return int.Parse(this.NoOfLine[1].ToString());
				}
				return 1;
			}
		}

		#endregion

		#region Event Method

		/// <summary>
		/// OnDrawItem.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
		    try{
		        if(e.Bounds.Width <= this.Width)
		            this.iListCtrlWidth = e.Bounds.Width;
		        
		        // Index -1 outside the open list is the edit area with nothing selected, so
		        // nothing is painted.
		        if(e.Index == -1 && !DroppedDown )
		            return;
		        
		        bool bIsDrawLine=false, bIsDisabled = false ;
		        for(int i=0;i<this.NoOfLine.Count;i++)
		        {
		            int j = (int)this.NoOfLine[i] ;
		            if(e.Index == j)
		                bIsDrawLine = true ;
		        }
		        for(int x=0;x<this.DisabledIndex.Count;x++)
		        {
		            int y = (int)this.DisabledIndex[x];
		            if( e.Index == y )
		                bIsDisabled = true ;
		        }
		        
		        if (this.Enabled)
		            e.DrawBackground();
		        
		        Graphics g = e.Graphics ;
		        int intPos =  e.Bounds.Location.Y;
		        
		        System.Drawing.Brush TextColor ;

		        // Unselected or disabled entries get a white fill, with grey text if the entry or
		        // the whole control is disabled and black text otherwise. A disabled entry stays
		        // grey even when highlighted; only an enabled, selected entry uses the highlight
		        // text brush over the background DrawBackground painted.
		        if((e.State & DrawItemState.Selected) != DrawItemState.Selected || bIsDisabled)
		        {
		            if( this.Enabled )
		            {
		                g.FillRectangle(this.DisabledBrush, e.Bounds);
		                
		                if( bIsDisabled )
		                {
		                    TextColor = this.GrayBrush ;
		                }
		                else
		                {
		                    TextColor = this.NormalText ;
		                }
		            }
		            else
		            {
		                TextColor = this.GrayBrush ;
		            }
		        }
		        else
		        {
		            TextColor = this.HighLightBrush;
		        }
		        
		        
		        
		        if (bIsDrawLine )
		        {
		            // The divider is skipped when the entry's top or left edge is at 3 pixels.
		            // Otherwise a 1-pixel line spans the width less one pixel at each end, and the
		            // text moves down one pixel.
		            if(!e.Bounds.Location.Y.Equals(3))
		            {
		                if(!e.Bounds.Location.X.Equals(3))
		                {
		                    using (System.Drawing.Pen mPen = new System.Drawing.Pen(System.Drawing.Color.Black, 1.0f))
		                    {
		                        mPen.DashStyle 	= System.Drawing.Drawing2D.DashStyle.Solid;
		                        g.DrawLine(mPen, e.Bounds.Location.X + 1, intPos, e.Bounds.Location.X + e.Bounds.Width - 1, intPos);
		                        intPos += 1;
		                    }
		                }
		            }
		        }
		       
		        string strEllipsis = "..."; 
		        SizeF sizeEllipsis = e.Graphics.MeasureString(strEllipsis, e.Font);
		        bool bIsSubstringed = false;
		        string strAdjusted;
		        if(e.Index >= 0)
		        {
		            // Removes one trailing character at a time until text plus ellipsis fits. For
		            // example, with a 100-pixel item, a 12-pixel ellipsis and 8-pixel characters,
		            // a 15-character text (120) is cut to 11 characters (88 + 12 = 100). Items
		            // must be strings; any other type throws into the catch.
		            if(e.Graphics.MeasureString( (string) Items[e.Index], e.Font).Width > e.Bounds.Width)
		            {
		                strAdjusted = (string) Items[e.Index];
		                while(e.Graphics.MeasureString(strAdjusted, e.Font).Width + sizeEllipsis.Width > e.Bounds.Width)
		                {
		                    strAdjusted = strAdjusted.Remove(strAdjusted.Length-1);
		                }
		                bIsSubstringed = true;
		                
		                //here (float)intPos+1 is just to vertically center the string. x and y coordinates need tweaking as it goes.
		                g.DrawString(strAdjusted + strEllipsis, e.Font, TextColor, (float) e.Bounds.Left, (float)intPos+1);
		            }
		            else
		            {
		                //here (float)intPos+1 is just to vertically center the string. x and y coordinates need tweaking as it goes.
		                g.DrawString( (string) Items[e.Index], e.Font, TextColor, (float) e.Bounds.Left, (float)intPos+1);
		            }
		        }
		       
		        
		        if((e.State & DrawItemState.Selected) == DrawItemState.Selected)
		        {
		            // Only a truncated, selected entry in the open list whose bottom edge is past
		            // 10 pixels arms the timer, and only when the highlight moved to a new index;
		            // toggling Enabled restarts the one-second count.
		            if(bIsSubstringed && e.Bounds.Bottom > 10 && this.DroppedDown)
		            {
		                if(iIndex != e.Index)
		                {
		                    this.ToolTipTimer.Enabled = false;
		                    this.ToolTipTimer.Enabled = true;
		                    this.ToolTipTimer.Start();
		                    iIndex = e.Index;
		                    iMouseEnter = e.Index;
		                    m_Bound = e.Bounds;
		                }
		            }
		            else
		            {
		                // Any other selected draw cancels the pending timer and hides the list
		                // tooltip.
		                iIndex = -1 ;
		                ToolTipTimer.Enabled = false ;
		                toolTip.Hide(this) ;
		            }
		        }
		        base.OnDrawItem(e);
		    }catch(Exception ex)
		    {
		        // Any error while drawing is logged and not rethrown.
		        LoggerIF.CErrorLog.writeError("[CDividerCombox - OnDrawItem] "+ex.Message);
		    }
		}
		
		protected override void OnMouseHover(EventArgs e)
		{
			// Acts only on the first hover after the list closed, and only with an item selected.
			if (this.SelectedIndex != -1 && this.bIsAfterDropDownClosed )
			{
				dispToolTipIfTruncate((string)this.Items[this.SelectedIndex]);
				this.bIsAfterDropDownClosed = false ;
			}
			base.OnMouseHover (e);
		}
        
		/// <summary>
		/// Measures the full text in the control font against iListCtrlWidth. Only wider text hides
		/// open tooltips, shows this one over the control and starts the five-second close timer.
		/// The Graphics is disposed in finally even when measuring throws.
		/// </summary>
		private void dispToolTipIfTruncate(string strSelectedText)
		{
			Graphics g = null;
			try
			{
				g = this.CreateGraphics();	
				//g.MeasureString to determine the boundary for the ellipse( for truncated text).
				if( g.MeasureString(strSelectedText, this.Font).Width > iListCtrlWidth  )
				{
					HideTooltip() ;
					this.tt_mouseEnterToolTips.Show(strSelectedText, this);
                    fireCounterTmr();
				}
			}
			catch(Exception ex)
			{
                LoggerIF.CErrorLog.writeError("[CDividerCombox - dispToolTipIfTruncate] " + ex.Message);
			}
			finally
			{
				if(g != null)
				{
					g.Dispose();
					g = null;
				}
			}
		}
        
		protected override void OnMouseEnter(EventArgs e)
		{
			if (this.SelectedIndex != -1 && !this.DroppedDown )
			{
                // An entry armed for the list tooltip is already known to be truncated, so its
                // text is shown without measuring.
                if (this.SelectedIndex == this.iMouseEnter)
                {
                    HideTooltip();
                    this.tt_mouseEnterToolTips.Show((string)this.Items[this.iMouseEnter], this);
                    fireCounterTmr();
                }
                else
                {
                    Graphics g = null;
                    try
                    {
                        g = this.CreateGraphics();
                        //g.MeasureString to determine the boundary for the ellipse( for truncated text).
                        if (g.MeasureString((string)this.Items[this.SelectedIndex], this.Font).Width > this.iListCtrlWidth)
                        {
                            HideTooltip();
                            this.tt_mouseEnterToolTips.Show((string)this.Items[this.SelectedIndex], this);
                            fireCounterTmr();
                        }
                    }
                    catch (Exception ex)
                    {
                        LoggerIF.CErrorLog.writeError("[CDividerCombox - OnMouseEnter] " + ex.Message);
                    }
                    finally
                    {
                        if (g != null)
                        {
                            g.Dispose();
                            g = null;
                        }
                    }
                }
			}
			base.OnMouseEnter (e);
		}
		
		protected override void OnMouseLeave(EventArgs e)
		{
			// Leaving the control hides both tooltips and stops both timers.
			HideTooltip();
			base.OnMouseLeave (e);
		}
		
		private void ToolTipTimer_Tick(object sender, System.EventArgs e)
		{
			// One-shot: the tooltip shows only if the entry highlighted a second ago is still the
			// selection.
			this.ToolTipTimer.Enabled=false;
			if (this.SelectedIndex != -1 && this.SelectedIndex == iIndex)
			{
				this.toolTip.Show((string)this.Items[iIndex], this,this.m_Bound.Right, this.m_Bound.Bottom);
                fireCounterTmr();
			}
		}
        
		protected override void OnSelectedIndexChanged(EventArgs e)
		{
		    try
		    {
		        int iTargetIndex = this.SelectedIndex;
		        // Walks away from disabled indexes in the direction the selection moved relative
		        // to the committed index. Example: committed 2, disabled {3, 4}, the user picks 3;
		        // the walk steps to 4 and then 5, and 5 is selected. From committed 5, picking
		        // disabled 4 lands on 3.
		        while (this.ChoseNextEnableGroup(iTargetIndex))
		        {
		            if (this.m_iCurrentCommitedIndex <= iTargetIndex)
		            {
		                iTargetIndex++;
		                // Running off the end falls back to the committed index.
		                if (iTargetIndex == this.Items.Count)
		                {
		                    iTargetIndex = this.m_iCurrentCommitedIndex;
		                    break;
		                }
		            }
		            else if (this.m_iCurrentCommitedIndex > iTargetIndex)
		            {
		                iTargetIndex--;
		                // Running off the start falls back to the committed index.
		                if (iTargetIndex < 0)
		                {
		                    iTargetIndex = this.m_iCurrentCommitedIndex;
		                    break;
		                }
		            }
		        }
                // Assigning SelectedIndex raises this handler again for the new index before the
                // outer call continues.
                if(this.SelectedIndex != iTargetIndex)
                    this.SelectedIndex = iTargetIndex;
		    }
		    catch(Exception ex)
		    {
		        LoggerIF.CErrorLog.writeError("[CDividerCombo][OnSelectedIndexChanged]: "+ex.Message);
		    }
		    
		    // The committed index always ends equal to the final selection, including -1.
		    if (this.m_iCurrentCommitedIndex != this.SelectedIndex)
		    {
		        this.m_iCurrentCommitedIndex = this.SelectedIndex;
		    }
		    
		    base.OnSelectedIndexChanged (e);
		}
		
		protected override void OnSelectionChangeCommitted(EventArgs e)
		{
			base.OnSelectionChangeCommitted (e);
		}
		
		/// <summary>
		/// True when the index is in the disabled list.
		/// </summary>
		private bool ChoseNextEnableGroup(int iGroupIndex)
		{
			bool bIsGroup = false ;
			if (this.DisabledIndex != null && this.DisabledIndex.Contains(iGroupIndex))
			{
				bIsGroup = true;
			}
			return bIsGroup;
		}

		/// <summary>
		///This function is fired when the combo is dropped down.
		/// </summary>
		/// <param name="e"></param>

		protected override void OnDropDown(EventArgs e)
		{
			this.bIsAfterDropDownClosed = false;
			// Tag holds the selection as it was when the list opened; resetting iIndex lets the
			// first truncated highlight arm the timer again.
			this.Tag = SelectedIndex;
			iIndex = -1;
            
			base.OnDropDown( e );
		}
        
		/// <summary>
		/// Toggling Enabled restarts the five-second count from zero even if it was already
		/// running.
		/// </summary>
		void fireCounterTmr()
		{
			this.tmrCounterClose.Enabled = false;
			this.tmrCounterClose.Enabled = true;
		}
        
		protected override void OnDropDownClosed(EventArgs e)
		{
			// Marks the close so the next hover may show the closed-box tooltip.
			this.bIsAfterDropDownClosed = true;
			HideTooltip();
            base.OnDropDownClosed (e);
		}
        
		/// <summary>
		/// Hides both tooltips and stops both timers; any exception is only written to the console.
		/// </summary>
		private void HideTooltip()
		{
            try
            {
                this.tt_mouseEnterToolTips.Hide(this);
                this.toolTip.Hide(this);
                ToolTipTimer.Enabled = false;
                this.tmrCounterClose.Enabled = false;
			}
	        catch (Exception ex)
	        {
                Console.WriteLine(ex.Message);
            }
        }
		#endregion

		#region Methods Ext

		public int CommitedIndex
		{
			get
			{
				return this.m_iCurrentCommitedIndex;
			}
		}

		/// <summary>
		/// Item text at the committed index, or the control's Text when that index is -1 or past
		/// the item count.
		/// </summary>
		public string CommitedText
		{
			get
			{
				string strResult = this.Text;
				try
				{
					if(this.m_iCurrentCommitedIndex >= 0 && this.Items.Count > this.m_iCurrentCommitedIndex )
					{
						strResult = this.Items[this.m_iCurrentCommitedIndex].ToString();
					}
				}
				catch(Exception ex)
				{
					LoggerIF.CErrorLog.writeError("[CDividerCombo][CommitedText]: "+ex.Message);
				}

				return strResult;
			}
		}
		#endregion

		#region Tooltip Expiration of ToolTip control

		private void tmrCounterClose_Tick(object sender, EventArgs e)
		{
			HideTooltip();
		}
		#endregion

		#region OnKeyDown event handler for Enter key

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown (e);
			// Enter runs the disabled-entry skip again when the selection differs from the
			// committed index.
			if ( e.KeyCode == Keys.Enter && this.m_iCurrentCommitedIndex != this.SelectedIndex )
			{
				this.OnSelectedIndexChanged(new System.EventArgs());
			}
		}
		#endregion

        #region InitializeComponent

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns both timers, so disposing it releases them; the brushes and
            // tooltips made with the fields are disposed here.
            if(disposing)
            {
                if (this.components != null) 
                {
                    this.components.Dispose();
                }
                this.NormalText.Dispose();
                this.DisabledBrush.Dispose();
                this.GrayBrush.Dispose();
                this.toolTip.Dispose();
                this.tt_mouseEnterToolTips.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// ToolTipTimer delays the list tooltip by one second; tmrCounterClose hides tooltips five
        /// seconds after they appear.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ToolTipTimer = new System.Windows.Forms.Timer(this.components);
            this.tmrCounterClose = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // ToolTipTimer
            // 
            this.ToolTipTimer.Interval = 1000;
            this.ToolTipTimer.Tick += new System.EventHandler(this.ToolTipTimer_Tick);
            // 
            // tmrCounterClose
            // 
            this.tmrCounterClose.Interval = 5000;
            this.tmrCounterClose.Tick += new System.EventHandler(this.tmrCounterClose_Tick);
            this.ResumeLayout(false);

        }
        #endregion
	}
}

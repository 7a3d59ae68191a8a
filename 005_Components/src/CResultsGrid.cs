/*
 * Extends DataGridView so mouse handling depends on the column. A left press in the presence
 * column only raises PresenceStatusCellMouseClick. Columns left of the contact-name column neither
 * select nor drag. Later columns keep a multi-row selection when a selected row is pressed, so the
 * group can be dragged. m_SelectedRows mirrors that selection across press, release and keys.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Components
{
	internal class CResultsGrid : DataGridView
	{
		#region Member
		#region Initialization

		public List<DataGridViewRow> m_SelectedRows = new List<DataGridViewRow>();

		/// <summary>
		/// Marks a press on a row already in the group; mouse-up then collapses to that row if no
		/// drag happened.
		/// </summary>
		private bool isSelectedSame;

		private Rectangle dragBoxFromMouseDown;

		public CResultsGrid()
		{

		}
		
		#endregion	
		#region public event	
		public event DataGridViewCellMouseEventHandler PresenceStatusCellMouseClick;
	   
		public int PresenceColumnIndex
		{
			set
			{
				iPresenceIndex = value; 
			}
		}

		public int ContactNameColumnIndex
		{
			set
			{
				iContactNameIndex = value; 
			}
		}


		private int iPresenceIndex = 1;
		
		private int iContactNameIndex = 4;
		#endregion		


		#endregion

		#region Protected Member

		protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
		{

		   // Returns before base, so a presence click never changes the selection.
		   if(e.ColumnIndex == iPresenceIndex && e.Button == MouseButtons.Left)
			{
				if(PresenceStatusCellMouseClick != null)
				{
					this.PresenceStatusCellMouseClick(this, e);                    
				}
				return;
			}
		   else if (e.ColumnIndex < this.iContactNameIndex)
		   {
			   dragBoxFromMouseDown = Rectangle.Empty;
		   }
		   else
		   {              
			   base.OnCellMouseDown(e);
			   // Box centred on the press and sized by the system drag threshold; e.g. 4x4 at
			   // (50,20) spans (48,18) to (52,22).
			   Size dragSize = SystemInformation.DragSize;
			   dragBoxFromMouseDown = new Rectangle(
				 new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);

			   if (e.RowIndex < 0)
				{
					return;
				}

				if (Control.ModifierKeys == Keys.Shift)
				{
					return;
				}

				// Base has handled the press, so CurrentRow is the pressed row. If Ctrl left it
				// unselected, it is dropped; if it is already tracked, the group is kept;
				// otherwise a new group starts.
				if (!this.CurrentRow.Selected)
				{
					m_SelectedRows.Remove(this.CurrentRow);
				}
				else if (m_SelectedRows.Contains(this.CurrentRow))
				{
					isSelectedSame = true;
				}
				else
				{
					if (!m_SelectedRows.Contains(this.CurrentRow))
					{
						m_SelectedRows.Clear();
					}
					m_SelectedRows.Add(this.CurrentRow);
				}
				// Re-selects the rows base just cleared, so the group survives for a drag.
				foreach (DataGridViewRow dgvRow in m_SelectedRows)
				{
					this.SetSelectedRowCore(dgvRow.Index, true);
				}
				this.OnSelectionChanged(new System.EventArgs());

				this.m_SelectedRows.Clear();
				foreach (DataGridViewRow dgvRow in this.SelectedRows)
				{
					this.m_SelectedRows.Add(dgvRow);                  
				}           
		   }       
		 }	   

		protected override void OnCellMouseUp(DataGridViewCellMouseEventArgs e)
			{
			   dragBoxFromMouseDown = Rectangle.Empty;
			   base.OnCellMouseUp(e);

				if (e.RowIndex < 0 || e.ColumnIndex < this.iContactNameIndex)
				{
					return;
				}

				if (Control.ModifierKeys == Keys.Shift)
				{
				this.m_SelectedRows.Clear();
					foreach (DataGridViewRow dgvRow in this.SelectedRows)
					{
						this.m_SelectedRows.Add(dgvRow);
					}
				}


				else if (isSelectedSame && 
					e.Button == MouseButtons.Left && 
					Control.ModifierKeys != Keys.Control)
				{
					m_SelectedRows.Clear();
					this.ClearSelection();
					m_SelectedRows.Add(this.Rows[e.RowIndex]);
					this.Rows[e.RowIndex].Selected = true;
				}
				isSelectedSame = false;

				
			}
			protected override void OnCellMouseMove(DataGridViewCellMouseEventArgs e)
			{
				// Movement reaches base only after the pointer leaves the drag box with a button
				// held, so a still click starts no extend-selection.
				if (e.RowIndex == -1 || e.Button == MouseButtons.None || this.dragBoxFromMouseDown == Rectangle.Empty ||
					this.dragBoxFromMouseDown.Contains(e.Location) || e.ColumnIndex < this.iContactNameIndex)
				{
					return;
				}
				else
				{
					base.OnCellMouseMove(e);
				}
			}

			protected override void OnKeyDown(KeyEventArgs e)
			{
				base.OnKeyDown(e);
				if ((e.Control && e.KeyCode == Keys.A) || e.Shift)
				{
					this.m_SelectedRows.Clear();
					foreach (DataGridViewRow dgvRow in this.SelectedRows)
					{
						this.m_SelectedRows.Add(dgvRow);
					}
				}
			}

		#endregion

	}
}

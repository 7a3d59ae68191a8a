/*
 * Filters TargetGridView as the user types, hiding every row whose ColumnName cell does not
 * contain the text. Each keystroke restarts delayTimer, so one pass runs after a pause. Clearing
 * the text or pressing Enter runs a pass at once, and UpdateResult runs one on demand. When the
 * target is a CustomDataGridView that is scrolling, the pass is retried every 200 ms by
 * updateGridViewTimer. Each pass leaves the first visible match in DgvRow and FirstDisplayRow and
 * the match count in SearchResultCount, then raises UpdateSearchGridViewMainMenu.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.ComponentModel;
using LoggerIF;

namespace Components.CSearchTextBox
{
    public class SearchTextBox : TextBox
    {
        #region Local Variables

        private string strColumnName;
        /// <summary>
        /// Only the TimeDelay setter copies this into delayTimer.Interval; until that is assigned,
        /// the timer runs at its own default interval.
        /// </summary>
        private int iTimeDelay = 250;
        private bool bIgnoreCase = true;
        private bool bTrimKeyword = true;
        /// <summary>
        /// Zero means no limit on visible matches.
        /// </summary>
        private int iMaxResult;
        private DataGridView dgvTarget;

        private Timer delayTimer;

        /// <summary>
        /// Index of the first visible match, or -1 after a pass with no match.
        /// </summary>
        private int iCurrentRow = 0;
        private int iResultCounter;

        private DataGridViewRow dgvRow;

        /// <summary>
        /// Retries a pass that was postponed because the target was scrolling; its 200 ms interval
        /// is the polling step.
        /// </summary>
        private System.Windows.Forms.Timer updateGridViewTimer;

        /// <summary>
        /// Raised at the end of every pass that does not throw, including when there is no target
        /// or column.
        /// </summary>
        public event EventHandler UpdateSearchGridViewMainMenu;


        #endregion

        #region Constructor

       

        public SearchTextBox()
        {
            InitializeComponent();
            delayTimer = new Timer();
            delayTimer.Tick += new EventHandler(delayTimer_Tick);
            updateGridViewTimer = new System.Windows.Forms.Timer();
            updateGridViewTimer.Interval = 200;
            updateGridViewTimer.Tick += new System.EventHandler(this.UpdateGridViewTimer_Tick);
        }

        private void UpdateGridViewTimer_Tick(object sender, System.EventArgs e)
        {
            // Disabled first so it fires once; UpdateGridView re-enables it while scrolling
            // continues.
            this.updateGridViewTimer.Enabled = false;
            UpdateGridView();
        }

        void delayTimer_Tick(object sender, EventArgs e)
        {
            delayTimer.Enabled = false;
            UpdateGridView();
        }

      

        protected override  void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            // Empty text shows all rows at once, because an empty pattern matches every cell and
            // the MaxResult limit is skipped when Text is empty.
            if (this.Text == "")
            {
                UpdateGridView();
                return;
            }            

            // Turning it off and on restarts the countdown, so with TimeDelay 250, three keys 100
            // ms apart give one pass 250 ms after the last.
            delayTimer.Enabled = false;
            delayTimer.Enabled = true;
          
        }
               
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Enter filters without waiting and is marked handled so the TextBox does not process
            // it further.
            if (e.KeyChar == '\r')
            {
                UpdateGridView();
                e.Handled = true;
            }

            base.OnKeyPress(e);
          
        }
                
        public void UpdateResult()
        {
            UpdateGridView();
        }      

        private void UpdateGridView()
        {
            if (this.TargetGridView is CDataGridView.CustomDataGridView)
            {
                CDataGridView.CustomDataGridView cdgv = (CDataGridView.CustomDataGridView)dgvTarget;

                if (cdgv.IsScrolling)
                {
                    this.updateGridViewTimer.Enabled = true;
                    return;
                }
            }

            // Cancels any pending retry, since this pass supersedes it.
            this.updateGridViewTimer.Enabled = false;           

            try
            { 
                bool bHide = true;

                String strKeyword = "";
                String strText = "";

                iResultCounter = 0;
                bool bFirstFound = false;

                iCurrentRow = 0;

                dgvRow = null;

                // Without a target or a matching column, no row changes, the counter stays 0,
                // FirstDisplayRow is 0 and DgvRow is null.
                if (dgvTarget != null && dgvTarget.Columns.Contains(strColumnName))
                {
                    for (int i = 0; i < dgvTarget.Rows.Count; i++)
                    {
                        // The grid's new row cannot be hidden and holds no contact.
                        if (dgvTarget.Rows[i].IsNewRow)
                            continue;
                        bHide = true;

                        #region Copying string

                        strKeyword = this.Text;
                        // A null cell value reads as empty text.
                        strText = Convert.ToString(dgvTarget.Rows[i].Cells[strColumnName].Value);
                        if (bIgnoreCase)
                        {
                            strKeyword = strKeyword.ToLower();
                            strText = strText.ToLower();
                        }
                        if (bTrimKeyword)
                        {
                            strKeyword = strKeyword.Trim();
                        }
                        // Escaping turns the match into a plain substring test; e.g. the keyword
                        // a.b matches "xa.by" but not "axb".
                        strKeyword = Regex.Escape(strKeyword);

                        #endregion

                        #region Check matching
                        if (Regex.IsMatch(strText, strKeyword))
                        {
                            dgvTarget.Rows[i].Visible = true;
                            #region Check exceed maximum value
                            // Past the limit a match is hidden but still counted; e.g. MaxResult 2
                            // with five matches shows two rows and reports 5.
                            if (iMaxResult != 0 && iResultCounter >= iMaxResult && this.Text != "")
                            {
                                bHide = true;
                            }
                            else
                            {
                                bHide = false;
                            }
                            #endregion

                            iResultCounter++;
                        }
                        #endregion

                        #region Check for hidding. Remove if no.
                        if (bHide)
                        {
                            dgvTarget.Rows[i].Visible = false;
                        }
                        #endregion

                        #region Ensure the first row in gridview display
                        // Only a visible row can become the first display row, so hidden
                        // over-limit matches never become DgvRow.
                        if (!bFirstFound && !bHide)
                        {
                            dgvRow = dgvTarget.Rows[i];
                            iCurrentRow = i;
                            bFirstFound = true;
                        }
                        #endregion
                    }
                    // With no match at all, -1 tells callers there is no row to show, and the
                    // counter is 0.
                    if (iResultCounter == 0)
                    {
                        //no matched row
                        iCurrentRow = -1;
                    }
                }

                if (UpdateSearchGridViewMainMenu != null)
                {
                    UpdateSearchGridViewMainMenu(this, new EventArgs());
                }
            }
            catch (Exception mye)
            {
                CErrorLog.writeError("[SearchTextBox]- UpdateGridView" + mye.Message.ToString());
            }
        }       

        #endregion

        #region Public Properties

        public DataGridViewRow DgvRow
        {
            get
            {
                return dgvRow;
            }
            // Callers may set this, but the next pass replaces it.
            set
            {
                dgvRow = value;
            }
        }

        public int FirstDisplayRow
        {
            get 
            {
                return iCurrentRow;
            }
        }

        [Category("Search"),
        Description("The DataGridView to search and display result.")]
        public DataGridView TargetGridView
        {
            get
            {
                return dgvTarget;
            }
            set
            {
                dgvTarget = value;
            }
        }

        [Category("Search"),
        Description("")]
        public int TimeDelay
        {
            get
            {
                return iTimeDelay;
            }
            set
            {
                iTimeDelay = value;
                // A Windows Forms Timer rejects an interval below 1 with
                // ArgumentOutOfRangeException, so 0 or less throws here.
                delayTimer.Interval = iTimeDelay;
            }
        }

        [Category("Search"),
        Description("The column name to be searched. Empty to search all.")]
        public string ColumnName
        {
            get
            {
                return strColumnName;
            }
            set
            {
                strColumnName = value;
            }
        }

        [Category("Search"),
        Description("Ignore the upper and lower case during search.")]
        public bool IgnoreCase
        {
            get
            {
                return bIgnoreCase;
            }
            set
            {
                bIgnoreCase = value;
            }
        }

        [Category("Search"),
        Description("Ignore extra space before and after the keyword.")]
        public bool TrimKeyword
        {
            get
            {
                return bTrimKeyword;
            }
            set
            {
                bTrimKeyword = value;
            }
        }

        [Category("Search"),
        Description("Maximum occurance to be display. Set 0 to display all.")]
        public int MaxResult
        {
            get
            {
                return iMaxResult;
            }
            set
            {
                iMaxResult = value;
            }
        }



        public int SearchResultCount
        {
            get
            {
                return iResultCounter;
            }
            // The next pass overwrites this, so a value set here lasts only until then.
            set
            {
                iResultCounter = value;
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                delayTimer.Dispose();
                updateGridViewTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SearchTextBox
            // 
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}

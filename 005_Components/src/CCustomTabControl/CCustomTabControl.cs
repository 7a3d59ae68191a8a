/*
 * Implements a horizontal strip of button tabs on a user control, with first, previous, next and
 * last scroll buttons and an extra function button pinned to the right edge. Callers fill a list
 * of tab definitions with AddTab, then call UpdateControls, which creates the chrome, reuses or
 * creates one Button per definition and lays everything out. Scrolling is a virtual position from
 * 0 to MAX, which is ten times the total tab length; TabsLocation turns that position into a pixel
 * offset, and every scroll handler changes the position and then calls TabsLocation. Every way of
 * selecting a tab (a click, resting a drag on it, SelectedIndex, disabling the active tab or a
 * restore call) goes through button_Click. That method swaps the large and small looks, raises
 * Tab_Clicked and scrolls the chosen tab into view.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using LoggerIF;
using LanguageController;

namespace Components.CCustomTabControl
{
    /// <summary>
    /// All child controls are created in code; the designer part only sets the size, font scaling
    /// and the Load and Resize handlers.
    /// </summary>
    public class CCustomTabControl : UserControl
    {
        public CCustomTabControl()
        {
            InitializeComponent();
            // InitializeComponent sets no Location, so a new control still sits at the default
            // origin and both values are zero; tab positions are therefore relative to this
            // control's own client area.
            m_xLoc = this.Location.X;
            m_yLoc = this.Location.Y;
        }

        #region Variables

        private const int MARGIN = 1;
        private const int MIN = 0;
        /// <summary>
        /// Fixed width of every tab button in pixels; neighbouring tabs overlap by one pixel, so
        /// each tab adds 74 to the strip length.
        /// </summary>
        private const int SIZE_WIDTH = 75;
        /// <summary>
        /// Drag text containing either delimiter counts as a recognised drag: on a tab it starts
        /// the hover timer, and on a scroll button it scrolls the strip.
        /// </summary>
        private const string LDAP_DRAG_AND_DROP_DELIMITER = "<Lorvolin-Ldap-D-And-D>";
        private const string CALLID_DRAG_AND_DROP_DELIMITER = "<Lorvolin-CallID-D-And-D>";
        private PictureBox ToFirstTabScrollButton;
        private PictureBox ToLastTabScrollButton;
        private PictureBox HiddenBar;
        private PictureBox ToNextButton;
        private PictureBox ToPreviousButton;
        private PictureBox UnderLine;
        /// <summary>
        /// Bar drawn over the bottom of the selected tab; its size and location are recomputed
        /// whenever the selection or the scroll position changes.
        /// </summary>
        private PictureBox HightLight;
        /// <summary>
        /// Public so that callers can style it; it is null after Clear until UpdateControls
        /// recreates it, and CalSpecialFunctionButtonWidth then reports 0.
        /// </summary>
        public Button SpecialFunctionButton;
        private PictureBox BehindSpecialFunctionButton;
        /// <summary>
        /// Position of the selected tab in TabControl and TabPropertiesList, not its
        /// TabProperties.Index; button_Click writes it and ActiveTab reads it.
        /// </summary>
        public int iCurrentTabIndex;
        /// <summary>
        /// Upper bound of the virtual scroll position, set by UpdateControls to ten times the total
        /// tab length; while it is zero TabsLocation does nothing.
        /// </summary>
        private int MAX;
        private int m_xLoc;
        private int m_yLoc;
        /// <summary>
        /// Virtual scroll position from 0 to MAX; TabsLocation scales it to a pixel offset, and the
        /// scroll buttons compare it with 0 and MAX to decide their images.
        /// </summary>
        private int m_ScrollBarLocation;
        /// <summary>
        /// Set while the next or previous button is held after a left press or a drag entry; mouse
        /// moves and DragOver events then keep stepping, and mouse up or drag leave clears it.
        /// </summary>
        private bool bMoveNext;
        private bool bMovePrevious;
        /// <summary>
        /// All three timers are one-shot and wait one second: the hover timer selects a tab that a
        /// recognised drag rests on, and the first and last timers jump the strip when a drag rests
        /// on those buttons.
        /// </summary>
        private Timer mHoverTimer;
        private Timer ToFirstTabScrollButton_Timer;
        private Timer ToLastTabScrollButton_Timer;
        /// <summary>
        /// Tooltip for the tab under the mouse; it is replaced on every enter and disposed on
        /// leave, so at most one exists at a time.
        /// </summary>
        private ToolTip newToolTip;
        /// <summary>
        /// Tab buttons in display order; after UpdateControls, position i matches
        /// TabPropertiesList[i], and each button's Tag holds that position as an int.
        /// </summary>
        public List<Button> TabControl = new List<Button>();
        /// <summary>
        /// -1 means no drag hover is pending; any other value is the position of the tab that the
        /// hover timer will select.
        /// </summary>
        private int iMouseHoverTabIndex = -1;

        /// <summary>
        /// Tab definitions filled by AddTab; the buttons follow this list only when UpdateControls
        /// runs.
        /// </summary>
        private List<TabProperties> TabPropertiesList = new List<TabProperties>();
        /// <summary>
        /// Placeholder that ActiveTab returns when the selection position has no entry, so
        /// ActiveTab never returns null.
        /// </summary>
        private TabProperties m_Tab = new TabProperties();
        /// <summary>
        /// Tab that was active before the latest normal selection change; backs PreviousTab, and a
        /// restore leaves it null.
        /// </summary>
        private TabProperties _preTabType;
        /// <summary>
        /// True only inside RestorePreviousSelection(TabProperties): it makes button_Click redo the
        /// selection even for the current tab and keeps PreviousTab from being filled.
        /// </summary>
        private bool bIsRestore;

        private System.ComponentModel.IContainer components = null;

        #endregion Variables

        #region Properties

        /// <summary>
        /// Exposes the raw scroll position with no clamping; the code that reads it compares it
        /// against 0 and MAX.
        /// </summary>
        public int iScrollBarLocation
        {
            get { return m_ScrollBarLocation; }
            set { m_ScrollBarLocation = value; }
        }

        #endregion Properties

        #region Public events

        /// <summary>
        /// Raised after a selection change with the control as sender, and at Load with the boxed
        /// selected position as sender, so handlers can rely on SelectedIndex or ActiveTab rather
        /// than on the sender.
        /// </summary>
        [Category("CustomTabControl")]
        public event EventHandler Tab_Clicked;

        /// <summary>
        /// Raised by the extra button's Click; once the handlers return, the scroll buttons are
        /// placed again.
        /// </summary>
        [Category("SpecialFunctionButton")]
        public event EventHandler SpecialFunctionButton_Clicked;

        /// <summary>
        /// Relays a drop on a tab button, with that button as the sender and the original drag
        /// arguments.
        /// </summary>
        [Category("DragDropButton")]
        public event DragEventHandler Tab_DragDropEvent;

        #endregion Public events

        #region Public methods

        /// <summary>
        /// Each piece of chrome is created only when its field is null, so repeated UpdateControls
        /// calls reuse the existing controls and a call after Clear rebuilds them. WinForms draws
        /// earlier entries of Controls in front, and all of these are added before any tab button,
        /// so the scroll buttons, function button and highlight cover tabs that scroll beneath
        /// them.
        /// </summary>
        private void InitComponent()
        {
            // Height of the scroll buttons; the hidden bar fills the rest of the control height
            // beneath them.
            int scrollButtonHeight = 20;
            try
            {
                // Layout is suspended so the many adds and size changes do not each trigger a
                // layout pass; it is resumed at the end without forcing an immediate layout.
                this.SuspendLayout();

                #region Hidden bar

                if (HiddenBar == null)
                {
                    HiddenBar = new PictureBox();
                    HiddenBar.Name = "HiddenBar";
                    // 56 pixels wide matches the four 14-pixel scroll buttons, so the bar fills
                    // the space under them; it is shown and hidden together with them.
                    HiddenBar.Size = new Size(56, (this.Height - scrollButtonHeight));
                    HiddenBar.BackColor = Color.FromArgb(235, 235, 235);
                    HiddenBar.Visible = false;
                    this.Controls.Add(HiddenBar);
                }

                #endregion Hidden bar

                #region Special Function Button

                if (SpecialFunctionButton == null)
                {
                    SpecialFunctionButton = new Button();
                    SpecialFunctionButton.ImageAlign = ContentAlignment.MiddleLeft;
                    SpecialFunctionButton.TextImageRelation = TextImageRelation.ImageBeforeText;
                    SpecialFunctionButton.BackgroundImage = global::Components.Properties.Resources.img_Customise_Icon;
                    SpecialFunctionButton.BackgroundImageLayout = ImageLayout.Stretch;
                    SpecialFunctionButton.Click += new EventHandler(FunctionButton_Click);
                    // Full control height and 20 pixels wide; CalSpecialFunctionButtonWidth reads
                    // this width for every layout calculation.
                    SpecialFunctionButton.Size = new Size(20, (this.Height));
                    SpecialFunctionButton.Margin = new Padding(0);
                    SpecialFunctionButton.Name = "SpecialFunctionButton";
                    this.Controls.Add(SpecialFunctionButton);
                    SpecialFunctionButton.Visible = true;
                }

                #region Behind Special Function Button

                if (BehindSpecialFunctionButton == null)
                {
                    // Transparent box at the same place and size as the function button; because
                    // it is added after the button, it lies behind it.
                    BehindSpecialFunctionButton = new PictureBox();
                    BehindSpecialFunctionButton.Name = "BehindSpecialFunctionButton";
                    BehindSpecialFunctionButton.Size = new Size(20, (this.Height));
                    BehindSpecialFunctionButton.BackColor = Color.Transparent;
                    this.Controls.Add(BehindSpecialFunctionButton);
                }

                #endregion Behind Special Function Button

                #endregion Special Function Button

                #region Highlight

                if (HightLight == null)
                {
                    HightLight = new PictureBox();
                    HightLight.Margin = new Padding(0);
                    // Size and location are left unset here; TabsLocation, SetToLargeMode and
                    // SetToSmallMode derive them from the selected tab.
                    HightLight.BackgroundImage = global::Components.Properties.Resources.img_hiddenBar;
                    HightLight.BackgroundImageLayout = ImageLayout.Stretch;
                    this.Controls.Add(HightLight);
                }

                #endregion Highlight

                #region Scroll bar button

                #region Scroll to last button
                // The four scroll buttons start hidden; InitializeTabControl and the resize
                // handler show them only when the tabs do not fit.
                if (ToLastTabScrollButton == null)
                {
                    ToLastTabScrollButton = new PictureBox();
                    ToLastTabScrollButton.Name = "ToLastTabScrollButton";
                    ToLastTabScrollButton.Size = new Size(14, scrollButtonHeight);
                    ToLastTabScrollButton.BackgroundImage = global::Components.Properties.Resources.img_To_Last_Page_Normal;
                    ToLastTabScrollButton.BackgroundImageLayout = ImageLayout.Stretch;
                    ToLastTabScrollButton.MouseDown += new MouseEventHandler(ToLastTabScrollButton_MouseDown);
                    ToLastTabScrollButton.MouseMove += new MouseEventHandler(ToLastTabScrollButton_MouseMove);
                    ToLastTabScrollButton.MouseUp += new MouseEventHandler(ToLastTabScrollButton_MouseUp);
                    ToLastTabScrollButton.MouseLeave += new EventHandler(ToLastTabScrollButton_MouseLeave);
                    ToLastTabScrollButton.DragEnter += new DragEventHandler(ToLastTabScrollButton_DragEnter);
                    ToLastTabScrollButton.DragLeave += new EventHandler(ToLastTabScrollButton_DragLeave);
                    ToLastTabScrollButton.DragOver += new DragEventHandler(ToLastTabScrollButton_DragOver);
                    // AllowDrop lets a drag over the button scroll the strip: the first and last
                    // buttons jump after their timer runs out, while the previous and next buttons
                    // step at once.
                    ToLastTabScrollButton.AllowDrop = true;
                    ToLastTabScrollButton.Visible = false;
                    this.Controls.Add(ToLastTabScrollButton);
                }
                #endregion Scroll to last button

                #region Scroll to next button
                if (ToNextButton == null)
                {
                    ToNextButton = new PictureBox();
                    ToNextButton.Name = "ToNextButton";
                    ToNextButton.Size = new Size(14, scrollButtonHeight);
                    ToNextButton.BackgroundImage = global::Components.Properties.Resources.img_To_Next_Page_Normal;
                    ToNextButton.BackgroundImageLayout = ImageLayout.Stretch;
                    ToNextButton.MouseDown += new MouseEventHandler(ToNextButton_MouseDown);
                    ToNextButton.MouseMove += new MouseEventHandler(ToNextButton_MouseMove);
                    ToNextButton.MouseUp += new MouseEventHandler(ToNextButton_MouseUp);
                    ToNextButton.MouseLeave += new EventHandler(ToNextButton_MouseLeave);
                    ToNextButton.DragEnter += new DragEventHandler(ToNextButton_DragEnter);
                    ToNextButton.DragLeave += new EventHandler(ToNextButton_DragLeave);
                    ToNextButton.DragOver += new DragEventHandler(ToNextButton_DragOver);
                    ToNextButton.AllowDrop = true;
                    ToNextButton.Visible = false;
                    this.Controls.Add(ToNextButton);
                }
                #endregion Scroll to next button

                #region Scroll to previous button
                if (ToPreviousButton == null)
                {
                    ToPreviousButton = new PictureBox();
                    ToPreviousButton.Name = "ToPreviousButton";
                    ToPreviousButton.Size = new Size(14, scrollButtonHeight);
                    ToPreviousButton.BackgroundImage = global::Components.Properties.Resources.img_To_Previous_Page_Normal;
                    ToPreviousButton.BackgroundImageLayout = ImageLayout.Stretch;
                    ToPreviousButton.MouseDown += new MouseEventHandler(ToPreviousButton_MouseDown);
                    ToPreviousButton.MouseMove += new MouseEventHandler(ToPreviousButton_MouseMove);
                    ToPreviousButton.MouseUp += new MouseEventHandler(ToPreviousButton_MouseUp);
                    ToPreviousButton.MouseLeave += new EventHandler(ToPreviousButton_MouseLeave);
                    ToPreviousButton.DragEnter += new DragEventHandler(ToPreviousButton_DragEnter);
                    ToPreviousButton.DragLeave += new EventHandler(ToPreviousButton_DragLeave);
                    ToPreviousButton.DragOver += new DragEventHandler(ToPreviousButton_DragOver);
                    ToPreviousButton.AllowDrop = true;
                    ToPreviousButton.Visible = false;
                    this.Controls.Add(ToPreviousButton);
                }
                #endregion Scroll to previous button

                #region Scroll to first button
                if (ToFirstTabScrollButton == null)
                {
                    ToFirstTabScrollButton = new PictureBox();
                    ToFirstTabScrollButton.Name = "ToFirstTabScrollButton";
                    ToFirstTabScrollButton.Size = new Size(14, scrollButtonHeight);
                    ToFirstTabScrollButton.BackgroundImage = global::Components.Properties.Resources.img_To_First_Page_Normal;
                    ToFirstTabScrollButton.BackgroundImageLayout = ImageLayout.Stretch;
                    ToFirstTabScrollButton.MouseDown += new MouseEventHandler(ToFirstTabScrollButton_MouseDown);
                    ToFirstTabScrollButton.MouseMove += new MouseEventHandler(ToFirstTabScrollButton_MouseMove);
                    ToFirstTabScrollButton.MouseUp += new MouseEventHandler(ToFirstTabScrollButton_MouseUp);
                    ToFirstTabScrollButton.MouseLeave += new EventHandler(ToFirstTabScrollButton_MouseLeave);
                    ToFirstTabScrollButton.DragEnter += new DragEventHandler(ToFirstTabScrollButton_DragEnter);
                    ToFirstTabScrollButton.DragLeave += new EventHandler(ToFirstTabScrollButton_DragLeave);
                    ToFirstTabScrollButton.DragOver += new DragEventHandler(ToFirstTabScrollButton_DragOver);
                    ToFirstTabScrollButton.AllowDrop = true;
                    ToFirstTabScrollButton.Visible = false;
                    this.Controls.Add(ToFirstTabScrollButton);
                }
                #endregion Scroll to first button

                #region Underline
                if (UnderLine == null)
                {
                    UnderLine = new PictureBox();
                    UnderLine.Size = new Size(20, 3);
                    UnderLine.Margin = new Padding(0);
                    // Pinned to the bottom edge; TabsLocation stretches it to the full control
                    // width every time it runs.
                    UnderLine.Location = new Point(0, this.Height - UnderLine.Size.Height);
                    UnderLine.BackgroundImage = global::Components.Properties.Resources.img_underLine;
                    UnderLine.BackgroundImageLayout = ImageLayout.Stretch;
                    this.Controls.Add(UnderLine);
                }
                #endregion Underline

                #endregion Scroll bar button

                #region Timers

                if (ToFirstTabScrollButton_Timer == null)
                {
                    ToFirstTabScrollButton_Timer = new Timer();
                    // Each timer is stopped in its own Tick handler, so it fires once per start.
                    ToFirstTabScrollButton_Timer.Interval = 1000;
                    ToFirstTabScrollButton_Timer.Tick += new EventHandler(ToFirstTabScrollButton_Timer_Tick);
                }
                if (ToLastTabScrollButton_Timer == null)
                {
                    ToLastTabScrollButton_Timer = new Timer();
                    ToLastTabScrollButton_Timer.Interval = 1000;
                    ToLastTabScrollButton_Timer.Tick += new EventHandler(ToLastTabScrollButton_Timer_Tick);
                }
                if (mHoverTimer == null)
                {
                    mHoverTimer = new Timer();
                    mHoverTimer.Tick += new EventHandler(mHoverTimer_Tick);
                    mHoverTimer.Interval = 1000;
                }

                #endregion
                this.ResumeLayout(false);
            }
            catch (Exception ex)
            {
                // A failure is logged and swallowed; any pieces created before it stay, and a
                // later call creates only the ones still null.
                CErrorLog.writeError("[CTabControl - InitComponent]" + ex.Message);
            }

        }


        public void InitializeTabControl(bool bSelectTab)
        {
            // Read before the try, so it is 0 when the function button does not exist.
            int iSpecialFunctionButtonWidth = CalSpecialFunctionButtonWidth();
            try
            {
                // Lays out the strip and marks the selected tab. The buttons are placed first,
                // then their visibility is decided, then the tabs are placed, in that order
                // because TabsLocation counts the widths of visible scroll buttons only.
                if (TabControl != null && TabControl.Count > 0)
                {
                    LocationOfAllScrollBarAndButton();
                    // The overflow test subtracts only the function button. Example: width 315, a
                    // 20-pixel function button and five 75-pixel tabs give 295 < 370, so the
                    // scroll buttons are shown.
                    if (this.Size.Width - iSpecialFunctionButtonWidth < TotalLengthOfTabs())
                        VisibleAllScrollBarAndButton(true, 0);
                    else
                    {
                        InvisibleAllScrollBarAndButton();
                        // When every tab fits, the scroll position returns to 0 so the first tab
                        // starts at the left edge.
                        m_ScrollBarLocation = 0;
                    }
                    TabsLocation();

                    // A negative index is clamped to the first tab; an index past the last tab
                    // skips the marking, and no tab gets the selected look here.
                    if (iCurrentTabIndex < 0) iCurrentTabIndex = 0;
                    if (TabControl.Count > iCurrentTabIndex)
                    {
                        TabControl[iCurrentTabIndex].Select();
                        // Gives the selected tab the same background image that SetToLargeMode
                        // uses; TabsLocation has already sized and raised it.
                        TabControl[iCurrentTabIndex].BackgroundImage = global::Components.Properties.Resources.img_hiddenBar;
                        if (bSelectTab && Tab_Clicked != null)
                        {
                            // bSelectTab is true only for the Load call; unlike button_Click, the
                            // sender here is the boxed index rather than the control.
                            Tab_Clicked(iCurrentTabIndex, null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CErrorLog.writeError("[CTabControl - InitializeTabControl]" + ex.Message);
            }
        }

        /// <summary>
        /// Clear all the component in the Tab
        /// </summary>
        public void Clear()
        {
            try
            {
                // Only acts when tab buttons exist. It disposes and empties the button list,
                // disposes the chrome and timers and nulls each field so InitComponent recreates
                // them, then removes every child control; TabPropertiesList is kept, and ClearList
                // empties it separately.
                if (TabControl.Count > 0)
                {
                    foreach (Button tab in TabControl)
                        tab.Dispose();
                    TabControl.Clear();

                    if (HiddenBar != null)
                    {
                        if (HiddenBar.BackgroundImage != null)
                        {
                            HiddenBar.BackgroundImage.Dispose();
                            HiddenBar.BackgroundImage = null;
                        }
                        HiddenBar.Dispose();
                        HiddenBar = null;
                    }
                    if (SpecialFunctionButton != null)
                    {
                        SpecialFunctionButton.Dispose();
                        SpecialFunctionButton = null;
                    }

                    if (BehindSpecialFunctionButton != null)
                    {
                        BehindSpecialFunctionButton.Dispose();
                        BehindSpecialFunctionButton = null;
                    }

                    if (HightLight != null)
                    {
                        if (HightLight.BackgroundImage != null)
                        {
                            HightLight.BackgroundImage.Dispose();
                            HightLight.BackgroundImage = null;
                        }
                        HightLight.Dispose();
                        HightLight = null;
                    }

                    #region ScrollBars


                    if (ToNextButton != null)
                    {
                        if (ToNextButton.BackgroundImage != null)
                        {
                            ToNextButton.BackgroundImage.Dispose();
                            ToNextButton.BackgroundImage = null;
                        }
                        ToNextButton.Dispose();
                        ToNextButton = null;
                    }
                    if (ToPreviousButton != null)
                    {
                        if (ToPreviousButton.BackgroundImage != null)
                        {
                            ToPreviousButton.BackgroundImage.Dispose();
                            ToPreviousButton.BackgroundImage = null;
                        }
                        ToPreviousButton.Dispose();
                        ToPreviousButton = null;
                    }
                    if (ToLastTabScrollButton != null)
                    {
                        if (ToLastTabScrollButton.BackgroundImage != null)
                        {
                            ToLastTabScrollButton.BackgroundImage.Dispose();
                            ToLastTabScrollButton.BackgroundImage = null;
                        }
                        ToLastTabScrollButton.Dispose();
                        ToLastTabScrollButton = null;
                    }
                    if (ToFirstTabScrollButton != null)
                    {
                        if (ToFirstTabScrollButton.BackgroundImage != null)
                        {
                            ToFirstTabScrollButton.BackgroundImage.Dispose();
                            ToFirstTabScrollButton.BackgroundImage = null;
                        }
                        ToFirstTabScrollButton.Dispose();
                        ToFirstTabScrollButton = null;
                    }
                    if (UnderLine != null)
                    {
                        if (UnderLine.BackgroundImage != null)
                        {
                            UnderLine.BackgroundImage.Dispose();
                            UnderLine.BackgroundImage = null;
                        }
                        UnderLine.Dispose();
                        UnderLine = null;
                    }
                    #endregion
                    #region Timer
                    if (ToFirstTabScrollButton_Timer != null)
                    {
                        ToFirstTabScrollButton_Timer.Dispose();
                        ToFirstTabScrollButton_Timer = null;
                    }
                    if (ToLastTabScrollButton_Timer != null)
                    {
                        ToLastTabScrollButton_Timer.Dispose();
                        ToLastTabScrollButton_Timer = null;
                    }
                    if (mHoverTimer != null)
                    {
                        mHoverTimer.Dispose();
                        mHoverTimer = null;
                    }
                    #endregion
                    // Removes every remaining child control; since TabControl is empty now, the
                    // next UpdateControls creates a new button for every definition.
                    this.Controls.Clear();
                }
            }
            catch (Exception ex)
            {
                CErrorLog.writeError("[CTabControl - Clear]" + ex.Message);
            }
        }

        #endregion Public methods

        #region Private methods

        private void TabsLocation()
        {
            // Places every tab from left to right, shifted left by the pixel offset of the scroll
            // position, and gives the selected tab its large look and the highlight.
            int iScrollOffset = 0;
            int iLocationX = 0;
            int iSpecialFunctionButtonWidth = CalSpecialFunctionButtonWidth();
            try
            {
                // MAX is zero until UpdateControls has computed it and also when there are no
                // tabs; skipping in that case avoids a division by zero.
                if (MAX != 0)
                {
                    this.SuspendLayout();

                    // Scales the virtual position over the overflow, which is the tab length that
                    // does not fit beside the visible scroll buttons and the function button.
                    // Example: five tabs give 370 and MAX 3700; width 315 with 56 of scroll
                    // buttons and 20 of function button gives an overflow of 132, so position 1850
                    // shifts the tabs 66 pixels and MAX shifts them 132. Multiplying before
                    // dividing keeps the integer result precise.
                    iScrollOffset = (iScrollBarLocation * (TotalLengthOfTabs() + 1 - this.Width + CalScrollBarWidth() + iSpecialFunctionButtonWidth) / MAX);
                    foreach (Button tab in TabControl)
                    {
                        // The Tag is compared by parsing its text, so every button needs a Tag;
                        // UpdateControls sets one on each, and a missing one throws, which is
                        // logged.
                        if (int.Parse(tab.Tag.ToString()) == iCurrentTabIndex)
                        {
                            tab.Size = new Size(SIZE_WIDTH, this.Height);
                            // The selected tab takes the full height and sits one pixel from the
                            // top, while the others keep the shorter size they were given and sit
                            // two pixels down.
                            tab.Location = new Point(m_xLoc - iScrollOffset + iLocationX, m_yLoc + 1);
                            HightLight.Size = new Size(tab.Size.Width - 4, 6);
                            HightLight.Location = new Point(tab.Location.X + 2, this.Height - 4);
                        }
                        else
                        {
                            // Removes a selected look left on a previously selected tab; its size
                            // is not changed here.
                            tab.BackgroundImage = null;
                            tab.Location = new Point(m_xLoc - iScrollOffset + iLocationX, m_yLoc + 2);
                        }
                        // Steps by width - 1, so neighbours overlap by one pixel;
                        // TotalLengthOfTabs and CalTabLocation use the same step.
                        iLocationX += tab.Width - 1;
                    }
                    this.Update();
                    UnderLine.Width = this.Width;
                }
            }
            catch (Exception ex)
            {
                CErrorLog.writeError("[CTabControl - TabsLocation]" + ex.Message);
            }
        }

        /// <summary>
        /// Find the Total Length of Tab
        /// </summary>
        /// <returns></returns>
        private int TotalLengthOfTabs()
        {
            // Sums width - 1 for each tab, so five 75-pixel tabs give 370; an empty or null list
            // gives 0.
            int iLengthTabPages = 0;
            try
            {
                if (TabControl != null)
                {
                    foreach (Button tab in TabControl)
                    {
                        iLengthTabPages += tab.Width - 1;
                    }
                }
            }
            catch (Exception ex)
            {
                CErrorLog.writeError("[CTabControl - TotalLengthOfTabs]" + ex.Message);
            }
            return iLengthTabPages;
        }

        /// <summary>
        /// Change ImageButton of ScrollButton.
        /// </summary>
        /// <param name="bFirstTimeShowAll"></param>
        /// <param name="iResetScrollBarImage"></param>
        private void VisibleAllScrollBarAndButton(bool bFirstTimeShowAll, int iResetScrollBarImage)
        {
            // bFirstTimeShowAll shows the four buttons and the hidden bar; false only refreshes
            // the images. When the position is strictly between 0 and MAX, the integer names one
            // button to leave untouched: 1 keeps the previous image, 2 the first, 3 the last and 4
            // the next, and any other value resets all four. Previous and next pass 1 and 4, so
            // the button being pressed keeps its pressed image.
            try
            {
                if (bFirstTimeShowAll)
                {
                    ToFirstTabScrollButton.Visible = true;
                    ToPreviousButton.Visible = true;
                    ToNextButton.Visible = true;
                    ToLastTabScrollButton.Visible = true;
                    HiddenBar.Visible = true;
                }


                // At either end, the buttons that cannot move further are greyed and the others
                // are set normal, whatever the integer is.
                if (m_ScrollBarLocation == 0)
                {
                    ToPreviousButton.BackgroundImage =
                        global::Components.Properties.Resources.img_To_Previous_Page_GreyOut;
                    ToFirstTabScrollButton.BackgroundImage =
                        global::Components.Properties.Resources.img_To_First_Page_GreyOut;
                    ToLastTabScrollButton.BackgroundImage =
                        global::Components.Properties.Resources.img_To_Last_Page_Normal;
                    ToNextButton.BackgroundImage = global::Components.Properties.Resources.img_To_Next_Page_Normal;
                }
                else if (m_ScrollBarLocation == MAX)
                {
                    ToPreviousButton.BackgroundImage =
                        global::Components.Properties.Resources.img_To_Previous_Page_Normal;
                    ToFirstTabScrollButton.BackgroundImage =
                        global::Components.Properties.Resources.img_To_First_Page_Normal;
                    ToLastTabScrollButton.BackgroundImage =
                        global::Components.Properties.Resources.img_To_Last_Page_GreyOut;
                    ToNextButton.BackgroundImage = global::Components.Properties.Resources.img_To_Next_Page_GreyOut;
                }
                else
                {
                    switch (iResetScrollBarImage)
                    {
                        case 1:
                            ToFirstTabScrollButton.BackgroundImage =
                                global::Components.Properties.Resources.img_To_First_Page_Normal;
                            ToLastTabScrollButton.BackgroundImage =
                                global::Components.Properties.Resources.img_To_Last_Page_Normal;
                            ToNextButton.BackgroundImage = global::Components.Properties.Resources.img_To_Next_Page_Normal;
                            break;
                        case 2:
                            ToPreviousButton.BackgroundImage =
                                global::Components.Properties.Resources.img_To_Previous_Page_Normal;
                            ToLastTabScrollButton.BackgroundImage =
                                global::Components.Properties.Resources.img_To_Last_Page_Normal;
                            ToNextButton.BackgroundImage = global::Components.Properties.Resources.img_To_Next_Page_Normal;
                            break;
                        case 3:
                            ToPreviousButton.BackgroundImage =
                                global::Components.Properties.Resources.img_To_Previous_Page_Normal;
                            ToFirstTabScrollButton.BackgroundImage =
                                global::Components.Properties.Resources.img_To_First_Page_Normal;
                            ToNextButton.BackgroundImage = global::Components.Properties.Resources.img_To_Next_Page_Normal;
                            break;
                        case 4:
                            ToPreviousButton.BackgroundImage =
                                global::Components.Properties.Resources.img_To_Previous_Page_Normal;
                            ToFirstTabScrollButton.BackgroundImage =
                                global::Components.Properties.Resources.img_To_First_Page_Normal;
                            ToLastTabScrollButton.BackgroundImage =
                                global::Components.Properties.Resources.img_To_Last_Page_Normal;
                            break;
                        default:
                            ToPreviousButton.BackgroundImage =
                                global::Components.Properties.Resources.img_To_Previous_Page_Normal;
                            ToFirstTabScrollButton.BackgroundImage =
                                global::Components.Properties.Resources.img_To_First_Page_Normal;
                            ToLastTabScrollButton.BackgroundImage =
                                global::Components.Properties.Resources.img_To_Last_Page_Normal;
                            ToNextButton.BackgroundImage = global::Components.Properties.Resources.img_To_Next_Page_Normal;
                            break;
                    }

                }
            }
            catch (Exception ex)
            {
                CErrorLog.writeError("[CTabControl - VisibleAllScrollBarAndButton]" + ex.Message);
            }
        }

        /// <summary>
        /// Invisible ScrollButton of CustomTab
        /// </summary>
        private void InvisibleAllScrollBarAndButton()
        {
            try
            {
                // Hides the same set that VisibleAllScrollBarAndButton shows; CalScrollBarWidth
                // then counts 0, so TabsLocation spreads the overflow over the full width.
                ToFirstTabScrollButton.Visible = false;
                ToPreviousButton.Visible = false;
                ToNextButton.Visible = false;
                ToLastTabScrollButton.Visible = false;
                HiddenBar.Visible = false;

            }
            catch (Exception ex)
            {
                CErrorLog.writeError("[CTabControl - InvisibleAllScrollBarAndButton]" + ex.Message);
            }
        }

        /// <summary>
        /// Calculate the Locattions of All ScrollButtons
        /// </summary>
        private void LocationOfAllScrollBarAndButton()
        {
            // Places the controls right to left from the right edge. Example: width 315 with a
            // 20-pixel function button puts that button at 295, then last at 281, next at 267,
            // previous at 253 and first at 239; the hidden bar also starts at 239.
            int widthForCalculatingLocationOfScrollBarButtons = this.Width;
            const int y = 0;
            try
            {
                // Runs only once InitComponent has created the scroll buttons and the hidden bar;
                // after Clear they are null and nothing is moved.
                if (ToLastTabScrollButton != null &&
                    ToPreviousButton != null &&
                    ToNextButton != null &&
                    ToFirstTabScrollButton != null &&
                    HiddenBar != null)
                {
                    widthForCalculatingLocationOfScrollBarButtons -= CalSpecialFunctionButtonWidth();
                    BehindSpecialFunctionButton.Location = new Point(widthForCalculatingLocationOfScrollBarButtons, y);
                    SpecialFunctionButton.Location = new Point(widthForCalculatingLocationOfScrollBarButtons, y);
                    widthForCalculatingLocationOfScrollBarButtons -= ToLastTabScrollButton.Width;
                    ToLastTabScrollButton.Location = new Point(widthForCalculatingLocationOfScrollBarButtons, y);
                    widthForCalculatingLocationOfScrollBarButtons -= ToNextButton.Width;
                    ToNextButton.Location = new Point(widthForCalculatingLocationOfScrollBarButtons, y);
                    widthForCalculatingLocationOfScrollBarButtons -= ToPreviousButton.Width;
                    ToPreviousButton.Location = new Point(widthForCalculatingLocationOfScrollBarButtons, y);
                    widthForCalculatingLocationOfScrollBarButtons -= ToFirstTabScrollButton.Width;
                    ToFirstTabScrollButton.Location = new Point(widthForCalculatingLocationOfScrollBarButtons, y);
                    // The y value is the scroll button height, so the bar starts right below the
                    // buttons.
                    HiddenBar.Location = new Point(widthForCalculatingLocationOfScrollBarButtons, ToPreviousButton.Height);
                }
            }
            catch (Exception ex)
            {
                CErrorLog.writeError("[CTabControl - LocationOfAllScrollBarAndButton]" + ex.Message);
            }
        }

        private int CalSpecialFunctionButtonWidth()
        {
            // Returns 0 after Clear has released the button, so the layout arithmetic still works
            // with no function button.
            int iSpecialFunctionButtonWidth = 0;
            if (SpecialFunctionButton != null)
            {
                iSpecialFunctionButtonWidth = SpecialFunctionButton.Width;
            }
            return iSpecialFunctionButtonWidth;
        }

        /// <summary>
        /// Find the total width of the visible scroll buttons
        /// </summary>
        /// <returns></returns>
        private int CalScrollBarWidth()
        {
            // Counts only visible buttons: 56 while the four 14-pixel buttons are shown and 0
            // while they are hidden.
            int scrollbar = 0;
            try
            {
                if (ToPreviousButton != null && ToPreviousButton.Visible)
                    scrollbar += ToPreviousButton.Width;
                if (ToNextButton != null && ToNextButton.Visible)
                    scrollbar += ToNextButton.Width;
                if (ToFirstTabScrollButton != null && ToFirstTabScrollButton.Visible)
                    scrollbar += ToFirstTabScrollButton.Width;
                if (ToLastTabScrollButton != null && ToLastTabScrollButton.Visible)
                    scrollbar += ToLastTabScrollButton.Width;
            }
            catch (Exception ex)
            {
                CErrorLog.writeError("[CTabControl - CalScrollBarWidth]" + ex.Message);
            }
            return scrollbar;
        }

        #region ResetTabSize
        public void SetToLargeMode(int currentTabIndex)
        {
            try
            {

                // Gives the tab at this position its selected look and keyboard focus and moves
                // the highlight under it; the horizontal position is kept, so this call never
                // scrolls.
                TabControl[currentTabIndex].Size = new Size(SIZE_WIDTH, this.Height);
                TabControl[currentTabIndex].BackgroundImage = global::Components.Properties.Resources.img_hiddenBar;
                TabControl[currentTabIndex].Location = new Point(TabControl[currentTabIndex].Location.X, m_yLoc + 1);
                TabControl[currentTabIndex].Focus();
                HightLight.Size = new Size(TabControl[currentTabIndex].Size.Width - 4, 6);
                HightLight.Location = new Point(TabControl[currentTabIndex].Location.X + 2, this.Height - 4);
            }
            catch (Exception ex)
            {
                CErrorLog.writeError("[CTabControl - SetToLargeMode]" + ex.Message);
            }

        }

        public void SetToSmallMode(int currentTabIndex)
        {
            try
            {
                // Restores the unselected look. It also moves the highlight under this tab, so
                // button_Click calls it before SetToLargeMode, which then moves the highlight to
                // the new tab.
                TabControl[currentTabIndex].Size = new Size(SIZE_WIDTH, this.Height - 2);
                TabControl[currentTabIndex].BackgroundImage = null;
                TabControl[currentTabIndex].Location = new Point(TabControl[currentTabIndex].Location.X, m_yLoc + 2);
                HightLight.Size = new Size(TabControl[currentTabIndex].Size.Width - 4, 6);
                HightLight.Location = new Point(TabControl[currentTabIndex].Location.X + 2, this.Height - 4);
            }
            catch (Exception ex)
            {
                CErrorLog.writeError("[CTabControl - SetToSmallMode]" + ex.Message);
            }

        }
        #endregion

        public void CalTabLocation(EDGE edge, int currentTabIndex)
        {

            try
            {
                // Computes the scroll position that puts the target at the left edge, or with
                // RIGHT_EDGE puts its right side against the scroll buttons, then refreshes the
                // scroll images; the caller must still call TabsLocation to move the tabs.
                int iIndexCounter = 0;
                int iLocationX = 0;
                int iSpecialFunctionButtonWidth = CalSpecialFunctionButtonWidth();
                // The same overflow as in TabsLocation, but it always counts all four scroll
                // buttons, whether they are visible or not.
                int Maximum = TotalLengthOfTabs() + 1 - this.Width + ToNextButton.Width + ToPreviousButton.Width + ToFirstTabScrollButton.Width + ToLastTabScrollButton.Width + iSpecialFunctionButtonWidth;
                if (TabControl != null && TabControl.Count > 0)
                {
                    // Sums width - 1 for the tabs before the target, which gives the target's
                    // unscrolled x position.
                    foreach (Button tab in TabControl)
                    {
                        if (iIndexCounter >= currentTabIndex)
                            break;

                        iLocationX += tab.Width - 1;
                        iIndexCounter++;
                    }
                    if (EDGE.RIGHT_EDGE == edge)
                    {
                        // For the right edge, subtracts the width left for tabs and adds the
                        // target's own width. Example with five tabs, width 315 and target 4: 296
                        // - 239 + 75 = 132, which equals the overflow, so the position becomes
                        // MAX.
                        iLocationX -= this.Width - (CalScrollBarWidth() + iSpecialFunctionButtonWidth);
                        // Reads the width through the field iCurrentTabIndex; button_Click always
                        // passes that same value as currentTabIndex.
                        iLocationX += TabControl[iCurrentTabIndex].Width;
                    }
                    else if (iCurrentTabIndex != 0)
                    {
                        // The extra pixel makes up for the one-pixel overlap, so tab 1 lands
                        // exactly on the left edge: 74 + 1 = 75 gives 3700 * 75 / 132 = 2102, and
                        // TabsLocation turns 2102 back into a 74-pixel shift.
                        iLocationX += 1;
                    }

                    // A zero overflow would make the integer division throw, so the position is
                    // set to 0 instead.
                    if (Maximum == 0)
                        iScrollBarLocation = 0;
                    else
                        iScrollBarLocation = (MAX * iLocationX / Maximum);

                    // Clamped because a left-edge target near the end, or a right-edge target near
                    // the start, gives a position outside 0..MAX.
                    if (m_ScrollBarLocation >= MAX)
                        m_ScrollBarLocation = MAX;
                    else if (m_ScrollBarLocation <= 0)
                        m_ScrollBarLocation = 0;
                    VisibleAllScrollBarAndButton(false, 0);
                }
            }
            catch (Exception ex)
            {
                CErrorLog.writeError("[CTabControl - CalTabLocation]" + ex.Message);
            }
        }
        #endregion Private methods

        #region Event handlers

        // select the tab when user clicking the button
        private void button_Click(object sender, EventArgs e)
        {
            try
            {
                // Clicks, drag hovers, SelectedIndex, EnableOrDisableTab and both restore calls
                // all arrive here; the calls from code pass null EventArgs.
                Button tab = sender as Button;
                // && binds tighter than ||, so the block runs when a different tab is chosen, and
                // always while bIsRestore is set.
                if (tab != null && (int)tab.Tag != iCurrentTabIndex || bIsRestore)
                {
                    // PreviousTab is cleared first and refilled with the outgoing tab only for a
                    // normal selection, so after a restore it stays null.
                    PreviousTab = null;
                    // The bound check skips restyling the old tab when its position no longer has
                    // a definition, for example after the list has shrunk.
                    if (iCurrentTabIndex < TabPropertiesList.Count)
                    {
                        if (!bIsRestore)
                        {
                            PreviousTab = TabPropertiesList[iCurrentTabIndex];
                        }
                        SetToSmallMode(iCurrentTabIndex);
                    }
                    // The Tag is unboxed directly, so it must hold an int, which UpdateControls
                    // ensures.
                    iCurrentTabIndex = (int)tab.Tag;
                    SetToLargeMode(iCurrentTabIndex);

                    if (Tab_Clicked != null)
                        Tab_Clicked(this, new EventArgs());

                    // The scroll buttons are placed again after the Tab_Clicked handlers have run.
                    LocationOfAllScrollBarAndButton();
                }
                // Scrolls only when the selected tab is cut off. A tab that starts left of 0 is
                // aligned to the left edge; the inner test holds for the first tab and for every
                // later one, because the tabs are laid out left to right.
                if (TabControl[iCurrentTabIndex].Location.X < 0)
                {
                    if (TabControl[iCurrentTabIndex].Location.X > TabControl[0].Location.X || iCurrentTabIndex == 0)
                    {
                        CalTabLocation(EDGE.LEFT_EDGE, iCurrentTabIndex);
                        TabsLocation();
                    }
                }
                else if (TabControl[iCurrentTabIndex].Location.X + TabControl[iCurrentTabIndex].Width > (this.Width - (CalScrollBarWidth() + CalSpecialFunctionButtonWidth())))
                {
                    // The tab's right side passes the start of the scroll buttons, so it is
                    // aligned against them.
                    CalTabLocation(EDGE.RIGHT_EDGE, iCurrentTabIndex);
                    TabsLocation();
                }

            }
            catch (Exception ex)
            {
                CErrorLog.writeError("[CTabControl - button_Click]" + ex.Message);
            }

        }

        private void mHoverTimer_Tick(object sender, EventArgs e)
        {
            //make sure that this is first timer event
            mHoverTimer.Stop();

            //check whether the mMouseHoverTabIndex is initialized to -1, i.e mouse has not left even once
            if (iMouseHoverTabIndex != -1)
            {
                // Selects the tab that the drag has rested on for one second; Tab_DragLeave resets
                // the index to -1 if the drag leaves sooner.
                button_Click(TabControl[iMouseHoverTabIndex], e);
                iMouseHoverTabIndex = -1;
            }
        }

        private void Tab_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                // change cursor when MOVE item by drag & drop
                Button tab = (Button)sender;
                // An ArrayList payload gets the copy effect only over a tab other than the active
                // one; any other payload gets no drop effect.
                if (e.Data.GetDataPresent(typeof(System.Collections.ArrayList)) && (int)tab.Tag != TabPropertiesList.IndexOf(ActiveTab))
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }

                if (e.Data.GetDataPresent(typeof(string)))
                {
                    // Text containing either delimiter starts the hover timer for this tab whether
                    // or not a drop is allowed, so resting on the tab selects it. A timer that is
                    // already running keeps the tab it started with.
                    if (e.Data.GetData(DataFormats.Text).ToString().Contains(LDAP_DRAG_AND_DROP_DELIMITER) || e.Data.GetData(DataFormats.Text).ToString().Contains(CALLID_DRAG_AND_DROP_DELIMITER))
                    {
                        if (!mHoverTimer.Enabled)
                        {
                            iMouseHoverTabIndex = int.Parse(tab.Tag.ToString());
                            mHoverTimer.Start();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CErrorLog.writeError(string.Format("[CCustomTabControl - Tag_DragEnter] {0}", ex.Message.ToString()));
            }

        }

        private void Tab_DragLeave(object sender, EventArgs e)
        {
            // A drag that leaves before the timer fires cancels the pending selection.
            if (mHoverTimer.Enabled)
            {
                mHoverTimer.Stop();
                iMouseHoverTabIndex = -1;
            }
        }

        private void Tab_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                // Disposing the tooltip on leave ensures that no tooltip stays attached to a tab
                // that is no longer under the mouse.
                if (newToolTip != null)
                {
                    newToolTip.Dispose();
                    newToolTip = null;
                }
            }
            catch (Exception ex)
            {
                CErrorLog.writeError("[CTabControl - Tab_MouseLeave] " + ex.Message.ToString()); 
            }
           
        }

        private void Tab_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                if (newToolTip != null)
                {
                    newToolTip.Dispose();
                    newToolTip = null;
                }
                // The tooltip shows Name, which holds the full title, because Tab_Paint may draw
                // that title trimmed.
                newToolTip = new System.Windows.Forms.ToolTip();
                Button btn = (Button)sender;
                newToolTip.SetToolTip(btn, btn.Name);

            }   
            catch (Exception ex)
            {
                CErrorLog.writeError("[CTabControl - Tab_MouseEnter] " + ex.Message.ToString());
            }
        }

        private void FunctionButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                // With no handler attached nothing happens, and the scroll buttons are not placed
                // again either.
                if (SpecialFunctionButton_Clicked != null)
                {
                    SpecialFunctionButton_Clicked(this, new EventArgs());
                    LocationOfAllScrollBarAndButton();
                }
            }
            catch (Exception ex)
            {
                CErrorLog.writeError("[CTabControl - FunctionButton_Click]" + ex.Message);
            }

        }

        private void CTabControl_Resize(object sender, EventArgs e)
        {
            try
            {
                int iSpecialFunctionButtonWidth = CalSpecialFunctionButtonWidth();
                // Repeats the layout part of InitializeTabControl without touching the selection;
                // the scroll position resets to 0 only when all tabs fit.
                if (TabControl.Count > 0)
                {
                    LocationOfAllScrollBarAndButton();
                    if (this.Size.Width - iSpecialFunctionButtonWidth < TotalLengthOfTabs()) VisibleAllScrollBarAndButton(true, 0);
                    else
                    {
                        m_ScrollBarLocation = 0;
                        InvisibleAllScrollBarAndButton();
                    }
                    TabsLocation();
                }
            }
            catch (Exception ex)
            {
                CErrorLog.writeError("[CTabControl - CTabControl_Resize]" + ex.Message);
            }
        }

        private void CTabControl_Load(object sender, EventArgs e)
        {
            // Passing true is what raises Tab_Clicked for the tab at iCurrentTabIndex once the
            // control loads.
            InitializeTabControl(true);
        }

        #region ToFirstTabScrollButton
        private void ToFirstTabScrollButton_MouseLeave(object sender, EventArgs e)
        {
            ToFirstTabScrollButtonMouseLeave();
        }
        private void ToFirstTabScrollButtonMouseLeave()
        {
            // The hover and pressed images appear only while the strip can still move toward the
            // start; at 0 the greyed image stays.
            if (iScrollBarLocation > 0)
            {
                ToFirstTabScrollButton.BackgroundImage =
                    global::Components.Properties.Resources.img_To_First_Page_Normal;
            }
        }

        private void ToFirstTabScrollButton_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                try
                {
                    // A left release jumps the strip to the start; other buttons are ignored.
                    if (sender != null) ToFirstTabScrollButtonMouseUp(sender);
                }
                catch (Exception ex)
                {
                    CErrorLog.writeError("[CTabControl - ToFirstTabScrollButton_MouseUp]" + ex.Message);
                }
            }

        }
        private void ToFirstTabScrollButtonMouseUp(object sender)
        {
            // Jumps straight to position 0 and does nothing when it is already there; the images
            // are set to the same states that VisibleAllScrollBarAndButton uses at 0.
            if (m_ScrollBarLocation != 0)
            {
                m_ScrollBarLocation = 0;
                ToPreviousButton.BackgroundImage =
                    global::Components.Properties.Resources.img_To_Previous_Page_GreyOut;
                ToFirstTabScrollButton.BackgroundImage =
                    global::Components.Properties.Resources.img_To_First_Page_GreyOut;
                ToLastTabScrollButton.BackgroundImage =
                    global::Components.Properties.Resources.img_To_Last_Page_Normal;
                ToNextButton.BackgroundImage = global::Components.Properties.Resources.img_To_Next_Page_Normal;
                TabsLocation();
            }
        }

        private void ToFirstTabScrollButton_MouseMove(object sender, MouseEventArgs e)
        {
            ToFirstTabScrollButtonMouseMove();
        }
        private void ToFirstTabScrollButtonMouseMove()
        {
            if (iScrollBarLocation > 0)
            {
                ToFirstTabScrollButton.BackgroundImage =
                    global::Components.Properties.Resources.img_To_First_Page_Over;
            }
        }

        private void ToFirstTabScrollButton_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ToFirstTabScrollButtonMouseDown();
            }
        }
        private void ToFirstTabScrollButtonMouseDown()
        {
            if (iScrollBarLocation > 0)
            {
                ToFirstTabScrollButton.BackgroundImage =
                    global::Components.Properties.Resources.img_To_First_Page_Down;
            }
        }

        private void ToFirstTabScrollButton_DragOver(object sender, DragEventArgs e)
        {
            // During a drag only the hover image changes; the jump waits for the timer.
            ToFirstTabScrollButtonMouseMove();
        }

        private void ToFirstTabScrollButton_DragLeave(object sender, EventArgs e)
        {
            // A drag that leaves before the second passes cancels the jump.
            if (ToFirstTabScrollButton_Timer.Enabled)
                ToFirstTabScrollButton_Timer.Stop();
            ToFirstTabScrollButtonMouseLeave();

        }

        private void ToFirstTabScrollButton_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(System.Collections.ArrayList)) ||
                Convert.ToString(e.Data.GetData(DataFormats.Text)).Contains(LDAP_DRAG_AND_DROP_DELIMITER) ||
                Convert.ToString(e.Data.GetData(DataFormats.Text)).Contains(CALLID_DRAG_AND_DROP_DELIMITER))
            {
                // A recognised drag shows the pressed image and starts the one-second timer; a
                // timer that is already running is not restarted.
                ToFirstTabScrollButtonMouseDown();
                if (!ToFirstTabScrollButton_Timer.Enabled)
                    ToFirstTabScrollButton_Timer.Start();
            }

        }

        private void ToFirstTabScrollButton_Timer_Tick(object sender, EventArgs e)
        {
            try
            {
                ToFirstTabScrollButton_Timer.Stop();
                // The sender here is the timer; any non-null value works, because the jump ignores
                // it.
                if (sender != null) ToFirstTabScrollButtonMouseUp(sender);
            }
            catch (Exception ex)
            {
                CErrorLog.writeError("[CTabControl - ToFirstTabScrollButton_Timer_Tick]" + ex.Message.ToString());
            }
        }
        #endregion ToFirstTabScrollButton

        #region ToLastTabScrollButton

        private void ToLastTabScrollButton_MouseLeave(object sender, EventArgs e)
        {
            ToLastTabScrollButtonMouseLeave();
        }
        private void ToLastTabScrollButtonMouseLeave()
        {
            // Same as for the first button, toward the end: the images change only while the
            // position is below MAX, so at MAX the greyed image stays.
            if (iScrollBarLocation < MAX)
            {
                ToLastTabScrollButton.BackgroundImage =
                    global::Components.Properties.Resources.img_To_Last_Page_Normal;
            }
        }

        private void ToLastTabScrollButton_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                // Only a left release jumps; other buttons are ignored.
                if ((e.Button == MouseButtons.Left) && (sender != null)) ToLastTabScrollButtonMouseUp(sender);
            }
            catch (Exception ex)
            {
                CErrorLog.writeError("[CTabControl - ToLastTabScrollButton_MouseUp]" + ex.Message);
            }
        }
        private void ToLastTabScrollButtonMouseUp(object sender)
        {
            // Jumps straight to MAX and greys the last and next images; nothing happens when the
            // position is already MAX.
            if (m_ScrollBarLocation != MAX)
            {
                m_ScrollBarLocation = MAX;
                ToPreviousButton.BackgroundImage =
                    global::Components.Properties.Resources.img_To_Previous_Page_Normal;
                ToFirstTabScrollButton.BackgroundImage =
                    global::Components.Properties.Resources.img_To_First_Page_Normal;
                ToLastTabScrollButton.BackgroundImage =
                    global::Components.Properties.Resources.img_To_Last_Page_GreyOut;
                ToNextButton.BackgroundImage = global::Components.Properties.Resources.img_To_Next_Page_GreyOut;
                TabsLocation();
            }
        }

        private void ToLastTabScrollButton_MouseMove(object sender, MouseEventArgs e)
        {
            ToLastTabScrollButtonMouseMove();
        }
        private void ToLastTabScrollButtonMouseMove()
        {
            if (iScrollBarLocation < MAX)
            {
                ToLastTabScrollButton.BackgroundImage =
                    global::Components.Properties.Resources.img_To_Last_Page_Over;
            }
        }

        private void ToLastTabScrollButton_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
            ToLastTabScrollButtonMouseDown();
            }
        }
        private void ToLastTabScrollButtonMouseDown()
        {
            if (iScrollBarLocation < MAX)
            {
                ToLastTabScrollButton.BackgroundImage =
                    global::Components.Properties.Resources.img_To_Last_Page_Down;
            }
        }

        private void ToLastTabScrollButton_DragOver(object sender, DragEventArgs e)
        {
            // During a drag only the hover image changes; the jump waits for the timer.
            ToLastTabScrollButtonMouseMove();
        }

        private void ToLastTabScrollButton_DragLeave(object sender, EventArgs e)
        {
            // A drag that leaves before the second passes cancels the jump.
            if (ToLastTabScrollButton_Timer.Enabled)
                ToLastTabScrollButton_Timer.Stop();
            ToLastTabScrollButtonMouseLeave();
        }

        private void ToLastTabScrollButton_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(System.Collections.ArrayList)) ||
                Convert.ToString(e.Data.GetData(DataFormats.Text)).Contains(LDAP_DRAG_AND_DROP_DELIMITER) ||
                Convert.ToString(e.Data.GetData(DataFormats.Text)).Contains(CALLID_DRAG_AND_DROP_DELIMITER))
            {
                // A recognised drag shows the pressed image and starts the one-second timer, which
                // is not restarted while it runs.
                ToLastTabScrollButtonMouseDown();
                if (!ToLastTabScrollButton_Timer.Enabled)
                    ToLastTabScrollButton_Timer.Start();
            }
        }

        private void ToLastTabScrollButton_Timer_Tick(object sender, EventArgs e)
        {
            try
            {
                ToLastTabScrollButton_Timer.Stop();
                // The sender here is the timer; the jump ignores it.
                if (sender != null) ToLastTabScrollButtonMouseUp(sender);
            }
            catch (Exception ex)
            {
                CErrorLog.writeError("[CTabControl - ToLastTabScrollButton_Timer_Tick]" + ex.Message.ToString());
            }
        }
        #endregion ToLastTabScrollButton

        #region ToPreviousScrollButton

        private void ToPreviousButton_MouseLeave(object sender, EventArgs e)
        {
            ToPreviousButtonMouseLeave();
        }
        private void ToPreviousButtonMouseLeave()
        {
            // Restores the normal image except at 0, where the greyed image must stay.
            if (iScrollBarLocation != 0)
            {

                ToPreviousButton.BackgroundImage =
                    global::Components.Properties.Resources.img_To_Previous_Page_Normal;
            }
        }

        private void ToPreviousButton_MouseUp(object sender, MouseEventArgs e)
        {
            ToPreviousButtonMouseUp();
        }
        private void ToPreviousButtonMouseUp()
        {
            // Ends continuous stepping; the pressed image stays until the next mouse move or leave
            // replaces it.
            bMovePrevious = false;
        }


        private void ToPreviousButton_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    // Only a move with the left button still down can continue stepping; any other
                    // move just shows the hover image.
                    if (e.Button == MouseButtons.Left)
                    {
                        ToPreviousButtonMouseMove(sender, true);
                    }
                    else
                    {
                        ToPreviousButtonMouseMove(sender, false);
                    }
                }
            }
            catch (Exception ex)
            {
                CErrorLog.writeError("[CTabControl - ToPreviousButton_MouseMove]" + ex.Message);
            }
        }
        private void ToPreviousButtonMouseMove(object sender, bool bMouseButtonsLeft)
        {
            if (iScrollBarLocation > 0)
            {
                // Each qualifying move steps back another 100 units. With MAX 3700 and an overflow
                // of 132, 100 units is about 3.6 pixels; the offset is recomputed from the
                // position each time, so the rounding does not build up.
                if (bMovePrevious && bMouseButtonsLeft)
                {
                    m_ScrollBarLocation -= 100;
                    // Clamped at 0; VisibleAllScrollBarAndButton then greys the first and previous
                    // images.
                    if (m_ScrollBarLocation <= 0) m_ScrollBarLocation = 0;
                    VisibleAllScrollBarAndButton(false, 1);
                    TabsLocation();
                }
                else
                    ToPreviousButton.BackgroundImage =
                        global::Components.Properties.Resources.img_To_Previous_Page_Over;
            }
        }
        private void ToPreviousButton_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        ToPreviousButtonMouseDown(sender, true);
                    }
                    else
                    {
                        ToPreviousButtonMouseDown(sender, false);
                    }
                }
            }
            catch (Exception ex)
            {
                CErrorLog.writeError("[CTabControl - ToPreviousButton_MouseDown]" + ex.Message);
            }
        }
        private void ToPreviousButtonMouseDown(object sender, bool bMouseButtonsLeft)
        {
            if (iScrollBarLocation > 0)
            {
                // A left press steps back once right away and arms bMovePrevious so that moves
                // made while the button is held keep stepping; a press at position 0 does nothing.
                if (bMouseButtonsLeft)
                {
                    ToPreviousButton.BackgroundImage =
                    global::Components.Properties.Resources.img_To_Previous_Page_Down;
                    bMovePrevious = true;
                    m_ScrollBarLocation -= 100;
                    if (m_ScrollBarLocation <= 0) m_ScrollBarLocation = 0;
                    VisibleAllScrollBarAndButton(false, 1);
                    TabsLocation();
                }
            }
        }

        private void ToPreviousButton_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                // Passes true as if the left button were held, so once DragEnter has armed
                // bMovePrevious, each DragOver event steps back another 100 units until the drag
                // leaves.
                if (sender != null)
                    ToPreviousButtonMouseMove(sender, true);
            }
            catch (Exception ex)
            {
                CErrorLog.writeError("[CTabControl - ToPreviousButton_DragOver]" + ex.Message.ToString());
            }
        }

        private void ToPreviousButton_DragLeave(object sender, EventArgs e)
        {
            // Disarms stepping and restores the normal image when the drag leaves.
            ToPreviousButtonMouseUp();
            ToPreviousButtonMouseLeave();
        }

        private void ToPreviousButton_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(System.Collections.ArrayList)) ||
                Convert.ToString(e.Data.GetData(DataFormats.Text)).Contains(LDAP_DRAG_AND_DROP_DELIMITER) ||
                Convert.ToString(e.Data.GetData(DataFormats.Text)).Contains(CALLID_DRAG_AND_DROP_DELIMITER))
            {
                try
                {
                    // A recognised drag steps back once on entry and arms continuous stepping,
                    // just like a left press.
                    if (sender != null)
                        ToPreviousButtonMouseDown(sender, true);
                }
                catch (Exception ex)
                {
                    CErrorLog.writeError("[CTabControl - ToPreviousButton_DragEnter]" + ex.Message.ToString());
                }
            }
        }

        #endregion ToPreviousScrollButton

        #region ToNextScrollButton

        private void ToNextButton_MouseLeave(object sender, EventArgs e)
        {
            ToNextButtonMouseLeave();
        }
        private void ToNextButtonMouseLeave()
        {
            // Restores the normal image except at MAX, where the greyed image must stay.
            if (iScrollBarLocation < MAX)
            {
                ToNextButton.BackgroundImage =
                    global::Components.Properties.Resources.img_To_Next_Page_Normal;
            }
        }

        private void ToNextButton_MouseUp(object sender, MouseEventArgs e)
        {
            ToNextButtonMouseUp();
        }
        private void ToNextButtonMouseUp()
        {
            // Ends continuous stepping; the pressed image stays until the next mouse move or leave
            // replaces it.
            bMoveNext = false;
        }

        private void ToNextButton_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {

                if (sender != null)
                {
                    // Only a move with the left button still down can continue stepping; any other
                    // move just shows the hover image.
                    if (e.Button == MouseButtons.Left)
                    {
                        ToNextButtonMouseMove(sender, true);
                    }
                    else
                    {
                        ToNextButtonMouseMove(sender, false);
                    }
                }
            }
            catch (Exception ex)
            {
                CErrorLog.writeError("[CTabControl - ToNextButton_MouseMove]" + ex.Message);
            }
        }
        private void ToNextButtonMouseMove(object sender, bool bMouseButtonsLeft)
        {
            if (iScrollBarLocation < MAX)
            {
                // Each qualifying move steps forward another 100 units, clamped at MAX; with five
                // tabs that is about 3.6 pixels per step.
                if (bMoveNext && bMouseButtonsLeft)
                {
                    m_ScrollBarLocation += 100;
                    if (m_ScrollBarLocation >= MAX) m_ScrollBarLocation = MAX;
                    // Code 4 leaves the next image untouched, so its pressed image survives while
                    // stepping continues.
                    VisibleAllScrollBarAndButton(false, 4);
                    TabsLocation();
                }
                else
                    ToNextButton.BackgroundImage = global::Components.Properties.Resources.img_To_Next_Page_Over;
            }
        }

        private void ToNextButton_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Only a left press steps; sender is checked but not used for anything else.
                if ((e.Button == MouseButtons.Left) && (sender != null)) ToNextButtonMouseDown(sender);
            }
            catch (Exception ex)
            {
                CErrorLog.writeError("[CTabControl - ToNextButton_MouseDown]" + ex.Message);
            }
        }
        private void ToNextButtonMouseDown(object sender)
        {
            if (iScrollBarLocation < MAX)
            {
                ToNextButton.BackgroundImage =
                    global::Components.Properties.Resources.img_To_Next_Page_Down;
                // A left press steps forward once right away and arms bMoveNext so that moves made
                // while the button is held keep stepping; a press at MAX does nothing.
                bMoveNext = true;
                m_ScrollBarLocation += 100;
                if (m_ScrollBarLocation >= MAX) m_ScrollBarLocation = MAX;
                VisibleAllScrollBarAndButton(false, 4);
                TabsLocation();
            }
        }

        private void ToNextButton_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                // Passes true as if the left button were held, so once DragEnter has armed
                // bMoveNext, each DragOver event steps forward until the drag leaves or MAX is
                // reached.
                if (sender != null)
                    ToNextButtonMouseMove(sender, true);
            }
            catch (Exception ex)
            {
                CErrorLog.writeError("[CTabControl - ToNextButton_DragOver]" + ex.Message.ToString());
            }
        }
        private void ToNextButton_DragLeave(object sender, EventArgs e)
        {
            // Disarms stepping and restores the normal image when the drag leaves.
            ToNextButtonMouseUp();
            ToNextButtonMouseLeave();
        }

        private void ToNextButton_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(System.Collections.ArrayList)) ||
                Convert.ToString(e.Data.GetData(DataFormats.Text)).Contains(LDAP_DRAG_AND_DROP_DELIMITER) ||
                Convert.ToString(e.Data.GetData(DataFormats.Text)).Contains(CALLID_DRAG_AND_DROP_DELIMITER))
            {
                try
                {
                    // A recognised drag steps forward once on entry and arms continuous stepping,
                    // just like a left press.
                    if (sender != null)
                        ToNextButtonMouseDown(sender);
                }
                catch (Exception ex)
                {
                    CErrorLog.writeError("[CTabControl - ToNextButton_DragEnter]" + ex.Message.ToString());
                }
            }

        }
        #endregion ToNextScrollButton

        #region Tab_Paint

        // trim the button text & give ellipses
        private void Tab_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // get the tab button
                Button tabBtn = sender as Button;
                // This class never sets the buttons' Text, so the base painting draws no caption
                // and this handler draws the Name on top.
                if (tabBtn != null)
                {
                    // use the client rectangle as default drawing rectangle
                    Rectangle rc = tabBtn.ClientRectangle;

                    // is there any image, set the image width as the margin from text ONLY when image width is small enough
                    int iSmallImageMarginWidth = 0;
                    // Example: on a 75-pixel tab a 16-pixel icon counts as small, while a 20-pixel
                    // image does not, since it exceeds both 18 and 7.5.
                    if (tabBtn.Image != null)
                    {
                        //the image width is small enough when it is at most 18 pixels
                        //or less than 10% of the tab width; the tab is then regarded as an icon/text tab.
                        if ((tabBtn.Image.Width <= 18) ||
                            (tabBtn.Image.Width < tabBtn.ClientRectangle.Width * 0.1f))
                            iSmallImageMarginWidth = tabBtn.Image.Width;
                    }

                    //tab text area should be exclude the set margin, we should have tab size for drawing string in the following calculation process
                    rc.Width -= iSmallImageMarginWidth + 10;

                    /*** trimming the text to withdraw rectangle ***/
                    // set the tab text
                    string text = tabBtn.Name;
                    // calculate the withdraw size
                    SizeF szLenText = e.Graphics.MeasureString(text, tabBtn.Font);

                    // is text been clipped?
                    bool bTextClipped = false;

                    // calculate the number of characters based on free tab width for current text
                    while (szLenText.Width > rc.Width)
                    {
                        // Removes one character per pass and measures the rest with the ellipsis
                        // appended, so the final text plus the ellipsis fits; the first
                        // measurement has no ellipsis, so a title that fits is left whole.
                        // Example: with no image a 75-pixel tab leaves 65 pixels for text.
                        text = text.Remove(text.Length - 1, 1);
                        szLenText = e.Graphics.MeasureString(text + "...", tabBtn.Font);
                        bTextClipped = true;
                    }
                    /*** text trimming complete ***/

                    // ensure the drawing start location
                    if (bTextClipped || iSmallImageMarginWidth > 0)
                    {
                        //if the text has clipped or image valid,the draw start x location shift more right-side
                        rc.X += iSmallImageMarginWidth + 5;
                    }
                    else
                    {
                        //if the text has not been clipped and there is no image, center the text horizontally
                        rc.X = rc.X + (tabBtn.ClientRectangle.Width - (int)szLenText.Width) / 2;
                    }
                    //reset the location y
                    rc.Y = rc.Y + (tabBtn.ClientRectangle.Height - (int)szLenText.Height) / 2;
                    
                    // draw the text with specific alignment
                    Brush brTextColor = Brushes.Black;
                    // Disabled tabs draw their title in the system grey text color.
                    if (!tabBtn.Enabled)
                    {
                        brTextColor = SystemBrushes.GrayText;
                    }
                    // The text is drawn at the computed point with no clipping rectangle; the
                    // ellipsis is appended only when characters were removed.
                    e.Graphics.DrawString(text + (bTextClipped ? "..." : ""), 
                                            tabBtn.Font, 
                                            brTextColor, 
                                            rc.Location);
                    brTextColor = null;
                }
            }
            catch (Exception ex)
            {
                CErrorLog.writeError("[CTabControl - Tab_Paint] " + ex.Message);

                // Fallback when measuring or drawing throws, which includes a title reduced to
                // nothing while even the ellipsis alone is too wide. The full title goes into Text
                // with each & doubled, so with UseMnemonic on it shows as a literal ampersand and
                // does not mark an access key.
                Button btn = sender as Button;
                if (btn != null)
                {
                    btn.Text = btn.Name.Replace("&", "&&");
                }
            }
        }

        #endregion Tab_Paint

        public void AddTab(string text, int index, TabCategorize tabType, bool bIsEnabled)
        {
            TabProperties tp = new TabProperties();

            // Only records the definition; no button exists for it until UpdateControls runs.
            // index is the caller's own identifier, which FindTab matches together with the
            // category, not a position in the strip.
            tp.Enabled = bIsEnabled;
            tp.Index = index;
            tp.TabType = tabType;
            tp.Text = text;
            TabPropertiesList.Add(tp);
            tp = null;
            
        }

        public void UpdateControls()
        {
            // Must follow the AddTab calls: it makes the button count match the list, then copies
            // each definition onto the button at the same position.
            InitComponent();

            int delta = 0;

            // Surplus buttons are removed from the front; otherwise the missing ones are created,
            // which is zero when the counts already match. Example: 6 buttons and 4 definitions
            // remove the first 2 and keep the other 4, which are renamed below.
            if ((delta = TabControl.Count - TabPropertiesList.Count) > 0)
            {
                RemoveExtraTab(delta);
            }
            else
            {
                AddTabIntoControl(-delta);
            }

            for (int i = 0; i < TabPropertiesList.Count; i++)
            {
                // Tag, Name and Enabled are rewritten on reused buttons as well, so values from an
                // earlier update do not survive.
                TabControl[i].Tag = i;
                TabControl[i].Name = TabPropertiesList[i].Text;
                TabControl[i].Enabled = TabPropertiesList[i].Enabled;
                // Overrides the AllowDrop set when the button was created, so only MyList tabs
                // take part in drags.
                TabControl[i].AllowDrop = TabPropertiesList[i].TabType == TabCategorize.MyList;
                TabControl[i].Refresh();
            }

            // Ten units per pixel of tab length: five tabs give 370 and MAX 3700, so a 100-unit
            // step moves only a few pixels.
            MAX = TotalLengthOfTabs() * 10;
            // A position past the new end, left from a longer strip, moves to the end.
            if (m_ScrollBarLocation > MAX) m_ScrollBarLocation = MAX;
            // false lays out the tabs and marks the selection without raising Tab_Clicked.
            InitializeTabControl(false);
        }

        private void AddTabIntoControl(int count)
        {
            Button btn = null;
            for (int i = 0; i < count; i++)
            {
                // Each new button gets the full set of handlers and starts with the unselected
                // height, two pixels less than the control; its Tag stays unset until
                // UpdateControls fills it.
                btn = new Button();

                btn.Visible = true;
                btn.AllowDrop = true;
                btn.UseMnemonic = true;
                btn.AutoEllipsis = true;
                btn.Margin = new Padding(0);
                btn.ImageAlign = ContentAlignment.MiddleLeft;
                btn.Size = new Size(SIZE_WIDTH, (this.Height - 2));
                btn.Click += new EventHandler(button_Click);
                btn.Paint += new PaintEventHandler(Tab_Paint);
                btn.DragLeave += new EventHandler(Tab_DragLeave);
                btn.MouseEnter += new EventHandler(Tab_MouseEnter);
                btn.MouseLeave += new EventHandler(Tab_MouseLeave);
                btn.DragDrop += new DragEventHandler(Tab_DragDrop);
                btn.DragEnter += new DragEventHandler(Tab_DragEnter);
                TabControl.Add(btn);
                // Added after the chrome, so it is drawn behind the scroll buttons, the function
                // button and the highlight.
                this.Controls.Add(btn);

                btn = null;
            }
        }
        private void Tab_DragDrop(object sender, DragEventArgs e)
        {
            // Only relays when a handler is attached; the drop effect was already decided in
            // Tab_DragEnter.
            if (Tab_DragDropEvent != null)
            {
                Tab_DragDropEvent(sender, e);
            }
        }
        
        public void EnableOrDisableTab(TabCategorize tabType, int index, bool enable)
        {
            // Looks the tab up by category and caller index, then updates both the stored
            // definition and the button at the same position.
            TabProperties tab = FindTab(tabType, index);
            if (tab != null)
            {
                int tabItemIndex = TabPropertiesList.IndexOf(tab);
                tab.Enabled = enable;
                TabControl[tabItemIndex].Enabled = enable;
            }

            // Disabling the selected tab moves the selection to the OwnPBX tab with Index 1 if one
            // exists; otherwise the disabled tab stays selected. This check runs even when the
            // lookup above found nothing.
            if (enable == false && this.ActiveTab.TabType == tabType && index == this.ActiveTab.Index)
            {
                tab = FindTab(TabCategorize.OwnPBX, 1);
                if (tab != null)
                {
                    button_Click(TabControl[TabPropertiesList.IndexOf(tab)], null);
                }
            }
        }

        private TabProperties FindTab(TabCategorize tabType, int index)
        {
            // Returns the first definition with both the category and the caller index, or null
            // when none matches.
            TabProperties tab = TabPropertiesList.Find(delegate(TabProperties tp)
            {
                return tp.TabType == tabType && tp.Index == index;
            });
            return tab;
        }

        public void ClearList()
        {
            // Empties only the definitions; the buttons stay until the next UpdateControls removes
            // them.
            if (TabPropertiesList != null)
            {
                TabPropertiesList.Clear();
            }
        }

        public bool RestorePreviousSelection(int Index, TabCategorize tabType)
        {
            bool bFoundInactiveTab = false;
            int iSelectIndex = -1;
            // Walks the list once. Each OwnPBX entry passed on the way replaces the fallback, so
            // without a match the last OwnPBX tab is chosen. An enabled entry with the given
            // category and index wins and stops the walk; a disabled match is skipped.
            foreach (TabProperties tp in TabPropertiesList)
            {
                if (tp.TabType == TabCategorize.OwnPBX)
                {
                    iSelectIndex = TabPropertiesList.IndexOf(tp);
                }
                
                if ((tp.Index == Index) && (tp.TabType == tabType) && tp.Enabled)
                {
                    bFoundInactiveTab = true;
                    iSelectIndex = TabPropertiesList.IndexOf(tp);
                    break;
                }
            }

            // Goes through button_Click as a normal selection, so PreviousTab is updated.
            // Precondition: the list holds a match or an OwnPBX entry, since the position is used
            // directly to index the buttons.
            button_Click(TabControl[iSelectIndex], null);
            // True only when the requested enabled tab was found, and false when the fallback was
            // used.
            return bFoundInactiveTab;
        }

        public void RestorePreviousSelection(TabProperties tab)
        {
            // Falls back to the first tab when the definition is no longer in the list; tab itself
            // must not be null, since its fields are read at once.
            int index = 0;
            TabProperties tTab = FindTab(tab.TabType, tab.Index);
            if (tTab != null)
            {
                index = TabPropertiesList.IndexOf(tTab);
            }
            // bIsRestore makes button_Click reselect even the current tab and leave PreviousTab
            // null; it is cleared right after the call.
            bIsRestore = true;
            button_Click(TabControl[index], null);
            bIsRestore = false;
        }

        private void RemoveExtraTab(int count)
        {
            for (int i = 0; i < count; i++)
            {
                // Removes and disposes the first count buttons, then drops them from the list as
                // one range, so the buttons that remain shift to the front.
                this.Controls.Remove(TabControl[i]);
                TabControl[i].Dispose();
            }
            TabControl.RemoveRange(0, count);
        }
        #endregion Event handlers

        #region Properties


        public TabProperties ActiveTab
        {
            get
            {
                // Falls back to the placeholder when the selection position has no definition, for
                // example before any tab is added.
                if (iCurrentTabIndex >= 0 && TabPropertiesList.Count > iCurrentTabIndex)
                {
                    return TabPropertiesList[iCurrentTabIndex];
                }
                else
                {
                    return m_Tab;
                }
            }
        }

        public TabProperties PreviousTab
        {
            // Filled by button_Click on a normal selection change; callers can also overwrite it.
            get { return _preTabType; }
            set { _preTabType = value; }
        }

        public int GetTabIndex(int index)
        {
            // Maps a strip position to the caller's Index stored for it; returns -1 for a position
            // past the end.
            if (TabPropertiesList.Count > index)
            {
                return TabPropertiesList[index].Index;
            }
            return -1;
        }

        public List<TabProperties> TabCollection
        {
            // Returns the live list, so changes that callers make to it reach the buttons at the
            // next UpdateControls.
            get { return TabPropertiesList; }
        }

        public int SelectedIndex
        {
            get { return iCurrentTabIndex; }
            set
            {
                // Out-of-range values are ignored. Valid ones go through button_Click, so
                // Tab_Clicked fires and the tab is scrolled into view; setting the current index
                // only scrolls it into view.
                if (value >= 0 && value < TabPropertiesList.Count)
                {
                    button_Click(TabControl[value], null);
                }
            }
        }



        #endregion
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base Dispose also disposes the child controls still in Controls.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CCustomTabControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "CCustomTabControl";
            this.Size = new System.Drawing.Size(315, 35);
            this.Load += new System.EventHandler(this.CTabControl_Load);
            this.Resize += new System.EventHandler(this.CTabControl_Resize);
            this.ResumeLayout(false);

        }

        #endregion

    }

}

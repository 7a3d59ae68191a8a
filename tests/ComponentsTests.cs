/*
 * Tests the custom WinForms components by hosting each on one form and feeding it synthetic
 * keyboard, mouse, drag and scroll input. Each test then checks text, selection, raised events,
 * drawn pixels or parsed file contents. Host puts a control on the form and shows it. Type, Press
 * and Send push key messages through the protected entry points the message loop would use, and
 * Raise calls protected On* handlers by reflection. Pump and MessageBoxes keep the message loop
 * running so timer-driven updates and modal dialogs can finish. xUnit builds a new instance for
 * every test, so each test gets its own form, which Dispose releases.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Components;
using Components.CContactList;
using Components.CCustomItems;
using Components.CCustomTabControl;
using Components.CDataGridView;
using Components.CEventTextBox;
using Components.CExtensionTextBox;
using Components.CIPTextBox;
using Components.CKeyAssignTextBox;
using Components.CNumericUpDownBox;
using Components.CPasswordTextBox;
using Components.CSearchTextBox;
using Components.CSVParser;
using Components.XMLParser;
using LanguageController;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The controls run on a shown form under Xvfb. Keys go in as the window messages a key press
    /// gives (WM_KEYDOWN through PreProcessMessage, then WM_CHAR and WM_KEYUP), and mouse, drag and
    /// scroll input through the controls' protected On* methods.
    /// </summary>
    public class ComponentsTests : IDisposable
    {
        /// <summary>
        /// Standard Win32 codes for key down, key up and character messages; Press, Type and Send
        /// wrap them in Message structs so the controls get the messages a physical key press would
        /// produce.
        /// </summary>
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;
        private const int WM_CHAR = 0x0102;

        /// <summary>
        /// A single form per test instance holds every control the test hosts, so controls added by
        /// one test share one window, layout and focus.
        /// </summary>
        private readonly Form m_Form = new Form { ClientSize = new Size(640, 400) };

        /// <summary>
        /// xUnit calls this after each test; disposing the form also disposes the child controls
        /// Host added to it.
        /// </summary>
        public void Dispose()
        {
            m_Form.Dispose();
        }

        #region Helpers

        /// <summary>
        /// Adds the control to the shared form and shows the form only on the first call, then
        /// processes queued messages so handles, layout and visibility are settled before the test
        /// reads them. It returns its argument so a control can be built, hosted and assigned in
        /// one expression.
        /// </summary>
        private T Host<T>(T control) where T : Control
        {
            m_Form.Controls.Add(control);
            if (!m_Form.Visible)
            {
                m_Form.Show();
            }
            // Processes the creation and layout messages queued by Add and Show.
            Application.DoEvents();
            return control;
        }

        /// <summary>
        /// Invokes the control's protected WndProc by reflection so the message is handled at once
        /// rather than posted to the queue. The method is looked up on Control, but Invoke
        /// dispatches virtually, so an override in the custom control is what runs. Reading Handle
        /// creates the window handle if it does not exist yet.
        /// </summary>
        private static void Send(Control control, int msg, int wParam)
        {
            object[] args = { Message.Create(control.Handle, msg, (IntPtr)wParam, IntPtr.Zero) };
            typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, args);
        }

        /// <summary>
        /// A key press with its modifiers, as the message loop hands it to ProcessCmdKey first.
        /// </summary>
        private static void Press(Control control, Keys keys)
        {
            // The WM_KEYDOWN wParam carries only the key code, while ProcessCmdKey's second
            // argument gets the full Keys value with modifiers. For example, Keys.Right |
            // Keys.Shift becomes wParam Right and keyData Right plus Shift.
            object[] args = { Message.Create(control.Handle, WM_KEYDOWN, (IntPtr)(keys & Keys.KeyCode), IntPtr.Zero), keys };
            // A true result from ProcessCmdKey means the key was consumed as a command, so
            // WM_KEYDOWN is not sent on; WM_KEYUP follows either way.
            if (!(bool)typeof(Control).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, args))
            {
                Send(control, WM_KEYDOWN, (int)(keys & Keys.KeyCode));
            }
            Send(control, WM_KEYUP, (int)(keys & Keys.KeyCode));
        }

        /// <summary>
        /// Types each character into the control that has the focus, starting with the given one.
        /// </summary>
        private static void Type(Control control, string text)
        {
            // The target is chosen again for each character because handling the previous one may
            // have moved focus, as the IP box does when an octet is full.
            foreach (char ch in text)
            {
                // Uses the control if it has focus, otherwise the focused sibling under the same
                // parent, otherwise the control itself. Only direct children of the parent are
                // searched.
                Control target = control.Focused ? control : FocusedIn(control.Parent) ?? control;
                // Letters and digits use their upper-case character code, which equals the Keys
                // value for A to Z and 0 to 9, so 'x' gives Keys.X and '7' gives Keys.D7. Dot,
                // space and carriage return get their own keys. Every other character, such as
                // '*', '-' or backspace, is sent with Keys.None, so only its WM_CHAR carries it.
                Keys key = char.IsLetterOrDigit(ch) ? (Keys)char.ToUpperInvariant(ch) : ch == '.' ? Keys.OemPeriod : ch == ' ' ? Keys.Space : ch == '\r' ? Keys.Enter : Keys.None;
                Message msg = Message.Create(target.Handle, WM_KEYDOWN, (IntPtr)key, IntPtr.Zero);
                // When PreProcessMessage reports the key as handled, neither WM_KEYDOWN nor
                // WM_CHAR is sent, just as the message loop would drop them.
                if (!target.PreProcessMessage(ref msg))
                {
                    Send(target, WM_KEYDOWN, (int)key);
                    Send(target, WM_CHAR, ch);
                }
                Send(target, WM_KEYUP, (int)key);
                // The next character starts from the control that took this one, so a chain of
                // focus moves is followed.
                control = target;
            }
        }

        /// <summary>
        /// Returns null when there is no parent or when no direct child has focus.
        /// </summary>
        private static Control FocusedIn(Control parent)
        {
            return parent == null ? null : parent.Controls.Cast<Control>().FirstOrDefault(c => c.Focused);
        }

        /// <summary>
        /// Looks up an instance method by name, public or not, whose parameter list matches the
        /// runtime type of e, and calls it on the target. This is how protected handlers such as
        /// OnMouseDown or OnDragEnter are triggered without real input.
        /// </summary>
        private static void Raise(object target, string method, EventArgs e)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new[] { e.GetType() }, null)
                .Invoke(target, new object[] { e });
        }

        /// <summary>
        /// Processes messages in 10 ms steps until the condition holds or five seconds pass. A
        /// timeout returns silently, and the assertion that follows reports the failure.
        /// </summary>
        private static void Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Runs the action and answers every modal CMessageBox it shows with OK; returns
        /// "caption: text" of each.
        /// </summary>
        private static List<string> MessageBoxes(Action action)
        {
            // The WinForms Timer ticks on the UI thread. While the action blocks inside a modal
            // dialog, that dialog's message loop keeps running, so the tick can still fire. It
            // records the caption and the single Label's text of each modal form, then clicks its
            // AcceptButton to close it. An action that shows no dialog returns an empty list.
            List<string> shown = new List<string>();
            using (Timer closer = new Timer { Interval = 50 })
            {
                closer.Tick += (s, e) =>
                {
                    // ToList takes a snapshot, because clicking the accept button closes the form
                    // and changes OpenForms during the loop.
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        // Single throws if the dialog has no Label or more than one, so a dialog
                        // with another layout fails the test here.
                        shown.Add(dialog.Text + ": " + dialog.Controls.OfType<Label>().Single().Text);
                        ((Button)dialog.AcceptButton).PerformClick();
                    }
                };
                closer.Start();
                action();
            }
            // The using block has already disposed the timer, so no tick runs after the action
            // returns.
            return shown;
        }

        /// <summary>
        /// The GUID makes every name unique, so tests never share or overwrite a file.
        /// </summary>
        private static string TempFile(string extension)
        {
            return Path.Combine(Path.GetTempPath(), "components-" + Guid.NewGuid() + extension);
        }

        #endregion

        #region CCustomTabControl

        /// <summary>
        /// Builds two OwnPBX tabs and four MyList tabs. The number restarts at 1 in each category,
        /// and EnableOrDisableTab and RestorePreviousSelection find a tab by that number plus its
        /// category. For example, MyList 2 is "Sales" at overall index 3, and MyList 4 is
        /// "Reception" at index 5.
        /// </summary>
        private CCustomTabControl Tabs()
        {
            CCustomTabControl tabs = Host(new CCustomTabControl());
            tabs.AddTab("Own PBX", 1, TabCategorize.OwnPBX, true);
            tabs.AddTab("Branch", 2, TabCategorize.OwnPBX, true);
            tabs.AddTab("Favourites", 1, TabCategorize.MyList, true);
            tabs.AddTab("Sales", 2, TabCategorize.MyList, true);
            tabs.AddTab("Support", 3, TabCategorize.MyList, true);
            tabs.AddTab("Reception", 4, TabCategorize.MyList, true);
            // Lays out the tab buttons and scroll buttons, then processes the resulting messages
            // so positions are final before the tests read them.
            tabs.UpdateControls();
            Application.DoEvents();
            return tabs;
        }

        /// <summary>
        /// Finds one of the tab control's own child controls, such as a scroll button, by its Name.
        /// </summary>
        private static Control Chrome(CCustomTabControl tabs, string name)
        {
            return tabs.Controls[name];
        }

        /// <summary>
        /// Checks that clicking the active tab again raises no event and that the selected button
        /// is two pixels taller than the others. It also checks that the scroll buttons move the
        /// strip by 100 pixels or jump to either end.
        /// </summary>
        [Fact]
        public void TabClickSelectsScrollsAndRaisesTabClicked()
        {
            CCustomTabControl tabs = Tabs();
            List<string> clicked = new List<string>();
            // Records ActiveTab at the moment the event fires, so the list shows which tab had
            // become active.
            tabs.Tab_Clicked += (s, e) => clicked.Add(tabs.ActiveTab.Text);
            Button[] buttons = tabs.TabControl.ToArray();
            Control first = Chrome(tabs, "ToFirstTabScrollButton");

            // six 75-pixel tabs do not fit in 315 pixels, so the scroll buttons are shown
            Assert.Equal(new[] { "Own PBX", "Branch", "Favourites", "Sales", "Support", "Reception" }, buttons.Select(b => b.Name));
            Assert.True(first.Visible);
            Assert.Equal(0, buttons[0].Left);

            // The second click on the tab that is already active adds nothing to clicked.
            buttons[2].PerformClick();
            buttons[2].PerformClick();
            Assert.Equal(new[] { "Favourites" }, clicked);
            Assert.Equal(2, tabs.SelectedIndex);
            Assert.Same(tabs.TabCollection[0], tabs.PreviousTab);
            Assert.Equal(tabs.Height, buttons[2].Height);
            Assert.Equal(tabs.Height - 2, buttons[0].Height);

            // The next-button reacts on mouse down and shifts the tabs by 100 pixels.
            Raise(Chrome(tabs, "ToNextButton"), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            Assert.Equal(100, tabs.iScrollBarLocation);
            Assert.True(buttons[0].Left < 0);
            // The jump-to-end buttons react on mouse up. After the jump, the last tab's right edge
            // sits within a pixel of the first scroll button's left edge.
            Raise(Chrome(tabs, "ToLastTabScrollButton"), "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            Assert.InRange(buttons[5].Right, first.Left - 1, first.Left + 1);
            Raise(first, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            Assert.Equal(0, buttons[0].Left);

            // selecting a tab that is cut off scrolls it into view
            tabs.SelectedIndex = 5;
            // Setting SelectedIndex in code raises Tab_Clicked the same way a click does.
            Assert.Equal("Reception", clicked.Last());
            Assert.InRange(buttons[5].Right, first.Left - 1, first.Left + 1);
        }

        /// <summary>
        /// Disables the active tab, MyList 2 at index 3. The test expects both the button and the
        /// tab record to be disabled, selection to fall back to index 0, and the disabled tab to be
        /// kept as PreviousTab.
        /// </summary>
        [Fact]
        public void DisablingTheActiveTabSelectsOwnPbxTabOne()
        {
            CCustomTabControl tabs = Tabs();
            tabs.SelectedIndex = 3;

            tabs.EnableOrDisableTab(TabCategorize.MyList, 2, false);

            Assert.False(tabs.TabControl[3].Enabled);
            Assert.False(tabs.TabCollection[3].Enabled);
            Assert.Equal(0, tabs.SelectedIndex);
            Assert.Same(tabs.TabCollection[3], tabs.PreviousTab);

            // disabling a tab that is not the active one leaves the selection alone
            tabs.SelectedIndex = 4;
            // OwnPBX 2 is index 1, not the active index 4, so the selection does not change.
            tabs.EnableOrDisableTab(TabCategorize.OwnPBX, 2, false);
            Assert.Equal(4, tabs.SelectedIndex);
        }

        /// <summary>
        /// Selecting index 2 and then index 4 leaves tab 2 as PreviousTab, which the first restore
        /// selects and then clears.
        /// </summary>
        [Fact]
        public void RestorePreviousSelectionReselectsOrFallsBackToOwnPbx()
        {
            CCustomTabControl tabs = Tabs();
            int clicks = 0;
            tabs.Tab_Clicked += (s, e) => clicks++;
            tabs.SelectedIndex = 2;
            tabs.SelectedIndex = 4;

            tabs.RestorePreviousSelection(tabs.PreviousTab);
            Assert.Equal(2, tabs.SelectedIndex);
            Assert.Null(tabs.PreviousTab);
            // a restore of the tab that is already active still selects it again
            tabs.RestorePreviousSelection(tabs.ActiveTab);
            // Four events: selecting 2, selecting 4, restoring 2, and restoring the active tab.
            Assert.Equal(4, clicks);

            // MyList 3 is "Support" at overall index 4; an enabled tab is selected and the call
            // returns true.
            Assert.True(tabs.RestorePreviousSelection(3, TabCategorize.MyList));
            Assert.Equal(4, tabs.SelectedIndex);
            // a disabled or missing tab gives the last OwnPBX tab
            tabs.EnableOrDisableTab(TabCategorize.MyList, 4, false);
            // MyList 4 was just disabled, so the call returns false and selects index 1, "Branch".
            // A missing OwnPBX 9 takes the same fallback.
            Assert.False(tabs.RestorePreviousSelection(4, TabCategorize.MyList));
            Assert.Equal(1, tabs.SelectedIndex);
            Assert.False(tabs.RestorePreviousSelection(9, TabCategorize.OwnPBX));
            Assert.Equal(1, tabs.SelectedIndex);
        }

        /// <summary>
        /// Checks which tabs accept drops, which drags get a Copy effect, what sender the drop
        /// event carries, and that file drags do not scroll the strip.
        /// </summary>
        [Fact]
        public void OnlyMyListTabsAcceptDrops()
        {
            CCustomTabControl tabs = Tabs();
            object dropSender = null;
            tabs.Tab_DragDropEvent += (s, e) => dropSender = s;
            tabs.SelectedIndex = 2;

            // Compares, tab by tab, whether the tab is a MyList tab with whether its button allows
            // drops.
            Assert.Equal(tabs.TabCollection.Select(t => t.TabType == TabCategorize.MyList), tabs.TabControl.Select(b => b.AllowDrop));

            // a list of contacts can be copied onto another MyList tab, not onto the active one
            DragEventArgs other = new DragEventArgs(new DataObject(new ArrayList { "201" }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
            // Two separate event args are needed, because each DragEnter handler writes its result
            // into its own Effect.
            DragEventArgs active = new DragEventArgs(new DataObject(new ArrayList { "201" }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
            Raise(tabs.TabControl[3], "OnDragEnter", other);
            Raise(tabs.TabControl[2], "OnDragEnter", active);
            // Copy onto MyList tab index 3, while the active MyList tab at index 2 is refused with
            // None.
            Assert.Equal(DragDropEffects.Copy, other.Effect);
            Assert.Equal(DragDropEffects.None, active.Effect);

            // The drop handler raises Tab_DragDropEvent with the tab's button as sender.
            Raise(tabs.TabControl[3], "OnDragDrop", other);
            Assert.Same(tabs.TabControl[3], dropSender);

            // a drag with no text, such as files, is ignored by the scroll buttons
            DataObject files = new DataObject(DataFormats.FileDrop, new[] { "a.txt" });
            // DragEnter on each of the four scroll buttons, with file-drop data that carries no
            // text.
            foreach (string name in new[] { "ToFirstTabScrollButton", "ToPreviousButton", "ToNextButton", "ToLastTabScrollButton" })
            {
                Raise(Chrome(tabs, name), "OnDragEnter", new DragEventArgs(files, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None));
            }
            // The scroll offset stays 0, so none of the four buttons scrolled.
            Assert.Equal(0, tabs.iScrollBarLocation);
        }

        #endregion

        #region CIPTextBox

        /// <summary>
        /// The four octet editors are child TextBoxes named txtField1 to txtField4.
        /// </summary>
        private static TextBox Octet(CIPTextBox ip, int field)
        {
            return (TextBox)ip.Controls["txtField" + field];
        }

        /// <summary>
        /// Traces "19x2168.0.x7". In octet 1, 'x' is refused and the third digit '2' fills the
        /// octet and moves focus on. "168" fills octet 2. The following '.' meets an empty octet 3,
        /// and the result shows it stays there. '0' then '.' moves to octet 4, 'x' is refused, and
        /// '7' lands there.
        /// </summary>
        [Fact]
        public void IpTextBoxTakesTypedOctetsAndRaisesIPTextChanged()
        {
            CIPTextBox ip = Host(new CIPTextBox());
            int changes = 0;
            ip.IPTextChanged += (s, e) => changes++;

            Octet(ip, 1).Focus();
            // a third digit moves on to the next octet, '.' ends a shorter one, letters are refused
            Type(Octet(ip, 1), "19x2168.0.x7");

            Assert.Equal("192.168.0.7", ip.Text);
            Assert.True(Octet(ip, 4).Focused);
            // Eight events, one for each accepted digit: 1, 9, 2, 1, 6, 8, 0 and 7.
            Assert.Equal(8, changes);
            Assert.True(ip.CheckValidIPTextBoxValue());

            ip.Text = "10.0.0.1";
            Assert.Equal(new[] { "10", "0", "0", "1" }, Enumerable.Range(1, 4).Select(i => Octet(ip, i).Text));
            // A value with only three parts leaves all four octets empty, so Text joins four empty
            // strings.
            ip.Text = "10.0.1";
            Assert.Equal("...", ip.Text);
        }

        /// <summary>
        /// Loads the language files from the Language folder beside the test binaries and selects
        /// UK, so the warning text can be compared word for word.
        /// </summary>
        [Fact]
        public void BadOctetsFailCheckValidIPTextBoxValueWithAWarning()
        {
            LanguageControllerMain.GetInstance.SetLanguageFolderPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language"));
            LanguageControllerMain.GetInstance.InitPreLanguage("UK");
            CIPTextBox ip = Host(new CIPTextBox());
            ip.Text = "10.0.0.1";
            List<string> warnings;

            // 256 is above the 0 to 255 range for the other octets, so the check fails, warns
            // once, clamps the octet to 255 and then passes.
            Octet(ip, 3).Text = "256";
            warnings = MessageBoxes(() => Assert.False(ip.CheckValidIPTextBoxValue()));
            Assert.Equal(new[] { "IP: Please specify a value between 0 and 255" }, warnings);
            Assert.Equal("10.0.255.1", ip.Text);
            Assert.True(ip.CheckValidIPTextBoxValue());

            // The first octet uses the range 1 to 223, so 0 is raised to 1 and 224 is lowered to
            // 223.
            Octet(ip, 1).Text = "0";
            warnings = MessageBoxes(() => Assert.False(ip.CheckValidIPTextBoxValue()));
            Assert.Equal(new[] { "IP: Please specify a value between 1 and 223" }, warnings);
            Assert.Equal("1.0.255.1", ip.Text);
            Octet(ip, 1).Text = "224";
            MessageBoxes(() => ip.CheckValidIPTextBoxValue());
            Assert.Equal("223.0.255.1", ip.Text);

            // an empty octet fails without a warning
            Octet(ip, 2).Text = "";
            // The empty second octet makes the check fail without any dialog.
            Assert.Empty(MessageBoxes(() => Assert.False(ip.CheckValidIPTextBoxValue())));

            // typing a third digit out of range warns at once, in the language chosen
            LanguageControllerMain.GetInstance.InitPreLanguage("FR");
            // Clears octet 4 so the three typed digits are a fresh value.
            Octet(ip, 4).Text = "";
            Octet(ip, 4).Focus();
            warnings = MessageBoxes(() => Type(Octet(ip, 4), "999"));
            // Switches back to UK before asserting, so a failed assertion does not leave the
            // shared language controller on French for later tests.
            LanguageControllerMain.GetInstance.InitPreLanguage("UK");
            Assert.Equal(new[] { "IP: Veuillez indiquer une valeur entre 0 et 255" }, warnings);
            Assert.Equal("255", Octet(ip, 4).Text);
        }

        #endregion

        #region CNumericUpDown

        /// <summary>
        /// With IsDoubleDigit set, values below 10 show a leading zero: 5 shows "05", 9 stepped up
        /// shows "10", and stepped back down shows "09".
        /// </summary>
        [Fact]
        public void NumericUpDownTakesDigitsAndShowsTwoDigits()
        {
            // The pattern allows one or two digits whose tens digit is 0 to 5, so 0 to 59.
            CNumericUpDown minutes = Host(new CNumericUpDown { Maximum = 59, RegExpStr = "^[0-5]?[0-9]$" });
            minutes.IsDoubleDigit = true;
            // The spin box's own edit field; Single requires exactly one TextBox child.
            TextBox edit = minutes.Controls.OfType<TextBox>().Single();
            int changes = 0;
            minutes.NumericTextChanged += (s, e) => changes++;

            // SetInitValue sets the starting value, which shows as "05" because of IsDoubleDigit.
            minutes.SetInitValue(5);
            Assert.Equal("05", minutes.Text);
            minutes.Value = 9;
            minutes.UpButton();
            Assert.Equal("10", minutes.Text);
            minutes.DownButton();
            Assert.Equal("09", minutes.Text);
            // a step to two digits does not pad the next typed digit
            minutes.UpButton();

            minutes.SelectAll();
            edit.Focus();
            // With all text selected, '4' replaces it, 'x' is refused, and '2' gives "42".
            Type(edit, "4x2");
            Assert.Equal("42", minutes.Text);
            Assert.True(changes > 0);
            // a box left empty takes Minimum
            edit.Text = "";
            // Leaving the box while it is empty sets Value to Minimum, which is 0 here.
            Raise(minutes, "OnLeave", EventArgs.Empty);
            Assert.Equal(0m, minutes.Value);

            // without a pattern two digits are kept as well
            CNumericUpDown plain = Host(new CNumericUpDown { Maximum = 59, Value = 9 });
            // This box has no pattern and IsDoubleDigit is not set.
            plain.UpButton();
            Assert.Equal("10", plain.Text);
        }

        /// <summary>
        /// Typed or assigned text that would no longer match RegExpStr is refused, and the last
        /// matching text is kept.
        /// </summary>
        [Fact]
        public void NumericTextThatBreaksTheExpressionIsRefused()
        {
            CNumericUpDown minutes = Host(new CNumericUpDown { Maximum = 59, RegExpStr = "^[0-5]?[0-9]$" });
            TextBox edit = minutes.Controls.OfType<TextBox>().Single();

            minutes.SelectAll();
            edit.Focus();
            // "7" matches the pattern, but "75" does not because its tens digit is above 5, so the
            // second keystroke is refused.
            Type(edit, "75");
            Assert.Equal("7", minutes.Text);

            // "3a" fails the pattern, so the assignment leaves the last valid text, "3".
            minutes.Text = "3a";
            Assert.Equal("3", minutes.Text);
        }

        #endregion

        #region SearchTextBox

        /// <summary>
        /// Five names, reused as grid rows, contact items and sort input; Search gives them the
        /// extensions 201 to 205.
        /// </summary>
        private static readonly string[] Names = { "Alice Martin", "Bob Stone", "Carla Diaz", "David Alvarez", "Eve Marsh" };

        /// <summary>
        /// Fills a grid with Name and Extension columns and no new-row line, then hosts a search
        /// box bound to its Name column. The update delay is 50 ms, and Top 160 places the box
        /// below the grid.
        /// </summary>
        private SearchTextBox Search(CustomDataGridView grid)
        {
            grid.AllowUserToAddRows = false;
            grid.Columns.Add("Name", "Name");
            grid.Columns.Add("Extension", "Extension");
            for (int i = 0; i < Names.Length; i++)
            {
                grid.Rows.Add(Names[i], (201 + i).ToString());
            }
            Host(grid);
            // TimeDelay 50 keeps the wait in Pump short.
            return Host(new SearchTextBox { TargetGridView = grid, ColumnName = "Name", TimeDelay = 50, Top = 160 });
        }

        /// <summary>
        /// Returns the Name cell of each visible row in grid order, which is how the tests see the
        /// filter result.
        /// </summary>
        private static string[] Shown(DataGridView grid)
        {
            return grid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible).Select(r => (string)r.Cells["Name"].Value).ToArray();
        }

        /// <summary>
        /// Typing only starts a timer; the search runs once the 50 ms delay passes, and it raises
        /// UpdateSearchGridViewMainMenu once.
        /// </summary>
        [Fact]
        public void TypingInTheSearchBoxHidesRowsThatDoNotMatch()
        {
            CustomDataGridView grid = new CustomDataGridView();
            SearchTextBox search = Search(grid);
            int updates = 0;
            search.UpdateSearchGridViewMainMenu += (s, e) => updates++;

            search.Focus();
            // Right after typing, no update has run yet.
            Type(search, "ar");
            Assert.Equal(0, updates);
            Pump(() => updates > 0);

            Assert.Equal(1, updates);
            // "ar" is found, ignoring case, in four of the five names; only the second row is
            // hidden.
            Assert.Equal(new[] { "Alice Martin", "Carla Diaz", "David Alvarez", "Eve Marsh" }, Shown(grid));
            Assert.Equal(4, search.SearchResultCount);

            // Adding "e" narrows the match to the fourth row. The test expects the result without
            // calling Pump after this Enter, and FirstDisplayRow and DgvRow both point at row
            // index 3.
            Type(search, "e\r");
            Assert.Equal(new[] { "David Alvarez" }, Shown(grid));
            Assert.Equal(3, search.FirstDisplayRow);
            Assert.Same(grid.Rows[3], search.DgvRow);

            // Clearing the text shows every row again.
            search.Text = "";
            Assert.Equal(Names, Shown(grid));
        }

        /// <summary>
        /// Checks that SearchResultCount counts every match even when MaxResult limits the visible
        /// rows, and that IgnoreCase false makes matching case-sensitive.
        /// </summary>
        [Fact]
        public void SearchCountsMatchesPastMaxResultAndHonoursIgnoreCase()
        {
            CustomDataGridView grid = new CustomDataGridView();
            SearchTextBox search = Search(grid);

            // MaxResult 2 limits the rows shown for "AR" to the first two matches, while the count
            // still reports all four.
            search.MaxResult = 2;
            search.Text = "AR";
            search.UpdateResult();
            Assert.Equal(new[] { "Alice Martin", "Carla Diaz" }, Shown(grid));
            Assert.Equal(4, search.SearchResultCount);

            // With MaxResult 0, both names containing a 'd' in any case are shown.
            search.MaxResult = 0;
            search.Text = "d";
            search.UpdateResult();
            Assert.Equal(new[] { "Carla Diaz", "David Alvarez" }, Shown(grid));
            // Case-sensitive matching keeps only the name with a lower-case 'd'.
            search.IgnoreCase = false;
            search.UpdateResult();
            Assert.Equal(new[] { "David Alvarez" }, Shown(grid));
            // No match gives an empty view, a FirstDisplayRow of -1 and a count of 0.
            search.Text = "x";
            search.UpdateResult();
            Assert.Empty(Shown(grid));
            Assert.Equal(-1, search.FirstDisplayRow);
            Assert.Equal(0, search.SearchResultCount);

            // a null cell does not match and the grid's new row is left alone
            int updates = 0;
            search.UpdateSearchGridViewMainMenu += (s, e) => updates++;
            // Turns the new-row line back on, so the grid has a row that the filter must leave
            // visible.
            grid.AllowUserToAddRows = true;
            grid.Rows[0].Cells["Name"].Value = null;
            search.Text = "a";
            search.UpdateResult();
            // The row with a null Name is hidden. The new row stays visible, which is why null
            // ends the list. The count is three real matches, and one UpdateResult call raised one
            // event.
            Assert.Equal(new[] { "Carla Diaz", "David Alvarez", "Eve Marsh", null }, Shown(grid));
            Assert.Equal(3, search.SearchResultCount);
            Assert.Equal(1, updates);
        }

        /// <summary>
        /// A search asked for during a thumb drag is held back until the grid reports the end of
        /// the scroll.
        /// </summary>
        [Fact]
        public void SearchWaitsWhileTheGridIsScrolling()
        {
            CustomDataGridView grid = new CustomDataGridView();
            SearchTextBox search = Search(grid);
            int updates = 0;
            search.UpdateSearchGridViewMainMenu += (s, e) => updates++;

            // A ThumbTrack scroll event puts the grid into its scrolling state.
            Raise(grid, "OnScroll", new ScrollEventArgs(ScrollEventType.ThumbTrack, 1));
            search.Text = "ob";
            search.UpdateResult();
            // The filter did not run: no event was raised and all rows are still shown.
            Assert.True(grid.IsScrolling);
            Assert.Equal(0, updates);
            Assert.Equal(Names, Shown(grid));

            // EndScroll ends the scrolling state, and Pump waits for the held-back search to
            // finish.
            Raise(grid, "OnScroll", new ScrollEventArgs(ScrollEventType.EndScroll, 1));
            Pump(() => updates > 0);
            Assert.Equal(new[] { "Bob Stone" }, Shown(grid));
        }

        #endregion

        #region CSV and XML

        /// <summary>
        /// The values contain a comma, double quotes, a CRLF line break, an ampersand and angle
        /// brackets, so the round trips exercise CSV quoting and XML escaping.
        /// </summary>
        private static DataTable Contacts()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Name");
            table.Columns.Add("Company");
            table.Rows.Add("Smith, John", "Say \"hi\"");
            table.Rows.Add("Line one\r\nline two", "R&D <east>, floor 2");
            return table;
        }

        /// <summary>
        /// Turns each row into an array of strings; DBNull.ToString gives an empty string.
        /// </summary>
        private static string[][] Values(DataTable table)
        {
            return table.Rows.Cast<DataRow>().Select(r => r.ItemArray.Select(v => v.ToString()).ToArray()).ToArray();
        }

        /// <summary>
        /// Writes a table to CSV and reads it back, expecting the same values plus an extra
        /// row-index column.
        /// </summary>
        [Fact]
        public void CsvRoundTripKeepsQuotesCommasAndLineBreaks()
        {
            string file = TempFile(".csv");
            try
            {
                Assert.True(CSVWriter.WriteToCSV(file, Contacts(), true));
                DataTable read = new CSVReader().ReadParser(file);

                Assert.Equal(new[] { "Name", "Company", "Excel Row Index" }, read.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                Assert.Equal(new[]
                {
                    new[] { "Smith, John", "Say \"hi\"", "2" },
                    new[] { "Line one\r\nline two", "R&D <east>, floor 2", "3" },
                }, Values(read));

                // fields under an empty or repeated header name are dropped; a blank line is no row
                File.WriteAllText(file, "Name,,Company,Name\r\nAlice,x,ACME,y\r\n\r\nBob\r\n");
                Assert.Equal(new[]
                {
                    new[] { "Alice", "ACME", "2" },
                    new[] { "Bob", "", "4" },
                }, Values(new CSVReader().ReadParser(file)));
            }
            finally
            {
                // Removes the temporary file even when an assertion fails.
                File.Delete(file);
            }
        }

        /// <summary>
        /// Writes a table to XML and reads it back. The test also checks repair of a bare '&amp;',
        /// rejection of a workbook with no rows, and an exception for a file that is not XML.
        /// </summary>
        [Fact]
        public void XmlRoundTripKeepsQuotesCommasAndLineBreaks()
        {
            string file = TempFile(".xml");
            try
            {
                DataTable table = Contacts();
                // Puts a line break into the second column so the read-back can check that it
                // turns into a space.
                table.Rows[1][1] = "R&D <east>,\nfloor 2";
                Assert.True(XMLWriter.WriteToXML(file, table));
                // Import also appends the "Excel Row Index" column; the data rows are numbered 2
                // and 3.
                DataTable read = XMLReader.Import(file);

                Assert.Equal(new[] { "Name", "Company", "Excel Row Index" }, read.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                // a line break in the second to fourth column becomes a space
                Assert.Equal(new[]
                {
                    new[] { "Smith, John", "Say \"hi\"", "2" },
                    new[] { "Line one\nline two", "R&D <east>, floor 2", "3" },
                }, Values(read));

                // a bare '&' is repaired even at the start of a line; no rows or no XML fail, and
                // the file keeps its data
                File.WriteAllText(file, "<Workbook><Row><Cell><Data>Name</Data></Cell></Row><Row><Cell><Data>R\n& D</Data></Cell></Row></Workbook>");
                // A hand-written workbook whose data has a '&' at the start of a line is still
                // read, and the value comes back unchanged.
                Assert.Equal(new[] { new[] { "R\n& D", "2" } }, Values(XMLReader.Import(file)));
                File.WriteAllText(file, "<Workbook/>");
                // A workbook with no Row elements gives null instead of an empty table.
                Assert.Null(XMLReader.Import(file));
                File.WriteAllText(file, "Name,Company\nAlice,ACME\n");
                // Text that is not XML throws an exception of exactly type Exception, since
                // Assert.Throws does not accept subclasses, and the file on disk keeps its
                // content.
                Assert.Throws<Exception>(() => XMLReader.Import(file));
                Assert.Contains("Alice,ACME", File.ReadAllText(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        #endregion

        #region CDividerCombox, CExtensionTextBox, CEventBox

        /// <summary>
        /// With a divider after index 2 and items 3 and 4 disabled, picking a disabled item moves
        /// the selection to the nearest enabled item beyond it, in the direction of the move. That
        /// item is then committed.
        /// </summary>
        [Fact]
        public void DividerComboSkipsDisabledItemsAndCommitsTheSelection()
        {
            // CEventBox is the divider combo box with the paste hook, which Mono never reaches
            CEventBox combo = Host(new CEventBox());
            // Six items with indexes 0 to 5.
            combo.Items.AddRange(new object[] { "Available", "Busy", "In a meeting", "Out of office", "Gone home", "Holiday" });
            // Sets a divider line at index 2.
            combo.DrawLine(2);
            combo.DisabledItems(3);
            combo.DisabledItems(4);
            combo.SelectedIndex = 2;

            // Moving down from 2 onto disabled 3 passes 4, which is also disabled, and lands on 5.
            combo.SelectedIndex = 3;
            Assert.Equal(5, combo.SelectedIndex);
            Assert.Equal(5, combo.CommitedIndex);
            Assert.Equal("Holiday", combo.CommitedText);
            // Moving up from 5 onto disabled 4 passes 3 and lands on 2.
            combo.SelectedIndex = 4;
            Assert.Equal(2, combo.SelectedIndex);
            Assert.Equal("In a meeting", combo.CommitedText);

            // After ResetDrawLine, index 3 can be selected and committed again.
            combo.ResetDrawLine();
            combo.SelectedIndex = 3;
            Assert.Equal("Out of office", combo.CommitedText);
            // a disabled first entry picked from below keeps the committed one
            combo.DisabledItems(0);
            combo.SelectedIndex = 0;
            Assert.Equal(3, combo.SelectedIndex);
            Assert.Equal("Out of office", combo.CommitedText);
        }

        /// <summary>
        /// Checks which typed characters are accepted, how a leading '*' changes what may follow,
        /// and how pasted text is filtered and limited in length.
        /// </summary>
        [Fact]
        public void ExtensionTextBoxTakesDigitsOrASecretCode()
        {
            CExtensionTextBox extension = Host(new CExtensionTextBox());
            extension.Focus();

            // In "2*a0-17", the '*' after a digit, the 'a' and the '-' are refused, leaving
            // "2017".
            Type(extension, "2*a0-17");
            Assert.Equal("2017", extension.Text);

            extension.Text = "";
            // A leading '*' starts a code; the '7' after it is refused and the second '*' is
            // accepted.
            Type(extension, "*7*");
            Assert.Equal("**", extension.Text);

            // pasted digits that would make the text longer than five characters are refused
            // (the paste handler is called directly, as Mono has no native edit window to hook)
            Action<string> paste = text =>
            {
                // Clipboard access needs the STA UI thread the test already runs on.
                Clipboard.SetText(text);
                // Calls the private paste handler by reflection with a null sender.
                typeof(CExtensionTextBox).GetMethod("p_PasteActionReceived", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(extension, new object[] { null, EventArgs.Empty });
            };
            extension.Text = "201";
            extension.SelectionStart = 3;
            // "201" plus "345" would be six characters, so the paste is refused completely.
            paste("345");
            Assert.Equal("201", extension.Text);
            // The '-' is dropped, and "45" makes "20145", exactly five characters.
            paste("4-5");
            Assert.Equal("20145", extension.Text);
        }

        #endregion

        #region CKeyAssignTextBox, CPasswordTextBox

        /// <summary>
        /// Checks that a space is refused while letters and digits are taken, and that Delete
        /// clears the whole box whatever the caret position.
        /// </summary>
        [Fact]
        public void KeyAssignTextBoxTakesKeysButNoSpaceAndDeleteClearsIt()
        {
            CKeyAssignTextBox key = Host(new CKeyAssignTextBox());
            key.Focus();

            // The space in "F 5" is refused, leaving "F5".
            Type(key, "F 5");
            Assert.Equal("F5", key.Text);

            key.SelectionStart = 1;
            // Delete with the caret after 'F' clears all the text, not just the next character.
            Press(key, Keys.Delete);
            Assert.Equal("", key.Text);
        }

        /// <summary>
        /// Checks that the text stops at 16 characters, that a control character adds nothing, that
        /// Backspace still works, and that the box masks input and has an empty context menu.
        /// </summary>
        [Fact]
        public void PasswordTextBoxMasksTypedTextAndRefusesControlKeys()
        {
            CPasswordTextBox password = Host(new CPasswordTextBox());
            password.Focus();

            // The text stops after "pass word 123456", which is 16 characters.
            Type(password, "pass word 1234567890");
            // A control character sent straight as WM_CHAR adds nothing to the text.
            Send(password, WM_CHAR, 22);
            Assert.Equal("pass word 123456", password.Text);
            // Backspace still deletes
            Type(password, "\b");
            // Backspace reaches the box as WM_CHAR, since its key is Keys.None, and removes one
            // character, leaving 15.
            Assert.Equal("pass word 12345", password.Text);
            Assert.True(password.UseSystemPasswordChar);
            Assert.Empty(password.ContextMenuStrip.Items);
        }

        #endregion

        #region lists and grids

        /// <summary>
        /// Checks that owner drawing places the status icon over the item and that Shift plus Right
        /// extends the selection.
        /// </summary>
        [Fact]
        public void ContactListDrawsStatusIconsAndExtendsSelectionWithShiftArrows()
        {
            // LargeIcon view with OwnerDraw, so OnDrawItem is the control's own painting.
            CCustomListView contacts = Host(new CCustomListView { View = View.LargeIcon, OwnerDraw = true, Size = new Size(400, 200) });
            for (int i = 0; i < 3; i++)
            {
                contacts.Items.Add(new CCustomContactListViewItem { Text = Names[i], ContactName = Names[i] });
            }
            CCustomContactListViewItem item = (CCustomContactListViewItem)contacts.Items[0];
            // A solid red 20 by 20 icon makes its drawn position easy to find by pixel colour.
            item.IconCAStatus = new Bitmap(20, 20);
            using (Graphics g = Graphics.FromImage(item.IconCAStatus))
            {
                g.Clear(Color.Red);
            }

            using (Bitmap canvas = new Bitmap(100, 60))
            using (Graphics g = Graphics.FromImage(canvas))
            {
                // Draws the first item into a 100 by 60 bitmap through the protected handler.
                Raise(contacts, "OnDrawItem", new DrawListViewItemEventArgs(g, item, new Rectangle(0, 0, 100, 60), 0, 0));
                // the status icon is centred over the item, ten pixels of overlap allowed for
                Assert.Equal(Color.Red.ToArgb(), canvas.GetPixel(45, 5).ToArgb());
                Assert.Equal(Color.White.ToArgb(), canvas.GetPixel(5, 5).ToArgb());
            }

            contacts.Items[0].Selected = true;
            contacts.Focus();
            // Shift plus Right from item 0 adds item 1 to the selection.
            Press(contacts, Keys.Right | Keys.Shift);
            Assert.Equal(new[] { 0, 1 }, contacts.SelectedIndices.Cast<int>());
        }

        /// <summary>
        /// Checks that a click raises PresenceStatusCellMouseClick only in the presence column, and
        /// that Ctrl+A fills m_SelectedRows with every row.
        /// </summary>
        [Fact]
        public void ResultsGridRaisesPresenceClicksAndTracksSelectedRows()
        {
            // Presence is column 1 and the contact name is column 2, matching the columns added
            // below.
            CResultsGrid grid = Host(new CResultsGrid { AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, PresenceColumnIndex = 1, ContactNameColumnIndex = 2 });
            grid.Columns.Add("Icon", "");
            grid.Columns.Add("Presence", "Presence");
            grid.Columns.Add("Name", "Name");
            for (int i = 0; i < 3; i++)
            {
                grid.Rows.Add("", "Available", Names[i]);
            }
            int presenceClicks = 0;
            grid.PresenceStatusCellMouseClick += (s, e) => presenceClicks++;

            // under Mono the grid selects the pressed row after OnCellMouseDown, so only the
            // presence event and the key path are the control's own here
            Click(grid, 1, 1);
            Click(grid, 0, 1);
            Click(grid, 2, 2);
            Assert.Equal(1, presenceClicks);

            // Ctrl+A handled in OnKeyDown selects all three rows in m_SelectedRows, compared here
            // in index order.
            Raise(grid, "OnKeyDown", new KeyEventArgs(Keys.A | Keys.Control));
            Assert.Equal(new[] { 0, 1, 2 }, grid.m_SelectedRows.Select(r => r.Index).OrderBy(i => i));
        }

        /// <summary>
        /// Presses and releases the left button 5 pixels inside the cell's display rectangle, in
        /// grid coordinates. The cell must be on screen, or the rectangle is empty.
        /// </summary>
        private static void Click(DataGridView grid, int column, int row)
        {
            Rectangle cell = grid.GetCellDisplayRectangle(column, row, false);
            Raise(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, cell.X + 5, cell.Y + 5, 0));
            Raise(grid, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, cell.X + 5, cell.Y + 5, 0));
        }

        /// <summary>
        /// CellMouseMove is raised only after a left-button press and a move far enough from the
        /// press point.
        /// </summary>
        [Fact]
        public void ExtensionSettingGridPassesMouseMovesOnlyWhenDragging()
        {
            CExtensionSettingGrid grid = Host(new CExtensionSettingGrid { AllowUserToAddRows = false });
            grid.Columns.Add("Extension", "Extension");
            for (int i = 0; i < 3; i++)
            {
                grid.Rows.Add((201 + i).ToString());
            }
            int moves = 0;
            grid.CellMouseMove += (s, e) => moves++;
            MouseEventArgs left = new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0);

            // A move with no button pressed raises nothing.
            Raise(grid, "OnCellMouseMove", new DataGridViewCellMouseEventArgs(0, 2, 10, 10, new MouseEventArgs(MouseButtons.None, 0, 10, 10, 0)));
            Raise(grid, "OnCellMouseDown", new DataGridViewCellMouseEventArgs(0, 2, 10, 10, left));
            // A one-pixel move after the press still raises nothing.
            Raise(grid, "OnCellMouseMove", new DataGridViewCellMouseEventArgs(0, 2, 11, 11, left));
            Assert.Equal(0, moves);
            // A 30-pixel move from the press point is passed on once.
            Raise(grid, "OnCellMouseMove", new DataGridViewCellMouseEventArgs(0, 2, 40, 40, left));
            Assert.Equal(1, moves);
        }

        /// <summary>
        /// Checks how column and cell images set padding and fall back to the column image, and
        /// that the divider header reports a width that is too small. It also checks where a cell
        /// image and the header's second text are drawn.
        /// </summary>
        [Fact]
        public void GridCellsAndHeadersDrawTheirImagesAndTexts()
        {
            DataGridView grid = Host(new DataGridView { AllowUserToAddRows = false, Size = new Size(300, 120) });
            CDataGridViewTextAndImageColumn column = new CDataGridViewTextAndImageColumn { HeaderText = "Contact" };
            grid.Columns.Add(column);
            CDividerColumnHeader header = new CDividerColumnHeader { Text1 = "A rather long caller name", Text2 = "Callee" };
            float needed = 0;
            // Keeps the width the header reports as needed, taken from Value1.
            header.WidthNotEnoughEvent += (s, e) => needed = e.Value1;
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderCell = header, Width = 60 });
            grid.Rows.Add("Alice", "");
            grid.Rows.Add("Bob", "");
            Bitmap columnImage = new Bitmap(12, 12);
            Bitmap cellImage = new Bitmap(16, 16);

            // Setting a column image sets the cell padding's Left to the image width, 12 here.
            // Cells without their own image return the column image, and Clone copies it.
            column.Image = columnImage;
            TextAndImageCell cell = (TextAndImageCell)grid.Rows[1].Cells[0];
            cell.Image = cellImage;
            Assert.Equal(12, column.DefaultCellStyle.Padding.Left);
            Assert.Same(columnImage, ((TextAndImageCell)grid.Rows[0].Cells[0]).Image);
            Assert.Same(cellImage, cell.Image);
            Assert.Same(columnImage, ((CDataGridViewTextAndImageColumn)column.Clone()).Image);

            // Painting the grid makes the 60-pixel header measure its long first text and raise
            // WidthNotEnoughEvent.
            grid.Refresh();
            Application.DoEvents();
            // The reported width is more than half the 60-pixel column, so more than 30.
            Assert.True(needed > 60 / 2);

            // a centred image and the header's second text are drawn inside a cell that is not at x 0
            using (Bitmap canvas = new Bitmap(240, 40))
            using (Graphics g = Graphics.FromImage(canvas))
            {
                using (Graphics red = Graphics.FromImage(cellImage))
                {
                    red.Clear(Color.Red);
                }
                // Colours the 16 by 16 cell image red and centres it, then paints the cell into a
                // rectangle starting at x 100.
                cell.StyleAlignment = DataGridViewContentAlignment.MiddleCenter;
                PaintCell(cell, g, new Rectangle(100, 0, 120, 22));
                // Pixel (106, 4), six pixels inside the cell's left edge and four from its top, is
                // red.
                Assert.Equal(Color.Red.ToArgb(), canvas.GetPixel(106, 4).ToArgb());
                g.Clear(Color.White);
                // The header cell spans x 100 to 219, so x 160 to 219 is its right half.
                PaintCell(header, g, new Rectangle(100, 0, 120, 40));
                // A dark pixel in the top 16 rows of the right half shows the second text was
                // drawn there.
                Assert.Contains(Enumerable.Range(160, 60), x => Enumerable.Range(0, 16).Any(y => canvas.GetPixel(x, y).R < 128));
            }
            // Clearing the column image sets the padding back to 0.
            column.Image = null;
            Assert.Equal(0, column.DefaultCellStyle.Padding.Left);
        }

        /// <summary>
        /// Calls the cell's protected Paint by reflection. The same rectangle serves as clip and
        /// cell bounds, the value is passed as both raw and formatted value, there is no error
        /// text, and all parts are painted with the inherited style.
        /// </summary>
        private static void PaintCell(DataGridViewCell cell, Graphics g, Rectangle bounds)
        {
            cell.GetType().GetMethod("Paint", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(cell, new object[] { g, bounds, bounds, cell.RowIndex,
                DataGridViewElementStates.None, cell.Value, cell.Value, "", cell.InheritedStyle, new DataGridViewAdvancedBorderStyle(), DataGridViewPaintParts.All });
        }

        /// <summary>
        /// Checks that CSortSelection orders grid rows by index, and that sorting CCSSortableItem
        /// values ignores case.
        /// </summary>
        [Fact]
        public void SortHelpersOrderRowsAndTexts()
        {
            DataGridView grid = Host(new DataGridView { AllowUserToAddRows = false });
            grid.Columns.Add("Name", "Name");
            for (int i = 0; i < 3; i++)
            {
                grid.Rows.Add(Names[i]);
            }
            ArrayList rows = new ArrayList { grid.Rows[2], grid.Rows[0], grid.Rows[1] };
            CCSSortableItem[] texts = { new CCSSortableItem("b"), new CCSSortableItem((object)"C"), new CCSSortableItem("a") };

            // Rows added in the order 2, 0, 1 come back ordered by Index.
            rows.Sort(new CSortSelection());
            Array.Sort(texts);

            Assert.Equal(new[] { 0, 1, 2 }, rows.Cast<DataGridViewRow>().Select(r => r.Index));
            // "a b C" shows case-insensitive ordering; an ordinal comparison would put the
            // upper-case C first.
            Assert.Equal("a b C", string.Join(" ", texts.Select(t => t.ToString())));
        }

        /// <summary>
        /// Checks that long menu text is shortened with an ellipsis and a tooltip holding the full
        /// text, and that AttachToolTips trims the text.
        /// </summary>
        [Fact]
        public void MenuItemWithEllipsisAndToolTipShowTheFullText()
        {
            // A fixed 120-pixel strip, too narrow for the long item text.
            ToolStrip strip = Host(new ToolStrip { Dock = DockStyle.None, AutoSize = false, Width = 120 });
            ToolStripMenuItemWithEllipsis shortItem = new ToolStripMenuItemWithEllipsis();
            ToolStripMenuItemWithEllipsis longItem = new ToolStripMenuItemWithEllipsis();
            strip.Items.Add(shortItem);
            strip.Items.Add(longItem);

            shortItem.Text = "Call";
            // The '&' marks a mnemonic, which the shortened text keeps and the tooltip leaves out.
            longItem.Text = "Call &Alice Martin at the branch office";
            Assert.Equal("Call", shortItem.Text);
            Assert.Equal("", shortItem.ToolTipText);
            Assert.EndsWith("...", longItem.Text);
            Assert.StartsWith("Call &A", longItem.Text);
            // The tooltip holds the full text without the '&'; the short item gets no tooltip.
            Assert.Equal("Call Alice Martin at the branch office", longItem.ToolTipText);

            Button button = Host(new Button());
            // The surrounding spaces are trimmed before the text is attached.
            CCustomToolTip.AttachToolTips(button, "  Call Alice  ");
            // Reads the private static ToolTip, named newtoolTip, that AttachToolTips registers
            // the text with.
            ToolTip toolTip = (ToolTip)typeof(CCustomToolTip).GetField("newtoolTip", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            Assert.Equal("Call Alice", toolTip.GetToolTip(button));
            // The tooltip stays up for 3000 milliseconds.
            Assert.Equal(3000, toolTip.AutoPopDelay);
        }

        #endregion
    }
}

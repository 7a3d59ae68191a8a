/*
 * Opens one Windows Forms window showing the Components controls with sample data and prints each
 * event they raise as "event: detail" to standard output. The language controller is set up before
 * any control is built. Most controls go through Add, which stacks them down a column. Initial
 * values are assigned before each event handler is attached, so only changes made in the window
 * are printed. Application.Run blocks until the window is closed.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Components.CContactList;
using Components.CCustomTabControl;
using Components.CDataGridView;
using Components.CExtensionTextBox;
using Components.CImageComboBox;
using Components.CIPTextBox;
using Components.CKeyAssignTextBox;
using Components.CNumericUpDownBox;
using Components.CPasswordTextBox;
using Components.CSearchTextBox;
using LanguageController;

namespace ComponentsExample
{
    /// <summary>
    /// ./build.sh example Components [languageId]
    /// opens one window with the controls of Components filled with sample data, and prints the
    /// events they raise to standard output until the window is closed
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Shared by Add and Main; every control and label is placed on this form.
        /// </summary>
        private static Form m_Form;
        /// <summary>
        /// The y position of the next control in the left column. Add advances it after placing
        /// each control.
        /// </summary>
        private static int m_iTop = 12;

        /// <summary>
        /// Windows Forms needs a single-threaded apartment, for example for drag and drop, which
        /// the tab control's drag-drop event relies on.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            // Language files are looked up in a Language folder beside the executable. The first
            // argument picks the language, and "UK" is used when none is given.
            LanguageControllerMain.GetInstance.SetLanguageFolderPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language"));
            LanguageControllerMain.GetInstance.InitPreLanguage(args.Length > 0 ? args[0] : "UK");

            m_Form = new Form();
            m_Form.Text = "Components example";
            m_Form.ClientSize = new Size(760, 430);

            CCustomTabControl tabs = new CCustomTabControl();
            // Index is the caller's own identifier, matched together with TabType. The values 1
            // and 2 can therefore repeat across the OwnPBX and MyList categories without clashing.
            tabs.AddTab("Own PBX", 1, TabCategorize.OwnPBX, true);
            tabs.AddTab("Branch PBX", 2, TabCategorize.OwnPBX, true);
            tabs.AddTab("Favourites", 1, TabCategorize.MyList, true);
            tabs.AddTab("Sales team", 2, TabCategorize.MyList, true);
            tabs.AddTab("Support", 3, TabCategorize.MyList, false);
            tabs.AddTab("Reception", 4, TabCategorize.MyList, true);
            // The handler reads ActiveTab at the time of the click to print the tab's category,
            // identifier and title.
            tabs.Tab_Clicked += (s, e) => Print("Tab_Clicked", tabs.ActiveTab.TabType + " " + tabs.ActiveTab.Index + " " + tabs.ActiveTab.Text);
            tabs.SpecialFunctionButton_Clicked += (s, e) => Print("SpecialFunctionButton_Clicked", "");
            // The sender is the tab button, whose Name is the tab's title.
            tabs.Tab_DragDropEvent += (s, e) => Print("Tab_DragDropEvent", ((Button)s).Name);
            Add("CCustomTabControl", tabs, 360);
            // UpdateControls is what copies each definition's Enabled onto its button.
            tabs.UpdateControls();

            CIPTextBox ip = new CIPTextBox();
            // The address is set before IPTextChanged is attached, so this first value is not
            // printed.
            ip.Text = "192.168.0.10";
            ip.IPTextChanged += (s, e) => Print("IPTextChanged", ip.Text);
            Add("CIPTextBox", ip, 160);

            CNumericUpDown minutes = new CNumericUpDown();
            minutes.Maximum = 59;
            // The pattern accepts one or two digits with a first digit of 0 to 5. For example "7",
            // "07" and "59" match and "60" does not, which agrees with Maximum 59.
            minutes.RegExpStr = "^[0-5]?[0-9]$";
            minutes.IsDoubleDigit = true;
            minutes.SetInitValue(5);
            minutes.NumericTextChanged += (s, e) => Print("NumericTextChanged", minutes.Text);
            Add("CNumericUpDown", minutes, 60);

            CustomDataGridView grid = new CustomDataGridView();
            // Turning off the new-row line leaves only the five sample rows for the search to
            // filter.
            grid.AllowUserToAddRows = false;
            grid.RowHeadersVisible = false;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.Columns.Add("Name", "Name");
            grid.Columns.Add("Extension", "Extension");
            foreach (string[] row in new[] { new[] { "Alice Martin", "201" }, new[] { "Bob Stone", "202" }, new[] { "Carla Diaz", "203" }, new[] { "David Alvarez", "204" }, new[] { "Eve Marsh", "205" } })
            {
                grid.Rows.Add(row);
            }
            SearchTextBox search = new SearchTextBox();
            // SearchTextBox filters this grid on its Name column. While the grid's scroll thumb is
            // dragged, it postpones a filter pass.
            search.TargetGridView = grid;
            search.ColumnName = "Name";
            search.TimeDelay = 250;
            search.UpdateSearchGridViewMainMenu += (s, e) => Print("UpdateSearchGridViewMainMenu", search.SearchResultCount + " match(es), first row " + search.FirstDisplayRow);
            Add("SearchTextBox", search, 200);
            // The height is set before Add because Add advances m_iTop by the control's height.
            // Here 120 moves the next control down by 128.
            grid.Height = 120;
            Add("CustomDataGridView", grid, 300);

            CDividerCombox divider = new CDividerCombox();
            divider.Items.AddRange(new object[] { "Available", "Busy", "In a meeting", "Out of office", "Gone home" });
            divider.DrawLine(2);
            divider.DisabledItems(3);
            // The first item is selected before SelectedIndexChanged is attached, so this
            // selection is not printed.
            divider.SelectedIndex = 0;
            divider.SelectedIndexChanged += (s, e) => Print("SelectedIndexChanged", divider.CommitedIndex + " " + divider.CommitedText);
            Add("CDividerCombox", divider, 160);

            CExtensionTextBox extension = new CExtensionTextBox();
            extension.Items.AddRange(new object[] { "201", "202", "*71" });
            extension.Text = "201";
            extension.TextChanged += (s, e) => Print("CExtensionTextBox.TextChanged", extension.Text);
            Add("CExtensionTextBox", extension, 100);

            CKeyAssignTextBox key = new CKeyAssignTextBox();
            key.Text = "F5";
            key.TextChanged += (s, e) => Print("CKeyAssignTextBox.TextChanged", key.Text);
            Add("CKeyAssignTextBox", key, 100);

            CPasswordTextBox password = new CPasswordTextBox();
            password.Text = "secret";
            // Only asterisks of the same length are printed, so "secret" appears as "******" and
            // the text itself never reaches the console.
            password.TextChanged += (s, e) => Print("CPasswordTextBox.TextChanged", new string('*', password.TextLength));
            Add("CPasswordTextBox", password, 100);

            CCustomListView contacts = new CCustomListView();
            contacts.View = View.Details;
            contacts.FullRowSelect = true;
            contacts.Columns.Add("Contact", 110);
            contacts.Columns.Add("Status", 90);
            foreach (string[] contact in new[] { new[] { "Alice Martin", "Available" }, new[] { "Bob Stone", "In a meeting" }, new[] { "Carla Diaz", "Gone Home" } })
            {
                CCustomContactListViewItem item = new CCustomContactListViewItem();
                item.ContactName = contact[0];
                item.ContactStatus = contact[1];
                item.Text = contact[0];
                item.SubItems.Add(contact[1]);
                contacts.Items.Add(item);
            }
            contacts.SelectedIndexChanged += (s, e) => Print("CCustomListView.SelectedIndexChanged", contacts.SelectedItems.Count > 0 ? contacts.SelectedItems[0].Text : "none");
            // The list is placed with explicit bounds to the right of the column instead of
            // through Add, so m_iTop is not advanced.
            contacts.Bounds = new Rectangle(520, 80, 225, 120);
            m_Form.Controls.Add(new Label { Text = "CCustomListView", Location = new Point(520, 60), AutoSize = true });
            m_Form.Controls.Add(contacts);

            // Runs the message loop on this thread and returns only when the form is closed.
            Application.Run(m_Form);
        }

        /// <summary>
        /// Places a control below the previous one, with its class name as a label on the left.
        /// </summary>
        private static void Add(string name, Control control, int width)
        {
            // The label sits 4 pixels lower than the control so its text lines up with the
            // control's text.
            m_Form.Controls.Add(new Label { Text = name, Location = new Point(12, m_iTop + 4), AutoSize = true });
            control.Location = new Point(150, m_iTop);
            control.Width = width;
            m_Form.Controls.Add(control);
            // A control shorter than 23 still advances the column by 23 plus an 8-pixel gap. For
            // example, a 20-pixel control moves m_iTop from 12 to 43.
            m_iTop += Math.Max(control.Height, 23) + 8;
        }

        private static void Print(string eventName, string detail)
        {
            Console.WriteLine(eventName + ": " + detail);
        }
    }
}

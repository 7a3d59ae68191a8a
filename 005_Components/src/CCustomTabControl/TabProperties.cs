namespace Components.CCustomTabControl
{
    /// <summary>
    /// Definition of one tab, recorded by AddTab. CCustomTabControl finds the definitions by
    /// reference (IndexOf), so two definitions with the same values stay two tabs.
    /// </summary>
    public class TabProperties
    {
        /// <summary>
        /// Copied onto the tab button by UpdateControls and EnableOrDisableTab.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// The caller's own identifier, matched together with TabType; not a position in the strip.
        /// </summary>
        public int Index { get; set; }

        public TabCategorize TabType { get; set; }

        /// <summary>
        /// Title of the tab; it becomes the button's Name, which Tab_Paint draws and the tooltip
        /// shows.
        /// </summary>
        public string Text { get; set; }
    }
}

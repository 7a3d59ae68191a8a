using System;

namespace Components.CCustomTabControl
{
    /// <summary>
    /// Type to find custom tab page
    /// </summary>
    public enum EDGE
    {
        /// <summary>
        /// Tab page is at the left most position
        /// </summary>
        LEFT_EDGE = 0,
        /// <summary>
        /// Tab page is at the right most position
        /// </summary>
        RIGHT_EDGE = 1
    }

    // tab category criteria
    /// <summary>
    /// Type to determine categorized tab
    /// </summary>
    public enum TabCategorize
    {
        /// <summary>
        /// Tab is the categorized as own PBX
        /// OwnPBX tabs are the fallback selection: disabling the active tab selects the OwnPBX tab
        /// with Index 1, and RestorePreviousSelection with a category falls back to an OwnPBX tab.
        /// </summary>
        OwnPBX,
        /// <summary>
        /// Tab is categorized as my list
        /// Only MyList tabs keep AllowDrop after UpdateControls, so only their buttons raise the
        /// drag enter, leave and drop events.
        /// </summary>
        MyList,
        AllContacts,
        Standby,
        /// <summary>
        /// Tab is categorized as network PBX
        /// </summary>
        NetworkPBX,
        /// <summary>
        /// Tab doesn't have any category
        /// </summary>
        None
    }
}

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

    /// <summary>
    /// Type to determine categorized tab
    /// </summary>
    public enum TabCategorize
    {
        /// <summary>
        /// Tab is the categorized as own PBX
        /// </summary>
        OwnPBX,
        /// <summary>
        /// Tab is categorized as my list
        /// </summary>
        MyList,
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

using System;
using System.Windows.Forms;
using Components.CCustomItems;

namespace Components.CContactList
{
    /// <summary>
    /// Event is fired when the user interacts with the contact list according 
    /// to user's option.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void ContactSelectionChangedEventHandler(object sender, EventArgs<DataGridViewRow> e);
}

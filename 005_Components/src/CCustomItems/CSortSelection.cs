/*
 * Orders DataGridViewRow objects by their Index. Equal indexes return 1 rather than 0, and
 * arguments that are not rows become null through the as-casts and throw.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;

namespace Components.CCustomItems
{
    public class CSortSelection : System.Collections.IComparer
    {
        int System.Collections.IComparer.Compare(Object x, Object y)
        {
            DataGridViewRow r1 = x as DataGridViewRow;
            DataGridViewRow r2 = y as DataGridViewRow;

            if (r1.Index < r2.Index)
            {
                return -1;
            }
            else
            {
                return 1;
                }
        }
    }
}

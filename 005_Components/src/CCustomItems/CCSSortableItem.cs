/*
 * Wraps a string so it can be ordered with String.Compare, which is case-sensitive and
 * culture-aware. The object constructor stores o.ToString().
 */
using System;
using System.Windows.Forms;

namespace Components.CCustomItems
{
    public class CCSSortableItem : IComparable
    {
        private string _Value;
        public string Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        public CCSSortableItem(string s)
        {
            this.Value = s;
        }

        public CCSSortableItem(object o)
        {
            this.Value = o.ToString();
        }

        #region IComparable Members
        public int CompareTo(object obj)
        {
            // The direct cast throws InvalidCastException for any other argument type. A null
            // Value sorts before any string.
            return String.Compare(this.Value, ((CCSSortableItem)obj).Value, false);
        }

        #endregion
        public override string ToString()
        {
            return _Value;
        }//ToString()
    }
}

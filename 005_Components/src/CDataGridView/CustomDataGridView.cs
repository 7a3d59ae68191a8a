/*
 * A DataGridView that tells whether its scroll thumb is being dragged. SearchTextBox postpones a
 * filter pass while IsScrolling is true and retries it every 200 ms.
 */
using System.Windows.Forms;

namespace Components.CDataGridView
{
    public class CustomDataGridView : DataGridView
    {
        private bool m_bIsScrolling;

        /// <summary>
        /// True from the first ThumbTrack scroll until any other scroll event, such as the
        /// ThumbPosition and EndScroll that follow the release of the thumb.
        /// </summary>
        public bool IsScrolling
        {
            get { return m_bIsScrolling; }
        }

        protected override void OnScroll(ScrollEventArgs e)
        {
            m_bIsScrolling = e.Type == ScrollEventType.ThumbTrack;
            base.OnScroll(e);
        }
    }
}

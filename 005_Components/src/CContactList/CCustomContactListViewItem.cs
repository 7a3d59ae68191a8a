/*
 * A list item that carries, besides the standard ListViewItem data, two images, a name string, a
 * status string and a login flag. CCustomListView reads the two images when it custom-draws items
 * in LargeIcon view.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Components.CContactList
{
    internal class CCustomContactListViewItem : ListViewItem
    {
        //연락처 상태를 나타내는 이미지가 들어오는 변수
        private Image m_IconAbsentMsg = null;

        /// <summary>
        /// Optional second image. It is drawn only when IconCAStatus is also set, overlapping that
        /// icon's right edge by 10 pixels and sitting 2 pixels lower.
        /// </summary>
        public Image IconAbsentMessage
        {
            get
            {
                return m_IconAbsentMsg;
            }
            set
            {
                m_IconAbsentMsg = value;
            }
        }

        /// <summary>
        /// Primary image, centered horizontally at the top of the item. When it is null,
        /// CCustomListView.DrawImage draws neither image, even if IconAbsentMessage is set.
        /// </summary>
        private Image m_IconCAStatus = null;
        public Image IconCAStatus
        {
            get
            {
                return m_IconCAStatus;
            }
            set
            {
                m_IconCAStatus = value;
            }
        }

        private string m_strContactName = string.Empty;
        private string m_strContactStatus = string.Empty;

        private bool m_bLoginStatus = false;
        public bool Login
        {
            get
            {
                return m_bLoginStatus;
            }
            set
            {
                m_bLoginStatus = value;
            }
        }

        public string ContactName
        {
            get
            {
                return m_strContactName;
            }
            set
            {
                m_strContactName = value;
            }
        }

        public string ContactStatus
        {
            get
            {
                return m_strContactStatus;
            }
            set
            {
                m_strContactStatus = value;
            }
        }

        public CCustomContactListViewItem()
            : base()
        {
        }
    }
}

using System.Collections.Generic;

namespace ClientEngine.DataStructure
{
    // Information got from the CA server that the client keeps in CData.
    public class CDataStrucServerInfor
    {
        #region Server Dialmod
        // Dial modification of the CA server, used in server mode.
        public class ServerDialMod
        {
            public List<DialModTable> dialModTable;
            public int minimumDigits;
            public bool remove0;
            public bool blotherAddedNumber;
            public string otherAddedNumber;
        }

        // One row of the server dial modification table: the leading digits removed and those added in their place.
        public class DialModTable
        {
            public bool blnumberToRemove;
            public string numberToRemove;
            public bool bladdedNumber;
            public string addedNumber;
        }
        #endregion

        #region Network
        public class ServerVMInfo
        {
        }

        // A status never set is not UP.
        public enum NetworkStatus
        {
            UP = 1
        }

        // A CA server of the network; element 0 of CData.g_lstOtherCAServersInfoList is the own server.
        public class OtherCAServersInfo
        {
            public int AscId;
            public NetworkStatus Status;
            public string CAServerIPAddress;
            public int CAServerPortNo;
            public bool bCAServerFeatureNo;
            public string CAServerFeatureNo;
        }

        public class GetCAServerUserProfile
        {
        }
        #endregion
    }
}

namespace ClientEngine.DataStructure
{
    // Lists got from the PBX that the client keeps in CData.
    public class CDataStructGetListMember
    {
        #region Lists
        public class ExtensionGroupMember
        {
        }

        public class IncomingGroupList
        {
        }

        public class TrunkGroupList
        {
        }

        public class TrunkGroupMember
        {
        }

        public class ParkDevice
        {
        }

        // One feature number of the PBX with the digits dialled for it (2 extension selection, 3 trunk group, 4 other PBX access).
        public class FeatureList
        {
            public int featureNo;
            public string featureDigits;
        }

        public class DoorphoneList
        {
        }

        public class PagingGroup
        {
        }

        public class ExternalSensorList
        {
        }

        public class VMGroupList
        {
        }

        public class VMGroupMember
        {
        }

        public class SVMList
        {
        }

        public class CentralizedVMList
        {
        }
        #endregion
    }
}

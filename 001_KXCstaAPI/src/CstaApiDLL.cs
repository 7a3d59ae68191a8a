#pragma warning disable CS1591
#pragma warning disable CS0660
#pragma warning disable CS0661
#pragma warning disable CA1707
#pragma warning disable CA1069
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace KXCstaAPI
{
    // ---- Data / Enum Types ------------------------------------------------

    /// <summary>StVMInfoList</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public unsafe struct StVMInfoList
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public fixed char VMNumber[65];
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public fixed char VMIPAddress[16];
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public fixed char VMName[33];
    }

    /// <summary> SystemDataChangedType </summary>
    public enum SystemDataChangedType : int
    {
        SystemData = 1,
        DeviceData = 2,
        DeviceBasicInfo = 3,
        Reconfiguration = 4,
    }

    /// <summary>SystemDataType</summary>
    public enum SystemDataType : int
    {
        FeatureList =            1,
        SpeedDial =              2,
        TrunkGroup =             3,
        ExtensionGroup =         4,
        PickupGroup =            5,
        PagingGroup =            6,
        IncomingGroup=           7,
        DayNightMode =           8,
        DoorPhone =              9,
        VMGroup =                10,
        SystemTime =             11,
        PSGroup =                12,
        TrunkGroupMember =       13,
        IncomingGroupMember =    14,
        PSGroupMember =          15,
        VMGroupMember =          16,
        BroadGroup =             17,
        BroadGroupMember =       18,
        SubDomainName =          19,
        ExternalSensor =         20,
        SVM =                    21,
    }

    /// <summary> MissCallAdditionalData structs </summary>
    public struct missCallAdditionalData
    {
        public bool bltrunkGroupMember;
        public short trunkGroupMember;
        public CallType CallType;
        public bool blnetworkCallFlag;
        public int callerDeviceNo;
    }

    /// <summary> StConfGroupFunction (Ext/Trk/Pickup/PagingGroup) struct </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct stConfGroupFunction
    {
        public int GroupType;
        public int GroupNo;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 41)]
        public string GroupName;
        public int LocationNo;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 66)]
        public string DialingNumber;
    }

    /// <summary>TimeServiceMode</summary>
    public enum TimeServiceMode : int
    {
        /// <summary>Day Time</summary>
        Day = 0x00,
        /// <summary>Lunch Time</summary>
        Lunch = 0x01,
        /// <summary>Break Time</summary>
        Break = 0x02,
        /// <summary>Night Time</summary>
        Night = 0x03
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct stCALdapinfo
    {
        public int locationNo;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
        public string ldapAddress;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
        public string userName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string password;
        public int bladdField1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
        public string addField1;
        public int bladdField2;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
        public string addField2;
        public int bladdField3;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
        public string addField3;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public unsafe struct stLdapinfo
    {
        public int locationNo;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
        public fixed char ldapAddress[512];
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
        public fixed char userName[512];
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public fixed char password[256];
        public int bladdField1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
        public fixed char addField1[512];
        public int bladdField2;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
        public fixed char addField2[512];
        public int bladdField3;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
        public fixed char addField3[512];
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct stCstaExtensionArea
    {
        [MarshalAs(UnmanagedType.I2)]
        public Int16 version;
        [MarshalAs(UnmanagedType.I2)]
        public Int16 type;
        [MarshalAs(UnmanagedType.I2)]
        public Int16 length;
    }

    public struct stLdapinfoList
    {
        public IntPtr pLdapInfoList;
        public int nCount;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct stPresenceWindow
    {
        [MarshalAs(UnmanagedType.U1)]
        public bool blextension;
        [MarshalAs(UnmanagedType.I2)]
        public short contactType;
        [MarshalAs(UnmanagedType.I4)]
        public int duration;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 66)]
        public string extensionNo;
    }
}
#pragma warning restore CS1591
#pragma warning restore CS0660
#pragma warning restore CS0661
#pragma warning restore CA1707
#pragma warning restore CA1069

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
        /// <summary>
        /// Three inline UTF-16 buffers held directly in the struct, 65 + 16 + 33 = 114 chars or 228
        /// bytes, reached as char pointers in unsafe code rather than as strings. Each SizeConst
        /// leaves one char for a terminating null, so VMIPAddress holds at most 15 visible
        /// characters, exactly the length of a dotted IPv4 text such as 255.255.255.255.
        /// </summary>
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
        /// <summary>
        /// Codes start at 1, so the default value 0 of an unset field matches no member and can be
        /// told apart from SystemData.
        /// </summary>
        SystemData = 1,
        DeviceData = 2,
        DeviceBasicInfo = 3,
        Reconfiguration = 4,
    }

    /// <summary>SystemDataType</summary>
    public enum SystemDataType : int
    {
        /// <summary>
        /// Codes run from 1 to 21 with no gaps, and 0 matches no member, so an unset field is never
        /// mistaken for FeatureList.
        /// </summary>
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
        /// <summary>
        /// The struct has no StructLayout attribute, but C# structs default to sequential layout.
        /// Its bool fields carry no MarshalAs, so they would marshal as 4-byte values if the struct
        /// were passed to native code.
        /// </summary>
        public bool bltrunkGroupMember;
        public short trunkGroupMember;
        /// <summary>
        /// CallType has no named members, so this field keeps whatever int it is given;
        /// Enum.IsDefined is false for every value and ToString prints the digits.
        /// </summary>
        public CallType CallType;
        public bool blnetworkCallFlag;
        public int callerDeviceNo;
    }

    /// <summary> StConfGroupFunction (Ext/Trk/Pickup/PagingGroup) struct </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct stConfGroupFunction
    {
        /// <summary>
        /// Layout: GroupType at 0, GroupNo at 4, GroupName as 41 chars (82 bytes, up to 40
        /// characters) from 8 to 90, LocationNo padded to 92, and DialingNumber as 66 chars from
        /// 96, giving 228 bytes in total.
        /// </summary>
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

    /// <summary>
    /// String form of the LDAP settings: the marshaller copies each string into an inline buffer of
    /// SizeConst chars with room for the null, so ldapAddress and userName fit 511 characters and
    /// password fits 255. Offsets add up to 5648 bytes: 4 + 1024 + 1024 + 512 for the first four
    /// fields, then three 4-byte flags each followed by a 1024-byte field.
    /// </summary>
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

    /// <summary>
    /// Same field order and sizes as stCALdapinfo, 5648 bytes in total, but each text sits in a
    /// fixed char buffer that can be read in place through a pointer. Because the buffer length is
    /// fixed, a reader has to stop at the first null char to get the text.
    /// </summary>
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

    /// <summary>
    /// Three 2-byte fields, 6 bytes with no padding. The managed CstaExtensionArea holds the same
    /// three values.
    /// </summary>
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

    /// <summary>
    /// Pointer-plus-count pair with default sequential layout: in a 64-bit process the pointer
    /// takes 8 bytes and the int pads the struct to 16, and in a 32-bit process the whole struct is
    /// 8 bytes. When nCount is 0, nothing is read through pLdapInfoList.
    /// </summary>
    public struct stLdapinfoList
    {
        public IntPtr pLdapInfoList;
        public int nCount;
    }

    /// <summary>
    /// blextension is forced to 1 byte, so contactType starts at offset 2 after one pad byte.
    /// duration follows at 4 and extensionNo (66 chars, up to 65 characters) at 8, giving 140
    /// bytes. Dropping the U1 would make the flag 4 bytes and shift every later field.
    /// </summary>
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

    // ---- Enum Types used by the requests, results, replies and events --------

    /// <summary>ErrorCode (return value of every request)</summary>
    public enum ErrorCode : int
    {
        /// <summary>
        /// Only these two codes are named, and any other int the native side returns still converts
        /// to ErrorCode without error. A test for equality with CSTA_OK therefore rejects more
        /// values than a test for inequality with CSTA_NG.
        /// </summary>
        CSTA_OK = 0,
        CSTA_NG = -1,
    }

    /// <summary>BOOL</summary>
    public enum BOOL : int
    {
        /// <summary>
        /// An int-sized truth value for places where the native layout needs 4 bytes, as in
        /// StNetworkInterfaceDevice.status. Values other than 0 and 1 still fit and compare unequal
        /// to both members.
        /// </summary>
        False = 0,
        True = 1,
    }

    /// <summary>ResultType (result callback)</summary>
    public enum ResultType : int
    {
        /// <summary>
        /// Codes run from 1 to 23. ReplyType and EventType reuse the same low numbers, so a code
        /// can only be interpreted together with the callback it arrived through.
        /// </summary>
        CALogin_Result = 1,
        MakeCall_Result = 2,
        UniversalFailure = 3,
        RequestCompleted = 4,
        CallBack_Result = 5,
        GetSupervisorReport_Result = 6,
        LeaveMessageWaiting_Result = 7,
        PrepareTransfer_Result = 8,
        TransferCall_Result = 9,
        PrepareConference_Result = 10,
        ConferenceCall_Result = 11,
        TransferToVM_Result = 12,
        GetCAIPAddress_Result = 13,
        ListenIn_Result = 14,
        BusyOverride_Result = 15,
        TakeOver_Result = 16,
        GetCAEnabledICDGroupList_Result = 17,
        NoDataReturn = 18,
        GetAllTenantSpeedDialRevision = 19,
        GetCOS_Result = 20,
        GetConfGroupCallMode_Result = 21,
        GetCAServerVersionNo_Result = 22,
        GetCAServerID_Result = 23,
    }

    /// <summary>ReplyType (linked reply callback)</summary>
    public enum ReplyType : int
    {
        /// <summary>
        /// These values overlap other enums: 2 is MakeCall_Result in ResultType,
        /// GetPBXNumber_Result here and ConfGroupStatus_Event in EventType.
        /// </summary>
        GetCOSSettingList_Result = 1,
        GetPBXNumber_Result = 2,
        GetCAServerLicenseList_Result = 3,
        GetSystemDataInfoSxdpMaster_Result = 4,
        GetDeviceLocation_Result = 5,
        GetNetworkInterfaceDeviceList_Result = 6,
    }

    /// <summary>EventType (event callback)</summary>
    public enum EventType : int
    {
        APIErrorInfo_Event = 1,
        ConfGroupStatus_Event = 2,
        ConfGroupFlowStatus_Event = 3,
        LocationStatus_Event = 4,
    }

    /// <summary>PBXType</summary>
    public enum PBXType : int
    {
        NCP1000 = 1,
        TDE600 = 2,
    }

    /// <summary>IntFwdDNDType</summary>
    public enum IntFwdDNDType : int
    {
        /// <summary>
        /// NoData is 0, the value of an unset field, so a struct created with default already
        /// reports NoData here and in ExtFwdDNDType.
        /// </summary>
        NoData = 0,
        DNDInt = 1,
    }

    /// <summary>ExtFwdDNDType</summary>
    public enum ExtFwdDNDType : int
    {
        NoData = 0,
        DNDExt = 1,
    }

    /// <summary>PCMCIF_COSMANAGER_RESULT</summary>
    public enum PCMCIF_COSMANAGER_RESULT : int
    {
        /// <summary>
        /// Only -1 has a name, but any other int from the native side can still be held and
        /// compared.
        /// </summary>
        PARAM_ERROR = -1,
    }

    /// <summary>APIErrorInfoType</summary>
    public enum APIErrorInfoType : int
    {
        Result_TimeOut = 1,
    }

    /// <summary>ServerVersion (extension area version)</summary>
    public enum ServerVersion : int
    {
        /// <summary>
        /// Members equal the numbers themselves, so casting an int such as 3000 gives V_3000
        /// directly, and ordering comparisons between members follow those numbers.
        /// </summary>
        V_2000 = 2000,
        V_3000 = 3000,
        V_4000 = 4000,
    }

    /// <summary>
    /// These enums declare no members, so each one carries whatever int the native side writes, as
    /// LoginError does in StCALoginResult.resultCode. Their default is 0, Enum.IsDefined is false
    /// for every value and ToString gives the digits.
    /// </summary>
    public enum Aptitle : int { }
    public enum CONFGROUPTYPE : int { }
    public enum CharacterType : int { }
    public enum LoginError : int { }
    public enum LocalConnectionState : int { }
    public enum SegmentType : int { }
    public enum ExtensionStatus : int { }
    public enum EventCause : int { }
    public enum PortType : int { }
    public enum HoldType : int { }
    public enum DeviceLineStatus : int { }
    public enum DeviceIDType : int { }
    public enum DeviceDatatype : int { }
    public enum DeviceCallStatusType : int { }
    public enum DeviceCallStatusAction : int { }
    public enum CallType : int { }
    public enum CallStatus : int { }
    public enum CallStatusEvent : int { }
    public enum CallDetailEvent : int { }
    public enum CAServerDataChanged_DataType : int { }
    public enum CAServerDataChanged_UserDataType : int { }

    // ---- Structs of the results, replies and events --------------------------

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StTimeInfo
    {
        /// <summary>
        /// Eight 2-byte fields take offsets 0 to 14 and utc sits at 16. The struct pads to 18 bytes
        /// for 2-byte alignment, and that 18 is what it adds wherever it is embedded, as in
        /// StScheduleInfo and StGetSupervisorReportResult.
        /// </summary>
        public short year;
        public short month;
        public short day;
        public short hour;
        public short minute;
        public short second;
        public short millisec;
        public short mindiff;
        public byte utc;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StCALoginResult
    {
        /// <summary>
        /// A 4-byte resultCode followed by a 16-byte array copied inline, 20 bytes in total. On
        /// each read from native memory, subIpAddress comes back as a new array of 16 elements.
        /// </summary>
        public LoginError resultCode;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] subIpAddress;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StMakeCallResult
    {
        /// <summary>
        /// A 9-char buffer (18 bytes), so a call ID longer than 8 characters does not fit beside
        /// the null. Every call ID field in this file uses the same 9-char size.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string CallID;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StUniversalFailure
    {
        /// <summary>
        /// Eight int fields take 32 bytes. UnspecifiedError then adds 65 chars (130 bytes) and ends
        /// at 162, and the struct pads to 164 for the 4-byte alignment of its ints.
        /// </summary>
        public int universalFailureType;
        public int OperationErrorType;
        public int SecurityErrorType;
        public int StateIncompatibilityErrorType;
        public int SystemResourceAvailabilityErrorType;
        public int SubscribedResourceAvailabilityErrorType;
        public int PerformanceManagementErrorType;
        public int PrivateDataErrorType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string UnspecifiedError;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StCallBackResult
    {
        /// <summary>
        /// 65 chars, the size most call-number fields here use, leaves 64 characters before the
        /// null.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string targetCallNumber;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StGetSupervisorReportResult
    {
        /// <summary>
        /// group takes 34 bytes, and startTime follows at offset 34 and ends at 52. Four ints then
        /// run the struct to 68 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string group;
        public StTimeInfo startTime;
        public int totalCall;
        public int averageAnswerTime;
        public int totalOverflow;
        public int totalLostCalls;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StLeaveMessageWaitingResult
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string tergetCallNo;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StPrepareTransferResult
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string initiatedCallInfo;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string CallID;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StTransferCallResult
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string transferredCallNo;
        /// <summary>
        /// transferredDeviceNo starts at 132, after the 130-byte number and 2 pad bytes, and CallID
        /// starts at 136. The struct ends at 154 and pads to 156.
        /// </summary>
        public int transferredDeviceNo;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string CallID;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StPrepareConferenceResult
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string initiatedCallInfo;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string CallID;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StConferenceCallResult
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string orgCallNumber;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string conferenceCallID;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StTransferToVMResult
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string transferredCallNo;
        /// <summary>
        /// Same field order, sizes and 156-byte layout as StTransferCallResult.
        /// </summary>
        public int transferredDeviceNo;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string CallID;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StGetCAIPAddressResult
    {
        /// <summary>
        /// ipAddress is raw bytes, not text, copied as exactly 16 bytes right after the 130-byte
        /// number. port then starts at 148, and the struct is 152 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string targetCallNo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] ipAddress;
        public int port;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StListenInResult
    {
        /// <summary>
        /// The call ID comes first and the number second, the reverse of StPrepareTransferResult:
        /// 18 + 130 = 148 bytes. StBusyOverrideResult and StTakeOverResult have the same layout.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string intrudeCallID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string orgCallNumber;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StBusyOverrideResult
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string intrudeCallID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string orgCallNumber;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StTakeOverResult
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string CallID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string orgCallNumber;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StGetCAEnabledICDGroupListResult
    {
        /// <summary>
        /// 128 raw bytes copied into a new array on each read; the array always has 128 elements.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] groupMembers;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StGetSystemSpeedDialRevisionResult
    {
        /// <summary>
        /// 64 raw bytes, read into a new 64-element array.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] rivision;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StGetCOSResult
    {
        /// <summary>
        /// cosEnabled has no MarshalAs, so it marshals as a 4-byte value and the struct is five
        /// 4-byte slots, 20 bytes. Marking it U1 would move asscID.
        /// </summary>
        public int failureType;
        public int errorType;
        public int cosSettingID;
        public bool cosEnabled;
        public int asscID;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StCAServerVersion
    {
        /// <summary>
        /// 34 chars leaves 33 characters for the version text.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)]
        public string CAServerVersion;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StCAServerID
    {
        /// <summary>
        /// 65 chars leaves 64 characters for the ID.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string uniqueCAServerID;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StGetConfGroupCallModeResult
    {
        public int iMode;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StConfGroupStatusEvent
    {
        public int iGroupNo;
        public int iStatus;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StConfGroupFlowStatusEvent
    {
        /// <summary>
        /// deviceNumber spans 130 bytes, confGroupNo starts at 132 and callID at 136. callID ends
        /// at 154, so flowStatus is padded to 156 and the struct is 160 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string deviceNumber;
        public int confGroupNo;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string callID;
        public int flowStatus;
    }

    /// <summary>list reply: pInfo points to Count elements</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StLinkedList
    {
        /// <summary>
        /// Element i sits at pInfo plus i times the element's marshalled size. StCOSSettingList is
        /// 16 bytes, so the third element starts 32 bytes in. When Count is 0, nothing is read.
        /// </summary>
        public IntPtr pInfo;
        public int Count;
    }

    /// <summary>element of StLinkedList, read through a pointer (bool is 1 byte both ways)</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct StCOSSettingList
    {
        /// <summary>
        /// cosNo is at 0 and the nine 1-byte flags take offsets 4 to 12. The trailing pad to 16
        /// bytes counts in the stride between list elements.
        /// </summary>
        public int cosNo;
        [MarshalAs(UnmanagedType.U1)]
        public bool managerEnabled;
        [MarshalAs(UnmanagedType.U1)]
        public bool busyOverrideEnabled;
        [MarshalAs(UnmanagedType.U1)]
        public bool callMonitorEnabled;
        [MarshalAs(UnmanagedType.U1)]
        public bool broadCastingOperationEnabled;
        [MarshalAs(UnmanagedType.U1)]
        public bool dndOverrideEnabled;
        [MarshalAs(UnmanagedType.U1)]
        public bool timeServiceSwitchEnabled;
        [MarshalAs(UnmanagedType.U1)]
        public bool remoteOperationEnabled;
        [MarshalAs(UnmanagedType.U1)]
        public bool chatEnabled;
        [MarshalAs(UnmanagedType.U1)]
        public bool CAICDGroupLogOutEnabled;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StPBXNumberList
    {
        /// <summary>
        /// One 65-char buffer, 130 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string pbxNumber;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StCAserverLicenseInfoList
    {
        /// <summary>
        /// Without MarshalAs this bool marshals as a 4-byte value, so the native struct is 4 bytes,
        /// not 1.
        /// </summary>
        public bool enhancedFeatureAvailable;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StSystemDataInfoSxdpMasterResult
    {
        /// <summary>
        /// 17 chars (34 bytes, up to 16 characters), then deviceNumber padded to offset 36, giving
        /// 40 bytes in total.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string SxdpMasterExtension;
        public int deviceNumber;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StGetDeviceLocationResult
    {
        public int locationID;
    }

    /// <summary>list reply: pNetworkInterfaceDevice points to nCount elements</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StGetNetworkInterfaceDeviceListResult
    {
        /// <summary>
        /// Elements are 12 bytes apart, the size of StNetworkInterfaceDevice, so element i is at
        /// pNetworkInterfaceDevice plus 12 * i.
        /// </summary>
        public IntPtr pNetworkInterfaceDevice;
        public int nCount;
    }

    /// <summary>element of StGetNetworkInterfaceDeviceListResult, read through a pointer</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct StNetworkInterfaceDevice
    {
        /// <summary>
        /// Three 4-byte fields, 12 bytes. status uses the int-sized BOOL enum instead of bool, so
        /// its size is the same whether the struct is read by pointer or marshalled.
        /// </summary>
        public int deviceNumber;
        public int locationID;
        public BOOL status;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StLocationStatusEvent
    {
        public int locationID;
        public int status;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StDialModTable
    {
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StGetAbsentMessageResult
    {
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StFunctionList
    {
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StScheduleList
    {
    }

    // ---- Structs of the requests ---------------------------------------------

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StScheduleInfo
    {
        /// <summary>
        /// Layout: scheduleNo at 0, startTime from 4 to 22, and functionName (65 chars) from 22 to
        /// 152. blendTime takes 4 bytes to 156, endTime runs from 156 to 174, and the struct pads
        /// to 176 for 4-byte alignment.
        /// </summary>
        public int scheduleNo;
        public StTimeInfo startTime;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string functionName;
        public bool blendTime;
        public StTimeInfo endTime;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StCAFunction
    {
        /// <summary>
        /// Most bl-prefixed bools sit right before the field with the same name minus the prefix;
        /// blUMMode precedes umPresenceNo instead. None of the bools has MarshalAs, so each takes 4
        /// bytes in the native layout, and an int after a 65-char string gets 2 pad bytes.
        /// </summary>
        public int locationNo;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string functionName;
        public int absentMsgType;
        public int communicationAvailability;
        public bool blabsentMessage;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string absentMessage;
        public bool blchangeForward;
        public bool changeForward;
        public bool blforBothCalls;
        public bool forBothCalls;
        public bool blforwardingTypeExt;
        public int forwardingTypeExt;
        public bool blforwardDnExt;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string forwardDnExt;
        public bool blforwardingTypeInt;
        public int forwardingTypeInt;
        public bool blforwardDnInt;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string forwardDnInt;
        public bool blfeatureNumberSet;
        public bool featureNumberSet;
        public bool blfeatureNumber;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string featureNumber;
        public bool blUMMode;
        public int umPresenceNo;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct ScheduleKeyword
    {
        /// <summary>
        /// 256 chars (512 bytes, up to 255 characters). Wrapping the text in its own struct lets it
        /// be embedded inline where it is used.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string Keyword;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StSetExchangeScheduleKeyword
    {
        /// <summary>
        /// priority at 0, blscheduleKeyword at 4, the 512-byte keyword from 8 to 520, then
        /// bllocationNo and locationNo, giving 528 bytes in total.
        /// </summary>
        public int priority;
        public bool blscheduleKeyword;
        public ScheduleKeyword scheduleKeyword;
        public bool bllocationNo;
        public int locationNo;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StSystemDataInfoWakeUp
    {
        /// <summary>
        /// hour and minute are 4 chars each, so at most 3 characters fit, which is enough for a
        /// value such as 07. bltime takes 4 bytes at 0, the two strings run from 4 to 20, and
        /// schedule ends the struct at 24 bytes.
        /// </summary>
        public bool bltime;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
        public string hour;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
        public string minute;
        public int schedule;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct StGetCAServerUserProfileResult
    {
        /// <summary>
        /// A large flat layout in which most values follow a bl-prefixed bool with the matching
        /// name. Every bool without MarshalAs takes 4 bytes, while the embedded presenceWindow
        /// keeps its own 1-byte flag. Text sizes are 17 chars for phoneOffice and password, 66 for
        /// the other phone fields and fax, 41 for the name parts, 129 for company, department and
        /// section, 257 for address, 33 for postalCode and 513 for email, URLs, memo and file
        /// names. Reordering or resizing any field shifts every later offset.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string phoneOffice;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string password;
        public bool blcontactName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 66)]
        public string contactName;
        public bool blfirstName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 41)]
        public string firstName;
        public bool bllastName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 41)]
        public string lastName;
        public bool blphoneMobile;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 66)]
        public string phoneMobile;
        public bool blphoneHome;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 66)]
        public string phoneHome;
        public bool blphoneSecretary;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 66)]
        public string phoneSecretary;
        public bool blemailAddress;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 513)]
        public string emailAddress;
        public bool blcompanyName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 129)]
        public string companyName;
        public bool bldepartment;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 129)]
        public string department;
        public bool blnwkDepartmentNo;
        public int nwkDepartmentNo;
        public bool blsection;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 129)]
        public string section;
        public bool bladdress;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)]
        public string address;
        public bool blpostalCode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string postalCode;
        public bool blfax;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 66)]
        public string fax;
        public bool blurl1st;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 513)]
        public string url1st;
        public bool blurl2nd;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 513)]
        public string url2nd;
        public bool blurl3rd;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 513)]
        public string url3rd;
        public bool blmemo;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 513)]
        public string memo;
        public bool blvmNo;
        public int vmNo;
        public bool blcaMode;
        public int caMode;
        public bool blcaStatus;
        public int caStatus;
        public bool bluserAdministrator;
        public int userAdministrator;
        public bool blchangeProfile;
        public int changeProfile;
        public bool blimageFileUseFlag;
        public bool imageFileUseFlag;
        public bool blimageFileName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 513)]
        public string imageFileName;
        public bool blringFileUseFlag;
        public bool ringFileUseFlag;
        public bool blringFileName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 513)]
        public string ringFileName;
        /// <summary>
        /// extensionArea has its own flag, but presenceWindow follows with none. CstaExtensionArea
        /// gathers the three extension-area values and the presence window into one managed value.
        /// </summary>
        public bool blextensionArea;
        public stCstaExtensionArea extensionArea;
        public stPresenceWindow presenceWindow;
        public bool blEmailToSMS;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 513)]
        public string EmailToSMS;
        /// <summary>
        /// The first two flags stand alone with no paired value, while blExchangeUserAccount pairs
        /// with the string after it.
        /// </summary>
        public bool blServerEnableExchangeScheduleIntegration;
        public bool blUserEnableExchangeScheduleIntegration;
        public bool blExchangeUserAccount;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 513)]
        public string ExchangeUserAccount;
    }

    // ---- Managed types ---------------------------------------------------------

    /// <summary>extension area of a CA server user profile</summary>
    public struct CstaExtensionArea
    {
        public short version;
        public short type;
        public short length;
        public stPresenceWindow presenceWindow;
    }

    /// <summary>memo of a missed call</summary>
    public struct CstaMemo
    {
    }

    /// <summary>LDAP server settings (sent as stCALdapinfo)</summary>
    public class LdapInfo
    {
        /// <summary>
        /// Same field order as stCALdapinfo, but the three flags are bool here and int there, so
        /// copying between them needs an explicit int for each flag. The strings have no length
        /// limit here; once copied, text past 511 characters (255 for password) does not fit.
        /// </summary>
        public int locationNo;
        public string ldapAddress;
        public string userName;
        public string password;
        public bool bladdField1;
        public string addField1;
        public bool bladdField2;
        public string addField2;
        public bool bladdField3;
        public string addField3;
    }
}
#pragma warning restore CS1591
#pragma warning restore CS0660
#pragma warning restore CS0661
#pragma warning restore CA1707
#pragma warning restore CA1069

/*
 * Exposes the native CSTA_API library to managed code through platform invoke. Each request is a
 * static extern that returns an int code, and results, linked replies and events come back through
 * the three delegate types registered by the SetXCallBack functions. Text arguments are marshalled
 * as UTF-16 string pointers, IP addresses as raw byte arrays, and enums and BOOL values are passed
 * by value. Several native setters take one record per call along with segment flags, so public
 * list wrappers convert each managed item to its native struct, send the items in order marking
 * the first or last one, and return the first non-zero code. The schedule wrapper instead always
 * sends ten records and fills empty slots with defaults.
 */
using System;
using System.Runtime.InteropServices;

namespace KXCstaAPI
{
    /// <summary>
    /// All methods are static. The class has no access modifier, so it is internal and only code in
    /// the same assembly can call these bindings.
    /// </summary>
    class CSTA_APIAdapter
    {
        /// <summary>
        /// If the native side stores this function pointer for later calls, the delegate instance
        /// must stay referenced from managed code for as long as callbacks can arrive. The
        /// marshalled thunk lives only as long as the delegate, so a collected delegate leaves the
        /// native side calling freed code.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern void SetResultCallBack(RESULTCALLBACK voidEvent);
        /// <summary>
        /// The same delegate-lifetime rule as the result callback applies here. The delegate has
        /// the requestID-plus-pointer shape of RESULTCALLBACK but carries a ReplyType instead of a
        /// ResultType.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern void SetLinkedReplyCallBack(LINKEDREPLYCALLBACK voidEvent);
        /// <summary>
        /// Event callbacks receive only an EventType and a data pointer, with no requestID, so this
        /// signature alone gives a handler nothing to link an event to a specific request.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern void SetEventCallBack(EVENTCALLBACK voidEvent);

        /// <summary>
        /// The ipAddress array is passed as a pointer to its first element with no length, so its
        /// size must match what the native function reads. The two strings become null-terminated
        /// UTF-16 pointers that are valid only for the duration of the call.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern int CALogin([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, [MarshalAs(UnmanagedType.LPWStr)] string password, int aptitle, [MarshalAs(UnmanagedType.LPArray)] byte[] ipAddress, int port, int requestID);
        /// <summary>
        /// This login variant takes the same number, password, aptitle, address and port arguments
        /// as CALogin, plus a version string, a sessionID and an asscID.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern int CAServerLogin([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, [MarshalAs(UnmanagedType.LPWStr)] string password, int aptitle, [MarshalAs(UnmanagedType.LPArray)] byte[] ipAddress, int port, [MarshalAs(UnmanagedType.LPWStr)] string versionNo, int sessionID, int requestID, int asscId);
        /// <summary>
        /// The declaration has no out, ref or buffer parameter, so the int status is the only thing
        /// this call itself hands back. The same holds for every Get declaration shaped like it.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern int GetSystemInformation(int requestID);
        /// <summary>
        /// Both requestID and asscID are plain ints copied by value, and this layer does no
        /// checking on either.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern int GetCALoginState([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetTimeService(int tenantNo, int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int StartCAMonitor([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, int requestID, int asscID);
        /// <summary>
        /// StartMonitor takes no asscID, unlike StartCAMonitor above. Otherwise the two have the
        /// same number-plus-requestID shape.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern int StartMonitor([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, int requestID);

        /// <summary>
        /// CallID is a string here, as it is elsewhere in this class, so it is marshalled as a
        /// UTF-16 pointer just like the dial numbers.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern int DialDigits([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, [MarshalAs(UnmanagedType.LPWStr)] string CallID, [MarshalAs(UnmanagedType.LPWStr)] string diallNumber, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int AnswerCall([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, [MarshalAs(UnmanagedType.LPWStr)] string CallID, int requestID);
        /// <summary>
        /// clrdeviceID is an int passed alongside the string clrCallNumber, and both are sent as
        /// given.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern int ClearConnection([MarshalAs(UnmanagedType.LPWStr)] string clrCallNumber, int clrdeviceID, [MarshalAs(UnmanagedType.LPWStr)] string CallID, int requestID);
        /// <summary>
        /// The four strings are marshalled in declaration order. Under default string marshalling a
        /// null string arrives as a null pointer, for example an unused followMeNumber or reserve.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern int MakeCall([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, [MarshalAs(UnmanagedType.LPWStr)] string calledNumber, [MarshalAs(UnmanagedType.LPWStr)] string followMeNumber, [MarshalAs(UnmanagedType.LPWStr)] string reserve, int requestID);
        /// <summary>
        /// SetMakeCall takes an extra CallID right after orgCallNumber. P/Invoke binds arguments by
        /// position, not by name, so this order must match the native export exactly.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern int SetMakeCall([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, [MarshalAs(UnmanagedType.LPWStr)] string CallID, [MarshalAs(UnmanagedType.LPWStr)] string calledNumber, [MarshalAs(UnmanagedType.LPWStr)] string followMeNumber, [MarshalAs(UnmanagedType.LPWStr)] string reserve, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetSystemID(int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetFeatureList(int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetTrunkGroupList(int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetTrunkGroupMember(int trunkGroupNo, int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetExtensionGroupList(int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetExtensionGroupMember(int extGroupNo, int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetIncomingGroupList(int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetIncomingGroupMember(int incomingGroupDevNo, int requestID, int asscID);

        /// <summary>
        /// CALogout takes a requestID, whereas CAAbort below takes only asscID and carries no
        /// requestID at all.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern int CALogout(int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int CAAbort(int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int CallBack([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, [MarshalAs(UnmanagedType.LPWStr)] string CallID, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int CallWaiting([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, [MarshalAs(UnmanagedType.LPWStr)] string CallID, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int DNDOverride([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, [MarshalAs(UnmanagedType.LPWStr)] string CallID, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetVMGroupList(int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetVMGroupMember([MarshalAs(UnmanagedType.LPWStr)] string vmGroupDialNo, int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetDoorphoneList(int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetExternalSensorList(int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetSVMList(int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetAbsentMessage([MarshalAs(UnmanagedType.LPWStr)] string devCallNumber, int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetFwdDnd([MarshalAs(UnmanagedType.LPWStr)] string devCallNumber, int requestID, int asscID);
        /// <summary>
        /// startSerialNo and getNumber are passed through unchanged, with no range check in this
        /// layer.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern int GetSystemSpeedDial(int startSerialNo, int getNumber, int requestID);
        /// <summary>
        /// The address is marshalled the same way as in CALogin: a pointer to the byte array with
        /// no length attached.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern int SetCAIPAddress([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, [MarshalAs(UnmanagedType.LPArray)] byte[] ipAddress, int port, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetBroadcastGroupList(int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetBroadcastGroupMember(int broadcastGroupNo, int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetMessageWaiting([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetICDGroupLoginLogoutState([MarshalAs(UnmanagedType.LPWStr)] string icdGroupDialNumber, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetSupervisorReport([MarshalAs(UnmanagedType.LPWStr)] string icdGroupDialNumber, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetExtDevData([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetParkDevice(int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int LeaveMessageWaiting([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, [MarshalAs(UnmanagedType.LPWStr)] string CallID, int requestID);

        [DllImport("CSTA_API.dll")]
        public static extern int ChangeLoginPassword([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, [MarshalAs(UnmanagedType.LPWStr)] string oldPassword, [MarshalAs(UnmanagedType.LPWStr)] string newPassword, int requestID);
        /// <summary>
        /// CharacterType is marshalled as its underlying integer value. umPresenceNo comes after
        /// requestID here, unlike most calls where requestID is last.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern int SetAbsentMessage([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, CharacterType characterType, [MarshalAs(UnmanagedType.LPWStr)] string absentMessage, int requestID, int umPresenceNo);
        /// <summary>
        /// The internal and external forward settings each take a type enum, a dialling number and
        /// a BOOL, in that order. All eight positions must line up with the native export.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern int SetFwdDnd([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, IntFwdDNDType intFwdType, [MarshalAs(UnmanagedType.LPWStr)] string intFwdDiallingNumber, BOOL intActivateFwd, ExtFwdDNDType extFwdType, [MarshalAs(UnmanagedType.LPWStr)] string extFwdDiallingNumber, BOOL extActivateFwd, int requestID);
        /// <summary>
        /// This uses the same CharacterType enum as SetAbsentMessage, marshalled as its integer
        /// value.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern int SetSystemSpeedDial([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, int serialNumber, [MarshalAs(UnmanagedType.LPWStr)] string registeredDigits, CharacterType characterType, [MarshalAs(UnmanagedType.LPWStr)] string speedDialName, int requestID);

        [DllImport("CSTA_API.dll")]
        public static extern int CallPickup([MarshalAs(UnmanagedType.LPWStr)] string pickedUpCallNo, [MarshalAs(UnmanagedType.LPWStr)] string CallID, [MarshalAs(UnmanagedType.LPWStr)] string requestingCallNo, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetCallInfo([MarshalAs(UnmanagedType.LPWStr)] string devCallNumber, int requestID, int asscID);
        /// <summary>
        /// PrepareTransfer takes a single number/CallID pair plus the consulted device.
        /// TransferCall below takes two pairs, the held pair first and then the active pair.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern int PrepareTransfer([MarshalAs(UnmanagedType.LPWStr)] string existingCallNo, [MarshalAs(UnmanagedType.LPWStr)] string CallID, [MarshalAs(UnmanagedType.LPWStr)] string devCallNumber, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int TransferCall([MarshalAs(UnmanagedType.LPWStr)] string heldCallNo, [MarshalAs(UnmanagedType.LPWStr)] string heldCallID, [MarshalAs(UnmanagedType.LPWStr)] string activeCallNo, [MarshalAs(UnmanagedType.LPWStr)] string activeCallID, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int HoldCall([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, [MarshalAs(UnmanagedType.LPWStr)] string CallID, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int PrepareConference([MarshalAs(UnmanagedType.LPWStr)] string existingCallNo, [MarshalAs(UnmanagedType.LPWStr)] string CallID, [MarshalAs(UnmanagedType.LPWStr)] string consultedDevCallNo, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int ConferenceCall([MarshalAs(UnmanagedType.LPWStr)] string heldCallNo, [MarshalAs(UnmanagedType.LPWStr)] string heldCallID, [MarshalAs(UnmanagedType.LPWStr)] string activeCallNo, [MarshalAs(UnmanagedType.LPWStr)] string activeCallID, int requestID);
        /// <summary>
        /// parkToDeviceNo is an int, unlike the string call numbers, and is passed unchanged.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern int ParkCall([MarshalAs(UnmanagedType.LPWStr)] string parkingCallNo, [MarshalAs(UnmanagedType.LPWStr)] string parkingCallID, int parkToDeviceNo, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int TransferToVM([MarshalAs(UnmanagedType.LPWStr)] string existingCallNo, [MarshalAs(UnmanagedType.LPWStr)] string CallID, [MarshalAs(UnmanagedType.LPWStr)] string consultedDevCallNo, [MarshalAs(UnmanagedType.LPWStr)] string MailBoxNo, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int TwoWayRec([MarshalAs(UnmanagedType.LPWStr)] string connectionCallNo, [MarshalAs(UnmanagedType.LPWStr)] string CallID, [MarshalAs(UnmanagedType.LPWStr)] string vmGroupExtNo, int requestID);
        /// <summary>
        /// connectionDevNo is an int and sendCharacter is a UTF-16 string. They sit on either side
        /// of CallID, so swapping arguments would still compile but send wrong values.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern int SendDTMF([MarshalAs(UnmanagedType.LPWStr)] string connectionCallNo, int connectionDevNo, [MarshalAs(UnmanagedType.LPWStr)] string CallID, [MarshalAs(UnmanagedType.LPWStr)] string sendCharacter, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int SendFlash([MarshalAs(UnmanagedType.LPWStr)] string connectionCallNo, [MarshalAs(UnmanagedType.LPWStr)] string CallID, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int SplitCall([MarshalAs(UnmanagedType.LPWStr)] string heldCallNo, [MarshalAs(UnmanagedType.LPWStr)] string heldCallID, [MarshalAs(UnmanagedType.LPWStr)] string activeCallNo, [MarshalAs(UnmanagedType.LPWStr)] string activeCallID, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int RetrieveCall([MarshalAs(UnmanagedType.LPWStr)] string retrievedCallNo, [MarshalAs(UnmanagedType.LPWStr)] string retrievedCallID, int requestID);
        /// <summary>
        /// The parked device is passed as an int, the requesting party as a string, and requestID
        /// is last.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern int ParkRetrieve(int pickedUpDevNo, [MarshalAs(UnmanagedType.LPWStr)] string pickedUpCallID, [MarshalAs(UnmanagedType.LPWStr)] string requestingCallNo, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int DoorOpen([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, [MarshalAs(UnmanagedType.LPWStr)] string CallID, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int TollChange([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, [MarshalAs(UnmanagedType.LPWStr)] string CallID, int tollLevel, int requestID);
        /// <summary>
        /// TimeServiceMode is marshalled as its underlying integer.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern int SetTimeService(int tenantNo, TimeServiceMode mode, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetCAIPAddress([MarshalAs(UnmanagedType.LPWStr)] string targetCallNo, int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int DeleteMessageWaiting([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, [MarshalAs(UnmanagedType.LPWStr)] string targetCallNumber, int requestID);
        /// <summary>
        /// The BOOL flg argument sits between the destination number and CallID, and it is passed
        /// by value like the other BOOL arguments in this class.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern int RedirectCall([MarshalAs(UnmanagedType.LPWStr)] string divertedCallNo, [MarshalAs(UnmanagedType.LPWStr)] string destinationNumber, BOOL flg, [MarshalAs(UnmanagedType.LPWStr)] string CallID, int requestID);
        /// <summary>
        /// ListenIn, BusyOverride and TakeOver share one argument layout: the own number, a BOOL,
        /// the target number and a CallID string, then requestID.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern int ListenIn([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, BOOL flg, [MarshalAs(UnmanagedType.LPWStr)] string tergetCallNumber, [MarshalAs(UnmanagedType.LPWStr)] string failedCallID, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int BusyOverride([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, BOOL flg, [MarshalAs(UnmanagedType.LPWStr)] string tergetCallNumber, [MarshalAs(UnmanagedType.LPWStr)] string failedCallID, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int TakeOver([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, BOOL flg, [MarshalAs(UnmanagedType.LPWStr)] string tergetCallNumber, [MarshalAs(UnmanagedType.LPWStr)] string failedCallID, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetAgentLoginStatus([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int ICDGroupLogin([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, [MarshalAs(UnmanagedType.LPWStr)] string icdGroupDialNumber, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int ICDGroupLogout([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, [MarshalAs(UnmanagedType.LPWStr)] string icdGroupDialNumber, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetCAEnabledICDGroupList([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int StartMonitorICDGroup([MarshalAs(UnmanagedType.LPWStr)] string icdGroupDialNumber, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int StopMonitorICDGroup([MarshalAs(UnmanagedType.LPWStr)] string icdGroupDialNumber, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int ResetReportICDGroup([MarshalAs(UnmanagedType.LPWStr)] string icdGroupDialNumber, int requestID);

        /// <summary>
        /// button is an int code that is passed through unchanged.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern int ButtonPress([MarshalAs(UnmanagedType.LPWStr)] string buttonPressExtNo, int button, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetPagingGroup(int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetExternalPager(int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int SetWrapUp([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, [MarshalAs(UnmanagedType.LPWStr)] string icdGroupDialNumber, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int CancelWrapUp([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, [MarshalAs(UnmanagedType.LPWStr)] string icdGroupDialNumber, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetCAServerUserProfile([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, int extAreaType, int requestID, int asscID);
        /// <summary>
        /// Passing the struct by ref gives the native code a pointer to it. By default for ref
        /// parameters, the marshaller copies any changes back into userProfile after the call. The
        /// struct type is the same one used for profile results.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern int SetCAServerUserProfile([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, ref StGetCAServerUserProfileResult userProfile, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int CAServerVerifyLogin([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, [MarshalAs(UnmanagedType.LPArray)] byte[] ipAddress, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetCAServerComContactList(int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetCAServerNetworkDept(int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetCAServerFunctionList([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetCAServerMissedCall([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetCAServerScheduleList([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetCAServerOtherCAServersInfo(int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetCAServerDialModification(int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetCAServerFunctionName([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetCAServerGroupSupervisor([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, int requestID, int asscID);
        /// <summary>
        /// This is private; callers use the list overload below. lastSegment uses default P/Invoke
        /// bool marshalling, which is a 4-byte Win32 BOOL.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        static extern int SetCAServerFunctionList([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, ref StCAFunction functionList, bool lastSegment, int requestID);

        /// <summary>
        /// Sends functionList to the native setter one item per call, in list order. Every call
        /// passes lastSegment false except the final one. For example, three items whose calls
        /// return 0, 5, 7 are flagged false, false, true, and the method returns 5. An empty list
        /// makes no native call, returns 0 and never sends a segment with lastSegment true. A null
        /// list throws at the Count read.
        /// </summary>
        public static int SetCAServerFunctionList(string orgCallNumber, System.Collections.Generic.List<CAFunction> functionList, int requestID)
        {
            // Stays 0 until the first non-zero code arrives and then keeps that code. Later calls
            // still run after a failure, but their codes are dropped.
            int firstFailure = 0;
            int index = 0;
            int count = functionList.Count;
            // lastSegment is only ever set to true, on the iteration where index reaches count.
            bool lastSegment = false;

            foreach (CAFunction func in functionList)
            {
                index++;
                // A new struct is built on every iteration, so no field from the previous function
                // carries into this one.
                StCAFunction funcInfo = new StCAFunction();
                funcInfo.absentMessage = func.absentMessage;
                funcInfo.absentMsgType = func.absentMsgType;
                funcInfo.blabsentMessage = func.blabsentMessage;
                funcInfo.blchangeForward = func.blchangeForward;
                funcInfo.blfeatureNumber = func.blfeatureNumber;
                funcInfo.blfeatureNumberSet = func.blfeatureNumberSet;
                funcInfo.blforBothCalls = func.blforBothCalls;
                funcInfo.blforwardDnExt = func.blforwardDnExt;
                funcInfo.blforwardDnInt = func.blforwardDnInt;
                funcInfo.blforwardingTypeExt = func.blforwardingTypeExt;
                funcInfo.blforwardingTypeInt = func.blforwardingTypeInt;
                funcInfo.changeForward = func.changeForward;

                // Packs five booleans into bits 0x08 through 0x80. Bits 0x01 to 0x04 are never set
                // here, so the value is a multiple of 8 from 0 to 0xF8. For example, chat and
                // office available gives 0x08 | 0x80 = 0x88, which is 136.
                int availableFlag = 0;
                if (func.blChatAvailable)
                {
                    availableFlag |= 0x08; // ChatAvailable
                }
                if (func.blPSecretaryAvailable)
                {
                    availableFlag |= 0x10; // PSecretaryAvailable
                }
                if (func.blPHomeAvailable)
                {
                    availableFlag |= 0x20; // PHomeAvailable
                }
                if (func.blPMobileAvailable)
                {
                    availableFlag |= 0x40; // PMobileAvailable
                }
                if (func.blPOfficeAvailable)
                {
                    availableFlag |= 0x80; // POfficeAvailable
                }
                funcInfo.communicationAvailability = availableFlag;

                funcInfo.featureNumber = func.featureNumber;
                funcInfo.featureNumberSet = func.featureNumberSet;
                funcInfo.forBothCalls = func.forBothCalls;
                funcInfo.forwardDnExt = func.forwardDnExt;
                funcInfo.forwardDnInt = func.forwardDnInt;
                funcInfo.forwardingTypeExt = func.forwardingTypeExt;
                funcInfo.forwardingTypeInt = func.forwardingTypeInt;
                funcInfo.functionName = func.functionName;
                funcInfo.locationNo = func.locationNo;
                funcInfo.blUMMode = func.blUMMode;
                funcInfo.umPresenceNo = func.umPresenceNo;

                // count was read before the loop, so index equals count only on the final item.
                // For a one-item list, the first call is also the last.
                if (count == index)
                {
                    lastSegment = true;
                }

                // Overload resolution picks the private native binding because the second argument
                // is a ref StCAFunction rather than a list.
                int ret = SetCAServerFunctionList(orgCallNumber, ref funcInfo, lastSegment, requestID);
                if (firstFailure == 0)
                {
                    firstFailure = ret;
                }
            }
            return firstFailure;
        }

        [DllImport("CSTA_API.dll")]
        public static extern int GetUMGroupList(int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetUMGroupMember([MarshalAs(UnmanagedType.LPWStr)] string umGroupDialNo, int requestID, int asscID);

        /// <summary>
        /// Binds the Windows RtlMoveMemory routine with a StFunctionList array as the source
        /// argument. cb is a byte count and must not exceed the array's marshalled size.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory")]
        static extern void RtlMoveMemory(IntPtr dest, [Out] StFunctionList[] src, uint cb);

        /// <summary>
        /// This is private and takes one schedule record by ref. Unlike the other per-record
        /// setters here, it has no segment flag; the blendFunctionName and endFunctionName values
        /// are repeated on every call instead.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        static extern int SetCAServerScheduleList([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, bool blendFunctionName,
                                                    [MarshalAs(UnmanagedType.LPWStr)] string endFunctionName, int requestID,
                                                    ref StScheduleInfo functionList);

        /// <summary>
        /// Always sends exactly ten schedule records, whatever the list length. It first validates
        /// the dates, then makes ten native calls, filling slots past the end of the list with
        /// defaults. For example, with two entries, calls 1 and 2 carry those entries and calls 3
        /// to 10 carry scheduleNo 3 to 10, blendTime true, an empty name and default times. Entries
        /// beyond the tenth are neither checked nor sent. Returns -1 for a bad date, otherwise the
        /// first non-zero native code, or 0.
        /// </summary>
        public static int StCAServerScheduleList(string orgCallNumber, System.Collections.Generic.List<ServerScheduleList> scheduleList, bool blendFunctionName, string endFunctionName, int requestID)
        {
            int firstFailure = 0;
            StScheduleInfo scheduleinfo;
            // The default time sets every clock field to zero, utc to 1, and day, month and year
            // to 1, which satisfies the same lower-bound check applied to caller entries.
            StTimeInfo defalutTime = new StTimeInfo();
            defalutTime.second = defalutTime.hour = defalutTime.millisec = defalutTime.mindiff = defalutTime.minute = 0;
            defalutTime.utc = 1;
            defalutTime.day = defalutTime.month = 1;
            defalutTime.year = 1;

            // Validation covers exactly the first ten entries that are later sent, and it runs
            // before any native call, so one bad date stops the whole batch with nothing sent.
            for (int i = 0; i < scheduleList.Count && i < 10; i++)
            {
                // Only lower bounds are checked: a day, month or year below 1 in either the start
                // or end time fails. Upper bounds, clock fields and start-before-end order are not
                // tested here.
                if ((scheduleList[i].startTime.day < 1) || (scheduleList[i].startTime.month < 1) || (scheduleList[i].startTime.year < 1) ||
                    (scheduleList[i].endTime.day < 1) || (scheduleList[i].endTime.month < 1) || (scheduleList[i].endTime.year < 1))
                {
                    // This -1 is produced by the wrapper itself, not by the native library, and no
                    // native call has been made when it is returned.
                    return -1;
                }
            }

            // Ten calls are always made, one per slot; a list shorter than ten still produces ten
            // native calls.
            for (int i = 0; i < 10; i++)
            {
                // Every field of scheduleinfo is assigned at the top of each pass. C# requires
                // this before an uninitialised local struct can be passed by ref.
                scheduleinfo.startTime = defalutTime;
                scheduleinfo.blendTime = true;
                scheduleinfo.endTime = defalutTime;
                // Padded slots are numbered i + 1, giving 1 to 10. A caller entry replaces this
                // with its own scheduleNo, which is not compared with the padded numbers, so two
                // caller entries numbered 5 and 6 would be followed by padded slots 3 to 10.
                scheduleinfo.scheduleNo = i + 1;
                scheduleinfo.functionName = string.Empty;

                if (i < scheduleList.Count)
                {
                    scheduleinfo.blendTime = scheduleList[i].blendTime;
                    scheduleinfo.functionName = scheduleList[i].functionName;
                    scheduleinfo.scheduleNo = scheduleList[i].scheduleNo;

                    // Each clock field is copied separately. utc is not among them, so it is never
                    // taken from the caller and stays the 1 written to the default time.
                    scheduleinfo.startTime.day = scheduleList[i].startTime.day;
                    scheduleinfo.startTime.hour = scheduleList[i].startTime.hour;
                    scheduleinfo.startTime.millisec = scheduleList[i].startTime.millisec;
                    scheduleinfo.startTime.mindiff = scheduleList[i].startTime.mindiff;
                    scheduleinfo.startTime.minute = scheduleList[i].startTime.minute;
                    scheduleinfo.startTime.month = scheduleList[i].startTime.month;
                    scheduleinfo.startTime.second = scheduleList[i].startTime.second;
                    scheduleinfo.startTime.year = scheduleList[i].startTime.year;

                    scheduleinfo.endTime.day = scheduleList[i].endTime.day;
                    scheduleinfo.endTime.hour = scheduleList[i].endTime.hour;
                    scheduleinfo.endTime.millisec = scheduleList[i].endTime.millisec;
                    scheduleinfo.endTime.mindiff = scheduleList[i].endTime.mindiff;
                    scheduleinfo.endTime.minute = scheduleList[i].endTime.minute;
                    scheduleinfo.endTime.month = scheduleList[i].endTime.month;
                    scheduleinfo.endTime.second = scheduleList[i].endTime.second;
                    scheduleinfo.endTime.year = scheduleList[i].endTime.year;
                }

                // blendFunctionName, endFunctionName and requestID are the same on all ten calls;
                // only the record changes.
                int ret = SetCAServerScheduleList(orgCallNumber, blendFunctionName, endFunctionName, requestID, ref scheduleinfo);
                // Same rule as the other batch wrappers: the first non-zero code is kept, and
                // later calls still run.
                if (firstFailure == 0)
                {
                    firstFailure = ret;
                }
            }
            return firstFailure;
        }

        /// <summary>
        /// A second RtlMoveMemory binding, this time for StScheduleList arrays, with the same
        /// byte-count rule.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory")]
        static extern void RtlMoveMemory(IntPtr dest, [Out] StScheduleList[] src, uint cb);

        [DllImport("CSTA_API.dll")]
        public static extern int GetCAServerDataRevision([MarshalAs(UnmanagedType.LPWStr)] string extension, int type, int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetCAServerSystemAlarm(int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetCAServerVMInfo(int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int SetCAServerWebLogonSecurity([MarshalAs(UnmanagedType.LPWStr)] string oldPassword, [MarshalAs(UnmanagedType.LPWStr)] string newPassword, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetCAServerWebLogonSecurity(int requestID, int asscID);

        [DllImport("CSTA_API.dll")]
        public static extern int GetSystemDataInfoWakeUp([MarshalAs(UnmanagedType.LPWStr)] string devCallNumber, int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetSystemDataInfoCallLockLog([MarshalAs(UnmanagedType.LPWStr)] string devCallNumber, int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetSystemDataInfoRemoteLock([MarshalAs(UnmanagedType.LPWStr)] string devCallNumber, int requestID, int asscID);
        /// <summary>
        /// The wake-up struct is passed by ref, so under default ref marshalling any change the
        /// native side makes is copied back into objWakeup.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern int SetSystemDataInfoWakeUp([MarshalAs(UnmanagedType.LPWStr)] string devCallNumber, ref StSystemDataInfoWakeUp objWakeup, int requestID);

        [DllImport("CSTA_API.dll")]
        public static extern int SetSystemDataInfoRemoteLock([MarshalAs(UnmanagedType.LPWStr)] string devCallNumber, int iLock, int requestID);

        [DllImport("CSTA_API.dll")]
        public static extern int SetSystemDataPasswordClear([MarshalAs(UnmanagedType.LPWStr)] string devCallNumber, int requestID);

        [DllImport("CSTA_API.dll")]
        public static extern int SetCAServerFunctionName([MarshalAs(UnmanagedType.LPWStr)] string devCallNumber, [MarshalAs(UnmanagedType.LPWStr)] string functionName, int locationNo, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetSystemSpeedDialWithTenantNo(int startSerialNo, int getNumber, int tenantNo, int requestID);

        /// <summary>
        /// callMonitorEvent is an int passed unchanged. Unlike StartMonitor, this call takes no
        /// device number.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern int StartDeviceMonitor(int callMonitorEvent, int requestID);

        [DllImport("CSTA_API.dll")]
        public static extern int CallBackInvoke([MarshalAs(UnmanagedType.LPWStr)] string reqDev, [MarshalAs(UnmanagedType.LPWStr)] string trgDev, int cbid, int requestID);
        [DllImport("CSTA_API.dll")]
        public static extern int SetCAServerGroupSupervisor([MarshalAs(UnmanagedType.LPWStr)] string extNo, [MarshalAs(UnmanagedType.LPWStr)] string memberlist, [MarshalAs(UnmanagedType.LPWStr)] string reserve, int requestID);

        [DllImport("CSTA_API.dll")]
        public static extern int GetCAServerLdapInfo([MarshalAs(UnmanagedType.LPWStr)] string devCallNumber, int requestID, int asscID);

        /// <summary>
        /// This is private and sends one LDAP record per call with a lastSegment flag, which is
        /// marshalled as a 4-byte Win32 BOOL.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        static extern int SetCAServerLdapInfo([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, ref stCALdapinfo LdapInfomation, bool lastSegment, int requestID);

        /// <summary>
        /// Batches the same way as SetCAServerFunctionList: one native call per LdapInfo in order,
        /// lastSegment true only on the last call, and the first non-zero code returned. An empty
        /// list makes no call and returns 0.
        /// </summary>
        public static int SetCAServerLdapInfoList(string orgCallNumber, System.Collections.Generic.List<LdapInfo> LdapInfoList, int requestID)
        {
            int firstFailure = 0;
            int index = 0;
            bool lastSegment = false;

            foreach (LdapInfo Ldap in LdapInfoList)
            {
                index++;

                stCALdapinfo stldapInfo = new stCALdapinfo();

                stldapInfo.locationNo = Ldap.locationNo;
                stldapInfo.userName = Ldap.userName;
                stldapInfo.ldapAddress = Ldap.ldapAddress;
                stldapInfo.password = Ldap.password;

                // The native struct stores these flags as ints. They are cleared to 0 and set to 1
                // only when the managed bool is true, so each always ends up as 0 or 1.
                stldapInfo.bladdField1 = 0;
                stldapInfo.bladdField2 = 0;
                stldapInfo.bladdField3 = 0;

                if (Ldap.bladdField1 == true)
                {
                    stldapInfo.bladdField1 = 1; // AdField1
                }
                // The field text is copied whether or not its flag is set, so the flag, not an
                // empty value, marks whether the field is in use.
                stldapInfo.addField1 = Ldap.addField1;

                if (Ldap.bladdField2 == true)
                {
                    stldapInfo.bladdField2 = 1; //AdField2
                }
                stldapInfo.addField2 = Ldap.addField2;

                if (Ldap.bladdField3 == true)
                {
                    stldapInfo.bladdField3 = 1; // AdField3
                }
                stldapInfo.addField3 = Ldap.addField3;

                // Count is read on every iteration rather than cached. It cannot change mid-loop,
                // because modifying the list during foreach throws.
                if (index == LdapInfoList.Count)
                {
                    lastSegment = true;
                }

                int ret = SetCAServerLdapInfo(orgCallNumber, ref stldapInfo, lastSegment, requestID);
                if (firstFailure == 0)
                {
                    firstFailure = ret;
                }
            }
            return firstFailure;
        }

        [DllImport("CSTA_API.dll")]
        public static extern int GetAllTenantSpeedDialRevision(int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetOutsideLineStatus(int requestID, int asscID);
        /// <summary>
        /// The bool is marshalled as a 4-byte Win32 BOOL. The function returns nothing, so there is
        /// no status code to check.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern void SetExtraTimeOut(bool bIsExtraTimeOut);

        [DllImport("CSTA_API.dll")]
        public static extern int GetCOSManagerSetting([MarshalAs(UnmanagedType.LPWStr)] string pbxIP, int pcmcPort, [MarshalAs(UnmanagedType.LPWStr)] string pcmcPassword, int cosNum, int iPBXModal, int requestID);

        [DllImport("CSTA_API.dll")]
        public static extern int GetSystemDataInfoCOS([MarshalAs(UnmanagedType.LPWStr)] string devCallNumber, int requestID, int asscID);
        [DllImport("CSTA_API.dll")]
        public static extern int GetCOSInfo(int cosSettingID, int requestID, int asscID);

        /// <summary>
        /// StopMonitor takes only a requestID, with no device number, unlike StartMonitor.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern int StopMonitor(int requestID);

        /// <summary>
        /// In the conference-group calls requestID comes first, the reverse of most earlier
        /// declarations; swapping it with an int argument would compile but send the wrong values.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern int StartConfGroupMonitorReq(int requestID, [MarshalAs(UnmanagedType.LPWStr)] string deviceNumber);

        [DllImport("CSTA_API.dll")]
        public static extern int StopConfGroupMonitorReq(int requestID, [MarshalAs(UnmanagedType.LPWStr)] string deviceNumber);

        [DllImport("CSTA_API.dll")]
        public static extern int GetConfGroupCallModeReq(int requestID);

        [DllImport("CSTA_API.dll")]
        public static extern int GetConfGroupReq(int requestID, int GroupNo);

        [DllImport("CSTA_API.dll")]
        public static extern int GetConfGroupMembersReq(int requestID, int GroupNo);

        [DllImport("CSTA_API.dll")]
        public static extern int GetConfGroupAttendeesReq(int requestID, int GroupNo);

        [DllImport("CSTA_API.dll")]
        public static extern int SetConfGroupNameReq(int requestID, [MarshalAs(UnmanagedType.LPWStr)] string lockdeviceNumber, int GroupNo, [MarshalAs(UnmanagedType.LPWStr)] string GroupName);

        [DllImport("CSTA_API.dll")]
        public static extern int SetConfGroupMemberReq(int requestID, [MarshalAs(UnmanagedType.LPWStr)] string lockdeviceNumber, int GroupNo, int LocationNo, [MarshalAs(UnmanagedType.LPWStr)] string deviceNumber);

        /// <summary>
        /// This is private. Two flags mark the first and last record of a batch, so a one-record
        /// batch sends both as true.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        static extern int SetConfGroupFunctionList(int requestID, [MarshalAs(UnmanagedType.LPWStr)] string lockdeviceNumber, ref stConfGroupFunction ConfGroupFunction,
                                                                                                                    bool firstSegment,
                                                                                                                    bool lastSegment);

        /// <summary>
        /// Sends each ConfGroupFunction in order. The first call has firstSegment true, the last
        /// has lastSegment true, and calls in between have both false. For example, three items
        /// produce (true, false), (false, false), (false, true), and one item produces (true,
        /// true). An empty list makes no call and returns 0. Otherwise the first non-zero code is
        /// returned.
        /// </summary>
        public static int SetConfGroupFunctionList(int requestID, string lockDeviceNumber, System.Collections.Generic.List<ConfGroupFunction> ConfGroupFuncList)
        {
            int firstFailure = 0;
            int index = 0;
            bool lastSegment = false;
            bool firstSegment = true;

            foreach (ConfGroupFunction ConfGroupFunction in ConfGroupFuncList)
            {
                index++;

                stConfGroupFunction stConfGroupFunction = new stConfGroupFunction();

                // GroupType is cast to its integer value because the native struct field is an
                // int.
                stConfGroupFunction.GroupType = (int)ConfGroupFunction.GroupType;
                stConfGroupFunction.GroupNo = ConfGroupFunction.GroupNo;
                stConfGroupFunction.GroupName = ConfGroupFunction.GroupName;
                stConfGroupFunction.LocationNo = ConfGroupFunction.LocationNo;
                stConfGroupFunction.DialingNumber = ConfGroupFunction.DialingNumber;
                
                if (index == ConfGroupFuncList.Count)
                {
                    lastSegment = true;
                }

                int ret = SetConfGroupFunctionList(requestID, lockDeviceNumber, ref stConfGroupFunction, firstSegment, lastSegment);
                if (firstFailure == 0)
                {
                    firstFailure = ret;
                }
                // Cleared after the first call, so only one call per batch ever carries
                // firstSegment true.
                firstSegment = false;
            }

            return firstFailure;
        }

        /// <summary>
        /// Takes no arguments and returns nothing, so this call gives back no status.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern void CancelSetConfGroupFunctionList();

        /// <summary>
        /// requestID comes first. confGroupNo and status are ints, and callID is a UTF-16 string.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern int SetConfGroupFlowStatus(int requestID, int confGroupNo, [MarshalAs(UnmanagedType.LPWStr)] string callID, int status);

        [DllImport("CSTA_API.dll")]
        public static extern int GetSystemDataInfoCOSSetting(int requestID, int asscID);

        [DllImport("CSTA_API.dll")]
        public static extern int GetSystemDataInfoCentralizedVM(int requestID, int asscID);

        [DllImport("CSTA_API.dll")]
        public static extern int GetSystemDataInfoPBXNumber(int requestID, int asscID);

        [DllImport("CSTA_API.dll")]
        public static extern int GetCAServerLicenseInfo(int requestID, int asscID);

        [DllImport("CSTA_API.dll")]
        public static extern int GetCAServerID(int requestID, int asscID);

        [DllImport("CSTA_API.dll")]
        public static extern int GetCAServerVersion(int requestID, int asscID);

        /// <summary>
        /// This is private and sends one target device number per call, with first and last flags
        /// like SetConfGroupFunctionList.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        static extern int SetSystemDataPasswordClearList(int requestID, [MarshalAs(UnmanagedType.LPWStr)] string lockdeviceNumber, [MarshalAs(UnmanagedType.LPWStr)] string targetDeviceNumber,
                                                                                                                    bool firstSegment,
                                                                                                                    bool lastSegment);

        /// <summary>
        /// Sends each target number in order, with firstSegment true only on the first call and
        /// lastSegment true only on the last. It returns the first non-zero code, or 0 for an empty
        /// list. For example, two targets produce (true, false) then (false, true). A null entry in
        /// the list reaches the native side as a null pointer.
        /// </summary>
        public static int SetSystemDataPasswordClearList(int requestID, string lockDeviceNumber, System.Collections.Generic.List<string> targetDeviceNumber)
        {
            int firstFailure = 0;
            int index = 0;
            bool lastSegment = false;
            bool firstSegment = true;
            // The count is cached before the loop so that the final item can be recognised by
            // index.
            int nCount = targetDeviceNumber.Count;

            foreach (string strTargetDeviceNumber in targetDeviceNumber)
            {
                index++;

                if (index == nCount)
                {
                    lastSegment = true;
                }

                int ret = SetSystemDataPasswordClearList(requestID, lockDeviceNumber, strTargetDeviceNumber, firstSegment, lastSegment);
                if (firstFailure == 0)
                {
                    firstFailure = ret;
                }
                firstSegment = false;
            }

            return firstFailure;
        }

        [DllImport("CSTA_API.dll")]
        public static extern int GetSystemDataInfoSxdpMaster([MarshalAs(UnmanagedType.LPWStr)] string ext, int requestID, int asscID);

        [DllImport("CSTA_API.dll")]
        public static extern int GetDeviceLocation([MarshalAs(UnmanagedType.LPWStr)] string ext, int requestID, int asscID);

        [DllImport("CSTA_API.dll")]
        public static extern int GetNetworkInterfaceDeviceList(int requestID, int asscID);

        [DllImport("CSTA_API.dll")]
        public static extern int GetExchangeScheduleKeyword([MarshalAs(UnmanagedType.LPWStr)] string ext, int requestID, int asscID);

        /// <summary>
        /// This public list overload wraps the private native SetExchangeScheduleKeyword below. It
        /// sends only a lastSegment flag, with no first flag, and follows the same first-non-zero
        /// and empty-list rules as the other batch wrappers.
        /// </summary>
        public static int SetExchangeScheduleKeyword(string orgCallNumber, System.Collections.Generic.List<SetExchangeScheduleKeyword> ExchangeScheduleKeywordList, int requestID)
        {
            int firstFailure = 0;
            int index = 0;
            int count = ExchangeScheduleKeywordList.Count;
            bool lastSegment = false;

            foreach (SetExchangeScheduleKeyword func in ExchangeScheduleKeywordList)
            {
                index++;
                // A new struct is built per keyword, so values from the previous item cannot carry
                // over.
                StSetExchangeScheduleKeyword funcInfo = new StSetExchangeScheduleKeyword();

                funcInfo.priority = func.priority;
                funcInfo.blscheduleKeyword = func.blscheduleKeyword;
                // Only the Keyword member of the nested scheduleKeyword is copied; any other
                // member of that nested struct keeps its default.
                funcInfo.scheduleKeyword.Keyword = func.scheduleKeyword.Keyword;
                funcInfo.bllocationNo = func.bllocationNo;
                funcInfo.locationNo = func.locationNo;

                if (count == index)
                {
                    lastSegment = true;
                }

                // Overload resolution picks the private native binding because the second argument
                // is a ref StSetExchangeScheduleKeyword, not a list.
                int ret = SetExchangeScheduleKeyword(orgCallNumber, ref funcInfo, lastSegment, requestID);
                if (firstFailure == 0)
                {
                    firstFailure = ret;
                }
            }
            return firstFailure;
        }

        /// <summary>
        /// This is the private native binding that shares its name with the public list method
        /// above, which calls it.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        static extern int SetExchangeScheduleKeyword([MarshalAs(UnmanagedType.LPWStr)] string orgCallNumber, ref StSetExchangeScheduleKeyword ExchangeScheduleKeywordList, bool lastSegment, int requestID);

        /// <summary>
        /// Takes only asscID and no requestID.
        /// </summary>
        [DllImport("CSTA_API.dll")]
        public static extern int SentLoginCompleteGenericEvent(int asscID);

        [DllImport("CSTA_API.dll")]
        public static extern int CAServerMissedCallDelReq(int asscID);

        /// <summary>
        /// A result callback receives the requestID, a ResultType and Dat, which is a raw pointer
        /// into unmanaged memory. A handler has to copy out what it needs, for example with
        /// Marshal.PtrToStructure. Without an UnmanagedFunctionPointer attribute, the delegate uses
        /// the platform's default unmanaged calling convention, and that convention must match the
        /// one the native library calls with.
        /// </summary>
        public delegate void RESULTCALLBACK(int requestID, ResultType type, IntPtr Dat);
        /// <summary>
        /// This has the same shape and lifetime rule as RESULTCALLBACK, but it is typed with
        /// ReplyType.
        /// </summary>
        public delegate void LINKEDREPLYCALLBACK(int requestID, ReplyType type, IntPtr Dat);
        /// <summary>
        /// The only callback shape without a requestID: just an EventType and a raw data pointer.
        /// </summary>
        public delegate void EVENTCALLBACK(EventType type, IntPtr Dat);
    }
}

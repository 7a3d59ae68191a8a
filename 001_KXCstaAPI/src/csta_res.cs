/*
 * Defines the data carriers that KXCstaAPI uses for request results, query replies and
 * asynchronous events. Three empty base classes sort them into those three groups. A variable
 * typed as a base can hold any derived instance, but reading its fields needs a type test or cast.
 * Every class has only public fields and an empty constructor, so a fresh instance holds null
 * references, zero numbers, false flags and zero enum values until outside code fills it. Larger
 * replies are built by composition: wrapper classes hold a List of row classes, and some replies
 * and events embed other reply classes whole.
 */
using System;
using System.Collections.Generic;


namespace KXCstaAPI
{
    /// <summary>
    /// CAレジストの戻り値のクラス
    /// </summary>
    public class CClsAbstractResult
    {
        /// <summary>
        /// Declares no members, so derived classes inherit nothing from it and code holding a value
        /// of this type must cast to the concrete class to read any field. The class is not
        /// abstract, so a bare instance can also be created.
        /// </summary>
        public CClsAbstractResult()
        {
        }
    }

    /// <summary>
    /// 取得系関数の戻り値のクラス
    /// </summary>
    public class CClsAbstractReply
    {
        /// <summary>
        /// Has the same empty shape as the result base but is unrelated to it. A method typed to
        /// take a reply will not accept a result instance, and the reverse also holds.
        /// </summary>
        public CClsAbstractReply()
        {
        }
    }

    /// <summary>
    /// イベントの戻り値のクラス
    /// </summary>
    public class CClsAbstractEvent
    {
        /// <summary>
        /// Serves as the empty base for event classes and is separate from both other bases.
        /// DeviceCallStatusEvent further down does not derive from it; only its list wrapper
        /// DeviceCallStatusEventResult does.
        /// </summary>
        public CClsAbstractEvent()
        {
        }
    }

    /// <summary>
    /// Holds a broken-down timestamp in separate Int16 fields plus a utc byte. Nothing here checks
    /// ranges, so a month of 13 or a negative minute is stored as given. An unfilled instance reads
    /// as all zeros, which no calendar date matches; DateTime, for example, rejects month 0.
    /// </summary>
    public class TimeInfo
    {
        public Int16    year;
        public Int16    month;
        public Int16    day;
        public Int16    hour;
        public Int16    minute;
        public Int16    second;
        public Int16    millisec;
        public Int16    mindiff;
        public byte     utc;

        public TimeInfo()
        {
        }
    }

    /// <summary>
    /// Carries the outcome of a login in resultCode, typed LoginError. subIPAddress stays null
    /// unless assigned, so readers need a null check before using it.
    /// </summary>
    public class CALoginResult : CClsAbstractResult
    {
        public LoginError  resultCode;
        public string       subIPAddress;

        public CALoginResult()
        {
        }
    }

    /// <summary>
    /// Bundles version strings, region code, a PBXType and a nested TimeInfo. The time field is a
    /// reference that starts null, so it must be assigned before time.year or any other part is
    /// read.
    /// </summary>
    public class GetSystemInformationResult : CClsAbstractReply
    {
        public string          softwareVersion;
        public string          ctiVersion;
        public string          regionCode;
        public PBXType         pbxType;
        public TimeInfo        time;
        /// <summary>
        /// The field name is spelled rivision as it stands; code that reaches it by name, through
        /// reflection or a serializer, must use this exact spelling.
        /// </summary>
        public string          rivision;

        public GetSystemInformationResult()
        {
        }
    }

    /// <summary>
    /// Forms one row of the CA login-state list, pairing an extension number string with its
    /// ExtensionStatus value.
    /// </summary>
    public class CALoginState
    {
        public string        solbetorExtNumber;
        public ExtensionStatus  solbetorCaType;

        public CALoginState()
        {
        }
    }

    /// <summary>
    /// The constructor does not create listCALoginState, so it is null until assigned. A consumer
    /// therefore has to handle null as well as an empty list; the same holds for every List field
    /// in this file.
    /// </summary>
    public class GetCALoginStateResult : CClsAbstractReply 
    {
        public List<CALoginState>  listCALoginState;

        public GetCALoginStateResult()
        {
        }
    }

    /// <summary>
    /// Carries a single TimeServiceMode value; a fresh instance holds that enum's zero value.
    /// </summary>
    public class GetTimeServiceResult : CClsAbstractReply
    {
        public TimeServiceMode mode;

        public GetTimeServiceResult()
        {
        }
    }

    /// <summary>
    /// CallID is capitalised here, while ConnectionID uses callID; both are strings, and copying
    /// between them is done by hand.
    /// </summary>
    public class MakeCallResult : CClsAbstractResult
    {
        public string   CallID;

        public MakeCallResult()
        {
        }
    }


    /// <summary>
    /// Identifies one connection by call ID, dialling number and device number.
    /// CallStatusChangedEvent embeds it twice, as connectionID1 and connectionID2.
    /// </summary>
    public class ConnectionID
    {
        public string   callID;
        public string   diallingNumber;
        public int      deviceNumber;

        public ConnectionID()
        {
        }
    }

    /// <summary>
    /// Uses a fixed two-slot layout: every field exists once with suffix 1 and once with suffix 2
    /// rather than as a list, so at most two sets fit. An unused slot reads as null strings and
    /// device numbers of 0, which cannot be told apart from a real device number 0.
    /// </summary>
    public class TransferedConnections
    {
        public string   newConnectNumber1;
        public string   newConnectCallID1;
        public int      newConnectDeviceNo1;
        public string   oldConnectNumber1;
        public string   oldConnectCallID1;
        public int      oldConnectDeviceNo1;
        public string   endpointNumber1;
        public int      endpointDeviceNo1;
        public string   associatedNIDNumber1;
        public int      associatedNIDDeviceNo1;
        public string   newConnectNumber2;
        public string   newConnectCallID2;
        public int      newConnectDeviceNo2;
        public string   oldConnectNumber2;
        public string   oldConnectCallID2;
        public int      oldConnectDeviceNo2;
        public string   endpointNumber2;
        public int      endpointDeviceNo2;
        public string   associatedNIDNumber2;
        public int      associatedNIDDeviceNo2;

        public TransferedConnections()
        {
        }
    }

    /// <summary>
    /// Follows the same fixed-slot pattern as TransferedConnections, with three slots of eight
    /// fields each. A single eventCause at the end covers the whole record rather than each slot.
    /// </summary>
    public class ConferenceConnections
    {
        public string       newConnectionDiallingNo1;
        public int          newConnectionDeviceNo1;
        public string       oldConnectionDiallingNo1;
        public int          oldConnectionDeviceNo1;
        public string       endpointDeviceDiallingNo1;
        public int          endpointDeviceDeviceNo1;
        public string       associatedNIDDeviceDiallingNo1;
        public int          associatedNIDDeviceDeviceNo1;

        public string       newConnectionDiallingNo2;
        public int          newConnectionDeviceNo2;
        public string       oldConnectionDiallingNo2;
        public int          oldConnectionDeviceNo2;
        public string       endpointDeviceDiallingNo2;
        public int          endpointDeviceDeviceNo2;
        public string       associatedNIDDeviceDiallingNo2;
        public int          associatedNIDDeviceDeviceNo2;

        public string       newConnectionDiallingNo3;
        public int          newConnectionDeviceNo3;
        public string       oldConnectionDiallingNo3;
        public int          oldConnectionDeviceNo3;
        public string       endpointDeviceDiallingNo3;
        public int          endpointDeviceDeviceNo3;
        public string       associatedNIDDeviceDiallingNo3;
        public int          associatedNIDDeviceDeviceNo3;

        public EventCause       eventCause;

        public ConferenceConnections()
        {
        }
    }

    /// <summary>
    /// One flat class carries every call-status field, with eventType, callStatus and callDetails
    /// describing what happened. Fields left unset keep null, zero or the enum's zero value. A
    /// reader therefore cannot tell an unset int such as parkedDevNo or confGroupNo from a real 0.
    /// </summary>
    public class CallStatusChangedEvent : CClsAbstractEvent
    {
        /// <summary>
        /// Both connection references start null and are separate objects, so filling connectionID1
        /// does nothing to connectionID2.
        /// </summary>
        public ConnectionID     connectionID1;
        public ConnectionID     connectionID2;
        public string           subjectDevice1;
        public string           subjectDevice2;
        public string           callingDevice;
        public int              callingDeviceNumber;
        public string           calledDevice;
        public int              calledDeviceNumber;
        public string           redirectionDevice;
        /// <summary>
        /// transferConnections and, further down, conferenceConnections are nested references that
        /// stay null unless assigned, so reading through them needs a null check first.
        /// </summary>
        public TransferedConnections   transferConnections;
        public LocalConnectionState     localConnectionState1;
        public LocalConnectionState     localConnectionState2;
        public string           networkCallingDevice;
        public string           networkCallingNumber;
        public string           networkCallingName;
        public string           networkCalledDevice;
        public string           networkCalledNumber;
        public string           networkCalledName;
        public string           didNumber;
        public string           didName;
        /// <summary>
        /// These two are ints, while callingDevice and calledDevice above are strings, so a device
        /// appears in both a text and a numeric form within one event.
        /// </summary>
        public int              associatedCallingDevice;
        public int              associatedCalledDevice;
        public string           consultedDevice;
        public string           consultedName;
        public int              broadcastGroupNo;
        public int              confGroupNo;
        public string           unconferencingDevice;
        public string           primaryNumber;
        public string           secondaryNumber;
        public EventCause       eventCause;
        public CallStatus       callStatus;
        public CallDetailEvent  callDetails;
        public CallStatusEvent  eventType;
        public HoldType         holdType;
        public int              parkedDevNo;
        public string           confConnectCallID;
        public ConferenceConnections    conferenceConnections;
        public int              featureNumber;
        public string           solbetorAdditionalDataPrivateCallId;

        public CallStatusChangedEvent()
        {
        }
    }

    /// <summary>
    /// Carries a single int systemID; a fresh instance reads 0.
    /// </summary>
    public class GetSystemIDResult : CClsAbstractReply
    {
        public int systemID;

        public GetSystemIDResult()
        {
        }
    }

    /// <summary>
    /// Reports a failure with universalFailureType plus one int per error category. All of them
    /// start at 0, so a 0 in a category field means either that code or not set, depending on how
    /// the sender filled it. UnspecifiedError is the only string and stays null unless assigned.
    /// </summary>
    public class UniversalFailure : CClsAbstractResult
    {
        public int  universalFailureType;
        /// <summary>
        /// These names start with a capital letter while universalFailureType does not; they are
        /// used as they stand.
        /// </summary>
        public int  OperationErrorType;
        public int  SecurityErrorType;
        public int  StateIncompatibilityErrorType;
        public int  SystemResourceAvailabilityErrorType;
        public int  SubscribedResourceAvailabilityErrorType;
        public int  PerformanceManagementErrorType;
        public int  PrivateDataErrorType;
        public string  UnspecifiedError;

        public UniversalFailure()
        {
        }
    }

    /// <summary>
    /// Carries only requestID, the same name and int type as the field in APIErrorInfoEvent.
    /// </summary>
    public class RequestCompleted : CClsAbstractResult
    {
        public int  requestID;

        public RequestCompleted()
        {
        }
    }

    /// <summary>
    /// Forms one feature row: a number, a bool flag that starts false, and the digits as a string
    /// so that leading zeros survive.
    /// </summary>
    public class FeatureList
    {
        public int      featureNo;
        public bool     flg;
        public string   featureDigits;

        public FeatureList()
        {
        }
    }

    public class GetFeatureListResult : CClsAbstractReply
    {
        public List<FeatureList>    listFeatureList;

        public GetFeatureListResult()
        {
        }
    }

    /// <summary>
    /// Forms one trunk group row. trunkGroupNo here has the same name and int type as the field in
    /// TrunkGroupMember.
    /// </summary>
    public class TrunkGroupList
    {
        public int     trunkGroupNo;
        public string  trunkGroupName;
        public int     tenantNo;

        public TrunkGroupList()
        {
        }
    }

    public class GetTrunkGroupListResult : CClsAbstractReply
    {
        public List<TrunkGroupList> listTrunkGroupList;

        public GetTrunkGroupListResult()
        {
        }
    }

    /// <summary>
    /// deviceNumber is an int here, while ExtensionGroupMember uses the same name for a string, so
    /// code that moves between the two classes cannot assign one to the other directly.
    /// </summary>
    public class TrunkGroupMember
    {
        public int     trunkGroupNo;
        public int     deviceNumber;
        public string  memberName;
        public string  coNo;

        public TrunkGroupMember()
        {
        }
    }

    /// <summary>
    /// Wraps trunk members in listTrunkGroupMember, null until assigned like the other list
    /// wrappers.
    /// </summary>
    public class GetTrunkGroupMemberResult : CClsAbstractReply
    {
        public List<TrunkGroupMember>   listTrunkGroupMember;

        public GetTrunkGroupMemberResult()
        {
        }
    }

    public class ExtensionGroupList
    {
        public int     extGroupNo;
        public string  extGroupName;
        public int     tenantNo;

        public ExtensionGroupList()
        {
        }
    }

    public class GetExtensionGroupListResult : CClsAbstractReply
    {
        public List<ExtensionGroupList> listExtensionGroupList;

        public GetExtensionGroupListResult()
        {
        }
    }

    /// <summary>
    /// Carries the device both as deviceNumber, a string, and as deviceNo, an int. The two are
    /// independent fields and nothing here keeps them consistent.
    /// </summary>
    public class ExtensionGroupMember
    {
        public int     extGroupNo;
        public string  deviceNumber;
        public string  memberName;
        public int     deviceNo;
        public string  psNo;
        public int     numberOfBch;

        public ExtensionGroupMember()
        {
        }
    }

    /// <summary>
    /// The list field repeats the word List in its name, listExtensionGroupMemberList; references
    /// must use that exact name.
    /// </summary>
    public class GetExtensionGroupMemberResult : CClsAbstractReply
    {
        public List<ExtensionGroupMember>  listExtensionGroupMemberList;

        public GetExtensionGroupMemberResult()
        {
        }
    }

    /// <summary>
    /// acdMode is a char, so an unset instance holds the null character rather than a digit or
    /// letter. groupDeviceNumber here is an int.
    /// </summary>
    public class IncomingGroupList
    {
        public int     incomingGroupNo;
        public int     groupDeviceNumber;
        public string  incomingGroupName;
        public string  extNumber;
        public int     groupType;
        public char    acdMode;

        public IncomingGroupList()
        {
        }
    }

    public class GetIncomingGroupListResult : CClsAbstractReply
    {
        public List<IncomingGroupList> listIncomingGroupList;

        public GetIncomingGroupListResult()
        {
        }
    }

    /// <summary>
    /// groupDeviceNumber is a string here but an int in IncomingGroupList, so matching members to
    /// groups needs a conversion between the two forms.
    /// </summary>
    public class IncomingGroupMember
    {
        public string  groupDeviceNumber;
        public string  extNumber;

        public IncomingGroupMember()
        {
        }
    }

    public class GetIncomingGroupMemberResult : CClsAbstractReply
    {
        public List<IncomingGroupMember> listIncomingGroupMember;

        public GetIncomingGroupMemberResult()
        {
        }
    }

    /// <summary>
    /// Carries a single targetCallNumber string, null until assigned.
    /// </summary>
    public class CallBackResult : CClsAbstractResult
    { 
        public string   targetCallNumber;
        
        public CallBackResult()
        {
        }
    }

    /// <summary>
    /// Carries abortType and serverType as raw ints rather than enums, so the numeric codes are not
    /// named anywhere in this class.
    /// </summary>
    public class CALogoutEvent : CClsAbstractEvent
    {
        public int  abortType;
        public int  serverType;

        public CALogoutEvent()
        {
        }
    }

    /// <summary>
    /// vmType is a raw int; diallingNumber is spelled with a double l here.
    /// </summary>
    public class VMGroupList
    {
        public string diallingNumber;
        public string memberName;
        public int    vmType;

        public VMGroupList()
        {
        }
    }

    public class GetVMGroupListResult : CClsAbstractReply
    {
        public List<VMGroupList> listVMGroupList;

        public GetVMGroupListResult()
        {
        }
    }

    /// <summary>
    /// grpDiallingNumber uses a double l while dialingNumber uses a single l; both spellings must
    /// be kept when code refers to these fields.
    /// </summary>
    public class VMGroupMember
    {
        public string grpDiallingNumber;
        public string dialingNumber;

        public VMGroupMember()
        {
        }
    }

    public class GetVMGroupMemberResult : CClsAbstractReply
    {
        public List<VMGroupMember> listVMGroupMember;

        public GetVMGroupMemberResult()
        {
        }
    }

    /// <summary>
    /// deviceNumber is an int, while doorPhoneNo is held as a string.
    /// </summary>
    public class DoorphoneList
    {
        // 装置番号
        public int deviceNumber;
        // 装置名
        public string memberName;
        // ドアホンＮｏ
        public string doorPhoneNo;

        public DoorphoneList()
        {
        }
    }

    public class GetDoorphoneListResult : CClsAbstractReply
    {
        // ドアホンリスト情報
        public List<DoorphoneList> listDoorphoneList;

        public GetDoorphoneListResult()
        {
        }
    }

    /// <summary>
    /// Has the same three-field shape as DoorphoneList but is a separate type, so instances of one
    /// cannot be assigned to the other.
    /// </summary>
    public class ExternalSensorList
    {
        // 装置番号
        public int      deviceNumber;
        // 装置名
        public string   memberName;
        // 外線感知器Ｎｏ
        public string   sensorNo;

        public ExternalSensorList()
        {
        }
    }

    public class GetExternalSensorListResult : CClsAbstractReply
    {
        // 外線感知器リスト情報
        public List<ExternalSensorList> listExternalSensorList;

        public GetExternalSensorListResult()
        {
        }
    }

    /// <summary>
    /// Holds only a dialling number and member name, without the device number found in the
    /// doorphone and sensor rows.
    /// </summary>
    public class SVMList
    {
        // ダイヤル番号
        public string diallingNumber;
        // メンバ名
        public string memberName;

        public SVMList()
        {
        }
    }

    public class GetSVMListResult : CClsAbstractReply
    {
        // SVM情報
        public List<SVMList> listSVMList;

        public GetSVMListResult()
        {
        }
    }

    /// <summary>
    /// Serves both as a stand-alone reply and as the row type of GetAbsentMessageListResult.
    /// umPresenceNo also appears in AbsentMessageEvent and CAFunction under the same name.
    /// </summary>
    public class GetAbsentMessageResult  : CClsAbstractReply 
    {
        public string   extNumber;
        public string	absentMessage;
		public int		umPresenceNo;

        public GetAbsentMessageResult()
        {
        }
    }

    /// <summary>
    /// Splits into an internal half and an external half, each with a type, a bool status and a
    /// dialling number. The bools start false and the strings start null. GetExtDevDataResult
    /// embeds this class, and GetFwdDNDListResult lists it.
    /// </summary>
    public class GetFwdDndResult : CClsAbstractReply
    {
        public string               extNumber;
        public IntFwdDNDType        intType;
        public bool                 intFwdStatus;
        public string               intFwdDiallingNo;
        public ExtFwdDNDType        extType;
        public bool                 extFwdStatus;
        public string               extFwdDiallingNo;

        public GetFwdDndResult()
        {
        }
    }

    /// <summary>
    /// Forms one speed-dial row: a serial number, the registered digits as a string and a display
    /// name.
    /// </summary>
    public class SystemSpeedDial
    {
        public int      serialNumber;
        public string   registeredDigits;
        public string   speedDialName;

        public SystemSpeedDial()
        {
        }
    }

    public class GetSystemSpeedDialResult : CClsAbstractReply
    {
        public List<SystemSpeedDial> listSystemSpeedDial;

        public GetSystemSpeedDialResult()
        {
        }
    }

    /// <summary>
    /// Forms one broadcast group row. The group number is broadcastGroupNo here but groupNo in
    /// BroadcastGroupMember, so code joining the two must map the names by hand.
    /// </summary>
    public class BroadcastGroupList
    {
        public int      broadcastGroupNo;
        public string   broadcastGroupName;

        public BroadcastGroupList()
        {
        }
    }

    public class GetBroadcastGroupListResult : CClsAbstractReply
    {
        public List<BroadcastGroupList> listBroadcastGroupList;

        public GetBroadcastGroupListResult()
        {
        }
    }

    public class BroadcastGroupMember
    {
        public int      groupNo;
        public string   dialingNumber;

        public BroadcastGroupMember()
        {
        }
    }

    public class GetBroadcastGroupMemberResult : CClsAbstractReply
    {
        public List<BroadcastGroupMember> listBroadcastGroupMember;

        public GetBroadcastGroupMemberResult()
        {
        }
    }

    /// <summary>
    /// Holds a single dialling number. It is reused both in GetMessageWaitingResult and in
    /// GetExtDevDataResult.
    /// </summary>
    public class MessageWaiting
    {
        public string diallingNumber;

        public MessageWaiting()
        {
        }
    }

    public class GetMessageWaitingResult : CClsAbstractReply
    {
        public List<MessageWaiting> listMessageWaiting;

        public GetMessageWaitingResult()
        {
        }
    }

    /// <summary>
    /// Lays out the connection as the flattened fields of ConnectionID plus a separate device and
    /// ascId. The first five fields match those of CallInformationEvent by name and type.
    /// </summary>
    public class ServiceCompletionFailureEvent : CClsAbstractEvent
    {
        public string connectionCallID;
        public string connectionDiallingNumber;
        public int connectionDeviceNumber;
        public string deviceDiallingNumber;
        public int deviceDeviceNumber;
        public int ascId;

        public ServiceCompletionFailureEvent()
        {
        }
    }

    /// <summary>
    /// Pairs an extension number with a bool login state that starts false, so an unfilled row
    /// reads as logged out.
    /// </summary>
    public class ICDGroupLoginLogoutState
    {
        public string extNumber;
        public bool loginState;

        public ICDGroupLoginLogoutState()
        {
        }
    }

    public class GetICDGroupLoginLogoutStateResult : CClsAbstractReply
    {
        public List<ICDGroupLoginLogoutState> listICDGroupLoginLogoutState;

        public GetICDGroupLoginLogoutStateResult()
        {
        }
    }

    /// <summary>
    /// Carries the same counters as ICDGroupReportEvent under partly different names, group versus
    /// icdGroupDialNumber and startTime versus measureStartTime. It derives from the result base,
    /// not the reply base, so it travels on the result path.
    /// </summary>
    public class GetSupervisorReportResult : CClsAbstractResult
    {
        public string    group;
        public TimeInfo  startTime;
        public int       totalCall;
        public int       averageAnswerTime;
        public int       totalOverflow;
        public int       totalLostCalls;

        public GetSupervisorReportResult()
        {
        }
    }

    /// <summary>
    /// Holds telephone hardware properties. Every numeric field starts at 0 and spPhone starts
    /// false until filled.
    /// </summary>
    public class PhoneProperty
    {
        public PortType portType;  // ポートタイプ
        public int phoneCode;  // 電話機符号
        public int lcdRows;  // ＬＣＤ表示行数
        public int lcdColumns;  // ＬＣＤ表示字数
        public int numberOfCokeys;  // Ｃ／Ｏキー数
        public int numberOfSoftKeys;  // ソフトキー数
        public bool spPhone;  // SP−PH使用有無

        public PhoneProperty()
        {
        }
    }

    /// <summary>
    /// Wraps a single int so that incoming group numbers can be kept in a List of objects.
    /// </summary>
    public class AssocIncomGroup
    {
        public int assocIncomGroup;   // 着信グループ番号

        public AssocIncomGroup()
        {
        }
    }

    /// <summary>
    /// Gathers several per-extension replies into one object. Each nested object and list is a
    /// separate reference that stays null until assigned. The PhoneProperty field shares its name
    /// with its type, which C# allows; inside this class that name can mean either the field or the
    /// type, depending on context.
    /// </summary>
    public class GetExtDevDataResult : CClsAbstractReply
    {
        public List<MessageWaiting> listMessageWaiting;   // メッセージ
        public GetFwdDndResult FwdDnd;                    // 転送/ＤＮＤ
        public PhoneProperty PhoneProperty;               // 電話機特性
        public List<AssocIncomGroup> listAssocIncomGroup; // 着信グループ
        public string absentMessage;                      // 不在メッセージ
        public int ExtensionGroup;                        // 内線グループ

        public GetExtDevDataResult()
        {
        }
    }

    /// <summary>
    /// Pairs a park device ID with its area number, both ints.
    /// </summary>
    public class ParkDevice
    {
        public int parkDevID;
        public int areaNumber;

        public ParkDevice()
        {
        }
    }

    public class GetParkDeviceResult : CClsAbstractReply
    {
        public List<ParkDevice> listParkDevice;

        public GetParkDeviceResult()
        {
        }
    }

    /// <summary>
    /// Describes a system data change through three enum fields plus the dialling and device
    /// numbers concerned. The association ID is spelled asscID here, while other events use ascId.
    /// </summary>
    public class SystemDataChangedEvent : CClsAbstractEvent
    {
        public  SystemDataChangedType      changedType;
        public  SystemDataType             systemData;
        public  DeviceDatatype             deviceData;
        public  string                     dialingNumber;
        public  int                        deviceNumber;
        public  int                        asscID;

        public SystemDataChangedEvent()
        {
        }
    }

    /// <summary>
    /// Embeds a complete GetCAServerUserProfileResult, so a single event can carry a whole user
    /// profile. Both nested fields are references that stay null unless the sender assigns them.
    /// </summary>
    public class CAServerDataChangedEvent : CClsAbstractEvent
    {
        public CAServerDataChanged_DataType         dataType;
        public string                               diallingNumber;
        public CAServerDataChanged_UserDataType     userDataType;
        public GetCAServerUserProfileResult         userProfile;
        public StGetAbsentMessageResult             functionName;
        public int                                  asscID;

        public CAServerDataChangedEvent()
        {
        }
    }

    /// <summary>
    /// The five availability flags have the same names as those in CAFunction and
    /// ServerCommContact, and each starts false.
    /// </summary>
    public class CAServerContactAvailabilityEvent : CClsAbstractEvent
    {
        public string   diallingNumber;
        public bool     blChatAvailable;
        public bool     blPOfficeAvailable;
        public bool     blPMobileAvailable;
        public bool     blPHomeAvailable;
        public bool     blPSecretaryAvailable;
        public int      asscID;

        public CAServerContactAvailabilityEvent()
        {
        }
    }

    /// <summary>
    /// Describes one device status entry. It derives from no base class, so it reaches callers only
    /// as a row in DeviceCallStatusEventResult.
    /// </summary>
    public class DeviceCallStatusEvent
    {
        public DeviceIDType                 deviceIDType;
        public string                       dialingNumber;
        public int                          deviceNumber;
        public DeviceCallStatusType         statusType;
        public DeviceLineStatus             lineStatus;
        public int                          parkArea;
        public string                       parkCallID;
        public DeviceCallStatusAction       action;

        public DeviceCallStatusEvent()
        {
        }
    }

    /// <summary>
    /// The list field name begins with a capital L, unlike the lower-case list fields elsewhere in
    /// the file.
    /// </summary>
    public class DeviceCallStatusEventResult : CClsAbstractEvent
    {
        public List<DeviceCallStatusEvent>      ListDeviceCallStatusEvent;

        public DeviceCallStatusEventResult()
        {
        }
    }

    /// <summary>
    /// Carries line data as a raw byte array next to a SegmentType. The array is null until
    /// assigned, and this class defines nothing about its layout or length.
    /// </summary>
    public class DeviceLineStatusEvent : CClsAbstractEvent
    {
        public SegmentType      lineStatusSegment;
        public byte[]           lineInfo;
        public int              asscID;

        public DeviceLineStatusEvent()
        {
        }
    }

    /// <summary>
    /// The field is spelled tergetCallNo as it stands, unlike the targetCallNo used in later
    /// classes.
    /// </summary>
    public class LeaveMessageWaitingResult : CClsAbstractResult
    {
        public string tergetCallNo;

        public LeaveMessageWaitingResult()
        {
        }
    }

    /// <summary>
    /// Forms one call row: a device dialling number, a connection ID and a LocalConnectionState.
    /// </summary>
    public class CallInfo
    {
        public string deviceCallNo; // 装置付加ダイヤル番号
        public string CallID; // コネクション識別子
        public LocalConnectionState localCallState; // 通話状態

        public CallInfo()
        {
        }
    }

    /// <summary>
    /// Carries asscID next to the list, so a reply with no call rows still has that value.
    /// </summary>
    public class GetCallInfoResult : CClsAbstractReply
    {
        public List<CallInfo> listCallInfo;
        public int asscID;

        public GetCallInfoResult()
        {
        }
    }

    /// <summary>
    /// Has the same two fields as PrepareConferenceResult, but the two are distinct types and one
    /// cannot be assigned to the other.
    /// </summary>
    public class PrepareTransferResult : CClsAbstractResult
    {
        public string initiatedCallInfo; // 開始者付加情報
        public string CallID;            // コネクション識別子

        public PrepareTransferResult()
        {
        }
    }

    /// <summary>
    /// Has the same three fields as TransferToVMResult under the same names, again as a separate
    /// type.
    /// </summary>
    public class TransferCallResult : CClsAbstractResult
    {
        public string   transferredCallNo;
        public int      transferredDeviceNo;
        public string   CallID;
        
        public TransferCallResult()
        {
        }
    }

    public class PrepareConferenceResult : CClsAbstractResult
    {
        public string initiatedCallInfo; // 開始者付加情報
        public string CallID;            // コネクション識別子

        public PrepareConferenceResult()
        {
        }
    }

    /// <summary>
    /// Holds the new connection ID in conferenceCallID, not in a field named CallID as the other
    /// call results do.
    /// </summary>
    public class ConferenceCallResult : CClsAbstractResult
    {
        public string orgCallNumber;
        public string conferenceCallID; // 新コネクション識別子

        public ConferenceCallResult()
        {
        }
    }

    public class TransferToVMResult : CClsAbstractResult
    {
        public string transferredCallNo;
        public int    transferredDeviceNo;
        public string CallID; // コネクション識別子

        public TransferToVMResult()
        {
        }
    }

    /// <summary>
    /// API異常結果通知イベントクラス
    /// </summary>
    public class APIErrorInfoEvent : CClsAbstractEvent
    {
        /// <summary>
        /// Holds an APIErrorInfoType and a requestID. The requestID has the same name and type as
        /// the one in RequestCompleted.
        /// </summary>
        public APIErrorInfoType errorType;
        public int              requestID;

        public APIErrorInfoEvent()
        {
        }
    }

    /// <summary>
    /// The port is a plain int with no range check, so values outside the 0 to 65535 TCP port range
    /// would still be stored.
    /// </summary>
    public class GetCAIPAddressResult : CClsAbstractResult
    {
        public string targetCallNo;  // 着信側ダイヤル番号
        public string ipAddress;     // IPアドレス
        public int    port;          // ポート番号

        public GetCAIPAddressResult()
        {
        }
    }

    /// <summary>
    /// メッセージ通知イベントクラス
    /// </summary>
    public class MessageWaitingEvent : CClsAbstractEvent
    {
        /// <summary>
        /// messageWaitingOnFlg starts false, so an unfilled event reads as the light being off.
        /// </summary>
        public string targetCallNo;             // 相手側付加ダイヤル番号
        public string deviceForMessageCallNo;   // メッセージセット装置付加ダイヤル番号
        public bool   messageWaitingOnFlg;      // メッセージ確認灯ＯＮ／ＯＦＦフラグ

        public MessageWaitingEvent()
        {
        }
    }

    /// <summary>
    /// Call Back通知イベントクラス
    /// </summary>
    public class CallBackMessageEvent : CClsAbstractEvent
    {
        /// <summary>
        /// callBackSetFlg starts false, so an unfilled event reads as a release rather than a set.
        /// </summary>
        public string originatingCallNo;    // 発信側付加ダイヤル番号
        public string targetCallNo;         // 着信側ダイヤル番号
        public bool   callBackSetFlg;       // Call Back セット／解除フラグ
        public int    ascId;                // 接続装置識別子

        public CallBackMessageEvent()
        {
        }
    }

    /// <summary>
    /// 不在通知メッセージイベントクラス
    /// </summary>
    public class AbsentMessageEvent : CClsAbstractEvent
    {
        /// <summary>
        /// ExtensionNumber and AbsentMessage start with capitals here, while GetAbsentMessageResult
        /// uses extNumber and absentMessage for the same kind of data.
        /// </summary>
        public string ExtensionNumber;  // 内線番号
        public string AbsentMessage;    // 不在メッセージ
        public int ascId;               // 接続装置識別子
		public int    umPresenceNo; 	//ＵＭプレゼンスＮｏ

        public AbsentMessageEvent()
        {
        }
    }

    /// <summary>
    /// Lists connection, device and calling parties, each as a dialling string and an int device
    /// number, followed by the originator details and a featureNumber.
    /// </summary>
    public class CallInformationEvent : CClsAbstractEvent
    {
        public  string  connectionCallID;
        public  string  connectionDiallingNumber;
        public  int     connectionDeviceNumber;
        public  string  deviceDiallingNumber;
        public  int     deviceDeviceNumber;
        public  string  callingDiallingNumber;
        public  int     callingDeviceNumber;
        public  string  originatorCallingDevice;
        public  string  originatorCallingNumber;
        public  string  originatorCallingName;
        public  int     featureNumber;
        public  int     ascId;

        public CallInformationEvent()
        {
        }
    }

    /// <summary>
    /// Carries only a message string, null until assigned.
    /// </summary>
    public class LocalAlarmEvent : CClsAbstractEvent
    {
        public string   message;

        public LocalAlarmEvent()
        {
        }
    }

    /// <summary>
    /// ringMode is a raw int; this class gives its values no names.
    /// </summary>
    public class RingStatusEvent : CClsAbstractEvent
    {
        public string   devCallNo;
        public string   CallID;
        public int      ringMode;

        public RingStatusEvent()
        {
        }
    }

    /// <summary>
    /// ListenInResult and BusyOverrideResult below have identical fields but are separate types.
    /// </summary>
    public class ListenInResult : CClsAbstractResult
    {
        public string    intrudeCallID;
        public string    orgCallNumber;

        public ListenInResult()
        {
        }
    }

    public class BusyOverrideResult : CClsAbstractResult
    {
        public string    intrudeCallID;
        public string    orgCallNumber;

        public BusyOverrideResult()
        {
        }
    }

    /// <summary>
    /// Holds the call ID in CallID, unlike the intrudeCallID used by the two intrusion results
    /// above.
    /// </summary>
    public class TakeOverResult : CClsAbstractResult
    {
        public string CallID;
        public string orgCallNumber;

        public TakeOverResult()
        {
        }
    }

    /// <summary>
    /// Pairs an ICD group dialling number with a bool that starts false.
    /// </summary>
    public class AgentLoginStatus
    {
        public string   icdGroupDialNumber;
        public bool     loggedInState;

        public AgentLoginStatus()
        {
        }
    }

    public class GetAgentLoginStatusResult : CClsAbstractReply
    {
        public List<AgentLoginStatus>   listAgentLoginStatus;

        public GetAgentLoginStatusResult()
        {
        }
    }

    /// <summary>
    /// Returns group members as a raw byte array that is null until assigned. Though named Get, it
    /// derives from the result base, so a method taking a reply will not accept it.
    /// </summary>
    public class GetCAEnabledICDGroupListResult : CClsAbstractResult
    {
        public byte[]   groupMembers;

        public GetCAEnabledICDGroupListResult()
        {
        }
    }

    /// <summary>
    /// Also derives from the result base despite its Get name. The revision is held as a string.
    /// </summary>
    public class GetSystemSpeedDialRevisionResult : CClsAbstractResult
    {
        public string   revision;

        public GetSystemSpeedDialRevisionResult()
        {
        }
    }

    /// <summary>
    /// Carries failureType and errorType codes beside the actual COS values. With every field
    /// starting at 0 or false, callers need the two codes to tell a real setting from an unfilled
    /// one.
    /// </summary>
    public class GetCOSResult : CClsAbstractResult
    {
        public int failureType;     // Name of an operation failure type
        public int errorType;        // Name of an operation error type
        public int cosSettingID;        // COS Setting ID
        public bool cosEnabled;         // COS Status
        public int asscID;              // Application Association Identifier

        public GetCOSResult()
        {
        }
    }

    /// <summary>
    /// status is a raw int rather than the bool that AgentLoginStatus uses for the same kind of
    /// state.
    /// </summary>
    public class AgentLoginStatusEvent : CClsAbstractEvent
    {
        public string extensionNo;              // 内線番号
        public int    status;                   // ICDグループログイン状態
        public string icdGroupDialNumber;       // ICDグループ付加ダイヤル番号

        public AgentLoginStatusEvent()
        {
        }
    }

    /// <summary>
    /// Both counters are ints that start at 0; per the existing comment, longestWaitTime is in
    /// seconds.
    /// </summary>
    public class ICDGroupMonitorEvent : CClsAbstractEvent
    {
        public string icdGroupDialNumber;   // ＩＣＤグループ付加ダイヤル番号
        public int    waitingCalls;         // 現在の内線からの発信による待ち完了中通話数
        public int    longestWaitTime;      // 現在の内線からの発信による待ち完了中通話中の最長待ち時間（秒）

        public ICDGroupMonitorEvent()
        {
        }
    }

    /// <summary>
    /// measureStartTime is a nested TimeInfo reference that stays null until assigned.
    /// </summary>
    public class ICDGroupReportEvent : CClsAbstractEvent
    {
        public string   icdGroupDialNumber; // ＩＣＤグループ付加ダイヤル番号
        public TimeInfo measureStartTime;   // 計測開始時刻（ＰＢＸ時刻）
        public int      totalCall;          // 通話呼数
        public int      averageAnswerTime;  // 平均応呼時間（秒）
        public int      totalOverflow;      // オーバフロー呼数
        public int      totalLostCalls;     // 転送失敗 完了／再経路不可  Ｎｏ．３チャネル信号による流出呼数

        public ICDGroupReportEvent()
        {
        }
    }

    /// <summary>
    /// Has the same segment-plus-byte-array shape as DeviceLineStatusEvent, with agentState null
    /// until assigned.
    /// </summary>
    public class AllAgentLoginStatusEvent : CClsAbstractEvent
    {
        public SegmentType  agentStateSegment;  // エージェント状態セグメント
        public byte[]       agentState;         // エージェント状態情報

        public AllAgentLoginStatusEvent()
        {
        }
    }

    /// <summary>
    /// Shares the abortType field name and int type with CALogoutEvent.
    /// </summary>
    public class LANDisconnectedEvent : CClsAbstractEvent
    {
        public int abortType; // Ｌａｎ
        public int ascId;

        public LANDisconnectedEvent()
        {
        }
    }

    /// <summary>
    /// button is the numeric key, while buttonLabel holds its display name.
    /// </summary>
    public class ButtonPressEvent : CClsAbstractEvent
    {
        public string    extensionNo;   // 内線番号
        public int       button;        // キー番号
        public string    buttonLabel;   // ファンクション表示名称

        public ButtonPressEvent()
        {
        }
    }

    /// <summary>
    /// Carries caType as ExtensionStatus, the same type CALoginState uses for solbetorCaType.
    /// </summary>
    public class CALoginStateEvent : CClsAbstractEvent
    {
        public string           extensionNo;
        public ExtensionStatus  caType;
        public int              ascId;

        public CALoginStateEvent()
        {
        }
    }

    /// <summary>
    /// Carries only ascId, an int that starts at 0.
    /// </summary>
    public class CAServerRestartEvent : CClsAbstractEvent
    {
        public int ascId;

        public CAServerRestartEvent()
        {
        }
    }
    
    /// <summary>
    /// Has the same single ascId field as CAServerRestartEvent, but the two are distinct types, so
    /// handlers can tell the events apart by type alone.
    /// </summary>
    public class CaServerPbxConnectEvent : CClsAbstractEvent
    {
        public int ascId;

        public CaServerPbxConnectEvent()
        {
        }
    }

    /// <summary>
    /// Pairs a device number with a bool status that starts false.
    /// </summary>
    public class PagingGroup
    {
        public int      deviceNumber;
        public bool     status;

        public PagingGroup()
        {
        }
    }

    public class GetPagingGroupResult : CClsAbstractReply
    {
        public List<PagingGroup>     listPagingGroup;

        public GetPagingGroupResult()
        {
        }
    }

    /// <summary>
    /// Adds an extension number to the device number and status used by PagingGroup.
    /// </summary>
    public class ExternalPager
    {
        public int      deviceNumber;
        public string   extensionNo;
        public bool     status;

        public ExternalPager()
        {
        }
    }

    public class GetExternalPagerResult : CClsAbstractReply
    {
        public List<ExternalPager>     listExternalPager;

        public GetExternalPagerResult()
        {
        }
    }

    /// <summary>
    /// Holds one iLocation and department pair, the same fields that ServerDepartment holds as list
    /// rows under the name departmentName.
    /// </summary>
    public class GetCAServerNetworkDeptResult : CClsAbstractReply
    {
        public int      iLocation;
        public string   department;

        public GetCAServerNetworkDeptResult()
        {
        }
    }

    /// <summary>
    /// Its rows are CAFunction objects, which themselves derive from the reply base.
    /// </summary>
    public class GetCAServerFunctionListResult : CClsAbstractReply
    {
        public List<CAFunction>    functionList;

        public GetCAServerFunctionListResult()
        {
        }
    }

    /// <summary>
    /// Its rows are ExchangeScheduleKeyword, the variant whose scheduleKeyword is a string.
    /// </summary>
    public class GetExchangeScheduleKeywordResult : CClsAbstractReply
    {
        public List<ExchangeScheduleKeyword>    ExchangeScheduleKeywordList;

        public GetExchangeScheduleKeywordResult()
        {
        }
    }
    
    /// <summary>
    /// Reuses GetAbsentMessageResult as the row type, so each row carries extNumber, absentMessage
    /// and umPresenceNo.
    /// </summary>
    public class GetAbsentMessageListResult : CClsAbstractReply
    {
        public List<GetAbsentMessageResult>     AbsentMsgList;

        public GetAbsentMessageListResult()
        {
        }
    }
    
    /// <summary>
    /// Reuses GetFwdDndResult as the row type, with its internal and external forwarding halves.
    /// </summary>
    public class GetFwdDNDListResult : CClsAbstractReply
    {
        public List<GetFwdDndResult>        FwdDNDList;

        public GetFwdDNDListResult()
        {
        }
    }
    
    /// <summary>
    /// Its rows are GetSystemDataInfoWakeUp objects.
    /// </summary>
    public class GetWakeUpListResult : CClsAbstractReply
    {
        public List<GetSystemDataInfoWakeUp>    WakeUpList;

        public GetWakeUpListResult()
        {
        }
    }
    
    public class GetCallLogLockListResult : CClsAbstractReply
    {
        public List<GetSystemDataInfoCallLockLog>   CallLogLockList;

        public GetCallLogLockListResult()
        {
        }
    }
    
    public class GetRemoteLockListResult : CClsAbstractReply
    {
        public List<GetSystemDataInfoRemoteLock>    RemoteLockList;

        public GetRemoteLockListResult()
        {
        }
    }
    
    /// <summary>
    /// Its rows are ServerCommContact, which carries many of the same bl-prefixed pairs as the user
    /// profile.
    /// </summary>
    public class GetCAServerCommContactListResult : CClsAbstractReply
    {
        public List<ServerCommContact>          CommContact;
        
        public GetCAServerCommContactListResult()
        {
        }
    }
    
    /// <summary>
    /// Its rows are OtherCAServersInfo objects.
    /// </summary>
    public class GetCAServerOtherCAServersInfoResult : CClsAbstractReply
    {
        public List<OtherCAServersInfo>          OtherCAServers;
        
        public GetCAServerOtherCAServersInfoResult()
        {
        }
    }
    
    /// <summary>
    /// Uses the row type ServerDepartment, while GetCAServerNetworkDeptResult holds just one
    /// location and department pair.
    /// </summary>
    public class GetCAServerNwtDepartmentResult : CClsAbstractReply
    {
        public List<ServerDepartment>           Department;

        public GetCAServerNwtDepartmentResult()
        {
        }
    }
    
    public class GetCAServerMissedCallResult : CClsAbstractReply
    {
        public List<ServerMissedCall>           MissedCall;
        
        public GetCAServerMissedCallResult()
        {
        }
    }
    
    /// <summary>
    /// Fields for the matched and unmatched cases sit side by side, and the class keeps neither
    /// case from being filled together with the other.
    /// </summary>
    public class GetCAServerScheduleListResult : CClsAbstractReply
    {
        //ダイヤル該当ありの場合
        public List<ServerScheduleList>     ScheduleList;
        /// <summary>
        /// Starts false and stays false unless the sender sets it.
        /// </summary>
        public bool                         blendFunction;
        //ダイヤル該当なしの場合
        public string                       endFunctionName;

        public GetCAServerScheduleListResult()
        {
        }
    }

    /// <summary>
    /// Per the existing comment, the list is meant for one or more hits; with no hits it may stay
    /// null, so callers must check for null.
    /// </summary>
    public class GetCAServerFunctionNameResult : CClsAbstractReply
    {
        //検索結果が１件以上存在する場合
        public List<ServerFunctionName>     FunctionName;

        public GetCAServerFunctionNameResult()
        {
        }
    }

    /// <summary>
    /// Holds a single ServerDialMod reference, null until assigned.
    /// </summary>
    public class GetCAServerDialModResult : CClsAbstractReply
    {
        public ServerDialMod    DialMod;

        public GetCAServerDialModResult()
        {
        }
    }

    /// <summary>
    /// Pairs most values with a bool named after the value plus a bl prefix, such as blcontactName
    /// before contactName. The class does not link the two, so whoever fills one must fill the
    /// other consistently. phoneOffice and password have no such flag.
    /// </summary>
    public class GetCAServerUserProfileResult : CClsAbstractReply
    {
        public string           phoneOffice;
        public string           password;
        public bool             blcontactName;
        public string           contactName;
        public bool             blfirstName;
        public string           firstName;
        public bool             bllastName;
        public string           lastName;
        public bool             blphoneMobile;
        public string           phoneMobile;
        public bool             blphoneHome;
        public string           phoneHome;
        public bool             blphoneSecretary;
        public string           phoneSecretary;
        public bool             blemailAddress;
        public string           emailAddress;
        public bool             blcompanyName;
        public string           companyName;
        public bool             bldepartment;
        public string           department;
        public bool             blnwkDepartmentNo;
        public int              nwkDepartmentNo;
        public bool             blsection;
        public string           section;
        public bool             bladdress;
        public string           address;
        public bool             blpostalCode;
        public string           postalCode;
        public bool             blfax;
        public string           fax;
        public bool             blurl1st;
        public string           url1st;
        public bool             blurl2nd;
        public string           url2nd;
        public bool             blurl3rd;
        public string           url3rd;
        public bool             blmemo;
        public string           memo;
        public bool             blvmNo;
        public int              vmNo;
        public bool             blcaMode;
        public int              caMode;
        public bool             blcaStatus;
        public int              caStatus;
        public bool             bluserAdministrator;
        public int              userAdministrator;
        /// <summary>
        /// These two flags have no value field after them, unlike the other bl fields in this
        /// class.
        /// </summary>
        public bool             blchangeProfile;
        public bool             blchangeSpeedial;
        public bool             blimageFileUseFlag;
        public bool             imageFileUseFlag;
        public bool             blimageFileName;
        public string           imageFileName;
        public bool             blringFileUseFlag;
        public bool             ringFileUseFlag;
        public bool             blringFileName;
        public string           ringFileName;
        public bool             blextensionArea;
        public CstaExtensionArea extensionArea;
        public bool             blEmailToSMS;
        public string           EmailToSMS;
		/// <summary>
		/// These three bools plus ExchangeUserAccount follow the same flag-then-value pattern; the
		/// first two have no paired value.
		/// </summary>
		public bool				blServerEnableExchangeScheduleIntegration;
		public bool				blUserEnableExchangeScheduleIntegration;
		public bool				blExchangeUserAccount;
		public string			ExchangeUserAccount;

        public GetCAServerUserProfileResult()
        {
        }
    }

    /// <summary>
    /// Holds the revision in a field named result, as a string, and derives from the result base.
    /// </summary>
    public class GetCAServerDataRevisionResult : CClsAbstractResult
    {
        public string   result;

        public GetCAServerDataRevisionResult()
        {
        }
    }

    /// <summary>
    /// bAlarmEmail uses a b prefix, while the other flags use bl before each paired value.
    /// </summary>
    public class GetCAServerSystemAlarmResult : CClsAbstractReply
    {
        public bool     bAlarmEmail;
        public bool     blsmtpAddress;
        public string   smtpAddress;
        public bool     blsmtpPortNo;
        public int      smtpPortNo;
        public bool     blprotocolType;
        public int      protocolType;
        public bool     bluserID;
        public string   userID;
        public bool     blpassword;
        public string   password;
        public bool     blemailAddress;
        public string   emailAddress;
        public bool     blemailSubject;
        public string   emailSubject;
        public bool     blemailBody;
        public string   emailBody;

        public GetCAServerSystemAlarmResult()
        {
        }
    }

    /// <summary>
    /// Forms one CA function row. Most values are preceded by a bl-prefixed bool, but locationNo,
    /// functionName, absentMsgType, the availability flags and umPresenceNo are not. Although it
    /// derives from the reply base, it appears here as a list row.
    /// </summary>
    public class CAFunction : CClsAbstractReply
    {
        public int      locationNo;
        public string   functionName;
        public int      absentMsgType;
        public bool     blChatAvailable;
        public bool     blPOfficeAvailable;
        public bool     blPMobileAvailable;
        public bool     blPHomeAvailable;
        public bool     blPSecretaryAvailable;
        public bool     blabsentMessage;
        public string   absentMessage;
        public bool     blchangeForward;
        public bool     changeForward;
        public bool     blforBothCalls;
        public bool     forBothCalls;
        public bool     blforwardingTypeExt;
        public int      forwardingTypeExt;
        public bool     blforwardDnExt;
        public string   forwardDnExt;
        public bool     blforwardingTypeInt;
        public int      forwardingTypeInt;
        public bool     blforwardDnInt;
        public string   forwardDnInt;
        public bool     blfeatureNumberSet;
        public bool     featureNumberSet;
        public bool     blfeatureNumber;
        public string   featureNumber;
        public bool     blUMMode;
        public int      umPresenceNo;

        public CAFunction()
        {
        }
    }
    
    /// <summary>
    /// Types scheduleKeyword as ScheduleKeyword, while ExchangeScheduleKeyword below uses a string
    /// for the same name.
    /// </summary>
    public class SetExchangeScheduleKeyword : CClsAbstractReply
    {
        public int              priority;
        public bool             blscheduleKeyword;
        public ScheduleKeyword  scheduleKeyword;
        public bool             bllocationNo;
        public int              locationNo;

        public SetExchangeScheduleKeyword()
        {
        }
    }
    
    public class ExchangeScheduleKeyword : CClsAbstractReply
    {
        public int      priority;
        public bool     blscheduleKeyword;
        /// <summary>
        /// This is the only field in the file with an initializer, so a new instance starts with an
        /// empty string here rather than null.
        /// </summary>
        public string   scheduleKeyword = string.Empty;    // スケジュールキーワード
        public bool     bllocationNo;
        public int      locationNo;

        public ExchangeScheduleKeyword()
        {
        }
    }
    
    /// <summary>
    /// Pairs each optional value with a bl flag as the user profile does. phoneOffice, passwordLock
    /// and the availability flags stand alone without a flag.
    /// </summary>
    public class ServerCommContact : CClsAbstractReply
    {
        public string           phoneOffice;        // 自分の代表外線番号
        public bool             blChatAvailable;          // Chat連絡
        public bool             blPOfficeAvailable;       // 会社電話
        public bool             blPMobileAvailable;       // 携帯電話
        public bool             blPHomeAvailable;         // 自宅電話
        public bool             blPSecretaryAvailable;    // 秘書
        public int              passwordLock;       // 他ユーザからの変更可否
        public bool             blcontactName;
        public string           contactName;        // 名前
        public bool             blfirstName;
        public string           firstName;          // First Name
        public bool             bllastName;
        public string           lastName; 			// Last Name
        public bool             blphoneMobile;
        public string           phoneMobile;        // 携帯電話
        public bool             blphoneHome;
        public string           phoneHome;	    	// 自宅電話
        public bool             blphoneSecretary;
        public string           phoneSecretary;    	// 秘書の連絡先
        public bool             blemailAddress;
        public string           emailAddress;       // Ｅｍａｉｌアドレス
        public bool             blemailToSMS;
        public string           emailToSMS;		    // SMS to E-mail Address
        public bool             blnwkDepartmentNo;
        public int              nwkDepartmentNo;    // 配置組織Ｉｄ
        public bool             blurl1st;
        public string           url1st;			    // Web 1st URL
        public bool             blurl2nd;
        public string           url2nd;			    // Web 2nd URL
        public bool             blurl3rd;
        public string           url3rd;			    // Web 3rd URL
        public bool             blvmNo;
        public int              vmNo;				// SVM メールボックス番号
        public bool             blimageFileUseFlag;
        public bool             imageFileUseFlag;   // イメージファイル使用フラグ
        public bool             blimageFileName;
        public string           imageFileName;      // イメージファイル名
        public bool             blringFileUseFlag;
        public bool             ringFileUseFlag;    // リングファイル使用フラグ
        public bool             blringFileName;
        public string           ringFileName;       // リングファイル名

        public ServerCommContact()
        {
        }
    }
    
    /// <summary>
    /// bCAServerFeatureNo uses a b prefix and precedes CAServerFeatureNo. The port is an int with
    /// no range check.
    /// </summary>
    public class OtherCAServersInfo : CClsAbstractReply
    {
        public string   CAServerName;
        public string   CAServerIPAddress;
        public int      CAServerPortNo;
        public string   CAServerLoginPassword;
        public bool     bCAServerFeatureNo;
        public string   CAServerFeatureNo;

        public OtherCAServersInfo()
        {
        }
    }
    
    /// <summary>
    /// Forms one department row, keyed by an int iLocation with a name string.
    /// </summary>
    public class ServerDepartment : CClsAbstractReply
    {
        public int      iLocation;
        public string   departmentName;

        public ServerDepartment()
        {
        }
    }
}

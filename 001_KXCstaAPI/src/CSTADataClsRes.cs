namespace KXCstaAPI
{
    #region Offline Server Message Data

    // class CClsAbstractReply
	public class ServerMissedCall: CClsAbstractReply
	{
	    public int kind; //1: outgoing, 2: incoming, 3: holding
	    public string callerNumber = string.Empty;
		public string callerName = string.Empty;
		public TimeInfo connectionStart;
	    public TimeInfo connectionEnd;
	    public int callCondition; //N_유효,Y_무효
	    public bool blcallerNumber; //N_NULL, Y_유효
	    public bool blcallerName; //N_NULL, Y_유효
	    public bool blconnectionDuration; //N_NULL, Y_유효
	    public int connectionDuration; //연결시간(초)
	    public bool blringingTime; //N_NULL, Y_유효
	    public int ringingTime; //수신->응답시간(초)
	    public string callFor = string.Empty; //누구 앞으로, CMX = NULL
	    public bool blcallFor; //N_NULL, Y_유효
	    public bool blmemo; //N_NULL, Y_유효
	    public CstaMemo memo; //QueryCallForAttributes Requset/Confirmation
	}

	// class CClsAbstractReply
    public class ServerScheduleList : CClsAbstractReply
	{
	    public int scheduleNo; //스케쥴 번호 (1~20)
	    public TimeInfo startTime; //스케쥴 시작시간
	    public string functionName; //기본: "Schedul #", "$L" + filename(User Defined)
	    public bool blendTime; //N_무효(기본,$H), Y_유효(User Defined)
	    public TimeInfo endTime; //스케쥴 종료시간
	}

	// class CClsAbstractReply
    public class GetCAServerVMInfoResult : CClsAbstractReply
	{
	    public System.Collections.Generic.List<VMInfoList> listVMInfoList;
	}

	// class CClsAbstractReply
    public class GetCAServerGroupSupervisorResult : CClsAbstractReply
	{
	    public byte[] members;
	    public bool blSupervisor;
	    public byte[] supervisor;
	}

    public class VMInfoList
	{
	    public string vmNumber;
	    public string ipAddress;
	    public string vmName;
	}

	// class CClsAbstractReply
    public class GetUMGroupListResult : CClsAbstractReply
	{
	    public System.Collections.Generic.List<UMGroup> listUmGroupList;
	}

    public class UMGroup
    {
        public string diallingNumber;
        public string memberName;
        public UMGroup()
        {
        }
    }

	// class CClsAbstractReply
    public class GetUMGroupMemberResult : CClsAbstractReply
	{
	    public System.Collections.Generic.List<UMGroupMember> listUMGroupMember;
	}

    public class UMGroupMember
	{
	    public string grpDiallingNumber;
	    public string dialingNumber;
	}
    
    // class CClsAbstractReply
    public class LdapInfoListResult : CClsAbstractReply
	{
        public System.Collections.Generic.List<LdapInfo> ldapInfoList;
	}
	#endregion

    #region Conference Group

    public class ConfGroupFunction
	{
		#region "ConfGroupFunction 변수들"

        public CONFGROUPTYPE GroupType; //Device Number 그룹번호 타입
		public int GroupNo; //그룹번호
		public string GroupName = string.Empty; //그룹명
		public string DialingNumber = string.Empty; //그룹 Dialing 번호
		public int LocationNo; //그룹 Location 번호

		#endregion
	}

	public class ConfGroupList
	{
		#region "ConfGroupList 변수들"

		public int GroupNo; //그룹번호
		public string GroupName; //그룹이름
		public int Status; //그룹 상태
		public bool Originator;
		public string DialingNumber; //Dialing 번호
		public int GroupMode;

		#endregion
	}

    public class ConfGroupMemberList
	{
		#region "ConfGroupMemberList 변수들"

		public int GroupNo; //그룹번호
		public int Location; //Location
		public string DialingNumber; //Dialing 번호

		#endregion
    }

    public class ConfGroupAttendeeList
	{
		#region "ConfGroupAttendeeList 변수들"

		public int GroupNo; //그룹 번호
		public bool blMember; //그룹 Attendee Member 여부
		public string DialingNumber; //그룹 참가자 Dialing 번호
		public int memberType; //멤버타입
		public string CallID; //Call ID
		public int groupFlowStatus; //Group FlowStatus
		#endregion
	}
    #endregion

    #region CAServer Event Message Data

    // class CClsAbstractResult
    public class GetConfGroupCallModeResult : CClsAbstractResult
	{
        public int Mode; // 0: SKT 모드, 1: 녹취 모드, 2: 50 PORT MODE, 3: 100 PORT MODE, 4: 1500PORT MODE
	}

	// class CClsAbstractEvent
    public class ConfGroupStatusEvent : CClsAbstractEvent
	{
	    public int GroupNo; //그룹번호
	    public int Status; //그룹 상태
	}

	// class CClsAbstractEvent
    public class ConfGroupFlowStatusEvent : CClsAbstractEvent
	{
	    public string deviceNumber;
	    public int confGroupNo;
	    public string callID;
	    public int flowStatus;
	}
    #endregion

    #region Device Service Status


    public class DeviceStation
	{
	    public int DeviceNumber; //Device Number
	    public string DialingNumber; //Dial Number
	    public int Status; //서비스 상태(0:DevServiceInService, 1:DevServiceOutOfService)
	}

	// class CClsAbstractReply
    public class GetConfGroupListResult : CClsAbstractReply
	{
        public System.Collections.Generic.List<ConfGroupList> ConfGroupList;
	}

	// class CClsAbstractReply
    public class GetConfGroupMemberListResult : CClsAbstractReply
	{
        public System.Collections.Generic.List<ConfGroupMemberList> ConfGroupMemberList;
	}

	// class CClsAbstractReply
    public class GetConfGroupAttendeeListResult : CClsAbstractReply
	{
	    public System.Collections.Generic.List<ConfGroupAttendeeList> listConfGroupAttendeeList;
	}

    #endregion

    #region Getsystemdata Message Data

	public class COSSettingList
	{
        public int cosNo;
        public bool managerEnabled;
        public bool busyOverrideEnabled;
        public bool callMonitorEnabled;
        public bool broadCastingOperationEnabled;
        public bool dndOverrideEnabled;
        public bool timeServiceSwitchEnabled;
        public bool remoteOperationEnabled;
        public bool chatEnabled;

        // cos setting 추가사항(+ CAICD 그룹 원격 조작 권한)
        public bool CAICDGroupLogOutEnabled;
	}

	// class CClsAbstractReply
	public class GetCOSSettingListResult : CClsAbstractReply
	{
	    public System.Collections.Generic.List<COSSettingList> cosSettingList;
	}

    public class CentralizedVMList
	{
	    public string device;
	    public string vmName;
	}

	// class CClsAbstractReply
    public class GetCentralizedVMListResult : CClsAbstractReply
	{
	    public System.Collections.Generic.List<CentralizedVMList> centralizedVMList;
	}

	// class CClsAbstractReply
    public class GetSystemDataInfoSxdpMasterResult : CClsAbstractReply
	{
        public string SxdpMasterExtension;
        public int deviceNumber;
	}

	// class CClsAbstractReply
	public class GetAllSxdpMasterResult : CClsAbstractReply
	{
        public string extensionNumber;
        public string SxdpMasterExtension;
        public int deviceNumber;
	}

	// class CClsAbstractReply
    public class GetAllSxdpMasterListResult : CClsAbstractReply
	{
        public System.Collections.Generic.List<GetAllSxdpMasterResult> SxdpMasterList;
	}

	// class CClsAbstractReply
    public class GetPBXNumberResult : CClsAbstractReply
	{
        public string pbxNumber; //PBX번호
	}

	// class CClsAbstractReply
    public class GetCAServerLicenseInfoListResult : CClsAbstractReply
	{
        public bool enhancedFeatureAvailable; //Flag indicating whether the selected feature is enabled or not
	}

	// class CClsAbstractResult
    public class GetCAServerIDResult : CClsAbstractResult
	{
        public string uniqueCAServerID; //제원정보를 조붕하는 UniqueCaServerID
	}

	// class CClsAbstractResult
    public class GetCAServerVersionResult : CClsAbstractResult
	{
        public string CAServerVersion;
	}

	// class CClsAbstractReply
    public class GetDeviceStationResult : CClsAbstractReply
	{
        public System.Collections.Generic.List<DeviceStation> list;
	}

	// class CClsAbstractReply
    public class GetCAServerWebLogonSecurity : CClsAbstractReply
	{
        public string oldPassword;
        public string newPassword;
	}
    #endregion

    #region Server Dialmod
	// class CClsAbstractReply
    public class ServerFunctionName: CClsAbstractReply
	{
	    public int Location;
	    public string functionName;
	}
 
	// class CClsAbstractReply
    public class ServerDialMod : CClsAbstractReply
	{
	    public System.Collections.Generic.List<StDialModTable> dialModTable;
        public int minimumDigits;
        public bool remove0;
        public bool blotherAddedNumber;
        public string otherAddedNumber;
	}
    #endregion

    #region Cti_GetAbstractReplyEvent.cpp
	// class CClsAbstractReply
    public class GetSystemDataInfoWakeUp : CClsAbstractReply
	{
        public string extNumber;
        public bool bltime; //runtime NULL 체크 플래그
        public string hour;
        public string minute;
        public int schedule;
	}

	// class CClsAbstractReply
    public class GetSystemDataInfoCallLockLog : CClsAbstractReply
	{
        public string extNumber;
        public int iLock;
	}

	// class CClsAbstractReply
    public class GetSystemDataInfoRemoteLock : CClsAbstractReply
	{
        public string extNumber;
        public int iLock;
	}

	// class CClsAbstractReply
    public class GetSystemDataInfoCOSResult : CClsAbstractReply
	{
        public int iCOSLevel;
	}
    #endregion

	// class CClsAbstractEvent
    public class CallBackNotificationEvent : CClsAbstractEvent
	{
	    public int ID; //Callback ID
	    public bool prompted;
	    public int deviceIDType;
	    public string dialingNumber; //다이얼식별 번호
	    public int deviceNumber; //다이얼링식별 번호

	}

	// class CClsAbstractEvent
    public class OutOfServiceEvent : CClsAbstractEvent
	{
        public int deviceIDType; //Device Number의 타입
        public string dialingNumber; //DevieceNumber의 타입이 다이얼식별인 경우, 다이얼식별 번호가 저장됨
        public int deviceNumber; //DevieceNumber의 타입이 다이얼링식별인 경우, 다이얼링식별 번호가 저장됨

	}

	// class CClsAbstractEvent
    public class BackInServiceEvent : CClsAbstractEvent
	{
        public int deviceIDType;
        public string dialingNumber;
        public int deviceNumber;
	}

	// class CClsAbstractEvent
    public class DeviceServiceStatusEvent : CClsAbstractEvent
	{
	    public int sourceType; //발생원(0:CA서버 이벤트, 1:Offline서버 이벤트)
	    public int deviceIDType; //Device Number의 타입
	    public string dialingNumber; //DevieceNumber의 타입이 다이얼식별인 경우, 다이얼식별 번호가 저장됨
	    public int deviceNumber; //DevieceNumber의 타입이 다이얼링식별인 경우, 다이얼링식별 번호가 저장됨
	    public int cabinet; //장치번호
	    public int status; //서비스 상태(0:DevServiceInService, 1:DevServiceOutOfService)
	}

	// class CClsAbstractEvent
    public class OnCaServerGetDataInfoGroupMembers: CClsAbstractEvent
	{
	    public string Members; //그룹 멤버
	    public bool blSupervisor;
	    public string Supervisor; //그룹 Supervisor
	}

	// class CClsAbstractReply
	public class GetDeviceLocationResult : CClsAbstractReply
	{
        public int locationID; //Location Number
	}

	public class NetworkInterfaceDevice
	{
	    public int deviceNumber;
	    public int locationID; //Location Number
	    public bool status; //Status
	}

	// class CClsAbstractReply
    public class GetNetworkInterfaceDeviceListResult : CClsAbstractReply
	{
	    /// <summary> 해당 Location ID가 소속되어 있는 Network Interface Device의 List</summary>
        public System.Collections.Generic.List<NetworkInterfaceDevice> listNetworkInterfaceDevice;
	}

	// class CClsAbstractEvent
    public class LocationStatusEvent : CClsAbstractEvent
	{
	    public int locationID; //Location Number
	    public int status; //Location Status
	}
}

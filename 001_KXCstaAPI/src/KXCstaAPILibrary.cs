using KXCstaAPI;
using System;
using System.Collections.Generic; 
using System.Runtime.InteropServices;
 
namespace KXCstaAPI
{
    public partial class KXCstaAPILibrary
    {
        #region "クラス生成"

        /// <summary>
        /// コールバック関数（同期要求処理結果用）
        /// </summary>
        /// <param name="requestID">リクエストID</param>
        /// <param name="resultType">処理結果種別</param>
        /// <param name="clsAbsResult">結果情報</param>
        public delegate void RESULTCALLBACK(int requestID, ResultType resultType, CClsAbstractResult clsAbsResult);

        /// <summary>
        /// コールバック関数（同期応答応答処理結果用）
        /// </summary>
        /// <param name="requestID">リクエストID</param>
        /// <param name="replyType">応答種別</param>
        /// <param name="clsAbsReply">応答情報</param>
        public delegate void LINKEDREPLYCALLBACK(  int requestID, ReplyType replyType, CClsAbstractReply clsAbsReply);  

        /// <summary>
        /// コールバック関数（イベント用）
        /// </summary>
        /// <param name="eventType">イベント種別</param>
        /// <param name="clsAbsEvent">イベント情報</param>
        public delegate void EVENTCALLBACK(EventType eventType, CClsAbstractEvent clsAbsEvent);

        #endregion

        #region "メンバー変数"

        /// <summary>
        /// Caller's result handler. ResultOnRecv and OnGetConfGroupCallModeResult invoke it
        /// directly, so it must be set through SetResultCallBack before any result can arrive; it
        /// stays null until then.
        /// </summary>
        private static RESULTCALLBACK m_resultCallBack;
        /// <summary>
        /// Adapter-side delegate bound to ResultOnRecv. It is kept in a static field so it stays
        /// reachable for as long as the adapter may call it; a delegate held only by a local
        /// variable could be collected while still registered.
        /// </summary>
        private static CSTA_APIAdapter.RESULTCALLBACK m_resultCallBackAPI;


        /// <summary>
        /// Caller's handler for linked replies. The reply helpers such as OnGetCOSSettingResult and
        /// OnGetPBXNumberResult invoke it with a fixed ReplyType, so SetLinkedReplyCallBack must
        /// run first.
        /// </summary>
        private static LINKEDREPLYCALLBACK m_replyCallBack;
        /// <summary>
        /// Adapter delegate bound to ReplyOnRecv, held statically for the same reachability reason
        /// as the result delegate.
        /// </summary>
        private static CSTA_APIAdapter.LINKEDREPLYCALLBACK m_replyCallBackAPI;

        /// <summary>
        /// Caller's event handler. The conference-group and location event helpers use it, and so
        /// does the CALogin_Result branch of ResultOnRecv, which reports drained login requests as
        /// error events. A login result therefore expects SetEventCallBack to have been called
        /// already.
        /// </summary>
        private static EVENTCALLBACK m_eventCallBack;
        /// <summary>
        /// Adapter delegate bound to EventOnRecv, held statically so the registered delegate is not
        /// collected.
        /// </summary>
        private static CSTA_APIAdapter.EVENTCALLBACK m_eventCallBackAPI;

		/// <summary>
		/// Shared, writable PBX model selector. In this code only GetExtensionGroupMember reads it:
		/// NCP1000 limits group numbers to 1..64, TDE600 to 1..96, and any other value skips the
		/// range check entirely. It must be set before group-member requests if that check matters.
		/// </summary>
		public static PBXType pbxType;
		
        #endregion

        #region "コールバック関数"

        /// <summary>
        /// 応答イベントコールバック登録関数
        /// </summary>
        /// <param name="resultFunc"></param>
        public static void SetResultCallBack(RESULTCALLBACK resultFunc) 
        {
            // The caller's delegate is stored before the adapter callback is registered, so a
            // result delivered right after registration already has somewhere to go. Calling this
            // again replaces both the caller's delegate and the adapter delegate.
            m_resultCallBack = resultFunc;
            
            // A fresh adapter delegate is built on each call and overwrites the previous static
            // reference; the adapter receives the new one on the next line.
            m_resultCallBackAPI = new CSTA_APIAdapter.RESULTCALLBACK(ResultOnRecv);
            CSTA_APIAdapter.SetResultCallBack(m_resultCallBackAPI);
        }

        /// <summary>
        /// 応答受信時処理関数
        /// </summary>
        /// <param name="requestID">リクエストID</param>
        /// <param name="type">応答種別</param>
        /// <param name="Dat">イベント応答情報構造体アドレス</param>
        private static void ResultOnRecv(int requestID, ResultType Type, IntPtr Dat)
        {
            // Dat is read as a different native struct in each case, so the pointer must match the
            // layout implied by Type. Each case copies the struct with Marshal.PtrToStructure,
            // builds the managed result, and passes it with the original requestID and Type to
            // m_resultCallBack. Types with no case fall to the default branch and produce no
            // callback at all.
            switch (Type)
            {
                case ResultType.CALogin_Result:
                {
                    // Login result: only resultCode and the sub IP address are carried over from
                    // StCALoginResult.
                    CALoginResult cALoginResult = new CALoginResult();
                    StCALoginResult stResult = (StCALoginResult)Marshal.PtrToStructure(Dat, typeof(StCALoginResult));
                    cALoginResult.resultCode = stResult.resultCode;

                    // The address starts as null. String concatenation treats null as empty, so
                    // the first append yields just the first octet.
                    string subIPAddress = null;
                    int index = 0;
                    for (index = 0; index < 4; index++)
                    {
                        subIPAddress += Convert.ToString(stResult.subIpAddress[index]);
                        if (index < 3) {
                            subIPAddress += '.';
                        }
                    }
                    cALoginResult.subIPAddress = subIPAddress;

                    // If the request manager reports this requestID as a queued CA login it
                    // removed, each further queued login it hands back is reported to the event
                    // handler as an APIErrorInfo_Event with Result_TimeOut and that request's own
                    // ID. These events are raised before the login result itself is delivered.
                    if(clsRequestManagerData.GetInstance.RemoveCACLoginRequest(requestID))
                    {
                        clsRequestManagerData.CACLoginStruct data = new clsRequestManagerData.CACLoginStruct();
                        // ProcessNextCACLoginRequest fills data by reference and returns false
                        // when it has nothing more, which ends the loop. Each iteration produces
                        // exactly one timeout event.
                        while(clsRequestManagerData.GetInstance.ProcessNextCACLoginRequest(ref data))
                        {
                            APIErrorInfoEvent apiErrorInfoEvent = new APIErrorInfoEvent();
                            apiErrorInfoEvent.errorType = APIErrorInfoType.Result_TimeOut;
                            apiErrorInfoEvent.requestID = data.RequestID;
                            m_eventCallBack(EventType.APIErrorInfo_Event, apiErrorInfoEvent);
                        }
                    }

                    // The login result is delivered after the drained requests have been reported,
                    // so callers see the timeout events for other request IDs first.
                    m_resultCallBack(requestID, Type, cALoginResult);
                    break;
                }
                case ResultType.MakeCall_Result:
                {
                    // Only the CallID is copied from the native MakeCall result.
                    MakeCallResult makeCallResult = new MakeCallResult();
                    StMakeCallResult stMakeCallResult = (StMakeCallResult)Marshal.PtrToStructure(Dat, typeof(StMakeCallResult));
                    makeCallResult.CallID = stMakeCallResult.CallID;
                    m_resultCallBack(requestID, Type, makeCallResult);
                    break;
                }
                case ResultType.UniversalFailure:
                {
                    // Every error-category field is copied no matter which universalFailureType is
                    // set, so the consumer sees all of them and must pick the relevant one by the
                    // type.
                    UniversalFailure universalFailure = new UniversalFailure();
                    StUniversalFailure stResult = (StUniversalFailure)Marshal.PtrToStructure(Dat, typeof(StUniversalFailure));

                    universalFailure.universalFailureType = stResult.universalFailureType;
                    universalFailure.OperationErrorType = stResult.OperationErrorType;
                    universalFailure.SecurityErrorType = stResult.SecurityErrorType;
                    universalFailure.StateIncompatibilityErrorType = stResult.StateIncompatibilityErrorType;
                    universalFailure.SystemResourceAvailabilityErrorType = stResult.SystemResourceAvailabilityErrorType;
                    universalFailure.SubscribedResourceAvailabilityErrorType = stResult.SubscribedResourceAvailabilityErrorType;
                    universalFailure.PerformanceManagementErrorType = stResult.PerformanceManagementErrorType;
                    universalFailure.PrivateDataErrorType = stResult.PrivateDataErrorType;
                    universalFailure.UnspecifiedError = stResult.UnspecifiedError;
                    m_resultCallBack(requestID, Type, universalFailure);
                    break;
                }
                case ResultType.RequestCompleted:
                {
                    // RequestCompleted carries no native payload: Dat is not read, and the object
                    // only records requestID.
                    RequestCompleted requestCompleted = new RequestCompleted();
                    requestCompleted.requestID = requestID;
                    m_resultCallBack(requestID, Type, requestCompleted);
                    break;
                }
                case ResultType.CallBack_Result:
                {
                    // Only targetCallNumber is carried over from the native callback result.
                    CallBackResult callBackResult = new CallBackResult();
                    StCallBackResult stResult = (StCallBackResult)Marshal.PtrToStructure(Dat, typeof(StCallBackResult));
                    callBackResult.targetCallNumber = stResult.targetCallNumber;

                    m_resultCallBack(requestID, Type, callBackResult);
                    break;
                }
                case ResultType.GetSupervisorReport_Result:
                {
                    // The native startTime is copied field by field into a new managed TimeInfo,
                    // including millisec, mindiff and utc, and then attached with the report
                    // counters.
                    GetSupervisorReportResult supervisorReportResult = new GetSupervisorReportResult();
                    TimeInfo time = new TimeInfo();
                    StGetSupervisorReportResult stResult = (StGetSupervisorReportResult)Marshal.PtrToStructure(Dat, typeof(StGetSupervisorReportResult));
                    supervisorReportResult.group = stResult.group;
                    time.year = stResult.startTime.year;
                    time.month = stResult.startTime.month;
                    time.day = stResult.startTime.day;
                    time.hour = stResult.startTime.hour;
                    time.minute = stResult.startTime.minute;
                    time.second = stResult.startTime.second;
                    time.millisec = stResult.startTime.millisec;
                    time.mindiff = stResult.startTime.mindiff;
                    time.utc = stResult.startTime.utc;
                    supervisorReportResult.startTime = time;
                    supervisorReportResult.totalCall = stResult.totalCall;
                    supervisorReportResult.averageAnswerTime = stResult.averageAnswerTime;
                    supervisorReportResult.totalOverflow = stResult.totalOverflow;
                    supervisorReportResult.totalLostCalls = stResult.totalLostCalls;

                    m_resultCallBack(requestID, Type, supervisorReportResult);
                    break;
                }
                case ResultType.LeaveMessageWaiting_Result:
                {
                    // Only the target number is copied; the field name keeps the spelling used by
                    // both the native and managed types.
                    LeaveMessageWaitingResult leaveMessageWaitingResult = new LeaveMessageWaitingResult();
                    StLeaveMessageWaitingResult stResult = (StLeaveMessageWaitingResult)Marshal.PtrToStructure(Dat, typeof(StLeaveMessageWaitingResult));
                    leaveMessageWaitingResult.tergetCallNo = stResult.tergetCallNo;

                    m_resultCallBack(requestID, Type, leaveMessageWaitingResult);
                    break;
                }
                case ResultType.PrepareTransfer_Result:
                {
                    // Prepare-transfer results carry the initiated call information and the new
                    // CallID.
                    PrepareTransferResult prepareTransferResult = new PrepareTransferResult();
                    StPrepareTransferResult stResult = (StPrepareTransferResult)Marshal.PtrToStructure(Dat, typeof(StPrepareTransferResult));
                    prepareTransferResult.initiatedCallInfo = stResult.initiatedCallInfo;
                    prepareTransferResult.CallID = stResult.CallID;
                    m_resultCallBack(requestID, Type, prepareTransferResult);
                    break;
                }
                case ResultType.TransferCall_Result:
                {
                    // The transfer result copies the transferred call number, the transferred
                    // device number and the CallID.
                    TransferCallResult transferCallResult = new TransferCallResult();
                    StTransferCallResult stResult = (StTransferCallResult)Marshal.PtrToStructure(Dat, typeof(StTransferCallResult));
                    transferCallResult.transferredCallNo = stResult.transferredCallNo;
                    transferCallResult.transferredDeviceNo = stResult.transferredDeviceNo;
                    transferCallResult.CallID = stResult.CallID;
                    m_resultCallBack(requestID, Type, transferCallResult);
                    break;
                }
                case ResultType.PrepareConference_Result:
                {
                    // The prepare-conference result has the same two fields as prepare-transfer,
                    // copied from its own native struct.
                    PrepareConferenceResult prepareConferenceResult = new PrepareConferenceResult();
                    StPrepareConferenceResult stResult = (StPrepareConferenceResult)Marshal.PtrToStructure(Dat, typeof(StPrepareConferenceResult));
                    prepareConferenceResult.initiatedCallInfo = stResult.initiatedCallInfo;
                    prepareConferenceResult.CallID = stResult.CallID;
                    m_resultCallBack(requestID, Type, prepareConferenceResult);
                    break;
                }
                case ResultType.ConferenceCall_Result:
                {
                    // The conference result reports the originating number and the conference call
                    // ID.
                    ConferenceCallResult conferenceCallResult = new ConferenceCallResult();
                    StConferenceCallResult stResult = (StConferenceCallResult)Marshal.PtrToStructure(Dat, typeof(StConferenceCallResult));
                    conferenceCallResult.orgCallNumber = stResult.orgCallNumber;
                    conferenceCallResult.conferenceCallID = stResult.conferenceCallID;
                    m_resultCallBack(requestID, Type, conferenceCallResult);
                    break;
                }
                case ResultType.TransferToVM_Result:
                {
                    // The voice-mail transfer result mirrors the TransferCall result's three
                    // fields.
                    TransferToVMResult transferToVMResult = new TransferToVMResult();
                    StTransferToVMResult stResult = (StTransferToVMResult)Marshal.PtrToStructure(Dat, typeof(StTransferToVMResult));
                    transferToVMResult.transferredCallNo = stResult.transferredCallNo;
                    transferToVMResult.transferredDeviceNo = stResult.transferredDeviceNo;
                    transferToVMResult.CallID = stResult.CallID;
                    m_resultCallBack(requestID, Type, transferToVMResult);
                    break;
                }
                case ResultType.GetCAIPAddress_Result:
                {
                    // The CA IP address result rebuilds a dotted address from four bytes with the
                    // same joining rule as the login branch; the port is copied unchanged.
                    GetCAIPAddressResult getCAIPAddressResult = new GetCAIPAddressResult();
                    StGetCAIPAddressResult stResult = (StGetCAIPAddressResult)Marshal.PtrToStructure(Dat, typeof(StGetCAIPAddressResult));
                    getCAIPAddressResult.targetCallNo = stResult.targetCallNo;

                    string ipAddress = null;
                    int index = 0;
                    for (index = 0; index < 4; index++)
                    {
                        ipAddress += Convert.ToString(stResult.ipAddress[index]);
                        if (index < 3)
                        {
                            ipAddress += '.';
                        }
                    }
                    getCAIPAddressResult.ipAddress = ipAddress;
                    getCAIPAddressResult.port = stResult.port;
                    m_resultCallBack(requestID, Type, getCAIPAddressResult);
                    break;
                }
                case ResultType.ListenIn_Result:
                {
                    // The listen-in result copies the intruding call ID and the originating
                    // number.
                    ListenInResult listenInResult = new ListenInResult();
                    StListenInResult stResult = (StListenInResult)Marshal.PtrToStructure(Dat, typeof(StListenInResult));
                    listenInResult.intrudeCallID = stResult.intrudeCallID;
                    listenInResult.orgCallNumber = stResult.orgCallNumber;
                    m_resultCallBack(requestID, Type, listenInResult);
                    break;
                }
                case ResultType.BusyOverride_Result:
                {
                    // Busy-override results share the listen-in field set but come from their own
                    // native struct.
                    BusyOverrideResult busyOverrideResult = new BusyOverrideResult();
                    StBusyOverrideResult stResult = (StBusyOverrideResult)Marshal.PtrToStructure(Dat, typeof(StBusyOverrideResult));
                    busyOverrideResult.intrudeCallID = stResult.intrudeCallID;
                    busyOverrideResult.orgCallNumber = stResult.orgCallNumber;
                    m_resultCallBack(requestID, Type, busyOverrideResult);
                    break;
                }
                case ResultType.TakeOver_Result:
                {
                    // Take-over results copy the CallID and the originating number.
                    TakeOverResult takeOverResult = new TakeOverResult();
                    StTakeOverResult stResult = (StTakeOverResult)Marshal.PtrToStructure(Dat, typeof(StTakeOverResult));
                    takeOverResult.CallID = stResult.CallID;
                    takeOverResult.orgCallNumber = stResult.orgCallNumber;
                    m_resultCallBack(requestID, Type, takeOverResult);
                    break;
                }
                case ResultType.GetCAEnabledICDGroupList_Result:
                {
                    // The group member data is assigned as is from the native struct, without
                    // per-element conversion.
                    GetCAEnabledICDGroupListResult getCAEnabledICDGroupListResult = new GetCAEnabledICDGroupListResult();
                    StGetCAEnabledICDGroupListResult stResult = (StGetCAEnabledICDGroupListResult)Marshal.PtrToStructure(Dat, typeof(StGetCAEnabledICDGroupListResult));
                    getCAEnabledICDGroupListResult.groupMembers = stResult.groupMembers;
                    m_resultCallBack(requestID, Type, getCAEnabledICDGroupListResult);
                    break;
                }
                case ResultType.NoDataReturn:
                {
                    // NoDataReturn reuses the RequestCompleted object but is delivered with Type
                    // NoDataReturn, so a handler tells the two apart by the type argument, not by
                    // the object.
                    RequestCompleted requestCompleted = new RequestCompleted();
                    requestCompleted.requestID = requestID;
                    m_resultCallBack(requestID, Type, requestCompleted);
                    break;
                }
                case ResultType.GetAllTenantSpeedDialRevision:
                {
                    // The revision text joins all 64 native entries, each followed by a comma. If
                    // the first three entries are 5, 0 and 2, the text starts "5,0,2," and it
                    // always ends with a comma (64 commas in total).
                    GetSystemSpeedDialRevisionResult getSystemSpeedDialRevisionResult = new GetSystemSpeedDialRevisionResult();
                    StGetSystemSpeedDialRevisionResult stResult = (StGetSystemSpeedDialRevisionResult)Marshal.PtrToStructure(Dat, typeof(StGetSystemSpeedDialRevisionResult));

                    string revision = null;
                    int index = 0;
                    for (index = 0; index < 64; index++)
                    {
                        revision += Convert.ToString(stResult.rivision[index]);
                        revision += ',';

                    }
                    getSystemSpeedDialRevisionResult.revision = revision;
                    m_resultCallBack(requestID, Type, getSystemSpeedDialRevisionResult);
                    break;
                }
                case ResultType.GetCOS_Result:
                {
                    // The COS result copies the enabled flag, setting ID, error and failure types,
                    // and the association ID.
                    GetCOSResult getCOSResult = new GetCOSResult();
                    StGetCOSResult stResult = (StGetCOSResult)Marshal.PtrToStructure(Dat, typeof(StGetCOSResult));
                    getCOSResult.cosEnabled = stResult.cosEnabled;
                    getCOSResult.cosSettingID = stResult.cosSettingID;
                    getCOSResult.errorType = stResult.errorType;
                    getCOSResult.failureType = stResult.failureType;
                    getCOSResult.asscID = stResult.asscID;
                    m_resultCallBack(requestID, Type, getCOSResult);
                    break;
                }
                case ResultType.GetConfGroupCallMode_Result:
                {
                    // Conference-group call mode results are converted in a separate helper that
                    // invokes the result callback itself, so nothing more is done here.
                    OnGetConfGroupCallModeResult(requestID, Dat);
                    break;
                }
                case ResultType.GetCAServerVersionNo_Result:
                {
                    // The server version is copied as is from StCAServerVersion.
                    GetCAServerVersionResult getCAServerVersionResult = new GetCAServerVersionResult();
                    StCAServerVersion stResult = (StCAServerVersion)Marshal.PtrToStructure(Dat, typeof(StCAServerVersion));
                    getCAServerVersionResult.CAServerVersion = stResult.CAServerVersion;
                    m_resultCallBack(requestID, Type, getCAServerVersionResult);
                    break;
                }
                case ResultType.GetCAServerID_Result:
                {
                    // The unique server ID is copied as is from StCAServerID.
                    GetCAServerIDResult getCAServerIDResult = new GetCAServerIDResult();
                    StCAServerID stResult = (StCAServerID)Marshal.PtrToStructure(Dat, typeof(StCAServerID));
                    getCAServerIDResult.uniqueCAServerID = stResult.uniqueCAServerID;
                    m_resultCallBack(requestID, Type, getCAServerIDResult);
                    break;
                }
                // Unhandled result types are dropped silently: the caller gets no callback for
                // them.
                default:
                    break;
            }
        }


        /// <summary>
        /// 同期要求処理コールバック登録関数
        /// </summary>
        /// <param name="replyFunc">応答コールバック関数</param>
        public static void SetLinkedReplyCallBack(LINKEDREPLYCALLBACK replyFunc)
        {
            // As with results, the caller's reply delegate is stored before the adapter delegate
            // bound to ReplyOnRecv is registered; a repeat call replaces both.
            m_replyCallBack = replyFunc;

            m_replyCallBackAPI = new CSTA_APIAdapter.LINKEDREPLYCALLBACK(ReplyOnRecv);
            CSTA_APIAdapter.SetLinkedReplyCallBack(m_replyCallBackAPI);
        }

        /// <summary>
        /// コピー処理関数
        /// </summary>
        /// <param name="stCAServerUserProfile"></param>
        /// <returns></returns>
        private static GetCAServerUserProfileResult cpyUserprofile(KXCstaAPI.StGetCAServerUserProfileResult stCAServerUserProfile)
        {
            // Converts a native user-profile struct into the managed result. Each value is copied
            // together with its bl* flag, which the set path uses to decide which values are
            // checked. The changeProfile code is split into two booleans, and the extension area
            // is copied only when the native flag says one is present.
            GetCAServerUserProfileResult userProfile = new GetCAServerUserProfileResult();

            //クラス作成とパラメータ移行
            userProfile.phoneOffice = stCAServerUserProfile.phoneOffice;
            userProfile.password = stCAServerUserProfile.password;
            userProfile.blcontactName = stCAServerUserProfile.blcontactName;
            userProfile.contactName = stCAServerUserProfile.contactName;
            userProfile.blfirstName = stCAServerUserProfile.blfirstName;
            userProfile.firstName = stCAServerUserProfile.firstName;
            userProfile.bllastName = stCAServerUserProfile.bllastName;
            userProfile.lastName = stCAServerUserProfile.lastName;
            userProfile.blphoneMobile = stCAServerUserProfile.blphoneMobile;
            userProfile.phoneMobile = stCAServerUserProfile.phoneMobile;
            userProfile.blphoneHome = stCAServerUserProfile.blphoneHome;
            userProfile.phoneHome = stCAServerUserProfile.phoneHome;
            userProfile.blphoneSecretary = stCAServerUserProfile.blphoneSecretary;
            userProfile.phoneSecretary = stCAServerUserProfile.phoneSecretary;
            userProfile.blemailAddress = stCAServerUserProfile.blemailAddress;
            userProfile.emailAddress = stCAServerUserProfile.emailAddress;
            userProfile.blcompanyName = stCAServerUserProfile.blcompanyName;
            userProfile.companyName = stCAServerUserProfile.companyName;
            userProfile.bldepartment = stCAServerUserProfile.bldepartment;
            userProfile.department = stCAServerUserProfile.department;
            userProfile.blnwkDepartmentNo = stCAServerUserProfile.blnwkDepartmentNo;
            userProfile.nwkDepartmentNo = stCAServerUserProfile.nwkDepartmentNo;
            userProfile.blsection = stCAServerUserProfile.blsection;
            userProfile.section = stCAServerUserProfile.section;
            userProfile.bladdress = stCAServerUserProfile.bladdress;
            userProfile.address = stCAServerUserProfile.address;
            userProfile.blpostalCode = stCAServerUserProfile.blpostalCode;
            userProfile.postalCode = stCAServerUserProfile.postalCode;
            userProfile.blfax = stCAServerUserProfile.blfax;
            userProfile.fax = stCAServerUserProfile.fax;
            userProfile.blurl1st = stCAServerUserProfile.blurl1st;
            userProfile.url1st = stCAServerUserProfile.url1st;
            userProfile.blurl2nd = stCAServerUserProfile.blurl2nd;
            userProfile.url2nd = stCAServerUserProfile.url2nd;
            userProfile.blurl3rd = stCAServerUserProfile.blurl3rd;
            userProfile.url3rd = stCAServerUserProfile.url3rd;
            userProfile.blmemo = stCAServerUserProfile.blmemo;
            userProfile.memo = stCAServerUserProfile.memo;
            userProfile.blvmNo = stCAServerUserProfile.blvmNo;
            userProfile.vmNo = stCAServerUserProfile.vmNo;
            userProfile.blcaMode = stCAServerUserProfile.blcaMode;
            userProfile.caMode = stCAServerUserProfile.caMode;
            userProfile.blcaStatus = stCAServerUserProfile.blcaStatus;
            userProfile.caStatus = stCAServerUserProfile.caStatus;
            userProfile.bluserAdministrator = stCAServerUserProfile.bluserAdministrator;
            userProfile.userAdministrator = stCAServerUserProfile.userAdministrator;
            // Both change flags start false, so any changeProfile code other than 1, 2 or 3 (for
            // example 0) leaves both false.
            userProfile.blchangeProfile = false;
            userProfile.blchangeSpeedial = false;
            // The change code maps as follows: 1 sets only blchangeProfile, 2 sets only
            // blchangeSpeedial, and 3 sets both.
            if (stCAServerUserProfile.changeProfile == 1)
            {
                userProfile.blchangeProfile = true;
                userProfile.blchangeSpeedial = false;
            }
            else if (stCAServerUserProfile.changeProfile == 2)
            {
                userProfile.blchangeProfile = false;
                userProfile.blchangeSpeedial = true;
            }
            else if (stCAServerUserProfile.changeProfile == 3)
            {
                userProfile.blchangeProfile = true;
                userProfile.blchangeSpeedial = true;
            }
            // Image and ring file names and use flags are copied with their own presence flags
            // after the change-code mapping.
            userProfile.imageFileName = stCAServerUserProfile.imageFileName;
            userProfile.imageFileUseFlag = stCAServerUserProfile.imageFileUseFlag;
            userProfile.blimageFileName = stCAServerUserProfile.blimageFileName;
            userProfile.blimageFileUseFlag = stCAServerUserProfile.blimageFileUseFlag;
            userProfile.ringFileName = stCAServerUserProfile.ringFileName;
            userProfile.ringFileUseFlag = stCAServerUserProfile.ringFileUseFlag;
            userProfile.blringFileName = stCAServerUserProfile.blringFileName;
            userProfile.blringFileUseFlag = stCAServerUserProfile.blringFileUseFlag;


            // The presence flag is copied first. Version, type and length are read only when it is
            // true, so without an extension area those fields keep their defaults.
            userProfile.blextensionArea = stCAServerUserProfile.blextensionArea;

            if (stCAServerUserProfile.blextensionArea)
            {
                // The extension header is copied before the switch because the version and type
                // decide which extension fields exist.
                userProfile.extensionArea.version = stCAServerUserProfile.extensionArea.version;
                userProfile.extensionArea.type = stCAServerUserProfile.extensionArea.type;
                userProfile.extensionArea.length = stCAServerUserProfile.extensionArea.length;

                // The raw version is cast to ServerVersion. A version that matches no case copies
                // nothing beyond the header.
                switch ((ServerVersion)userProfile.extensionArea.version)
                {
                    // Under V_2000, only type 1 carries data: the four presence-window fields.
                    // Type 0 and any other type copy nothing.
                    case ServerVersion.V_2000:
                        switch (userProfile.extensionArea.type)
                        {
                            case 0:
                                break;
                            case 1:
                                userProfile.extensionArea.presenceWindow.blextension = stCAServerUserProfile.presenceWindow.blextension;
                                userProfile.extensionArea.presenceWindow.extensionNo = stCAServerUserProfile.presenceWindow.extensionNo;
                                userProfile.extensionArea.presenceWindow.contactType = stCAServerUserProfile.presenceWindow.contactType;
                                userProfile.extensionArea.presenceWindow.duration = stCAServerUserProfile.presenceWindow.duration;
                                break;

                            default:
                                break;
                        }
                        break;
                    // Under V_3000, type 2 carries the EmailToSMS pair; the other types copy
                    // nothing.
                    case ServerVersion.V_3000:
                        switch (userProfile.extensionArea.type)
                        {
                            case 0:
                                break;
                            case 2:
                                userProfile.blEmailToSMS = stCAServerUserProfile.blEmailToSMS;
                                userProfile.EmailToSMS = stCAServerUserProfile.EmailToSMS;
                                break;
                            default:
                                break;
                        }
                        break;
                    // Under V_4000, type 2 copies nothing, while type 3 copies the EmailToSMS pair
                    // plus the schedule-integration flags and the account pair.
                    case ServerVersion.V_4000:
                        switch (userProfile.extensionArea.type)
                        {
                            case 0:
                                break;
                            case 2:
                                break;
                            case 3:
                                userProfile.blEmailToSMS = stCAServerUserProfile.blEmailToSMS;
                                userProfile.EmailToSMS = stCAServerUserProfile.EmailToSMS;

                                userProfile.blServerEnableExchangeScheduleIntegration = stCAServerUserProfile.blServerEnableExchangeScheduleIntegration;
                                userProfile.blUserEnableExchangeScheduleIntegration = stCAServerUserProfile.blUserEnableExchangeScheduleIntegration;
                                userProfile.blExchangeUserAccount = stCAServerUserProfile.blExchangeUserAccount;
                                userProfile.ExchangeUserAccount = stCAServerUserProfile.ExchangeUserAccount;

                                break;
                            default:
                                break;
                        }
                        break;
                    default:
                        break;
                }
            }
            // Fields that no version or type branch copied keep their default values in the
            // returned object.
            return userProfile;
        }

        /// <summary>
        /// 緊急停止イベントコールバック登録関数
        /// </summary>
        /// <param name="eventFunc">イベントコールバック関数</param>
        public static void SetEventCallBack(EVENTCALLBACK eventFunc)
        {
            // Same registration order as the other two callbacks: the caller's event delegate is
            // stored first, then an adapter delegate bound to EventOnRecv is created, kept
            // statically and registered.
            m_eventCallBack = eventFunc;
            
            m_eventCallBackAPI = new CSTA_APIAdapter.EVENTCALLBACK(EventOnRecv);
            CSTA_APIAdapter.SetEventCallBack(m_eventCallBackAPI);
        }

        /// <summary>
        /// Converts the call-mode payload. Only iMode is carried over, and the result is reported
        /// with the fixed GetConfGroupCallMode_Result type through the result callback.
        /// </summary>
        private static void OnGetConfGroupCallModeResult(int requestID, IntPtr Dat)
        {
            GetConfGroupCallModeResult result = new GetConfGroupCallModeResult();
            StGetConfGroupCallModeResult st = (StGetConfGroupCallModeResult)Marshal.PtrToStructure(Dat, typeof(StGetConfGroupCallModeResult));
            result.Mode = st.iMode;
            m_resultCallBack(requestID, ResultType.GetConfGroupCallMode_Result, result);
        }

        /// <summary>
        /// Copies the group number and status from the native event and raises
        /// ConfGroupStatus_Event through the event callback.
        /// </summary>
        private static void OnConfGroupStatusEvent(IntPtr Dat)
        {
            ConfGroupStatusEvent statusEvent = new ConfGroupStatusEvent();
            StConfGroupStatusEvent st = (StConfGroupStatusEvent)Marshal.PtrToStructure(Dat, typeof(StConfGroupStatusEvent));
            statusEvent.GroupNo = st.iGroupNo;
            statusEvent.Status = st.iStatus;
            m_eventCallBack.Invoke(EventType.ConfGroupStatus_Event, statusEvent);
        }
        /// <summary>
        /// The flow-status event copies the device number, group number, call ID and flow status
        /// before raising ConfGroupFlowStatus_Event.
        /// </summary>
        private static void OnConfGroupFlowStatusEvent(IntPtr Dat)
        {
            ConfGroupFlowStatusEvent flowStatusEvent = new ConfGroupFlowStatusEvent();
            StConfGroupFlowStatusEvent st = (StConfGroupFlowStatusEvent)Marshal.PtrToStructure(Dat, typeof(StConfGroupFlowStatusEvent));
            flowStatusEvent.deviceNumber = st.deviceNumber;
            flowStatusEvent.confGroupNo = st.confGroupNo;
            flowStatusEvent.callID = st.callID;
            flowStatusEvent.flowStatus = st.flowStatus;
            m_eventCallBack.Invoke(EventType.ConfGroupFlowStatus_Event, flowStatusEvent);
        }

		/// <summary>
		/// Reads a counted native list. The header gives Count and pInfo, and the entries are laid
		/// out back to back as StCOSSettingList structs starting at pInfo.
		/// </summary>
		private static unsafe void OnGetCOSSettingResult(int requestID, IntPtr Dat)
		{
			GetCOSSettingListResult reply = new GetCOSSettingListResult();
            StLinkedList st = (StLinkedList)Marshal.PtrToStructure(Dat, typeof(StLinkedList));
            reply.cosSettingList = new List<COSSettingList>();

            // pInfo++ steps by the full size of one StCOSSettingList, so the loop reads exactly
            // Count contiguous entries. With a Count of 0 nothing is read, and the caller still
            // gets an empty list.
            StCOSSettingList* pInfo = (StCOSSettingList*)st.pInfo;
            for(int i=0; i<st.Count; i++)
            {
                COSSettingList cosSetting = new COSSettingList();
                cosSetting.cosNo = pInfo->cosNo;
                cosSetting.managerEnabled = pInfo->managerEnabled;
                cosSetting.busyOverrideEnabled = pInfo->busyOverrideEnabled;
                cosSetting.callMonitorEnabled = pInfo->callMonitorEnabled;
                cosSetting.broadCastingOperationEnabled = pInfo->broadCastingOperationEnabled;
                cosSetting.dndOverrideEnabled = pInfo->dndOverrideEnabled;
                cosSetting.timeServiceSwitchEnabled = pInfo->timeServiceSwitchEnabled;
                cosSetting.remoteOperationEnabled = pInfo->remoteOperationEnabled;
                cosSetting.chatEnabled = pInfo->chatEnabled;
                cosSetting.CAICDGroupLogOutEnabled = pInfo->CAICDGroupLogOutEnabled;
                reply.cosSettingList.Add(cosSetting);
                pInfo++;
            }
			// The reply goes out even when the list is empty, tagged GetCOSSettingList_Result.
			m_replyCallBack(requestID, ReplyType.GetCOSSettingList_Result, reply);
		}

		private static void OnGetPBXNumberResult(int requestID, IntPtr Dat)
		{
			// Only pbxNumber is copied from the native list struct.
			GetPBXNumberResult reply = new GetPBXNumberResult();
			StPBXNumberList st = (StPBXNumberList)Marshal.PtrToStructure(Dat, typeof(StPBXNumberList));
            reply.pbxNumber = st.pbxNumber;
			m_replyCallBack(requestID, ReplyType.GetPBXNumber_Result, reply);
		}

		private static void OnGetCAServerLicenseInfoResult(int requestID, IntPtr Dat)
		{
			// Only the enhanced-feature flag is taken from the license struct.
			GetCAServerLicenseInfoListResult reply = new GetCAServerLicenseInfoListResult();
			StCAserverLicenseInfoList st = (StCAserverLicenseInfoList)Marshal.PtrToStructure(Dat, typeof(StCAserverLicenseInfoList));
            reply.enhancedFeatureAvailable = st.enhancedFeatureAvailable;
			m_replyCallBack(requestID, ReplyType.GetCAServerLicenseList_Result, reply);
		}

		private static void OnGetSystemInfoSxdpMasterResult(int requestID, IntPtr Dat)
		{
			// Copies the master-extension data and the device number for the SxDP master reply.
			GetSystemDataInfoSxdpMasterResult reply = new GetSystemDataInfoSxdpMasterResult();
			StSystemDataInfoSxdpMasterResult st = (StSystemDataInfoSxdpMasterResult)Marshal.PtrToStructure(Dat, typeof(StSystemDataInfoSxdpMasterResult));
            reply.SxdpMasterExtension = st.SxdpMasterExtension;
            reply.deviceNumber = st.deviceNumber;
			m_replyCallBack(requestID, ReplyType.GetSystemDataInfoSxdpMaster_Result, reply);
		}

		private static void OnGetDeviceLocationResult(int requestID, IntPtr Dat)
		{
			// Reports the device's location ID as a linked reply.
			GetDeviceLocationResult reply = new GetDeviceLocationResult();
			StGetDeviceLocationResult st = (StGetDeviceLocationResult)Marshal.PtrToStructure(Dat, typeof(StGetDeviceLocationResult));
            reply.locationID = st.locationID;
			m_replyCallBack(requestID, ReplyType.GetDeviceLocation_Result, reply);
		}

		private static unsafe void OnGetNetworkInterfaceDeviceListResult(int requestID, IntPtr Dat)
		{
			// Walks nCount contiguous StNetworkInterfaceDevice entries from the header pointer, in
			// the same way as the COS setting list.
			GetNetworkInterfaceDeviceListResult reply = new GetNetworkInterfaceDeviceListResult();
			StGetNetworkInterfaceDeviceListResult st = (StGetNetworkInterfaceDeviceListResult)Marshal.PtrToStructure(Dat, typeof(StGetNetworkInterfaceDeviceListResult));
            reply.listNetworkInterfaceDevice = new List<NetworkInterfaceDevice>();
            StNetworkInterfaceDevice* pInfo = (StNetworkInterfaceDevice*)st.pNetworkInterfaceDevice;
            for (int i = 0; i < st.nCount; i++)
            {
                NetworkInterfaceDevice device = new NetworkInterfaceDevice();
                device.deviceNumber = pInfo->deviceNumber;
                device.locationID = pInfo->locationID;
                // The managed status is the inverse of the native BOOL: BOOL.False gives true, and
                // any other value gives false.
                if (pInfo->status == BOOL.False)
                {
                    device.status = true;
                }
                else
                {
                    device.status = false;
                }

                reply.listNetworkInterfaceDevice.Add(device);
                pInfo++;
            }
			// The reply is sent even when nCount is 0, with an empty device list.
			m_replyCallBack(requestID, ReplyType.GetNetworkInterfaceDeviceList_Result, reply);
		}

		private static void OnLocationStatusEvent(IntPtr Dat)
		{
			// Copies the location ID and status and raises LocationStatus_Event.
			LocationStatusEvent locationStatusEvent = new LocationStatusEvent();
			StLocationStatusEvent st = (StLocationStatusEvent)Marshal.PtrToStructure(Dat, typeof(StLocationStatusEvent));
            locationStatusEvent.locationID = st.locationID;
            locationStatusEvent.status = st.status;
            m_eventCallBack.Invoke(EventType.LocationStatus_Event, locationStatusEvent);
		}

        #endregion

        #region "API"
    
        /// <summary>
        /// 担当者ログイン開始 
        /// </summary>
        /// <param name="orgCallNumber">内線番号</param>
        /// <param name="password">ログインパスワード</param>
        /// <param name="aptitle">認証レベル(無認証・認証有り)</param>
        /// <param name="ipAddress">サブIPアドレス</param>
        /// <param name="port">サブポート番号</param>
        /// <param name="requestID">リクエストID</param>
        /// <returns>エラーコード</returns>
        public static ErrorCode CALogin(string orgCallNumber, string password, Aptitle aptitle, string ipAddress, int port, int requestID)
        {

            // A null number, password or address is refused before any length is read. Empty
            // strings pass here; only the maximum lengths are checked.
            if (orgCallNumber == null || password == null || ipAddress == null)
            {
                return ErrorCode.CSTA_NG;
            }
            // The password may have up to 16 characters and the extension number up to 64.
            int passLength = password.Length;
            int callLength = orgCallNumber.Length;
            if (passLength > 16)
            {
                return ErrorCode.CSTA_NG;
            }
            if (callLength > 64)
            {
                return ErrorCode.CSTA_NG;
            }
            // Only the upper bound of the port is checked.
            if (port > 65535)
            {
                return ErrorCode.CSTA_NG;
            }
            // The request ID has only an upper bound of 24575; zero and negative IDs are not
            // refused here. The same limit appears throughout this file.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }


            // The buffer holds 16 bytes, but only the first four receive octets; the rest stay
            // zero.
            byte[] subIpAddress = new byte[16];

            int address = 0;
            string ipAddressStr = ipAddress + '.';
            for (int k = 0; k < 4; k++)
            {
                // If fewer than four dot-terminated parts remain, for example with "10.0.1", the
                // fourth search returns -1 and the request is refused.
                int pos = ipAddressStr.IndexOf('.');
                if (pos == -1)
                {
                    return ErrorCode.CSTA_NG;
                }
                string target = ipAddressStr.Substring(0, pos);
                try
                {
                    // A part that is not a number, including an empty one as in "10..1.2", throws
                    // FormatException, which is turned into CSTA_NG.
                    address = Convert.ToInt32(target);
                }
                catch (OverflowException)
                {//ERROR
                    return ErrorCode.CSTA_NG;
                }
                catch (FormatException)
                {//ERROR
                    return ErrorCode.CSTA_NG;
                }
                // Values above 255 are refused before the part is converted to a byte.
                if (address > 255)
                {//ERROR
                    return ErrorCode.CSTA_NG;
                }

                subIpAddress[k] = Convert.ToByte(target);
                // Removes the octet and its dot so the next search starts at the following part.
                ipAddressStr = ipAddressStr.Remove(0, pos + 1);
            }

            // Anything left after four octets means there were more than four parts. For example,
            // "1.2.3.4.5" leaves "5." and is refused.
            if (ipAddressStr != "")
            {
                return ErrorCode.CSTA_NG;
            }
            // The parsed byte array, not the address text, is passed to the adapter along with the
            // aptitle cast to int.
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.CALogin(orgCallNumber, password, (int)aptitle, subIpAddress, port, requestID);
            return ret;
        }

        /// <summary>
        /// PBXシステム情報要求
        /// </summary>
        /// <param name="requestID">リクエストID</param>
        /// <returns>エラーコード</returns>
        public static ErrorCode GetSystemInformation(int requestID)
        {
            // Only the request ID bound is checked before forwarding.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }

            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetSystemInformation(requestID);
            return ret;
        } 
        
        /// <summary>
        /// CAモニターの自端末状態監視要求
        /// </summary>
        /// <param name="orgCallNumber">内線番号</param>
        /// <param name="requestID">リクエストID</param>
        /// <param name="asscID">アソシエーションID</param>
        /// <returns></returns>
        public static ErrorCode GetCALoginState(string orgCallNumber, int requestID, int asscID)
        {
            // The number may be empty here; only null and more than 16 characters are refused.
            if (orgCallNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = orgCallNumber.Length;
            if (callLength > 16)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            // The association ID is passed through without checks.
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetCALoginState(orgCallNumber, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 時刻同期状態取得要求
        /// </summary>
        /// <param name="tenantNo">テナント番号</param>
        /// <param name="requestID">リクエストID</param>
        /// <param name="asscID">アソシエーションID</param>
        /// <returns></returns>
        public static ErrorCode GetTimeService(int tenantNo, int requestID, int asscID)
        {
            // tenantNo is passed through unchecked; only the request ID is validated.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetTimeService(tenantNo, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// CAモニター開始要求
        /// </summary>
        /// <param name="orgCallNumber">CAサーバ担当内線番号</param>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode StartCAMonitor(string orgCallNumber, int requestID, int asscID)
        {
            // As in GetCALoginState, an empty number passes and only lengths over 16 are refused.
            if (orgCallNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = orgCallNumber.Length;
            if (callLength > 16)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.StartCAMonitor(orgCallNumber, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 内線モニター開始要求
        /// </summary>
        /// <param name="orgCallNumber">CAサーバ担当内線番号</param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode StartMonitor(string orgCallNumber, int requestID)
        {
            if (orgCallNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = orgCallNumber.Length;
            // Unlike StartCAMonitor, an empty number is refused: the length must be 1 to 16.
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.StartMonitor(orgCallNumber, requestID);
            return ret;
        }

        /// <summary>
        /// 短縮ラインダイヤル要求
        /// </summary>
        /// <param name="orgCallNumber">内線番号</param>
        /// <param name="CallID">コールID</param>
        /// <param name="diallNumber">短縮ダイヤル</param>
        /// <param name="requestID">リクエストID</param>
        /// <returns></returns>
        public static ErrorCode DialDigits(string orgCallNumber, string CallID, string diallNumber, int requestID)
        {
            if (orgCallNumber == null || CallID == null || diallNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = orgCallNumber.Length;
            int cidLength = CallID.Length;
            int numberLength = diallNumber.Length;
            // Allowed lengths are 1 to 64 for the number, 1 to 8 for the CallID and 1 to 32 for
            // the digits. One combined test refuses any of them being empty or too long.
            if (callLength > 64 || callLength == 0 || cidLength > 8 || cidLength == 0|| numberLength > 32 || numberLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.DialDigits(orgCallNumber, CallID, diallNumber, requestID);
            return ret;
        }

        /// <summary>
        /// 着信応答要求
        /// </summary>
        /// <param name="orgCallNumber">内線番号</param>
        /// <param name="CallID">コールID</param>
        /// <param name="requestID">リクエストID</param>
        /// <returns></returns>
        public static ErrorCode AnswerCall(string orgCallNumber, string CallID, int requestID)
        {
            if (orgCallNumber == null || CallID == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = orgCallNumber.Length;
            int cidLength = CallID.Length;
            // The extension may be 1 to 64 characters and the CallID 1 to 8.
            if (callLength > 64 || callLength == 0 || cidLength > 8 || cidLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.AnswerCall(orgCallNumber, CallID, requestID);
            return ret;
        }

        /// <summary>
        /// 通話切断要求
        /// </summary>
        /// <param name="clrCallNumber">切断対象内線番号</param>
        /// <param name="clrdeviceID">切断対象管理ID</param>
        /// <param name="CallID">コールID</param>
        /// <param name="requestID">リクエストID</param>
        /// <returns></returns>
        public static ErrorCode ClearConnection(string clrCallNumber, int clrdeviceID, string CallID, int requestID)
        {
            if (clrCallNumber == null || CallID == null)
            {
                return ErrorCode.CSTA_NG;
            }
            // The number's length is checked only when no device ID is given. With a nonzero
            // clrdeviceID, any number, including an empty one, is passed through.
            if (clrdeviceID == 0)
            {
                int callLength = clrCallNumber.Length;
                if (callLength > 64 || callLength == 0)
                {
                    return ErrorCode.CSTA_NG;
                }
            }
            // The CallID must always be 1 to 8 characters, whichever way the target is named.
            int cidLength = CallID.Length;
            if (cidLength > 8 || cidLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.ClearConnection(clrCallNumber, clrdeviceID, CallID, requestID);
            return ret;
        }

        /// <summary>
        /// SetMakeCall
        /// </summary>
        /// <param name="orgCallNumber">orgCallNumber(オリジナルコール番号)</param>
        /// <param name="CallID">CallID(コールID)</param>
        /// <param name="calledNumber">calledNumber(発呼先番号)</param>
        /// <param name="followMeNumber">followMeNumber(発呼番号)</param>
        /// <param name="reserve">reserve(予備)</param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode SetMakeCall(string orgCallNumber, string CallID, string calledNumber, string followMeNumber, string reserve, int requestID)
        {
            // The originating number, CallID and called number must be non-null. followMeNumber
            // and reserve have only maximum lengths and may be empty.
            if (orgCallNumber == null || CallID == null || calledNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = orgCallNumber.Length;
            int calledLength = calledNumber.Length;
            int followLength = followMeNumber.Length;
            int reserveLength = reserve.Length;
            // Limits: number 1 to 64, CallID 1 to 8, called number 1 to 32, follow-me number up to
            // 32, reserve up to 64.
            if (callLength > 64 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            int cidLength = CallID.Length;
            if (cidLength > 8 || cidLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (calledLength > 32 || calledLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (followLength > 32)
            {
                return ErrorCode.CSTA_NG;
            }
            if (reserveLength > 64)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.SetMakeCall(orgCallNumber, CallID, calledNumber, followMeNumber, reserve, requestID);
            return ret;
        }

        /// <summary>
        /// 発呼要求
        /// </summary>
        /// <param name="orgCallNumber">自号</param>
        /// <param name="calledNumber">着号</param>
        /// <param name="followMeNumber">発信番号</param>
        /// <param name="reserve">予備</param>
        /// <param name="requestID">リクエストID</param>
        /// <returns></returns>
        public static ErrorCode MakeCall(string orgCallNumber, string calledNumber, string followMeNumber, string reserve, int requestID)
        {
            // Same rules as SetMakeCall without the CallID: number 1 to 64, called 1 to 32,
            // follow-me up to 32, reserve up to 64.
            if (orgCallNumber == null || calledNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = orgCallNumber.Length;
            int calledLength = calledNumber.Length;
            int followLength = followMeNumber.Length;
            int reserveLength = reserve.Length;
            if (callLength > 64 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (calledLength > 32 || calledLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (followLength > 32)
            {
                return ErrorCode.CSTA_NG;
            }
            if (reserveLength > 64)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.MakeCall(orgCallNumber, calledNumber, followMeNumber, reserve, requestID);
            return ret;
        }

        /// <summary>
        /// PBXシステム正当性確認要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetSystemID(int requestID, int asscId)
        {
            // The association ID parameter is spelled asscId here and is passed through unchecked.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetSystemID(requestID, asscId);
            return ret;
        }

        /// <summary>
        /// PBXシステム機能確認要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetFeatureList(int requestID, int asscID)
        {
            // Only the request ID is checked for the feature-list query.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetFeatureList(requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 局線グループ一覧取得要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetTrunkGroupList(int requestID, int asscID)
        {
            // Only the request ID bound applies to the trunk group list.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetTrunkGroupList(requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 局線グループ一覧構成員取得要求
        /// ※TDEモデルの場合、96に固定
        /// </summary>
        /// <param name="trunkGroupNo">局線グループ番号</param>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetTrunkGroupMember(int trunkGroupNo, int requestID, int asscID)
        {
            // -1 bypasses the range check and is forwarded as is; any other group number must be 1
            // to 96.
            if (trunkGroupNo != -1)
            {
                if (trunkGroupNo < 1 || trunkGroupNo > 96)
                {
                    return ErrorCode.CSTA_NG;
                }
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetTrunkGroupMember(trunkGroupNo, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 内線グループ一覧取得要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetExtensionGroupList(int requestID, int asscID)
        {
            // Only the request ID is validated for the extension group list.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetExtensionGroupList(requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 内線グループ一覧構成員取得要求
        /// </summary>
        /// <param name="extGroupNo"></param>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetExtensionGroupMember(int extGroupNo, int requestID, int asscID)
        {
			// The allowed range depends on the shared pbxType. For example, group 80 passes under
			// TDE600 but is refused under NCP1000. -1 bypasses both checks, and other PBX types
			// check nothing.
			switch(pbxType)
			{
				case PBXType.NCP1000:
					//NCP1000はデータベースの最大カウント
					if (extGroupNo != -1)
					{
						if (extGroupNo < 1 || extGroupNo > 64)
						{
							return ErrorCode.CSTA_NG;
						}
					}
					break;
				case PBXType.TDE600:
					//TDE600はデータベースの最大カウント
					if (extGroupNo != -1)
					{
						if (extGroupNo < 1 || extGroupNo > 96)
						{
							return ErrorCode.CSTA_NG;
						}
					}
					break;
			}

            // The request ID check comes after the group-number check, so either failure returns
            // the same CSTA_NG.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetExtensionGroupMember(extGroupNo, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 着信グループ一覧取得要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetIncomingGroupList(int requestID, int asscID)
        {
            // Only the request ID bound is checked.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetIncomingGroupList(requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 着信グループ一覧構成員取得要求
        /// </summary>
        /// <param name="incomingGroupDevNo"></param>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetIncomingGroupMember(int incomingGroupDevNo, int requestID, int asscID)
        {            
            // incomingGroupDevNo is forwarded without any range check.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetIncomingGroupMember(incomingGroupDevNo, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 担当者ログアウト
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode CALogout(int requestID, int asscID)
        {
            // Logout validates only the request ID.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.CALogout(requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 担当者アボート
        /// </summary>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode CAAbort(int asscID)
        {
            // Abort performs no validation and has no request ID; the association ID is forwarded
            // directly.
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.CAAbort(asscID);
            return ret;
        }

        /// <summary>
        /// CallBack要求
        /// </summary>
        /// <param name="orgCallNumber"></param>
        /// <param name="CallID"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode CallBack(string orgCallNumber, string CallID, int requestID)
        {
            if (orgCallNumber == null || CallID == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = orgCallNumber.Length;
            int cidLength = CallID.Length;
            // The callback request allows a 1 to 64 character number and a 1 to 8 character
            // CallID.
            if (callLength > 64 || callLength == 0 || cidLength > 8 || cidLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.CallBack(orgCallNumber, CallID, requestID);
            return ret;
        }

        /// <summary>
        /// コールウェイティング解除要求
        /// </summary>
        /// <param name="orgCallNumber"></param>
        /// <param name="CallID"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode CallWaiting(string orgCallNumber, string CallID, int requestID)
        {
            if (orgCallNumber == null || CallID == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = orgCallNumber.Length;
            int cidLength = CallID.Length;
            // Call-waiting uses the same limits as CallBack: number 1 to 64, CallID 1 to 8.
            if (callLength > 64 || callLength == 0 || cidLength > 8 || cidLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.CallWaiting(orgCallNumber, CallID, requestID);
            return ret;
        }

        /// <summary>
        /// 拒否キャンセル要求
        /// </summary>
        /// <param name="orgCallNumber"></param>
        /// <param name="CallID"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode DNDOverride(string orgCallNumber, string CallID, int requestID)
        {
            if (orgCallNumber == null || CallID == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = orgCallNumber.Length;
            int cidLength = CallID.Length;
            // DND override shares the 64 and 8 character limits; empty values are refused.
            if (callLength > 64 || callLength == 0 || cidLength > 8 || cidLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.DNDOverride(orgCallNumber, CallID, requestID);
            return ret;
        }

        /// <summary>
        /// 伝言グループ一覧取得要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode GetVMGroupList(int requestID, int asscID)
        {
            // Only the request ID is checked for the voice-mail group list.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetVMGroupList(requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 伝言グループ一覧構成員取得要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode GetVMGroupMember(string vmGroupDialNo, int requestID, int asscID)
        {
            if (vmGroupDialNo == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = vmGroupDialNo.Length;
            // The group dial number must be 1 to 16 characters.
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetVMGroupMember(vmGroupDialNo, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 玄関子機一覧取得要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode GetDoorphoneList(int requestID, int asscID)
        {
            // Only the request ID bound applies to the doorphone list.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetDoorphoneList(requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 外部センサグループ一覧取得要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode GetExternalSensorList(int requestID, int asscID)
        {
            // Only the request ID bound applies to the external sensor list.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetExternalSensorList(requestID, asscID);
            return ret;
        }

        /// <summary>
        /// SVM一覧取得要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode GetSVMList(int requestID, int asscID)
        {
            // Only the request ID bound applies to the SVM list.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetSVMList(requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 不在メッセージ情報取得要求
        /// </summary>
        /// <param name="devCallNumber"></param>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetAbsentMessage(string devCallNumber, int requestID, int asscID)
        {
            if (devCallNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = devCallNumber.Length;
            // An empty number is refused here. GetAllAbsentMessage sends the empty-number form
            // directly to the adapter instead of going through this method.
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetAbsentMessage(devCallNumber, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 不在着信転送・拒否状態取得要求
        /// </summary>
        /// <param name="devCallNumber"></param>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetFwdDnd(string devCallNumber, int requestID, int asscID)
        {
            if (devCallNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = devCallNumber.Length;
            // An empty number is refused here, while GetAllFwdDND sends string.Empty straight to
            // the adapter.
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = 
                (ErrorCode)CSTA_APIAdapter.GetFwdDnd(devCallNumber, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 短縮ダイヤル一覧取得要求
        /// </summary>
        /// <param name="startSerialNo"></param>
        /// <param name="getNumber"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode GetSystemSpeedDial(int startSerialNo, int getNumber, int requestID)
        {
            // Only upper bounds apply: a start serial up to 999 and a count up to 1000. Negative
            // values are not checked.
            if (startSerialNo > 999)
            {
                return ErrorCode.CSTA_NG;
            }
            if (getNumber > 1000)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = 
                (ErrorCode)CSTA_APIAdapter.GetSystemSpeedDial(startSerialNo, getNumber, requestID);
            return ret;
        }
        
        /// <summary>
        /// CAサーバIPアドレス設定要求
        /// </summary>
        /// <param name="orgCallNumber">内線番号(CAモニター原信ﾊﾟｰﾄ設定内線番号)</param>
        /// <param name="ipAddress">IPアドレス(ｵﾗﾝﾀﾞ側CAｻｰﾊﾞのIPｱﾄﾞﾚｽ)</param>
        /// <param name="port">ポート番号(ｵﾗﾝﾀﾞ側CAｻｰﾊﾞのﾎﾟｰﾄ番号)</param>
        /// <param name="requestID">リクエストID</param>
        /// <returns></returns>
        public static ErrorCode SetCAIPAddress(string orgCallNumber, string ipAddress, int port, int requestID)
        {
            if (orgCallNumber == null || ipAddress == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = orgCallNumber.Length;
            int ipLength = ipAddress.Length;
            if (callLength > 16 || callLength == 0 || ipLength > 16 || ipLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (port > 65535)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }

            // Uses the same dotted-quad parsing as CALogin: four parts, each 0 to 255, stored in
            // the first four of 16 bytes.
            byte[] ipAddressByte = new byte[16];
            int address = 0;
            string ipAddressStr = ipAddress + '.';
            for (int k = 0; k < 4; k++)
            {
                int pos = ipAddressStr.IndexOf('.');
                if (pos == -1)
                {
                    return ErrorCode.CSTA_NG;
                }
                string target = ipAddressStr.Substring(0, pos);
                try
                {
                    address = Convert.ToInt32(target);
                }
                catch (OverflowException)
                {//ERROR
                    return ErrorCode.CSTA_NG;
                }
                catch (FormatException)
                {//ERROR
                    return ErrorCode.CSTA_NG;
                }
                if (address > 255)
                {//ERROR
                    return ErrorCode.CSTA_NG;
                }

                ipAddressByte[k] = Convert.ToByte(target);
                ipAddressStr = ipAddressStr.Remove(0, pos + 1);
            }

            // Trailing parts beyond the fourth leave a non-empty remainder and cause the request
            // to be refused.
            if (ipAddressStr != "")
            {
                return ErrorCode.CSTA_NG;
            }
            // The adapter receives the byte array and the port, not the address string.
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.SetCAIPAddress(orgCallNumber, ipAddressByte, port, requestID);
            return ret;
        }

        /// <summary>
        /// 一斉通話グループ一覧取得要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode GetBroadcastGroupList(int requestID, int asscID)
        {
            // Only the request ID is checked for the broadcast group list.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetBroadcastGroupList(requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 一斉通話グループ一覧構成員取得要求
        /// </summary>
        /// <param name="broadcastGroupNo"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode GetBroadcastGroupMember(int broadcastGroupNo, int requestID, int asscID)
        {
            // Group numbers must be 1 to 8. Unlike several member queries here, -1 is not
            // accepted.
            if (broadcastGroupNo < 1 || broadcastGroupNo > 8)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetBroadcastGroupMember(broadcastGroupNo, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 配線メッセージ着呼状態取得要求
        /// </summary>
        /// <param name="orgCallNumber"></param>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetMessageWaiting(string orgCallNumber, int requestID, int asscID)
        {
            if (orgCallNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = orgCallNumber.Length;
            // The number must be 1 to 16 characters.
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetMessageWaiting(orgCallNumber, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 指定ICDグループ状態取得要求
        /// </summary>
        /// <param name="icdGroupDialNumber"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode GetICDGroupLoginLogoutState(string icdGroupDialNumber, int requestID)
        {
            if (icdGroupDialNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = icdGroupDialNumber.Length;
            // The ICD group dial number must be 1 to 16 characters.
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetICDGroupLoginLogoutState(icdGroupDialNumber, requestID);
            return ret;
        }

        /// <summary>
        /// 在席者稼働状況集計要求
        /// </summary>
        /// <param name="icdGroupDialNumber"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode GetSupervisorReport(string icdGroupDialNumber, int requestID)
        {
            if (icdGroupDialNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = icdGroupDialNumber.Length;
            // Same 1 to 16 length rule for the group whose report is requested.
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetSupervisorReport(icdGroupDialNumber, requestID);
            return ret;
        }

        /// <summary>
        /// 内線端末設定情報要求
        /// </summary>
        /// <param name="orgCallNumber"></param>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetExtDevData(string orgCallNumber, int requestID, int asscID)
        {
            if (orgCallNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = orgCallNumber.Length;
            // The extension must be 1 to 16 characters.
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetExtDevData(orgCallNumber, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 保留場所装置リスト取得要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetParkDevice(int requestID, int asscID)
        {
            // Only the request ID is checked for the park device list.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetParkDevice(requestID, asscID);
            return ret;
        }

        /// <summary>
        /// MW端末から伝言通話開始要求
        /// </summary>
        /// <param name="orgCallNumber"></param>
        /// <param name="CallID"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode LeaveMessageWaiting(string orgCallNumber, string CallID, int requestID)
        {
            if (orgCallNumber == null || CallID == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = orgCallNumber.Length;
            int cidLength = CallID.Length;
            // This request limits the number to 16 characters, not 64, and the CallID to 1 to 8.
            if (callLength > 16 || callLength == 0 || cidLength > 8 || cidLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.LeaveMessageWaiting(orgCallNumber, CallID, requestID);
            return ret;
        }

        /// <summary>
        /// ログインパスワード変更要求
        /// </summary>
        /// <param name="orgCallNumber"></param>
        /// <param name="oldPassword"></param>
        /// <param name="newPassword"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode ChangeLoginPassword(string orgCallNumber, string oldPassword, string newPassword, int requestID)
        {
            if (orgCallNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            // The number must be 1 to 16 characters.
            int callLength = orgCallNumber.Length;
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            // Either password may be null and is then forwarded as null; only non-null passwords
            // are limited to 16 characters. An empty string is also accepted.
            if (oldPassword != null && oldPassword.Length > 16)
            {
                return ErrorCode.CSTA_NG;
            }
            if (newPassword != null && newPassword.Length > 16)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.ChangeLoginPassword(orgCallNumber, oldPassword, newPassword, requestID);
            return ret;
        }

        /// <summary>
        /// 不在メッセージ設定要求
        /// </summary>
        /// <param name="orgCallNumber"></param>
        /// <param name="characterType"></param>
        /// <param name="absentMessage"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode SetAbsentMessage(string orgCallNumber, CharacterType characterType, string absentMessage, int requestID, int umPresenceNo)
        {
            if (orgCallNumber == null || absentMessage == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = orgCallNumber.Length;
            int msgLength = absentMessage.Length;
            // The message may be empty but no longer than 16 characters.
            if (msgLength > 16)
            {
                return ErrorCode.CSTA_NG;
            }
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            // umPresenceNo must be 0 to 9 inclusive.
            if (umPresenceNo < 0 || umPresenceNo > 9)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.SetAbsentMessage(orgCallNumber, characterType, absentMessage, requestID, umPresenceNo);
            return ret;
        }

        /// <summary>
        /// 不在着信転送・拒否要求
        /// </summary>
        /// <param name="orgCallNumber"></param>
        /// <param name="intFwdType"></param>
        /// <param name="intFwdDiallingNumber"></param>
        /// <param name="intActivateFwd"></param>
        /// <param name="extFwdType"></param>
        /// <param name="extFwdDiallingNumber"></param>
        /// <param name="extActivateFwd"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode SetFwdDnd(string orgCallNumber, IntFwdDNDType intFwdType, string intFwdDiallingNumber, bool intActivateFwd, ExtFwdDNDType extFwdType, string extFwdDiallingNumber, bool extActivateFwd, int requestID)
        {
            if (orgCallNumber == null || intFwdDiallingNumber == null || extFwdDiallingNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = orgCallNumber.Length;
            int intLength = intFwdDiallingNumber.Length;
            int extLength = extFwdDiallingNumber.Length;
            // The number must be 1 to 16 characters.
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            // The internal dialling number is checked only when forwarding is being activated with
            // a type other than NoData or DNDInt. In every other case any length, including empty,
            // is forwarded.
            if (intFwdType != IntFwdDNDType.NoData && intFwdType != IntFwdDNDType.DNDInt)
            {
                if (intActivateFwd)
                {
                    if (intLength > 64 || intLength == 0)
                    {
                        return ErrorCode.CSTA_NG;
                    }
                }
            }
            // The external side uses the same rule with ExtFwdDNDType.NoData and DNDExt.
            if (extFwdType != ExtFwdDNDType.NoData && extFwdType != ExtFwdDNDType.DNDExt)
            {
                if (extActivateFwd)
                {
                    if (extLength > 64 || extLength == 0)
                    {
                        return ErrorCode.CSTA_NG;
                    }
                }
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }

            // The two bool flags are converted to the BOOL enum the adapter expects: true gives
            // BOOL.True and false gives BOOL.False.
            BOOL bIntFwd = BOOL.False;
            BOOL bExtFwd = BOOL.False;
            if (!intActivateFwd)
            {
                bIntFwd = BOOL.False;
            }
            else 
            {
                bIntFwd = BOOL.True;
            }

            if (!extActivateFwd)
            {
                bExtFwd = BOOL.False;
            }
            else
            {
                bExtFwd = BOOL.True;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.SetFwdDnd(orgCallNumber, intFwdType, intFwdDiallingNumber, bIntFwd, extFwdType, extFwdDiallingNumber, bExtFwd, requestID);
            return ret;
        }

        /// <summary>
        /// システム短縮ダイヤル設定要求
        /// </summary>
        /// <param name="orgCallNumber"></param>
        /// <param name="serialNumber"></param>
        /// <param name="registeredDigits"></param>
        /// <param name="characterType"></param>
        /// <param name="speedDialName"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode SetSystemSpeedDial(string orgCallNumber, int serialNumber, string registeredDigits, CharacterType characterType, string speedDialName, int requestID)
        {
            if (orgCallNumber == null || registeredDigits == null|| speedDialName == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = orgCallNumber.Length;
            int digitsLength = registeredDigits.Length;
            int nameLength = speedDialName.Length;
            // The number must be 1 to 16 characters.
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            // The serial number has only an upper bound of 999.
            if (serialNumber > 999)
            {
                return ErrorCode.CSTA_NG;
            }
            // The registered digits may be empty but no longer than 32 characters; the name may be
            // empty but no longer than 20.
            if (digitsLength > 32)
            {
                return ErrorCode.CSTA_NG;
            }
            if (nameLength > 20)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.SetSystemSpeedDial(orgCallNumber, serialNumber, registeredDigits, characterType, speedDialName, requestID);
            return ret;
        }

        /// <summary>
        /// 代理応答要求
        /// </summary>
        /// <param name="pickedUpCallNo"></param>
        /// <param name="CallID"></param>
        /// <param name="requestingCallNo"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode CallPickup(string pickedUpCallNo, string CallID, string requestingCallNo, int requestID)
        {
            if (pickedUpCallNo == null  || CallID == null  || requestingCallNo == null )
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = pickedUpCallNo.Length;
            int cidLength = CallID.Length;
            int reqCallLength = requestingCallNo.Length;
            // The picked-up number may be empty, up to 16 characters. The requesting number must
            // be 1 to 16 and the CallID 1 to 8.
            if (callLength > 16)
            {
                return ErrorCode.CSTA_NG;
            }
            if (cidLength > 8 || cidLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (reqCallLength > 16 || reqCallLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.CallPickup(pickedUpCallNo, CallID, requestingCallNo, requestID);
            return ret;
        }

        /// <summary>
        /// 通話状態取得要求
        /// </summary>
        /// <param name="devCallNumber"></param>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetCallInfo(string devCallNumber, int requestID, int asscID)
        {
            if (devCallNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = devCallNumber.Length;
            // The number must be 1 to 16 characters.
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetCallInfo(devCallNumber, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 転送前準備要求
        /// </summary>
        /// <param name="existingCallNo"></param>
        /// <param name="CallID"></param>
        /// <param name="devCallNumber"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode PrepareTransfer(string existingCallNo, string CallID, string devCallNumber, int requestID)
        {
            if (existingCallNo == null || CallID == null || devCallNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = existingCallNo.Length;
            int cidLength = CallID.Length;
            int devCallLength = devCallNumber.Length;
            // The existing number must be 1 to 16 characters and the CallID 1 to 8.
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (cidLength > 8 || cidLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            // The destination may be empty, with up to 32 characters.
            if (devCallLength > 32)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.PrepareTransfer(existingCallNo, CallID, devCallNumber, requestID);
            return ret;
        }

        /// <summary>
        /// 転送実行要求
        /// </summary>
        /// <param name="heldCallNo"></param>
        /// <param name="heldCallID"></param>
        /// <param name="activeCallNo"></param>
        /// <param name="activeCallID"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode TransferCall(string heldCallNo, string heldCallID, string activeCallNo, string activeCallID, int requestID)
        {
            if (heldCallNo == null || heldCallID == null || activeCallNo == null || activeCallID == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int heldLength = heldCallNo.Length;
            int heldIDLength = heldCallID.Length;
            int activeLength = activeCallNo.Length;
            int activeIDLength = activeCallID.Length;
            // Both held and active legs need a number of 1 to 16 characters and a CallID of 1 to
            // 8.
            if (heldLength > 16 || heldLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (heldIDLength > 8 || heldIDLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (activeLength > 16 || activeLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (activeIDLength > 8 || activeIDLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.TransferCall(heldCallNo, heldCallID, activeCallNo, activeCallID, requestID);
            return ret;
        }

        /// <summary>
        /// 保留要求
        /// </summary>
        /// <param name="orgCallNumber"></param>
        /// <param name="CallID"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode HoldCall(string orgCallNumber, string CallID, int requestID)
        {
            if (orgCallNumber == null || CallID == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = orgCallNumber.Length;
            int cidLength = CallID.Length;
            // The number must be 1 to 16 characters and the CallID 1 to 8.
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (cidLength > 8 || cidLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.HoldCall(orgCallNumber, CallID, requestID);
            return ret;
        }

        /// <summary>
        /// 会議準備要求
        /// </summary>
        /// <param name="existingCallNo"></param>
        /// <param name="CallID"></param>
        /// <param name="consultedDevCallNo"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode PrepareConference(string existingCallNo, string CallID, string consultedDevCallNo, int requestID)
        {
            if (existingCallNo == null || CallID == null || consultedDevCallNo == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = existingCallNo.Length;
            int cidLength = CallID.Length;
            int consLength = consultedDevCallNo.Length;
            // Limits match PrepareTransfer: number 1 to 16, CallID 1 to 8, consulted number up to
            // 32 and possibly empty.
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (cidLength > 8 || cidLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (consLength > 32)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.PrepareConference(existingCallNo, CallID, consultedDevCallNo, requestID);
            return ret;
        }

        /// <summary>
        /// 会議実行要求
        /// </summary>
        /// <param name="heldCallNo"></param>
        /// <param name="heldCallID"></param>
        /// <param name="activeCallNo"></param>
        /// <param name="activeCallID"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode ConferenceCall(string heldCallNo, string heldCallID, string activeCallNo, string activeCallID, int requestID)
        {
            if (heldCallNo == null || heldCallID == null || activeCallNo == null || activeCallID == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int heldLength = heldCallNo.Length;
            int heldIDLength = heldCallID.Length;
            int activeLength = activeCallNo.Length;
            int activeIDLength = activeCallID.Length;
            // Both legs use the same 16 and 8 character limits as TransferCall.
            if (heldLength > 16 || heldLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (heldIDLength > 8 || heldIDLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (activeLength > 16 || activeLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (activeIDLength > 8 || activeIDLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.ConferenceCall(heldCallNo, heldCallID, activeCallNo, activeCallID, requestID);
            return ret;
        }

        /// <summary>
        /// 通話保持要求
        /// </summary>
        /// <param name="parkingCallNo"></param>
        /// <param name="parkingCallID"></param>
        /// <param name="parkToDeviceNo"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode ParkCall(string parkingCallNo, string parkingCallID, int parkToDeviceNo, int requestID)
        {
            if (parkingCallNo == null || parkingCallID == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int lenNo = parkingCallNo.Length;
            int lenID = parkingCallID.Length;
            // The parking number must be 1 to 16 characters and its CallID 1 to 8; parkToDeviceNo
            // is forwarded unchecked.
            if (lenNo > 16 || lenNo == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (lenID > 8 || lenID == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.ParkCall(parkingCallNo, parkingCallID, parkToDeviceNo, requestID);
            return ret;
        }

        /// <summary>
        /// 伝言装置へ転送要求
        /// </summary>
        /// <param name="existingCallNo"></param>
        /// <param name="CallID"></param>
        /// <param name="consultedDevCallNo"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode TransferToVM(string existingCallNo, string CallID, string consultedDevCallNo, string MailBoxNo, int requestID)
        {
            if (existingCallNo == null || CallID == null || consultedDevCallNo == null || MailBoxNo == null)
            {
                return ErrorCode.CSTA_NG;
            }

            int lenNo = existingCallNo.Length;
            int lenID = CallID.Length;
            int lenCons = consultedDevCallNo.Length;
            int lenMail = MailBoxNo.Length;
            // Every field must be non-empty: number up to 16, CallID up to 8, consulted number up
            // to 32, mailbox number up to 16.
            if (lenNo > 16 || lenNo == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (lenID > 8 || lenID == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (lenCons > 32 || lenCons == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (lenMail > 16 || lenMail == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.TransferToVM(existingCallNo, CallID, consultedDevCallNo, MailBoxNo, requestID);
            return ret;
        }

        /// <summary>
        /// TwoWayRec要求
        /// </summary>
        /// <param name="connectionCallNo"></param>
        /// <param name="CallID"></param>
        /// <param name="vmGroupExtNo"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode TwoWayRec(string connectionCallNo, string CallID, string vmGroupExtNo, int requestID)
        {
            if (connectionCallNo == null || CallID == null || vmGroupExtNo == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = connectionCallNo.Length;
            int cidLength = CallID.Length;
            int vmGroupLength = vmGroupExtNo.Length;
            // The number and voice-mail group number must each be 1 to 16 characters, and the
            // CallID 1 to 8.
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (cidLength > 8 || cidLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (vmGroupLength > 16 || vmGroupLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.TwoWayRec(connectionCallNo, CallID, vmGroupExtNo, requestID);
            return ret;
        }
        /// <summary>
        /// SendDTMF要求
        /// </summary>
        /// <param name="connectionCallNo"></param>
        /// <param name="connectionDevNo"></param>
        /// <param name="CallID"></param>
        /// <param name="sendCharacter"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode SendDTMF(string connectionCallNo, int connectionDevNo, string CallID, string sendCharacter, int requestID)
        {
            if (connectionCallNo == null || CallID == null || sendCharacter == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int lenNo = connectionCallNo.Length;
            int lenID = CallID.Length;
            int lenC = sendCharacter.Length;
            // Exactly one target must be given. An empty number with device 0 is refused, and so
            // is a non-empty number together with a nonzero device.
            if (lenNo == 0 && connectionDevNo == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (lenNo != 0 && connectionDevNo != 0)
            {
                return ErrorCode.CSTA_NG;
            }
            // A given number must be at most 16 characters. The CallID must be 1 to 8 characters
            // and the tone string 1 to 64.
            if (lenNo > 16)
            {
                return ErrorCode.CSTA_NG;
            }
            if (lenID > 8 || lenID == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (lenC > 64 || lenC == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.SendDTMF(connectionCallNo, connectionDevNo, CallID, sendCharacter, requestID);
            return ret;
        }

        /// <summary>
        /// SendFlash要求
        /// </summary>
        /// <param name="connectionCallNo"></param>
        /// <param name="CallID"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode SendFlash(string connectionCallNo, string CallID, int requestID)
        {
            if (connectionCallNo == null || CallID == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int lenNo = connectionCallNo.Length;
            int lenID = CallID.Length;
            // The number must be 1 to 16 characters and the CallID 1 to 8.
            if (lenNo > 16 || lenNo == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (lenID > 8 || lenID == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.SendFlash(connectionCallNo, CallID, requestID);
            return ret;
        }

        /// <summary>
        /// 通話分割要求
        /// </summary>
        /// <param name="heldCallNo"></param>
        /// <param name="heldCallID"></param>
        /// <param name="activeCallNo"></param>
        /// <param name="activeCallID"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode SplitCall(string heldCallNo, string heldCallID, string activeCallNo, string activeCallID, int requestID)
        {
            if (heldCallNo == null || heldCallID == null || activeCallNo == null || activeCallID == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int lenHeldNo = heldCallNo.Length;
            int lenHeldID = heldCallID.Length;
            int lenActiveNo = activeCallNo.Length;
            int lenActiveID = activeCallID.Length;
            // Both legs use the 16 and 8 character limits, as in TransferCall.
            if (lenHeldNo > 16 || lenHeldNo == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (lenHeldID > 8 || lenHeldID == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (lenActiveNo > 16 || lenActiveNo == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (lenActiveID > 8 || lenActiveID == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.SplitCall(heldCallNo, heldCallID, activeCallNo, activeCallID, requestID);
            return ret;
        }

        /// <summary>
        /// 保留解除要求
        /// </summary>
        /// <param name="retrievedCallNo"></param>
        /// <param name="retrievedCallID"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode RetrieveCall(string retrievedCallNo, string retrievedCallID, int requestID)
        {
            if (retrievedCallNo == null || retrievedCallID == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int lenNo = retrievedCallNo.Length;
            int lenCID = retrievedCallID.Length;
            // The number must be 1 to 16 characters and the CallID 1 to 8.
            if (lenNo > 16 || lenNo == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (lenCID > 8 || lenCID == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.RetrieveCall(retrievedCallNo, retrievedCallID, requestID);
            return ret;
        }

        /// <summary>
        /// 保留解除
        /// </summary>
        /// <param name="pickedUpDevNo"></param>
        /// <param name="pickedUpCallID"></param>
        /// <param name="requestingCallNo"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode ParkRetrieve(int pickedUpDevNo, string pickedUpCallID, string requestingCallNo, int requestID)
        {
            if (pickedUpCallID == null || requestingCallNo == null)
            {
                return ErrorCode.CSTA_NG;
            }
            // The picked-up CallID may be empty, up to 8 characters, and pickedUpDevNo is
            // forwarded unchecked. The requesting number must be 1 to 16 characters.
            int lenCID = pickedUpCallID.Length;
            if (lenCID > 8)
            {
                return ErrorCode.CSTA_NG;
            }
            int requestLen = requestingCallNo.Length;
            if (requestLen > 16 || requestLen == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.ParkRetrieve(pickedUpDevNo, pickedUpCallID, requestingCallNo, requestID);
            return ret;
        }

        /// <summary>
        /// 玄関子機制御要求
        /// </summary>
        /// <param name="orgCallNumber"></param>
        /// <param name="CallID"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode DoorOpen(string orgCallNumber, string CallID, int requestID)
        {
            if (orgCallNumber == null || CallID == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = orgCallNumber.Length;
            int cidLenght = CallID.Length;
            // The number must be 1 to 16 characters and the CallID 1 to 8; a single test refuses
            // empty or oversize values.
            if (callLength > 16 || callLength == 0 || cidLenght > 8 || cidLenght == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.DoorOpen(orgCallNumber, CallID, requestID);
            return ret;
        }

        /// <summary>
        /// トール制限モード変更要求
        /// </summary>
        /// <param name="orgCallNumber"></param>
        /// <param name="CallID"></param>
        /// <param name="tollLevel"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode TollChange(string orgCallNumber, string CallID, int tollLevel, int requestID)
        {
            if (orgCallNumber == null || CallID == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = orgCallNumber.Length;
            int cidLenght = CallID.Length;
            if (callLength > 16 || callLength == 0 || cidLenght > 8 || cidLenght == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            // The toll level must be 1 to 7.
            if (tollLevel > 7 || tollLevel <= 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.TollChange(orgCallNumber, CallID, tollLevel, requestID);
            return ret;
        }

        /// <summary>
        /// 時刻同期設定要求
        /// </summary>
        /// <param name="tenantNo"></param>
        /// <param name="mode"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode SetTimeService(int tenantNo, TimeServiceMode mode, int requestID)
        {
            // tenantNo and mode are forwarded unchecked, and the adapter status is returned
            // directly.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            return (ErrorCode)CSTA_APIAdapter.SetTimeService(tenantNo, mode, requestID);
        }

        /// <summary>
        /// CAサーバIPアドレス取得要求
        /// </summary>
        /// <param name="targetCallNo">内線番号(CAモニター原信ﾊﾟｰﾄ設定内線番号)</param>
        /// <param name="requestID">リクエストID</param>
        /// <param name="asscID">アソシエーションID</param>
        /// <returns></returns>
        public static ErrorCode GetCAIPAddress(string targetCallNo, int requestID, int asscID)
        {
            if (targetCallNo == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = targetCallNo.Length;
            // The target number must be 1 to 16 characters.
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetCAIPAddress(targetCallNo, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 配線メッセージ着呼状態取消要求
        /// </summary>
        /// <param name="orgCallNumber">発着信元内線番号</param>
        /// <param name="targetCallNumber"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode DeleteMessageWaiting(string orgCallNumber, string targetCallNumber, int requestID)
        {
            if (orgCallNumber == null || targetCallNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = orgCallNumber.Length;
            int targetLength = targetCallNumber.Length;
            // Both numbers must be 1 to 16 characters.
            if (callLength > 16 || callLength == 0 || targetLength > 16 || targetLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.DeleteMessageWaiting(orgCallNumber, targetCallNumber, requestID);
            return ret;
        }

        /// <summary>
        /// リダイレクトコール要求
        /// </summary>
        /// <param name="divertedCallNo">取次元内線番号</param>
        /// <param name="destinationNumber">取次先内線番号</param>
        /// <param name="flg">転送有無設定(true:転送)</param>
        /// <param name="CallID">CallID</param>
        /// <param name="requestID">リクエストID</param>
        /// <returns></returns>
        public static ErrorCode RedirectCall(string divertedCallNo, string destinationNumber, bool flg, string CallID, int requestID)
        {
            if (divertedCallNo == null || destinationNumber == null || CallID == null)
            {
                return ErrorCode.CSTA_NG;
            }

            int lenDiv = divertedCallNo.Length;
            int lenDst = destinationNumber.Length;
            // The diverted number may be 1 to 16 characters; the destination allows up to 32 and
            // must not be empty.
            if (lenDiv > 16 || lenDiv == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (lenDst > 32 || lenDst == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            // The flag is converted to BOOL before the CallID check that depends on it.
            BOOL bFlg = BOOL.False;
            if (!flg)
            {
                bFlg = BOOL.False;
            }
            else
            {
                bFlg = BOOL.True;
            }

            // With flg true the CallID must be 1 to 8 characters; with flg false it must be empty.
            // For example, "" with flg false passes, while "12" with flg false is refused.
            if (flg)
            {
                if (CallID.Length > 8 || CallID.Length == 0)
                {
                    return ErrorCode.CSTA_NG;
                }
            }
            else
            {
                if (CallID.Length != 0)
                {
                    return ErrorCode.CSTA_NG;
                }
            }

            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.RedirectCall(divertedCallNo, destinationNumber, bFlg, CallID, requestID);
            return ret;
        }

        /// <summary>
        /// 強制割込受付要求
        /// </summary>
        /// <param name="orgCallNumber">内線番号</param>
        /// <param name="flg">開始停止フラグ(true:開始、false:停止)</param>
        /// <param name="tergetCallNumber">対象内線番号</param>
        /// <param name="failedCallID">対象コールID</param>
        /// <param name="requestID">リクエストID</param>
        /// <returns></returns>
        public static ErrorCode ListenIn(string orgCallNumber, bool flg, string tergetCallNumber, string failedCallID, int requestID)
        {
            if (orgCallNumber == null || tergetCallNumber == null || failedCallID == null)
            {
                return ErrorCode.CSTA_NG;
            }
            // The number must be 1 to 16 characters in both modes.
            int lenNo = orgCallNumber.Length;
            if (lenNo > 16 || lenNo == 0)
            {
                return ErrorCode.CSTA_NG;
            }

            BOOL bFlg = BOOL.False;
            if (!flg)
            {
                bFlg = BOOL.False;
            }
            else
            {
                bFlg = BOOL.True;
            }

            // When stopping (flg false), the target number must be 1 to 16 characters and the
            // CallID must be empty.
            if (!flg)
            {
                if (tergetCallNumber.Length > 16 || tergetCallNumber.Length == 0)
                {
                    return ErrorCode.CSTA_NG;
                }
                if (failedCallID.Length != 0)
                {
                    return ErrorCode.CSTA_NG;
                }

            }
            // When starting (flg true), the roles swap: the CallID must be 1 to 8 characters and
            // the target number must be empty.
            if (flg)
            {
                if (failedCallID.Length > 8 || failedCallID.Length == 0)
                {
                    return ErrorCode.CSTA_NG;
                }
                if (tergetCallNumber.Length != 0)
                {
                    return ErrorCode.CSTA_NG;
                }

            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.ListenIn(orgCallNumber, bFlg, tergetCallNumber, failedCallID, requestID);
            return ret;
        }

        /// <summary>
        /// 強制割込要求
        /// </summary>
        /// <param name="orgCallNumber">内線番号</param>
        /// <param name="flg">開始停止フラグ(true:開始、false:停止)</param>
        /// <param name="tergetCallNumber">対象内線番号</param>
        /// <param name="failedCallID">対象コールID</param>
        /// <param name="requestID">リクエストID</param>
        /// <returns></returns>
        public static ErrorCode BusyOverride(string orgCallNumber, bool flg, string tergetCallNumber, string failedCallID, int requestID)
        {
            if (orgCallNumber == null || tergetCallNumber == null || failedCallID == null)
            {
                return ErrorCode.CSTA_NG;
            }
            // The number must be 1 to 16 characters.
            int lenNo = orgCallNumber.Length;
            if (lenNo > 16 || lenNo == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            BOOL bFlg = BOOL.False;
            if (!flg)
            {
                bFlg = BOOL.False;
            }
            else
            {
                bFlg = BOOL.True;
            }
            // The stop and start rules match ListenIn: stopping needs a target number and no
            // CallID.
            if (!flg)
            {
                if (tergetCallNumber.Length > 16 || tergetCallNumber.Length == 0)
                {
                    return ErrorCode.CSTA_NG;
                }
                if (failedCallID.Length != 0)
                {
                    return ErrorCode.CSTA_NG;
                }

            }
            // Starting needs a CallID of 1 to 8 characters and an empty target number.
            if (flg)
            {
                if (failedCallID.Length > 8 || failedCallID.Length == 0)
                {
                    return ErrorCode.CSTA_NG;
                }
                if (tergetCallNumber.Length != 0)
                {
                    return ErrorCode.CSTA_NG;
                }

            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.BusyOverride(orgCallNumber, bFlg, tergetCallNumber, failedCallID, requestID);
            return ret;
        }

        /// <summary>
        /// テイクオーバー要求
        /// </summary>
        /// <param name="orgCallNumber">内線番号</param>
        /// <param name="flg">開始停止フラグ(true:開始、false:停止)</param>
        /// <param name="tergetCallNumber">対象内線番号（強制テイクオーバー（停止）を除く）</param>
        /// <param name="failedCallID">対象コールID（強制テイクオーバー（停止）を除く）</param>
        /// <param name="requestID">リクエストID</param>
        /// <returns></returns>
        public static ErrorCode TakeOver(string orgCallNumber, bool flg, string tergetCallNumber, string failedCallID, int requestID)
        {
            if (orgCallNumber == null || tergetCallNumber == null || failedCallID == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int lenNo = orgCallNumber.Length;
            int lenTgt = tergetCallNumber.Length;
            if (lenNo > 16 || lenNo == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            BOOL bFlg = BOOL.False;
            if (!flg)
            {
                bFlg = BOOL.False;
            }
            else
            {
                bFlg = BOOL.True;
            }
            // Unlike ListenIn and BusyOverride, the target number must be 1 to 16 characters in
            // both modes.
            if (lenTgt > 16 || lenTgt == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            // Only the CallID depends on the flag: 1 to 8 characters when starting, empty when
            // stopping.
            if (flg)
            {
                if (failedCallID.Length > 8 || failedCallID.Length == 0)
                {
                    return ErrorCode.CSTA_NG;
                }
            }
            else
            {
                if (failedCallID.Length != 0)
                {
                    return ErrorCode.CSTA_NG;
                }
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.TakeOver(orgCallNumber, bFlg, tergetCallNumber, failedCallID, requestID);
            return ret;
        }

        /// <summary>
        /// 在席者ログイン状態取得要求
        /// </summary>
        /// <param name="orgCallNumber"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode GetAgentLoginStatus(string orgCallNumber, int requestID)
        {
            if (orgCallNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = orgCallNumber.Length;
            // The number must be 1 to 16 characters.
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetAgentLoginStatus(orgCallNumber, requestID);
            return ret;
        }

        /// <summary>
        /// ICDグループ専用ダイヤルログイン要求
        /// </summary>
        /// <param name="orgCallNumber"></param>
        /// <param name="icdGroupDialNumber"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode ICDGroupLogin(string orgCallNumber, string icdGroupDialNumber, int requestID)
        {
            if (orgCallNumber == null || icdGroupDialNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = orgCallNumber.Length;
            int groupLength = icdGroupDialNumber.Length;
            // Both the agent number and the group dial number must be 1 to 16 characters.
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (groupLength > 16 || groupLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.ICDGroupLogin(orgCallNumber, icdGroupDialNumber, requestID);
            return ret;
        }

        /// <summary>
        /// ICDグループ専用ダイヤルログアウト要求
        /// </summary>
        /// <param name="orgCallNumber"></param>
        /// <param name="icdGroupDialNumber"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode ICDGroupLogout(string orgCallNumber, string icdGroupDialNumber, int requestID)
        {
            if (orgCallNumber == null || icdGroupDialNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = orgCallNumber.Length;
            int groupLength = icdGroupDialNumber.Length;
            // Logout uses the same two 1 to 16 character limits as login.
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (groupLength > 16 || groupLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.ICDGroupLogout(orgCallNumber, icdGroupDialNumber, requestID);
            return ret;
        }


        /// <summary>
        /// CAサーバのモニターが可能なICDグループ一覧取得要求
        /// </summary>
        /// <param name="orgCallNumber"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode GetCAEnabledICDGroupList(string orgCallNumber, int requestID)
        {
            if (orgCallNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = orgCallNumber.Length;
            // The number must be 1 to 16 characters.
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetCAEnabledICDGroupList(orgCallNumber, requestID);
            return ret;
        }

        /// <summary>
        /// ICDグループモニター開始要求
        /// </summary>
        /// <param name="icdGroupDialNumber"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode StartMonitorICDGroup(string icdGroupDialNumber, int requestID)
        {
            if (icdGroupDialNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = icdGroupDialNumber.Length;
            // The group dial number must be 1 to 16 characters.
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.StartMonitorICDGroup(icdGroupDialNumber, requestID);
            return ret;
        }

        /// <summary>
        /// ICDグループモニター停止要求
        /// </summary>
        /// <param name="icdGroupDialNumber"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode StopMonitorICDGroup(string icdGroupDialNumber, int requestID)
        {
            if (icdGroupDialNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = icdGroupDialNumber.Length;
            // Stopping uses the same group number rule as starting.
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.StopMonitorICDGroup(icdGroupDialNumber, requestID);
            return ret;
        }

        /// <summary>
        /// ICDグループレポートリセット要求
        /// </summary>
        /// <param name="icdGroupDialNumber"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode ResetReportICDGroup(string icdGroupDialNumber, int requestID)
        {
            if (icdGroupDialNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = icdGroupDialNumber.Length;
            // The group dial number must be 1 to 16 characters.
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.ResetReportICDGroup(icdGroupDialNumber, requestID);
            return ret;
        }

        /// <summary>
        /// ボタン情報登録要求
        /// </summary>
        /// <param name="buttonPressExtNo"></param>
        /// <param name="button"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode ButtonPress(string buttonPressExtNo, int button, int requestID)
        {
            if (buttonPressExtNo == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = buttonPressExtNo.Length;
            // The pressing extension must be 1 to 16 characters; the button value is forwarded
            // unchecked.
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.ButtonPress(buttonPressExtNo, button, requestID);
            return ret;
        }

        /// <summary>
        /// 一斉放送グループ一覧取得要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode GetPagingGroup(int requestID, int asscID)
        {
            // Only the request ID is checked for the paging group list.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetPagingGroup(requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 外部スピーカー子機一覧取得要
        /// </summary>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode GetExternalPager(int requestID, int asscID)
        {
            // Only the request ID is checked for the external pager list.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetExternalPager(requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 後処理要求
        /// </summary>
        /// <param name="orgCallNumber"></param>
        /// <param name="icdGroupDialNumber"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode SetWrapUp(string orgCallNumber, string icdGroupDialNumber, int requestID)
        {
            if (orgCallNumber == null || icdGroupDialNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = orgCallNumber.Length;
            int groupLength = icdGroupDialNumber.Length;
            // The agent number and ICD group number must each be 1 to 16 characters.
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (groupLength > 16 || groupLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.SetWrapUp(orgCallNumber, icdGroupDialNumber, requestID);
            return ret;
        }

        /// <summary>
        /// 後処理解除
        /// </summary>
        /// <param name="orgCallNumber"></param>
        /// <param name="icdGroupDialNumber"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode CancelWrapUp(string orgCallNumber, string icdGroupDialNumber, int requestID)
        {
            if (orgCallNumber == null || icdGroupDialNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = orgCallNumber.Length;
            int groupLength = icdGroupDialNumber.Length;
            // The same two limits apply when wrap-up is cancelled.
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (groupLength > 16 || groupLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.CancelWrapUp(
                orgCallNumber, icdGroupDialNumber, requestID);
            return ret;
        }

        /// <summary>
        /// CAサーバ接続要求
        /// </summary>
        /// <param name="orgCallNumber"></param>
        /// <param name="password"></param>
        /// <param name="aptitle"></param>
        /// <param name="ipAddress"></param>
        /// <param name="port"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode CAServerLogin(string orgCallNumber, string password, Aptitle aptitle, string ipAddress, int port, string versionNo, int iSessionID, int requestID, int asscId)
        {

            // All four strings must be non-null. The number and password have only maximum
            // lengths, as in CALogin.
            if (orgCallNumber == null || password == null || ipAddress == null || versionNo == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int passLength = password.Length;
            int callLength = orgCallNumber.Length;
            if (passLength > 16)
            {
                return ErrorCode.CSTA_NG;
            }
            if (callLength > 64)
            {
                return ErrorCode.CSTA_NG;
            }
            if (port > 65535)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }

            int verLength = versionNo.Length;
            // The version text may have up to 33 characters.
            if (verLength > 33)
            {
                return ErrorCode.CSTA_NG;
            }

            // The address is parsed with the same four-octet routine as CALogin, into the first
            // four bytes of a 16-byte array.
            byte[] subIpAddress = new byte[16];

            int address = 0;
            string ipAddressStr = ipAddress + '.';
            for (int k = 0; k < 4; k++)
            {
                int pos = ipAddressStr.IndexOf('.');
                if (pos == -1)
                {
                    return ErrorCode.CSTA_NG;
                }
                string target = ipAddressStr.Substring(0, pos);
                try
                {
                    address = Convert.ToInt32(target);
                }
                catch (OverflowException)
                {//ERROR
                    return ErrorCode.CSTA_NG;
                }
                catch (FormatException)
                {//ERROR
                    return ErrorCode.CSTA_NG;
                }
                if (address > 255)
                {//ERROR
                    return ErrorCode.CSTA_NG;
                }

                subIpAddress[k] = Convert.ToByte(target);
                ipAddressStr = ipAddressStr.Remove(0, pos + 1);
            }

            if (ipAddressStr != "")
            {
                return ErrorCode.CSTA_NG;
            }
            // The adapter is not called here. The login is queued with the request manager, whose
            // status is returned. The queue is later drained in ResultOnRecv when a CALogin result
            // arrives.
            return clsRequestManagerData.GetInstance.AddCACLoginRequest(
                 new clsRequestManagerData.CACLoginStruct(orgCallNumber, password, aptitle, subIpAddress, port, versionNo, iSessionID, requestID, asscId));
        }

        /// <summary>
        /// CAサーバユーザプロファイル要求
        /// </summary>
        /// <param name="orgCallNumber"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode GetCAServerUserProfile(string orgCallNumber, int extAreaType, int requestID, int asscID)
        {
            if (orgCallNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = orgCallNumber.Length;
            // The number may be empty; only lengths over 16 are refused. extAreaType and asscID
            // are forwarded unchecked.
            if (callLength > 16)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = 
                (ErrorCode)CSTA_APIAdapter.GetCAServerUserProfile(orgCallNumber, extAreaType,requestID, asscID);
            return ret;
        }

        /// <summary>
        /// CAサーバユーザプロファイル設定要求
        /// </summary>
        /// <param name="orgCallNumber"></param>
        /// <param name="userProfile_in"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode SetCAServerUserProfile(string orgCallNumber, GetCAServerUserProfileResult userProfile_in, int requestID)
        {

            if (orgCallNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = orgCallNumber.Length;
            // The number may be empty but must not exceed 16 characters.
            if (callLength > 16)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }

            // The office phone and password are always length-checked, at up to 16 characters
            // each.
            if (userProfile_in.phoneOffice.Length > 16)
            {
                return ErrorCode.CSTA_NG;
            }
            if (userProfile_in.password.Length > 16)
            {
                return ErrorCode.CSTA_NG;
            }
            // Each optional text field is length-checked only when its bl flag is set. For
            // example, with blcontactName false, a contactName of any length is not checked here.
            if (userProfile_in.blcontactName && userProfile_in.contactName.Length > 65)
            {
                return ErrorCode.CSTA_NG;
            }
            if (userProfile_in.blfirstName && userProfile_in.firstName.Length > 40)
            {
                return ErrorCode.CSTA_NG;
            }
            if (userProfile_in.bllastName && userProfile_in.lastName.Length > 40)
            {
                return ErrorCode.CSTA_NG;
            }
            if (userProfile_in.blphoneMobile && userProfile_in.phoneMobile.Length > 65)
            {
                return ErrorCode.CSTA_NG;
            }
            if (userProfile_in.blphoneHome && userProfile_in.phoneHome.Length > 65)
            {
                return ErrorCode.CSTA_NG;
            }
            if (userProfile_in.blphoneSecretary && userProfile_in.phoneSecretary.Length > 65)
            {
                return ErrorCode.CSTA_NG;
            }
            if (userProfile_in.blemailAddress && userProfile_in.emailAddress.Length > 512)
            {
                return ErrorCode.CSTA_NG;
            }
            if (userProfile_in.blcompanyName && userProfile_in.companyName.Length > 128)
            {
                return ErrorCode.CSTA_NG;
            }
            if (userProfile_in.bldepartment && userProfile_in.department.Length > 128)
            {
                return ErrorCode.CSTA_NG;
            }
            // When present, the network department number must be 1 to 128.
            if (userProfile_in.blnwkDepartmentNo)
            {
                if (userProfile_in.nwkDepartmentNo > 128 || userProfile_in.nwkDepartmentNo < 1)
                {
                    return ErrorCode.CSTA_NG;
                }
            }
            if (userProfile_in.blsection && userProfile_in.section.Length > 128)
            {
                return ErrorCode.CSTA_NG;
            }
            if (userProfile_in.bladdress && userProfile_in.address.Length > 256)
            {
                return ErrorCode.CSTA_NG;
            }
            if (userProfile_in.blpostalCode && userProfile_in.postalCode.Length > 32)
            {
                return ErrorCode.CSTA_NG;
            }
            if (userProfile_in.blfax && userProfile_in.fax.Length > 65)
            {
                return ErrorCode.CSTA_NG;
            }
            if (userProfile_in.blurl1st && userProfile_in.url1st.Length > 512)
            {
                return ErrorCode.CSTA_NG;
            }
            if (userProfile_in.blurl2nd && userProfile_in.url2nd.Length > 512)
            {
                return ErrorCode.CSTA_NG;
            }
            if (userProfile_in.blurl3rd && userProfile_in.url3rd.Length > 512)
            {
                return ErrorCode.CSTA_NG;
            }
            if (userProfile_in.blmemo && userProfile_in.memo.Length > 512)
            {
                return ErrorCode.CSTA_NG;
            }
            // When present, vmNo must be 1 to 42, and caMode and caStatus must each be 0 to 2.
            if (userProfile_in.blvmNo)
            {
                if (userProfile_in.vmNo < 1 || userProfile_in.vmNo > 42)
                {
                    return ErrorCode.CSTA_NG;
                }
            }
            if (userProfile_in.blcaMode)
            {
                if (userProfile_in.caMode < 0 || userProfile_in.caMode > 2)
                {
                    return ErrorCode.CSTA_NG;
                }
            }
            if (userProfile_in.blcaStatus)
            {
                if (userProfile_in.caStatus < 0 || userProfile_in.caStatus > 2)
                {
                    return ErrorCode.CSTA_NG;
                }
            }

            if (userProfile_in.blimageFileName && userProfile_in.imageFileName.Length > 512)
            {
                return ErrorCode.CSTA_NG;
            }

            if (userProfile_in.blringFileName && userProfile_in.ringFileName.Length > 512)
            {
                return ErrorCode.CSTA_NG;
            }

            // Copies the managed profile into the native struct field by field, the reverse of
            // cpyUserprofile.
            StGetCAServerUserProfileResult userProfile = new StGetCAServerUserProfileResult();
            userProfile.phoneOffice = userProfile_in.phoneOffice;
            userProfile.password = userProfile_in.password;
            userProfile.blcontactName = userProfile_in.blcontactName;
            userProfile.contactName = userProfile_in.contactName;
            userProfile.blfirstName = userProfile_in.blfirstName;
            userProfile.firstName = userProfile_in.firstName;
            userProfile.bllastName = userProfile_in.bllastName;
            userProfile.lastName = userProfile_in.lastName;
            userProfile.blphoneMobile = userProfile_in.blphoneMobile;
            userProfile.phoneMobile = userProfile_in.phoneMobile;
            userProfile.blphoneHome = userProfile_in.blphoneHome;
            userProfile.phoneHome = userProfile_in.phoneHome;
            userProfile.blphoneSecretary = userProfile_in.blphoneSecretary;
            userProfile.phoneSecretary = userProfile_in.phoneSecretary;
            userProfile.blemailAddress = userProfile_in.blemailAddress;
            userProfile.emailAddress = userProfile_in.emailAddress;
            userProfile.blcompanyName = userProfile_in.blcompanyName;
            userProfile.companyName = userProfile_in.companyName;
            userProfile.bldepartment = userProfile_in.bldepartment;
            userProfile.department = userProfile_in.department;
            userProfile.blnwkDepartmentNo = userProfile_in.blnwkDepartmentNo;
            userProfile.nwkDepartmentNo = userProfile_in.nwkDepartmentNo;
            userProfile.blsection = userProfile_in.blsection;
            userProfile.section = userProfile_in.section;
            userProfile.bladdress = userProfile_in.bladdress;
            userProfile.address = userProfile_in.address;
            userProfile.blpostalCode = userProfile_in.blpostalCode;
            userProfile.postalCode = userProfile_in.postalCode;
            userProfile.blfax = userProfile_in.blfax;
            userProfile.fax = userProfile_in.fax;
            userProfile.blurl1st = userProfile_in.blurl1st;
            userProfile.url1st = userProfile_in.url1st;
            userProfile.blurl2nd = userProfile_in.blurl2nd;
            userProfile.url2nd = userProfile_in.url2nd;
            userProfile.blurl3rd = userProfile_in.blurl3rd;
            userProfile.url3rd = userProfile_in.url3rd;
            userProfile.blmemo = userProfile_in.blmemo;
            userProfile.memo = userProfile_in.memo;
            userProfile.blvmNo = userProfile_in.blvmNo;
            userProfile.vmNo = userProfile_in.vmNo;
            userProfile.blcaMode = userProfile_in.blcaMode;
            userProfile.caMode = userProfile_in.caMode;
            userProfile.blcaStatus = userProfile_in.blcaStatus;
            userProfile.caStatus = userProfile_in.caStatus;
            userProfile.bluserAdministrator = userProfile_in.bluserAdministrator;
            userProfile.userAdministrator = userProfile_in.userAdministrator;
            // The change-profile flag is always sent as false, whatever the input holds.
            userProfile.blchangeProfile = false;
            userProfile.blimageFileName = userProfile_in.blimageFileName;
            userProfile.blimageFileUseFlag = userProfile_in.blimageFileUseFlag;
            userProfile.imageFileName = userProfile_in.imageFileName;
            userProfile.imageFileUseFlag = userProfile_in.imageFileUseFlag;
            userProfile.blringFileName = userProfile_in.blringFileName;
            userProfile.blringFileUseFlag = userProfile_in.blringFileUseFlag;
            userProfile.ringFileName = userProfile_in.ringFileName;
            userProfile.ringFileUseFlag = userProfile_in.ringFileUseFlag;



            // The extension area is always marked present. The EmailToSMS and schedule-integration
            // fields are copied without the version and type selection that cpyUserprofile applies
            // when reading.
            userProfile.blextensionArea = true;
            userProfile.blEmailToSMS = userProfile_in.blEmailToSMS;
            userProfile.EmailToSMS = userProfile_in.EmailToSMS;

            userProfile.blServerEnableExchangeScheduleIntegration = userProfile_in.blServerEnableExchangeScheduleIntegration;
            userProfile.blUserEnableExchangeScheduleIntegration = userProfile_in.blUserEnableExchangeScheduleIntegration;
            userProfile.blExchangeUserAccount = userProfile_in.blExchangeUserAccount;
            userProfile.ExchangeUserAccount = userProfile_in.ExchangeUserAccount;

            // The native struct is passed by reference.
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.SetCAServerUserProfile(orgCallNumber, ref userProfile, requestID);
            return ret;
        }

        /// <summary>
        /// CAサーバ接続確認要求
        /// </summary>                       
        /// <param name="orgCallNumber"></param>
        /// <param name="ipAddress"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode CAServerVerifyLogin(string orgCallNumber, string ipAddress, int requestID)
        {
            if (orgCallNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = orgCallNumber.Length;
            // The number may be empty but must not exceed 16 characters.
            if (callLength > 16)
            {
                return ErrorCode.CSTA_NG;
            }

            // Parses the address with the same four-octet routine used by CALogin.
            byte[] ipAddressByte = new byte[16];
            int address = 0;
            string ipAddressStr = ipAddress + '.';
            for (int k = 0; k < 4; k++)
            {
                int pos = ipAddressStr.IndexOf('.');
                if (pos == -1)
                {
                    return ErrorCode.CSTA_NG;
                }
                string target = ipAddressStr.Substring(0, pos);
                try
                {
                    address = Convert.ToInt32(target);
                }
                catch (OverflowException)
                {//ERROR
                    return ErrorCode.CSTA_NG;
                }
                catch (FormatException)
                {//ERROR
                    return ErrorCode.CSTA_NG;
                }
                if (address > 255)
                {//ERROR
                    return ErrorCode.CSTA_NG;
                }

                ipAddressByte[k] = Convert.ToByte(target);
                ipAddressStr = ipAddressStr.Remove(0, pos + 1);
            }

            if (ipAddressStr != "")
            {
                return ErrorCode.CSTA_NG;
            }

            // Here the request ID is checked only after the address has been parsed; either
            // failure returns the same CSTA_NG.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.CAServerVerifyLogin(orgCallNumber, ipAddressByte, requestID);
            return ret;
        }

        /// <summary>
        /// 連絡先一覧取得要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode GetCAServerComContactList(int requestID, int asscID)
        {
            // Only the request ID is checked for the contact list.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetCAServerComContactList(requestID, asscID);
            return ret;
        }

        /// <summary>
        /// ネットワーキング部署リスト要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode GetCAServerNetworkDept(int requestID, int asscID)
        {
            // Only the request ID is checked for the network department list.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetCAServerNetworkDept(requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 機能リスト設定要求
        /// </summary>
        /// <param name="orgCallNumber"></param>
        /// <param name="functionList"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode SetCAServerFunctionList(string orgCallNumber, List<CAFunction> functionList, int requestID)
        {
            // The number and function list are forwarded without checks; only the request ID bound
            // applies.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.SetCAServerFunctionList(orgCallNumber, functionList, requestID);
            return ret;
        }

        /// <summary>
        /// 機能リスト取得要求
        /// </summary>
        /// <param name="orgCallNumber"></param>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetCAServerFunctionList(string orgCallNumber, int requestID, int asscID)
        {
            // orgCallNumber is forwarded unchecked.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetCAServerFunctionList(orgCallNumber, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 不在着信リスト取得要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode GetCAServerMissedCall(string extension, int requestID, int asscID)
        {
            // extension is forwarded unchecked.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetCAServerMissedCall(extension, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 予定一覧取得要求
        /// </summary>
        /// <param name="extension"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode GetCAServerScheduleList(string extension, int requestID, int asscID)
        {
            // Only the request ID bound is enforced for the schedule list query.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetCAServerScheduleList(extension, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// ダイヤル変換リスト取得
        /// </summary>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode GetCAServerDialModification(int requestID, int asscID)
        {
            // Only the request ID is checked for the dial modification list.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetCAServerDialModification(requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 予定一覧設定要求
        /// </summary>
        /// <param name="orgCallNumber"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode SetCAServerScheduleList(string orgCallNumber, List<ServerScheduleList> scheduleList, bool blendFunctionName, string endFunctionName, int requestID)
        {
            // The list and end-function fields are forwarded as given to the adapter's
            // StCAServerScheduleList method.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.StCAServerScheduleList(orgCallNumber, scheduleList, blendFunctionName, endFunctionName, requestID);
            return ret;
        }

        /// <summary>
        /// 内線データ更新リスト（総合）取得
        /// </summary>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode GetCAServerDataRevision(string extension, int type, int requestID, int asscID)
        {
            // extension and type are forwarded unchecked.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetCAServerDataRevision(extension, type, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// システムアラームデータベース送信要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode GetCAServerSystemAlarm(int requestID, int asscID)
        {
            // Only the request ID is checked for the system alarm data.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetCAServerSystemAlarm(requestID, asscID);
            return ret;
        }

        /// <summary>
        /// VM情報取得要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetCAServerVMInfo(int requestID, int asscID)
        {
            // Only the request ID is checked for the VM information query.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetCAServerVMInfo(requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 他CAサーバ情報取得
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetCAServerOtherCAServersInfo(int requestID, int asscID)
        {
            // Only the request ID is checked for other servers' information.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetCAServerOtherCAServersInfo(requestID, asscID);
            return ret;
        }

        /// <summary>
        /// ロケーション名取得要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetCAServerFunctionName(string extension, int requestID, int asscID)
        {
            // extension is passed through without a length check.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetCAServerFunctionName(extension, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// グループスーパバイザ設定取得
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetCAServerGroupSupervisor(string extension, int requestID, int asscID)
        {
            // extension is passed through without a length check.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetCAServerGroupSupervisor(extension, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// Web画面表示パスワード送信要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetCAServerWebLogonSecurity(int requestID, int asscID)
        {
            // Only the request ID is checked.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetCAServerWebLogonSecurity(requestID, asscID);
            return ret;
        }

        /// <summary>
        /// Web画面表示パスワード設定要求
        /// </summary>
        /// <param name="oldPassword"></param>
        /// <param name="newPassword"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode SetCAServerWebLogonSecurity(string oldPassword, string newPassword, int requestID)
        {
            // Both passwords must be non-null and at most 16 characters; empty passwords pass. No
            // request ID bound is applied here.
            if (oldPassword == null || newPassword == null)
            {
                return ErrorCode.CSTA_NG;
            }
            if (oldPassword.Length > 16)
            {
                return ErrorCode.CSTA_NG;
            }
            if (newPassword.Length > 16)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.SetCAServerWebLogonSecurity(oldPassword, newPassword, requestID);
            return ret;
        }

        /// <summary>
        /// 起床モードパラメータ取得要求
        /// </summary>
        /// <param name="devCallNumber"></param>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetSystemDataInfoWakeup(string devCallNumber, int requestID, int asscID)
        {
            if (devCallNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = devCallNumber.Length;
            // The number must be 1 to 16 characters.
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetSystemDataInfoWakeUp(devCallNumber, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 短縮ダイヤル通話記録集計
        /// </summary>
        /// <param name="devCallNumber"></param>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetSystemDataInfoCallLockLog(string devCallNumber, int requestID, int asscID)
        {
            if (devCallNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = devCallNumber.Length;
            // Unlike the other per-device system data queries, an empty number is accepted here,
            // so this method with "" reaches the adapter the same way GetAllCallLockLog does.
            if (callLength > 16)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetSystemDataInfoCallLockLog(devCallNumber, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 内線ロック設定取得
        /// </summary>
        /// <param name="devCallNumber"></param>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetSystemDataInfoRemoteLock(string devCallNumber, int requestID, int asscID)
        {
            if (devCallNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = devCallNumber.Length;
            // The number must be 1 to 16 characters.
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetSystemDataInfoRemoteLock(devCallNumber, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 起床モードパラメータ設定要求
        /// </summary>
        /// <param name="devCallNumber"></param>
        /// <param name="clsWakeup"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode SetSystemDataInfoWakeUp(string devCallNumber, GetSystemDataInfoWakeUp clsWakeup, int requestID)
        {
            if (devCallNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = devCallNumber.Length;
            // The number must be 1 to 16 characters.
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            // The hour and minute text may have at most 3 characters each before parsing.
            if (clsWakeup.hour.Length > 3)
            {
                return ErrorCode.CSTA_NG;
            }
            if (clsWakeup.minute.Length > 3)
            {
                return ErrorCode.CSTA_NG;
            }
            StSystemDataInfoWakeUp wakeup = new StSystemDataInfoWakeUp();
            wakeup.bltime = clsWakeup.bltime;
            int timeTemp = 0; 
            // TryParse sets timeTemp to 0 when parsing fails, so non-numeric text becomes "00".
            // "{0:00}" pads to at least two digits: "7" gives "07", and "123" stays "123".
            int.TryParse(clsWakeup.hour,out timeTemp);
            wakeup.hour = string.Format("{0:00}", timeTemp);
            // timeTemp is reused for the minute. TryParse overwrites it on both success and
            // failure, so the hour value does not carry over.
            int.TryParse(clsWakeup.minute, out timeTemp);
            wakeup.minute = string.Format("{0:00}", timeTemp);
            wakeup.schedule = clsWakeup.schedule;
            // The native struct is passed by reference with the normalized hour and minute
            // strings.
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.SetSystemDataInfoWakeUp(devCallNumber, ref wakeup, requestID);
            return ret;
        }

        /// <summary>
        /// 内線ロック設定要求
        /// </summary>
        /// <param name="devCallNumber"></param>
        /// <param name="iLock"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode SetSystemDataInfoRemoteLock(string devCallNumber, int iLock, int requestID)
        {
            if (devCallNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = devCallNumber.Length;
            // The number must be 1 to 16 characters; iLock is forwarded unchecked.
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }

            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.SetSystemDataInfoRemoteLock(devCallNumber, iLock, requestID);
            return ret;
        }

        /// <summary>
        /// パスワードクリア要求
        /// </summary>
        /// <param name="devCallNumber"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode SetSystemDataPasswordClear(string devCallNumber, int requestID)
        {
            if (devCallNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = devCallNumber.Length;
            // The number must be 1 to 16 characters.
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.SetSystemDataPasswordClear(devCallNumber, requestID);
            return ret;
        }

        /// <summary>
        /// 機能名設定要求
        /// </summary>
        /// <param name="devCallNumber"></param>
        /// <param name="functionName"></param>
        /// <param name="locationNo"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode SetCAServerFunctionName(string devCallNumber, string functionName, int locationNo, int requestID)
        {
            if (devCallNumber == null)
            {
                return ErrorCode.CSTA_NG;
            }
            int callLength = devCallNumber.Length;
            // The number must be 1 to 16 characters; functionName and locationNo are forwarded
            // unchecked.
            if (callLength > 16 || callLength == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.SetCAServerFunctionName(devCallNumber, functionName, locationNo, requestID);
            return ret;
        }

        /// <summary>
        /// システム短縮ダイヤル一覧取得（内線テナント番号指定）要求
        /// </summary>
        /// <param name="startSerialNo"></param>
        /// <param name="getNumber"></param>
        /// <param name="tenantNo"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode GetSystemSpeedDialWithTenantNo(int startSerialNo, int getNumber, int tenantNo, int requestID)
        {
            // Same upper bounds as GetSystemSpeedDial: a start serial up to 999 and a count up to
            // 1000. tenantNo is unchecked.
            if (startSerialNo > 999)
            {
                return ErrorCode.CSTA_NG;
            }
            if (getNumber > 1000)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetSystemSpeedDialWithTenantNo(startSerialNo, getNumber, tenantNo, requestID);
            return ret;
        }

        /// <summary>
        /// デバイスランプ情報モニター開始要求
        /// </summary>
        /// <param name="callMonitorEvent"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode StartDeviceMonitor(int callMonitorEvent, int requestID)
        {
            // callMonitorEvent must be 0 or 1.
            if (callMonitorEvent > 1 || callMonitorEvent < 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.StartDeviceMonitor(callMonitorEvent, requestID);
            return ret;
        }




        /// <summary>
        /// コールバック起動要求
        /// </summary>
        /// <param name="reqDev"></param>
        /// <param name="trgDev"></param>
        /// <param name="cbid"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode CallBackInvoke(string reqDev, string trgDev, int cbid, int requestID)
        {
            // Both devices must be non-null but may be empty; cbid is unchecked.
            if (reqDev == null || trgDev == null)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.CallBackInvoke(reqDev, trgDev, cbid, requestID);
            return ret;
        }

        /// <summary>
        /// グループスーパバイザ設定要求
        /// </summary>
        /// <param name="extNo"></param>
        /// <param name="memberlist"></param>
        /// <param name="reserve"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode SetCAServerGroupSupervisor(string extNo, string memberlist, string reserve, int requestID)
        {
            // The three strings must be non-null; their lengths are not checked.
            if (extNo == null || memberlist == null || reserve == null)
            {
                return ErrorCode.CSTA_NG;
            }
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }

            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.SetCAServerGroupSupervisor(extNo, memberlist, reserve, requestID);

            return ret;
        }

        /// <summary>
        /// LDAP情報取得要求
        /// </summary>
        /// <param name="extno"></param>
        /// <param name="requestId"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode getCAServerLdapInfo(string extno, int requestId, int asscID)
        {
            // No checks at all: the extension, request ID and association ID go straight to the
            // adapter.
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetCAServerLdapInfo(extno, requestId, asscID);
            return ret;
        }

        /// <summary>
        /// LDAP情報設定要求
        /// </summary>
        /// <param name="orgCallNumber"></param>
        /// <param name="functionList"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode setCAServerLdapInfoList(string orgCallNumber, List<LdapInfo> functionList, int requestID)
        {
            // Only the request ID is checked; the number and list are forwarded as given.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.SetCAServerLdapInfoList(orgCallNumber, functionList, requestID);
            return ret;
        }

        /// <summary>
        /// 全構成員の不在応答メッセージ送信要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetAllAbsentMessage(int requestID, int asscID)
        {
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            // string.Empty is sent directly to the adapter. The public GetAbsentMessage refuses an
            // empty number, so the all-members form has to bypass it.
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetAbsentMessage(
                string.Empty, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 全構成員のSxDP主装置接続情報送信要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetAllSxdpMaster(int requestID, int asscID)
        {
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            // The empty-number form goes straight to the adapter, skipping
            // GetSystemDataInfoSxdpMaster's non-empty and asscID 1 checks; any association ID is
            // forwarded.
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetSystemDataInfoSxdpMaster(
                string.Empty, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 全構成員の不在着信転送メッセージ送信要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetAllFwdDND(int requestID, int asscID)
        {
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            // Sends the empty number directly, since GetFwdDnd refuses it.
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetFwdDnd(
                string.Empty, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 全構成員の内線ロック設定送信要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetAllRemoteLock(int requestID, int asscID)
        {
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            // Sends the empty number directly, since GetSystemDataInfoRemoteLock refuses it.
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetSystemDataInfoRemoteLock(
                string.Empty, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 全構成員の短縮ダイヤル通話記録集計送信要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetAllCallLockLog(int requestID, int asscID)
        {
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            // Sends the empty number to the call-log query for all members.
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetSystemDataInfoCallLockLog(
                string.Empty, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 全構成員の起床モードデータ送信要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetAllWakeup(int requestID, int asscID)
        {
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            // Sends the empty number directly, since GetSystemDataInfoWakeup refuses it.
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetSystemDataInfoWakeUp(
                string.Empty, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// SystemSpeedデータ更新リストの取得
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetAllTenantSpeedDialRevision(int requestID, int asscID)
        {
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            // The resulting revision list arrives in ResultOnRecv under
            // GetAllTenantSpeedDialRevision as a comma-terminated string.
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetAllTenantSpeedDialRevision(requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 局線状態取得要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetOutsideLineStatus(int requestID, int asscID)
        {
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            // Only the request ID is checked for outside line status.
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetOutsideLineStatus(requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 応答待時間を変更
        /// </summary>
        /// <param name="bIsExtraTimeOut">true:応答待時間を長く設定する、false：応答待時間を短く設定する</param>
        public static void SetExtraTimeOut(bool bIsExtraTimeOut)
        {
            // No validation; the flag only switches the adapter between its longer and shorter
            // reply wait.
            CSTA_APIAdapter.SetExtraTimeOut(bIsExtraTimeOut);
        }

        /// <summary>
        /// コール要件モニター機能の搭載確認（COS対応）
        /// </summary>
        /// <param name="pbxIP"></param>
        /// <param name="iPortNumber"></param>
        /// <param name="pcmcPassword"></param>
        /// <param name="iCOSNum"></param>
        /// <param name="iPBXModal"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static PCMCIF_COSMANAGER_RESULT GetCOSManagerSetting(string pbxIP, int iPortNumber, string pcmcPassword, int iCOSNum, int iPBXModal, int requestID)
        {
            // This method returns the adapter's own PCMCIF_COSMANAGER_RESULT type, so failed
            // checks return PARAM_ERROR, not CSTA_NG. The COS number must be 0 to 63, and the PBX
            // address, port and password are forwarded unchecked.
            if (iCOSNum < 0 || iCOSNum > 63)
            {
                return PCMCIF_COSMANAGER_RESULT.PARAM_ERROR;
            }
            if (requestID > 24575)
            {
                return PCMCIF_COSMANAGER_RESULT.PARAM_ERROR;
            }
            PCMCIF_COSMANAGER_RESULT ret = (PCMCIF_COSMANAGER_RESULT)CSTA_APIAdapter.GetCOSManagerSetting(pbxIP, iPortNumber, pcmcPassword, iCOSNum, iPBXModal, requestID);
            return ret;
        }

        /// <summary>
        /// 構成員COS情報送信要求
        /// </summary>
        /// <param name="extNo"></param>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetSystemDataInfoCOS(string extNo, int requestID, int asscID)
        {
            // extNo is forwarded unchecked.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetSystemDataInfoCOS(
                extNo, requestID, asscID);
            return ret;
        }

        /// <summary>
        ///COS設定情報取得（COS対応）
        /// </summary>
        /// <param name="cosSettingID"></param>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetCOSInfo(int cosSettingID, int requestID, int asscID)
        {
            // cosSettingID is forwarded unchecked.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetCOSInfo(cosSettingID, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// コール要件CAｻｰﾊﾞﾓﾆﾀ機能（担当者側）からの停止要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode StopMonitor(int requestID)
        {
            // Only the request ID is checked before monitoring is stopped.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }

            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.StopMonitor(requestID);

            return ret;
        }

        /// <summary>
        /// Starts conference-group monitoring after checking the request ID bound and that the
        /// device number is neither null nor empty.
        /// </summary>
        public static ErrorCode StartConfGroupMonitorReq(int requestID, string deviceNumber)
        {
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            if (string.IsNullOrEmpty(deviceNumber))
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.StartConfGroupMonitorReq(requestID, deviceNumber);
            return ret;
        }

        /// <summary>
        /// Stops conference-group monitoring with the same request ID and non-empty device number
        /// checks as the start request.
        /// </summary>
        public static ErrorCode StopConfGroupMonitorReq(int requestID, string deviceNumber)
        {
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            if (string.IsNullOrEmpty(deviceNumber))
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.StopConfGroupMonitorReq(requestID, deviceNumber);
            return ret;
        }

        /// <summary>
        /// Requests the conference-group call mode. The answer comes back through ResultOnRecv and
        /// OnGetConfGroupCallModeResult.
        /// </summary>
        public static ErrorCode GetConfGroupCallModeReq(int requestID)
        {
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetConfGroupCallModeReq(requestID);
            return ret;
        }

        /// <summary>
        /// Requests conference-group data. GroupNo must be -1 or 1 to 8; 0, values below -1 and
        /// values above 8 are refused.
        /// </summary>
        public static ErrorCode GetConfGroupReq(int requestID, int GroupNo)
        {
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            if (GroupNo == 0 || GroupNo < -1 || GroupNo > 8)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetConfGroupReq(requestID, GroupNo);
            return ret;
        }

        /// <summary>
        /// Requests group members with the same GroupNo rule: -1 or 1 to 8.
        /// </summary>
        public static ErrorCode GetConfGroupMembersReq(int requestID, int GroupNo)
        {
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            if (GroupNo == 0 || GroupNo < -1 || GroupNo > 8)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetConfGroupMembersReq(requestID, GroupNo);
            return ret;
        }

        /// <summary>
        /// Requests attendees with the same -1 or 1 to 8 GroupNo rule.
        /// </summary>
        public static ErrorCode GetConfGroupAttendeesReq(int requestID, int GroupNo)
        {
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            if (GroupNo == 0 || GroupNo < -1 || GroupNo > 8)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetConfGroupAttendeesReq(requestID, GroupNo);
            return ret;
        }

        /// <summary>
        /// Sets a group name. The lock device number must be non-empty and GroupNo must be -1 or 1
        /// to 8; GroupName is forwarded unchecked.
        /// </summary>
        public static ErrorCode SetConfGroupNameReq(int requestID, string lockdeviceNumber, int GroupNo, string GroupName)
        {
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            if (string.IsNullOrEmpty(lockdeviceNumber))
            {
                return ErrorCode.CSTA_NG;
            }
            if (GroupNo == 0 || GroupNo < -1 || GroupNo > 8)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.SetConfGroupNameReq(requestID, lockdeviceNumber, GroupNo, GroupName);
            return ret;
        }

        /// <summary>
        /// Sets a group member. Both device numbers must be non-empty and GroupNo must be -1 or 1
        /// to 8; LocationNo is unchecked.
        /// </summary>
        public static ErrorCode SetConfGroupMemberReq(int requestID, string lockdeviceNumber, int GroupNo, int LocationNo, string deviceNumber)
        {
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            if (string.IsNullOrEmpty(lockdeviceNumber) || string.IsNullOrEmpty(deviceNumber))
            {
                return ErrorCode.CSTA_NG;
            }
            if (GroupNo == 0 || GroupNo < -1 || GroupNo > 8)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.SetConfGroupMemberReq(requestID, lockdeviceNumber, GroupNo, LocationNo, deviceNumber);
            return ret;
        }

        /// <summary>
        /// Sends a conference-group function list. An empty list is refused before the lock device
        /// number is checked.
        /// </summary>
        public static ErrorCode SetConfGroupFunctionList(int requestID, string lockdeviceNumber, List<ConfGroupFunction> functionList)
        {
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            if (functionList.Count == 0)
            {
                return ErrorCode.CSTA_NG;
            }
            if (string.IsNullOrEmpty(lockdeviceNumber))
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.SetConfGroupFunctionList(requestID, lockdeviceNumber, functionList);
            return ret;
        }

        /// <summary>
        /// Forwards the cancellation to the adapter without arguments or a status.
        /// </summary>
        public static void CancelSetConfGroupFunctionList()
        {
            CSTA_APIAdapter.CancelSetConfGroupFunctionList();
        }

        /// <summary>
        /// Sets flow status. Unlike the other group requests, confGroupNo must be 1 to 8 with no -1
        /// form, and the CallID must be 1 to 8 characters; status is unchecked.
        /// </summary>
        public static ErrorCode SetConfGroupFlowStatus(int requestID, int confGroupNo, string callID, int status)
        {
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            if (confGroupNo < 1 || confGroupNo > 8)
            {
                return ErrorCode.CSTA_NG;
            }
            if (string.IsNullOrEmpty(callID) || callID.Length > 8)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.SetConfGroupFlowStatus(requestID, confGroupNo, callID, status);
            return ret;
        }

        /// <summary>
        /// 構成員COS設定情報送信要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetSystemDataInfoCOSSetting(int requestID, int asscID)
        {
            // Only the request ID is checked for the COS setting data.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetSystemDataInfoCOSSetting(requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 中央伝言グループ構成員情報送信要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetSystemDataInfoCentralizedVM(int requestID, int asscID)
        {
            // Only the request ID is checked for the centralized VM data.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetSystemDataInfoCentralizedVM(requestID, asscID);
            return ret;
        }

        /// <summary>
        /// 全拠点共通の構内番号体系情報の送信要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetSystemDataInfoPBXNumber(int requestID, int asscID)
        {
            // Only the request ID is checked for the PBX number data.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetSystemDataInfoPBXNumber(requestID, asscID);
            return ret;
        }

        /// <summary>
        /// CAサーバライセンス情報取得要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetCAServerLicenseInfo(int requestID, int asscID)
        {
            // Only the request ID is checked for the license query.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetCAServerLicenseInfo(requestID, asscID);
            return ret;
        }

        /// <summary>
        /// CAサーバ固有ID問合せ要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetCAServerID(int requestID, int asscID)
        {
            // The answer arrives in ResultOnRecv as GetCAServerID_Result.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetCAServerID(requestID, asscID);
            return ret;
        }

        /// <summary>
        /// CAサーババージョン問合せ要求
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetCAServerVersion(int requestID, int asscID)
        {
            // The answer arrives in ResultOnRecv as GetCAServerVersionNo_Result.
            if(requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode) CSTA_APIAdapter.GetCAServerVersion(requestID, asscID);
            return ret;
        }

        /// <summary>
        /// Clears passwords for a list of devices. Only the request ID is checked; the lock device
        /// and the list are forwarded as given.
        /// </summary>
        public static ErrorCode SetSystemDataPasswordClearList(int requestID, string lockDeviceNumber, List<string> targetDeviceNumber)
        {
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.SetSystemDataPasswordClearList(requestID, lockDeviceNumber, targetDeviceNumber);
            return ret;
        }

        /// <summary>
        /// Forwards the association ID with no checks and no request ID.
        /// </summary>
        public static ErrorCode SentLoginCompleteGenericEvent(int asscID)
        {
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.SentLoginCompleteGenericEvent(asscID);
            return ret;
        }

        /// <summary>
        /// SxDP主装置接続情報送信要求
        /// </summary>
        /// <param name="ext"></param>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetSystemDataInfoSxdpMaster(string ext, int requestID, int asscID)
        {
            // The single-device form needs a non-empty extension and accepts only association ID
            // 1. GetAllSxdpMaster bypasses both checks.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            if (string.IsNullOrEmpty(ext) || asscID != 1)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetSystemDataInfoSxdpMaster(
                ext, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// Requests the UM group list after the request ID bound check.
        /// </summary>
        public static ErrorCode GetUMGroupList(int requestID, int asscID)
        {
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetUMGroupList(requestID, asscID);
            return ret;
        }

        /// <summary>
        /// Requests UM group members; the dial number must be non-empty, with no maximum length
        /// checked here.
        /// </summary>
        public static ErrorCode GetUMGroupMember(string umGroupDialNo, int requestID, int asscID)
        {
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            if (string.IsNullOrEmpty(umGroupDialNo))
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetUMGroupMember(umGroupDialNo, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// Requests a device's location. The extension must be non-empty and only association ID 1
        /// is accepted.
        /// </summary>
        public static ErrorCode GetDeviceLocation(string ext, int requestID, int asscID)
        {
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            if (string.IsNullOrEmpty(ext) || asscID != 1)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetDeviceLocation(ext, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// Requests the network interface device list. Only association ID 1 is accepted, and the
        /// reply is converted by OnGetNetworkInterfaceDeviceListResult.
        /// </summary>
        public static ErrorCode GetNetworkInterfaceDeviceList(int requestID, int asscID)
        {
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            if (asscID != 1)
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetNetworkInterfaceDeviceList(requestID, asscID);
            return ret;
        }
		
        /// <summary>
        /// スケジュールキーワード取得要求
        /// </summary>
        /// <param name="orgCallNumber"></param>
        /// <param name="requestID"></param>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode GetExchangeScheduleKeywordResult(string orgCallNumber, int requestID, int asscID)
        {
            // Besides the request ID bound, only association ID 1 with a non-empty number is
            // accepted.
            if (requestID > 24575)
            {
                return ErrorCode.CSTA_NG;
            }
            if (asscID != 1 || string.IsNullOrEmpty(orgCallNumber))
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.GetExchangeScheduleKeyword(orgCallNumber, requestID, asscID);
            return ret;
        }

        /// <summary>
        /// スケジュールキーワード設定要求
        /// </summary>
        /// <param name="orgCallNumber"></param>
        /// <param name="ExchangeScheduleKeywordList"></param>
        /// <param name="requestID"></param>
        /// <returns></returns>
        public static ErrorCode SetExchangeScheduleKeyword(string orgCallNumber, List<SetExchangeScheduleKeyword> ExchangeScheduleKeywordList, int requestID)
        {
            // The request ID bound and the non-empty number check are combined; the keyword list
            // is forwarded unchecked.
            if (requestID > 24575 || string.IsNullOrEmpty(orgCallNumber))
            {
                return ErrorCode.CSTA_NG;
            }
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.SetExchangeScheduleKeyword(orgCallNumber, ExchangeScheduleKeywordList, requestID);
            return ret;
        }


        /// <summary>
        /// CAServer不在着信データ削除要求（内線端末用）
        /// </summary>
        /// <param name="asscID"></param>
        /// <returns></returns>
        public static ErrorCode CAServerMissedCallDelReq(int asscID)
        {
            // Forwards the association ID alone, with no validation and no request ID.
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.CAServerMissedCallDelReq(asscID);
            return ret;
        }
		
		#endregion	
    
    }
}

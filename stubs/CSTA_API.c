/*
 * Stand-in for CSTA_API.dll, the vendor's PBX API library that KXCstaAPI (001) imports, and for
 * the switch behind it. Neither can be had, so this is a plain stand-in, not a rebuild: it
 * exports the 151 entry points that CSTA_APIAdapter imports and stores the three callbacks.
 * Every request returns success (0) and is answered later from the stand-in's own thread, as
 * a switch answers over the line: CALogin and CAServerLogin with CALogin_Result carrying the
 * sub IP address passed in, MakeCall with MakeCall_Result and a new call id, any other request
 * with RequestCompleted. Entry points without a request id are not answered.
 * The CstaStub_* exports are for the tests and the example only: they let the PBX side raise a
 * result, reply or event (its type and the bytes of its structure), make the next requests
 * fail, and read which requests arrived.
 * Strings are UTF-16 (uint16_t), as the library passes them. Built by ./build.sh into
 * stubs/bin/libCSTA_API.so, which Mono finds next to KXCstaAPI.dll.
 */
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define EXPORT __attribute__((visibility("default")))
#define NONE INT32_MIN          /* entry point without a request id */
#define LOG_SIZE 32768

/* values of KXCstaAPI's ResultType and ErrorCode */
enum { CALogin_Result = 1, MakeCall_Result = 2, RequestCompleted = 4 };
enum { CSTA_OK = 0, CSTA_NG = -1 };
enum { KIND_RESULT, KIND_REPLY, KIND_EVENT };

typedef void (*result_cb)(int requestID, int type, void *dat);
typedef void (*event_cb)(int type, void *dat);

typedef struct { int32_t resultCode; uint8_t subIpAddress[16]; } StCALoginResult;
typedef struct { uint16_t CallID[9]; } StMakeCallResult;

typedef struct message
{
    struct message *next;
    int kind, requestID, type;
    unsigned char data[];
} message;

static pthread_mutex_t g_lock = PTHREAD_MUTEX_INITIALIZER;
static message *g_head, *g_tail;
static result_cb g_result, g_reply;
static event_cb g_event;
static int g_running, g_first, g_failNext, g_callCount, g_logLen, g_callID;
static uint16_t g_log[LOG_SIZE];

/* ---- answers, delivered in order from the stand-in's own thread ---- */

/* runs while answers are queued, then ends, so that no thread outlives the program */
static void *deliver(void *unused)
{
    (void)unused;
    for (;;)
    {
        pthread_mutex_lock(&g_lock);
        message *m = g_head;
        if (m == NULL)
        {
            g_running = 0;
            pthread_mutex_unlock(&g_lock);
            return NULL;
        }
        g_head = m->next;
        if (g_head == NULL)
        {
            g_tail = NULL;
        }
        result_cb result = m->kind == KIND_RESULT ? g_result : g_reply;
        event_cb event = g_event;
        pthread_mutex_unlock(&g_lock);

        usleep(2000); /* the caller has returned by now, as with a switch on the line */
        if (m->kind == KIND_EVENT && event != NULL)
        {
            event(m->type, m->data);
        }
        else if (m->kind != KIND_EVENT && result != NULL)
        {
            result(m->requestID, m->type, m->data);
        }
        free(m);
    }
}

/* queues a message; the caller holds g_lock */
static void post(int kind, int requestID, int type, const void *data, int size)
{
    message *m = calloc(1, sizeof(message) + (size > 0 ? (size_t)size : 1));
    m->kind = kind;
    m->requestID = requestID;
    m->type = type;
    if (size > 0)
    {
        memcpy(m->data, data, (size_t)size);
    }
    if (g_tail != NULL)
    {
        g_tail->next = m;
    }
    else
    {
        g_head = m;
    }
    g_tail = m;
    if (!g_running)
    {
        pthread_t thread;
        g_running = 1;
        pthread_create(&thread, NULL, deliver, NULL);
        pthread_detach(thread);
    }
}

/* ---- the log of requests: "Name(arg,arg,...)" lines ---- */

static void put_char(uint16_t c)
{
    if (g_logLen < LOG_SIZE - 1)
    {
        g_log[g_logLen++] = c;
    }
}

static void put_text(const char *s)
{
    while (*s)
    {
        put_char((uint16_t)*s++);
    }
}

static void put_sep(void)
{
    if (!g_first)
    {
        put_char(',');
    }
    g_first = 0;
}

static void put_number(int v)
{
    char s[16];
    int n = 0;
    unsigned int u = v < 0 ? 0u - (unsigned int)v : (unsigned int)v;
    do
    {
        s[n++] = (char)('0' + u % 10);
        u /= 10;
    } while (u != 0);
    if (v < 0)
    {
        put_char('-');
    }
    while (n > 0)
    {
        put_char((uint16_t)s[--n]);
    }
}

static void put_I(int v)
{
    put_sep();
    put_number(v);
}

static void put_S(const uint16_t *s)
{
    put_sep();
    while (s != NULL && *s)
    {
        put_char(*s++);
    }
}

static void put_B(const uint8_t *ip)
{
    put_sep();
    for (int i = 0; i < 4; i++)
    {
        if (i > 0)
        {
            put_char('.');
        }
        put_number(ip[i]);
    }
}

static void put_P(const void *p)
{
    (void)p;
    put_sep();
    put_char('&');
}

typedef int I_t;
typedef const uint16_t *S_t;
typedef const uint8_t *B_t;
typedef const void *P_t;

static void begin(const char *name)
{
    pthread_mutex_lock(&g_lock);
    g_callCount++;
    put_text(name);
    put_char('(');
    g_first = 1;
}

static void finish(void)
{
    put_text(")\n");
    pthread_mutex_unlock(&g_lock);
}

/* ends a request: fails it when asked to, else answers it with the given result */
static int end(int requestID, int type, const void *data, int size)
{
    int ret = CSTA_OK;
    if (g_failNext > 0)
    {
        g_failNext--;
        ret = CSTA_NG;
    }
    else if (requestID != NONE)
    {
        post(KIND_RESULT, requestID, type, data, size);
    }
    finish();
    return ret;
}

/* ---- the entry points ---- */

EXPORT void SetResultCallBack(result_cb cb) { pthread_mutex_lock(&g_lock); g_result = cb; pthread_mutex_unlock(&g_lock); }
EXPORT void SetLinkedReplyCallBack(result_cb cb) { pthread_mutex_lock(&g_lock); g_reply = cb; pthread_mutex_unlock(&g_lock); }
EXPORT void SetEventCallBack(event_cb cb) { pthread_mutex_lock(&g_lock); g_event = cb; pthread_mutex_unlock(&g_lock); }

EXPORT int CALogin(S_t orgCallNumber, S_t password, int aptitle, B_t ipAddress, int port, int requestID)
{
    StCALoginResult res = { 0 };
    memcpy(res.subIpAddress, ipAddress, sizeof res.subIpAddress);
    begin("CALogin");
    put_S(orgCallNumber); put_S(password); put_I(aptitle); put_B(ipAddress); put_I(port); put_I(requestID);
    return end(requestID, CALogin_Result, &res, sizeof res);
}

EXPORT int CAServerLogin(S_t orgCallNumber, S_t password, int aptitle, B_t ipAddress, int port, S_t versionNo, int sessionID, int requestID, int asscId)
{
    StCALoginResult res = { 0 };
    memcpy(res.subIpAddress, ipAddress, sizeof res.subIpAddress);
    begin("CAServerLogin");
    put_S(orgCallNumber); put_S(password); put_I(aptitle); put_B(ipAddress); put_I(port); put_S(versionNo); put_I(sessionID); put_I(requestID); put_I(asscId);
    return end(requestID, CALogin_Result, &res, sizeof res);
}

EXPORT int MakeCall(S_t orgCallNumber, S_t calledNumber, S_t followMeNumber, S_t reserve, int requestID)
{
    StMakeCallResult res = { { 0 } };
    char id[16];
    begin("MakeCall");
    put_S(orgCallNumber); put_S(calledNumber); put_S(followMeNumber); put_S(reserve); put_I(requestID);
    int n = 0;
    for (int v = ++g_callID; v != 0; v /= 10)
    {
        id[n++] = (char)('0' + v % 10);
    }
    for (int i = 0; i < n && i < 8; i++)
    {
        res.CallID[i] = (uint16_t)id[n - 1 - i];
    }
    return end(requestID, MakeCall_Result, &res, sizeof res);
}

EXPORT void SetExtraTimeOut(int bIsExtraTimeOut) { begin("SetExtraTimeOut"); put_I(bIsExtraTimeOut); finish(); }
EXPORT void CancelSetConfGroupFunctionList(void) { begin("CancelSetConfGroupFunctionList"); finish(); }

#define ANSWER(rid) return end(rid, RequestCompleted, NULL, 0);
#define E1(f, t1, rid) EXPORT int f(t1##_t a1) \
    { begin(#f); put_##t1(a1); ANSWER(rid) }
#define E2(f, t1, t2, rid) EXPORT int f(t1##_t a1, t2##_t a2) \
    { begin(#f); put_##t1(a1); put_##t2(a2); ANSWER(rid) }
#define E3(f, t1, t2, t3, rid) EXPORT int f(t1##_t a1, t2##_t a2, t3##_t a3) \
    { begin(#f); put_##t1(a1); put_##t2(a2); put_##t3(a3); ANSWER(rid) }
#define E4(f, t1, t2, t3, t4, rid) EXPORT int f(t1##_t a1, t2##_t a2, t3##_t a3, t4##_t a4) \
    { begin(#f); put_##t1(a1); put_##t2(a2); put_##t3(a3); put_##t4(a4); ANSWER(rid) }
#define E5(f, t1, t2, t3, t4, t5, rid) EXPORT int f(t1##_t a1, t2##_t a2, t3##_t a3, t4##_t a4, t5##_t a5) \
    { begin(#f); put_##t1(a1); put_##t2(a2); put_##t3(a3); put_##t4(a4); put_##t5(a5); ANSWER(rid) }
#define E6(f, t1, t2, t3, t4, t5, t6, rid) EXPORT int f(t1##_t a1, t2##_t a2, t3##_t a3, t4##_t a4, t5##_t a5, t6##_t a6) \
    { begin(#f); put_##t1(a1); put_##t2(a2); put_##t3(a3); put_##t4(a4); put_##t5(a5); put_##t6(a6); ANSWER(rid) }
#define E8(f, t1, t2, t3, t4, t5, t6, t7, t8, rid) EXPORT int f(t1##_t a1, t2##_t a2, t3##_t a3, t4##_t a4, t5##_t a5, t6##_t a6, t7##_t a7, t8##_t a8) \
    { begin(#f); put_##t1(a1); put_##t2(a2); put_##t3(a3); put_##t4(a4); put_##t5(a5); put_##t6(a6); put_##t7(a7); put_##t8(a8); ANSWER(rid) }

/* I int (also bool and enums), S UTF-16 string, B 16-byte IP address, P structure; then the request id */
E1(GetSystemInformation, I, a1)
E3(GetCALoginState, S, I, I, a2)
E3(GetTimeService, I, I, I, a2)
E3(StartCAMonitor, S, I, I, a2)
E2(StartMonitor, S, I, a2)
E4(DialDigits, S, S, S, I, a4)
E3(AnswerCall, S, S, I, a3)
E4(ClearConnection, S, I, S, I, a4)
E6(SetMakeCall, S, S, S, S, S, I, a6)
E2(GetSystemID, I, I, a1)
E2(GetFeatureList, I, I, a1)
E2(GetTrunkGroupList, I, I, a1)
E3(GetTrunkGroupMember, I, I, I, a2)
E2(GetExtensionGroupList, I, I, a1)
E3(GetExtensionGroupMember, I, I, I, a2)
E2(GetIncomingGroupList, I, I, a1)
E3(GetIncomingGroupMember, I, I, I, a2)
E2(CALogout, I, I, a1)
E1(CAAbort, I, NONE)
E3(CallBack, S, S, I, a3)
E3(CallWaiting, S, S, I, a3)
E3(DNDOverride, S, S, I, a3)
E2(GetVMGroupList, I, I, a1)
E3(GetVMGroupMember, S, I, I, a2)
E2(GetDoorphoneList, I, I, a1)
E2(GetExternalSensorList, I, I, a1)
E2(GetSVMList, I, I, a1)
E3(GetAbsentMessage, S, I, I, a2)
E3(GetFwdDnd, S, I, I, a2)
E3(GetSystemSpeedDial, I, I, I, a3)
E4(SetCAIPAddress, S, B, I, I, a4)
E2(GetBroadcastGroupList, I, I, a1)
E3(GetBroadcastGroupMember, I, I, I, a2)
E3(GetMessageWaiting, S, I, I, a2)
E2(GetICDGroupLoginLogoutState, S, I, a2)
E2(GetSupervisorReport, S, I, a2)
E3(GetExtDevData, S, I, I, a2)
E2(GetParkDevice, I, I, a1)
E3(LeaveMessageWaiting, S, S, I, a3)
E4(ChangeLoginPassword, S, S, S, I, a4)
E5(SetAbsentMessage, S, I, S, I, I, a4)
E8(SetFwdDnd, S, I, S, I, I, S, I, I, a8)
E6(SetSystemSpeedDial, S, I, S, I, S, I, a6)
E4(CallPickup, S, S, S, I, a4)
E3(GetCallInfo, S, I, I, a2)
E4(PrepareTransfer, S, S, S, I, a4)
E5(TransferCall, S, S, S, S, I, a5)
E3(HoldCall, S, S, I, a3)
E4(PrepareConference, S, S, S, I, a4)
E5(ConferenceCall, S, S, S, S, I, a5)
E4(ParkCall, S, S, I, I, a4)
E5(TransferToVM, S, S, S, S, I, a5)
E4(TwoWayRec, S, S, S, I, a4)
E5(SendDTMF, S, I, S, S, I, a5)
E3(SendFlash, S, S, I, a3)
E5(SplitCall, S, S, S, S, I, a5)
E3(RetrieveCall, S, S, I, a3)
E4(ParkRetrieve, I, S, S, I, a4)
E3(DoorOpen, S, S, I, a3)
E4(TollChange, S, S, I, I, a4)
E3(SetTimeService, I, I, I, a3)
E3(GetCAIPAddress, S, I, I, a2)
E3(DeleteMessageWaiting, S, S, I, a3)
E5(RedirectCall, S, S, I, S, I, a5)
E5(ListenIn, S, I, S, S, I, a5)
E5(BusyOverride, S, I, S, S, I, a5)
E5(TakeOver, S, I, S, S, I, a5)
E2(GetAgentLoginStatus, S, I, a2)
E3(ICDGroupLogin, S, S, I, a3)
E3(ICDGroupLogout, S, S, I, a3)
E2(GetCAEnabledICDGroupList, S, I, a2)
E2(StartMonitorICDGroup, S, I, a2)
E2(StopMonitorICDGroup, S, I, a2)
E2(ResetReportICDGroup, S, I, a2)
E3(ButtonPress, S, I, I, a3)
E2(GetPagingGroup, I, I, a1)
E2(GetExternalPager, I, I, a1)
E3(SetWrapUp, S, S, I, a3)
E3(CancelWrapUp, S, S, I, a3)
E4(GetCAServerUserProfile, S, I, I, I, a3)
E3(SetCAServerUserProfile, S, P, I, a3)
E3(CAServerVerifyLogin, S, B, I, a3)
E2(GetCAServerComContactList, I, I, a1)
E2(GetCAServerNetworkDept, I, I, a1)
E3(GetCAServerFunctionList, S, I, I, a2)
E3(GetCAServerMissedCall, S, I, I, a2)
E3(GetCAServerScheduleList, S, I, I, a2)
E2(GetCAServerOtherCAServersInfo, I, I, a1)
E2(GetCAServerDialModification, I, I, a1)
E3(GetCAServerFunctionName, S, I, I, a2)
E3(GetCAServerGroupSupervisor, S, I, I, a2)
E4(SetCAServerFunctionList, S, P, I, I, a4)
E2(GetUMGroupList, I, I, a1)
E3(GetUMGroupMember, S, I, I, a2)
E5(SetCAServerScheduleList, S, I, S, I, P, a4)
E4(GetCAServerDataRevision, S, I, I, I, a3)
E2(GetCAServerSystemAlarm, I, I, a1)
E2(GetCAServerVMInfo, I, I, a1)
E3(SetCAServerWebLogonSecurity, S, S, I, a3)
E2(GetCAServerWebLogonSecurity, I, I, a1)
E3(GetSystemDataInfoWakeUp, S, I, I, a2)
E3(GetSystemDataInfoCallLockLog, S, I, I, a2)
E3(GetSystemDataInfoRemoteLock, S, I, I, a2)
E3(SetSystemDataInfoWakeUp, S, P, I, a3)
E3(SetSystemDataInfoRemoteLock, S, I, I, a3)
E2(SetSystemDataPasswordClear, S, I, a2)
E4(SetCAServerFunctionName, S, S, I, I, a4)
E4(GetSystemSpeedDialWithTenantNo, I, I, I, I, a4)
E2(StartDeviceMonitor, I, I, a2)
E4(CallBackInvoke, S, S, I, I, a4)
E4(SetCAServerGroupSupervisor, S, S, S, I, a4)
E3(GetCAServerLdapInfo, S, I, I, a2)
E4(SetCAServerLdapInfo, S, P, I, I, a4)
E2(GetAllTenantSpeedDialRevision, I, I, a1)
E2(GetOutsideLineStatus, I, I, a1)
E6(GetCOSManagerSetting, S, I, S, I, I, I, a6)
E3(GetSystemDataInfoCOS, S, I, I, a2)
E3(GetCOSInfo, I, I, I, a2)
E1(StopMonitor, I, a1)
E2(StartConfGroupMonitorReq, I, S, a1)
E2(StopConfGroupMonitorReq, I, S, a1)
E1(GetConfGroupCallModeReq, I, a1)
E2(GetConfGroupReq, I, I, a1)
E2(GetConfGroupMembersReq, I, I, a1)
E2(GetConfGroupAttendeesReq, I, I, a1)
E4(SetConfGroupNameReq, I, S, I, S, a1)
E5(SetConfGroupMemberReq, I, S, I, I, S, a1)
E5(SetConfGroupFunctionList, I, S, P, I, I, a1)
E4(SetConfGroupFlowStatus, I, I, S, I, a1)
E2(GetSystemDataInfoCOSSetting, I, I, a1)
E2(GetSystemDataInfoCentralizedVM, I, I, a1)
E2(GetSystemDataInfoPBXNumber, I, I, a1)
E2(GetCAServerLicenseInfo, I, I, a1)
E2(GetCAServerID, I, I, a1)
E2(GetCAServerVersion, I, I, a1)
E5(SetSystemDataPasswordClearList, I, S, S, I, I, a1)
E3(GetSystemDataInfoSxdpMaster, S, I, I, a2)
E3(GetDeviceLocation, S, I, I, a2)
E2(GetNetworkInterfaceDeviceList, I, I, a1)
E3(GetExchangeScheduleKeyword, S, I, I, a2)
E4(SetExchangeScheduleKeyword, S, P, I, I, a4)
E1(SentLoginCompleteGenericEvent, I, NONE)
E1(CAServerMissedCallDelReq, I, NONE)

/* ---- for the tests and the example only ---- */

/* the PBX side raises a result (kind 0), reply (1) or event (2) with the bytes of its structure */
EXPORT void CstaStub_Raise(int kind, int requestID, int type, const void *data, int size)
{
    pthread_mutex_lock(&g_lock);
    post(kind, requestID, type, data, size);
    pthread_mutex_unlock(&g_lock);
}

/* the next count requests fail (CSTA_NG) and are not answered */
EXPORT void CstaStub_FailNext(int count)
{
    pthread_mutex_lock(&g_lock);
    g_failNext = count;
    pthread_mutex_unlock(&g_lock);
}

/* copies the requests that arrived since the last call, one line each, and returns their count */
EXPORT int CstaStub_TakeCalls(uint16_t *buf, int size)
{
    pthread_mutex_lock(&g_lock);
    int n = g_logLen < size - 1 ? g_logLen : size - 1;
    memcpy(buf, g_log, (size_t)n * sizeof(uint16_t));
    buf[n] = 0;
    int count = g_callCount;
    g_logLen = 0;
    g_callCount = 0;
    pthread_mutex_unlock(&g_lock);
    return count;
}

/*
 * Drives KXCstaAPILibrary against CSTA_API.dll and checks two sides of it. The CstaStub_ exports
 * log each native request as a text line, raise results, replies and events from raw structure
 * bytes, and fail the next sends. Callbacks from the library are wrapped as Received records in
 * one shared BlockingCollection. Next, Result, Reply and Event take from it, dropping any record
 * that does not match, within a five-second budget. m_gate can hold the native callback thread
 * inside Add, which lets a test ask for requests while earlier answers are still undelivered.
 * Dispose reopens the gate and waits for a final result of its own, so each test starts with the
 * queue drained.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using KXCstaAPI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// KXCstaAPILibrary as a caller uses it, against the stand-in PBX API library (stubs/CSTA_API.c).
    /// The library keeps its callbacks in static fields, so they are registered once for all tests.
    /// </summary>
    public class KXCstaAPITests : IDisposable
    {
        /// <summary>
        /// These values tag each Received with the callback that produced it. Only results and
        /// replies carry a request ID.
        /// </summary>
        private const int ResultKind = 0, ReplyKind = 1, EventKind = 2;

        private sealed class Received
        {
            public int Kind;
            public int RequestID;
            public Enum Type;
            public object Data;
        }

        /// <summary>
        /// The collection is static because the callbacks are registered once and must reach
        /// whichever test instance is running.
        /// </summary>
        private static readonly BlockingCollection<Received> m_received = new BlockingCollection<Received>();
        /// <summary>
        /// The gate starts open. A test that resets it must reopen it, and Dispose also does so.
        /// </summary>
        private static readonly ManualResetEventSlim m_gate = new ManualResetEventSlim(true);
        private static bool m_registered;
        private readonly List<IntPtr> m_allocated = new List<IntPtr>();

        [DllImport("CSTA_API.dll")]
        private static extern void CstaStub_Raise(int kind, int requestID, int type, IntPtr data, int size);
        [DllImport("CSTA_API.dll")]
        private static extern void CstaStub_FailNext(int count);
        [DllImport("CSTA_API.dll", CharSet = CharSet.Unicode)]
        private static extern int CstaStub_TakeCalls(StringBuilder buf, int size);

        public KXCstaAPITests()
        {
            if (!m_registered)
            {
                m_registered = true;
                KXCstaAPILibrary.SetResultCallBack((id, type, r) => Add(new Received { Kind = ResultKind, RequestID = id, Type = type, Data = r }));
                KXCstaAPILibrary.SetLinkedReplyCallBack((id, type, r) => Add(new Received { Kind = ReplyKind, RequestID = id, Type = type, Data = r }));
                KXCstaAPILibrary.SetEventCallBack((type, e) => Add(new Received { Kind = EventKind, Type = type, Data = e }));
            }
            // Empties the native request log, so Calls in a test sees only that test's requests.
            Calls();
        }

        /// <summary>waits until the stand-in has delivered every answer, then frees what the test raised</summary>
        public void Dispose()
        {
            // The gate opens first so that held callbacks can run, and pending forced failures are
            // cleared before the final request.
            m_gate.Set();
            CstaStub_FailNext(0);
            Assert.Equal(ErrorCode.CSTA_OK, KXCstaAPILibrary.GetSystemInformation(24575));
            // Next drops every record taken before this result, so answers left by the test do not
            // reach the next one.
            Next(r => r.Kind == ResultKind && r.RequestID == 24575);
            // Memory is freed only after the final result, once the raised structures have been
            // delivered.
            m_allocated.ForEach(Marshal.FreeHGlobal);
        }

        /// <summary>runs on the stand-in's thread, which a closed gate holds with the answers behind it</summary>
        private static void Add(Received r)
        {
            // With the gate closed, the callback thread waits here, holding back every answer
            // behind it. The five-second limit lets it carry on if a test never reopens the gate.
            m_gate.Wait(5000);
            m_received.Add(r);
        }

        /// <summary>the requests that reached the stand-in since the last look, one "Name(args)" line each</summary>
        private static string[] Calls()
        {
            // Passes the builder's capacity of 32768 characters to the native side, which writes
            // "\n"-separated lines and returns their count.
            StringBuilder buf = new StringBuilder(32768);
            int count = CstaStub_TakeCalls(buf, buf.Capacity);
            string[] lines = buf.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            // The returned count must equal the number of non-empty lines, so a cut-off buffer
            // fails the test.
            Assert.Equal(count, lines.Length);
            return lines;
        }

        private static Received Next(Func<Received, bool> match)
        {
            Stopwatch watch = Stopwatch.StartNew();
            Received r;
            // The timeout shrinks by the time already spent, so the whole search is limited to
            // 5000 ms. Math.Max keeps it from going negative, which TryTake would reject.
            while (m_received.TryTake(out r, Math.Max(0, 5000 - (int)watch.ElapsedMilliseconds)))
            {
                if (match(r))
                {
                    return r;
                }
            }
            throw new TimeoutException("no callback arrived");
        }

        private static T Result<T>(int requestID, ResultType type)
        {
            Received r = Next(x => x.Kind == ResultKind && x.RequestID == requestID);
            Assert.Equal(type, r.Type);
            return Assert.IsType<T>(r.Data);
        }

        private static T Reply<T>(int requestID, ReplyType type)
        {
            Received r = Next(x => x.Kind == ReplyKind && x.RequestID == requestID);
            Assert.Equal(type, r.Type);
            return Assert.IsType<T>(r.Data);
        }

        private static T Event<T>(EventType type)
        {
            // Event type is compared through Equals on the boxed enum, so only an EventType of the
            // same value matches.
            return Assert.IsType<T>(Next(x => x.Kind == EventKind && type.Equals(x.Type)).Data);
        }

        /// <summary>copies structures into memory the test frees at its end</summary>
        private IntPtr Unmanaged(params object[] items)
        {
            // Every item is assumed to be the size of the first and is laid out back to back,
            // forming the array a native pointer-and-count structure points to.
            int size = Marshal.SizeOf(items[0]);
            IntPtr p = Marshal.AllocHGlobal(size * items.Length);
            m_allocated.Add(p);
            for (int i = 0; i < items.Length; i++)
            {
                // fDeleteOld is false because the block was just allocated and holds no earlier
                // structure.
                Marshal.StructureToPtr(items[i], p + i * size, false);
            }
            return p;
        }

        /// <summary>the PBX side raises a result, reply or event with the bytes of its structure</summary>
        private void Raise(int kind, int requestID, Enum type, object st)
        {
            // The enum is converted to its integer value, and the structure's own size is sent
            // with its copied bytes.
            CstaStub_Raise(kind, requestID, Convert.ToInt32(type), Unmanaged(st), Marshal.SizeOf(st));
        }

        private static ErrorCode CAServerLogin(int requestID)
        {
            return KXCstaAPILibrary.CAServerLogin("1001", "pass", default(Aptitle), "192.0.2.20", 5000, "1.0", 1, requestID, 7);
        }

        #region login

        [Fact]
        public void LoginAnswersWithTheSubIPAddressAsText()
        {
            Assert.Equal(ErrorCode.CSTA_OK, KXCstaAPILibrary.CALogin("1001", "pass", default(Aptitle), "192.0.2.10", 5000, 101));

            Assert.Equal("192.0.2.10", Result<CALoginResult>(101, ResultType.CALogin_Result).subIPAddress);
            // The default Aptitle appears as 0 in the logged request line.
            Assert.Equal(new[] { "CALogin(1001,pass,0,192.0.2.10,5000,101)" }, Calls());
        }

        [Fact]
        public void CAServerLoginsGoOutOneAtATime()
        {
            // an event held at the closed gate keeps the first login's result back until both are asked
            m_gate.Reset();
            // The event blocks the callback thread at the closed gate, so no result can be
            // delivered until the gate opens.
            Raise(EventKind, 0, EventType.LocationStatus_Event, new StLocationStatusEvent());
            Assert.Equal(ErrorCode.CSTA_OK, CAServerLogin(201));
            Assert.Equal(ErrorCode.CSTA_OK, CAServerLogin(202));
            // Two logins returned OK, but only the first reached the library. The second waits for
            // the first's result.
            Assert.Equal(new[] { "CAServerLogin(1001,pass,0,192.0.2.20,5000,1.0,1,201,7)" }, Calls());
            m_gate.Set();

            Assert.Equal("192.0.2.20", Result<CALoginResult>(201, ResultType.CALogin_Result).subIPAddress);
            // Once 201's result arrives, the library sends the held login 202.
            Assert.Equal(new[] { "CAServerLogin(1001,pass,0,192.0.2.20,5000,1.0,1,202,7)" }, Calls());
            Result<CALoginResult>(202, ResultType.CALogin_Result);
            // Nothing else goes out after 202's result arrives.
            Assert.Empty(Calls());
        }

        [Fact]
        public void HeldLoginWhoseSendFailsIsReportedAsTimedOut()
        {
            CstaStub_FailNext(1);
            // The forced failure makes this login return CSTA_NG at once, and it is not held for
            // later.
            Assert.Equal(ErrorCode.CSTA_NG, CAServerLogin(300));
            m_gate.Reset();
            Raise(EventKind, 0, EventType.LocationStatus_Event, new StLocationStatusEvent());
            Assert.Equal(ErrorCode.CSTA_OK, CAServerLogin(301));
            Assert.Equal(ErrorCode.CSTA_OK, CAServerLogin(302));
            Assert.Equal(ErrorCode.CSTA_OK, CAServerLogin(303));
            // Two lines reach the log, 300 and 301, while 302 and 303 are held.
            Assert.Equal(2, Calls().Length);

            // This failure is set before the gate opens, so it hits the next send: the held login
            // 302.
            CstaStub_FailNext(1);
            m_gate.Set();
            // Takes whichever comes first, the error event or 301's result, to check the order of
            // the two.
            Received timedOut = Next(r => EventType.APIErrorInfo_Event.Equals(r.Type) || (r.Kind == ResultKind && r.RequestID == 301));
            Assert.Equal(EventType.APIErrorInfo_Event, timedOut.Type);
            APIErrorInfoEvent info = Assert.IsType<APIErrorInfoEvent>(timedOut.Data);
            Assert.Equal(APIErrorInfoType.Result_TimeOut, info.errorType);
            // The held login whose send failed is reported by request ID as Result_TimeOut, and it
            // does not stop 303.
            Assert.Equal(302, info.requestID);
            Result<CALoginResult>(301, ResultType.CALogin_Result);
            Result<CALoginResult>(303, ResultType.CALogin_Result);
            // The last seven characters of each line show that 302 was attempted and 303 sent. For
            // example, ",302,7)" is the request ID followed by the final argument 7.
            Assert.Equal(new[] { ",302,7)", ",303,7)" }, Calls().Select(c => c.Substring(c.Length - 7)));
        }

        #endregion

        #region requests and results

        [Fact]
        public void CallControlRequestsAreAnsweredConverted()
        {
            Assert.Equal(ErrorCode.CSTA_OK, KXCstaAPILibrary.MakeCall("1001", "2002", "", "", 401));
            string callID = Result<MakeCallResult>(401, ResultType.MakeCall_Result).CallID;
            Assert.Equal(ErrorCode.CSTA_OK, KXCstaAPILibrary.MakeCall("1001", "2003", "", "", 402));
            // Each MakeCall result carries its own call ID.
            Assert.NotEqual(callID, Result<MakeCallResult>(402, ResultType.MakeCall_Result).CallID);

            Assert.Equal(ErrorCode.CSTA_OK, KXCstaAPILibrary.HoldCall("1001", callID, 403));
            Assert.Equal(403, Result<RequestCompleted>(403, ResultType.RequestCompleted).requestID);
            // Index 2 is the third request, after the two MakeCalls. The call ID from the first
            // result is passed back unchanged.
            Assert.Equal("HoldCall(1001," + callID + ",403)", Calls()[2]);
        }

        [Fact]
        public void BadArgumentsReturnNGWithoutANativeCall()
        {
            Func<ErrorCode>[] requests =
            {
                () => KXCstaAPILibrary.CALogin(null, "pass", default(Aptitle), "192.0.2.10", 5000, 1),
                () => KXCstaAPILibrary.CALogin("1001", new string('p', 17), default(Aptitle), "192.0.2.10", 5000, 1),
                () => KXCstaAPILibrary.CALogin("1001", "pass", default(Aptitle), "192.0.2.10", 5000, 24576),
                () => KXCstaAPILibrary.CALogin("1001", "pass", default(Aptitle), "192.0.2", 5000, 1),
                () => KXCstaAPILibrary.CALogin("1001", "pass", default(Aptitle), "192.0.2.10.1", 5000, 1),
                () => KXCstaAPILibrary.CALogin("1001", "pass", default(Aptitle), "192.0.2.256", 5000, 1),
                () => KXCstaAPILibrary.CALogin("1001", "pass", default(Aptitle), "192.0.x.10", 5000, 1),
                () => KXCstaAPILibrary.CAServerLogin("1001", "pass", default(Aptitle), "192.0.2.999", 5000, "1.0", 1, 1, 7),
                () => KXCstaAPILibrary.MakeCall("1001", "", "", "", 1),
                () => KXCstaAPILibrary.DialDigits("1001", "123456789", "5", 1),
                () => KXCstaAPILibrary.GetTrunkGroupMember(97, 1, 0),
                () => KXCstaAPILibrary.SetConfGroupFunctionList(1, "1001", new List<ConfGroupFunction>()),
                () => KXCstaAPILibrary.SetExchangeScheduleKeyword(null, new List<SetExchangeScheduleKeyword>(), 1),
                () => KXCstaAPILibrary.SetConfGroupFlowStatus(1, 9, "1", 0),
            };

            // Each of these argument sets is rejected with CSTA_NG. Examples are a null device, a
            // 17-character password, an address with three or five parts, an octet of 256, and an
            // empty dialled number.
            Assert.All(requests, request => Assert.Equal(ErrorCode.CSTA_NG, request()));
            // This request reports bad arguments as PARAM_ERROR rather than an ErrorCode.
            Assert.Equal(PCMCIF_COSMANAGER_RESULT.PARAM_ERROR, KXCstaAPILibrary.GetCOSManagerSetting("192.0.2.1", 5000, "pw", 64, 0, 1));
            // An empty log shows that none of the rejected requests reached the library.
            Assert.Empty(Calls());
        }

        [Fact]
        public void RaisedResultsArriveConverted()
        {
            Raise(ResultKind, 451, ResultType.UniversalFailure, new StUniversalFailure { OperationErrorType = 3, PrivateDataErrorType = 8, UnspecifiedError = "busy" });
            UniversalFailure failure = Result<UniversalFailure>(451, ResultType.UniversalFailure);
            Assert.Equal(new object[] { 3, 8, "busy" }, new object[] { failure.OperationErrorType, failure.PrivateDataErrorType, failure.UnspecifiedError });

            StTimeInfo start = new StTimeInfo { year = 2024, month = 5, day = 6, hour = 7, minute = 8, utc = 1 };
            Raise(ResultKind, 452, ResultType.GetSupervisorReport_Result, new StGetSupervisorReportResult { group = "600", startTime = start, totalCall = 12, totalLostCalls = 2 });
            GetSupervisorReportResult report = Result<GetSupervisorReportResult>(452, ResultType.GetSupervisorReport_Result);
            // All fields, including those of the nested time structure, are checked by comparing
            // one formatted string.
            Assert.Equal("600 2024-5-6 7:8 1 12 2", string.Format("{0} {1}-{2}-{3} {4}:{5} {6} {7} {8}", report.group, report.startTime.year,
                report.startTime.month, report.startTime.day, report.startTime.hour, report.startTime.minute, report.startTime.utc, report.totalCall, report.totalLostCalls));

            byte[] ip = new byte[16];
            // Only the first four of the sixteen address bytes are set, and the result gives them
            // as dotted text.
            new byte[] { 198, 51, 100, 7 }.CopyTo(ip, 0);
            Raise(ResultKind, 453, ResultType.GetCAIPAddress_Result, new StGetCAIPAddressResult { targetCallNo = "1002", ipAddress = ip, port = 6000 });
            GetCAIPAddressResult address = Result<GetCAIPAddressResult>(453, ResultType.GetCAIPAddress_Result);
            Assert.Equal("1002 198.51.100.7:6000", address.targetCallNo + " " + address.ipAddress + ":" + address.port);

            byte[] revision = Enumerable.Range(0, 64).Select(i => (byte)i).ToArray();
            Raise(ResultKind, 454, ResultType.GetAllTenantSpeedDialRevision, new StGetSystemSpeedDialRevisionResult { rivision = revision });
            // The 64 revision bytes come back as decimal text, each followed by a comma, for
            // example "0,1,...,63,".
            Assert.Equal(string.Concat(revision.Select(b => b + ",")), Result<GetSystemSpeedDialRevisionResult>(454, ResultType.GetAllTenantSpeedDialRevision).revision);

            Raise(ResultKind, 455, ResultType.GetConfGroupCallMode_Result, new StGetConfGroupCallModeResult { iMode = 3 });
            Assert.Equal(3, Result<GetConfGroupCallModeResult>(455, ResultType.GetConfGroupCallMode_Result).Mode);

            Raise(ResultKind, 456, ResultType.NoDataReturn, new StGetDeviceLocationResult());
            // A NoDataReturn result still arrives as RequestCompleted, carrying the request ID.
            Assert.Equal(456, Result<RequestCompleted>(456, ResultType.NoDataReturn).requestID);
        }

        #endregion

        #region lists and structures

        [Fact]
        public void ListRequestsSendEachElementAndMarkTheLast()
        {
            List<CAFunction> functions = new List<CAFunction> { new CAFunction { functionName = "Office" }, new CAFunction(), new CAFunction() };
            Assert.Equal(ErrorCode.CSTA_OK, KXCstaAPILibrary.SetCAServerFunctionList("1001", functions, 501));
            List<ConfGroupFunction> groups = new List<ConfGroupFunction> { new ConfGroupFunction(), new ConfGroupFunction() };
            Assert.Equal(ErrorCode.CSTA_OK, KXCstaAPILibrary.SetConfGroupFunctionList(502, "1001", groups));
            Assert.Equal(ErrorCode.CSTA_OK, KXCstaAPILibrary.SetSystemDataPasswordClearList(503, "1001", new List<string> { "2001", "2002" }));
            Assert.Equal(ErrorCode.CSTA_OK, KXCstaAPILibrary.setCAServerLdapInfoList("1001", new List<LdapInfo> { new LdapInfo { bladdField2 = true } }, 504));
            List<SetExchangeScheduleKeyword> keywords = new List<SetExchangeScheduleKeyword> { new SetExchangeScheduleKeyword(), new SetExchangeScheduleKeyword() };
            Assert.Equal(ErrorCode.CSTA_OK, KXCstaAPILibrary.SetExchangeScheduleKeyword("1001", keywords, 505));

            // Each list element is a separate request. The last element's call carries a 1 in the
            // final flag. The conference-group and password lists also flag their first element,
            // which is why a single LDAP entry logs 1.
            Assert.Equal(new[]
            {
                "SetCAServerFunctionList(1001,&,0,501)",
                "SetCAServerFunctionList(1001,&,0,501)",
                "SetCAServerFunctionList(1001,&,1,501)",
                "SetConfGroupFunctionList(502,1001,&,1,0)",
                "SetConfGroupFunctionList(502,1001,&,0,1)",
                "SetSystemDataPasswordClearList(503,1001,2001,1,0)",
                "SetSystemDataPasswordClearList(503,1001,2002,0,1)",
                "SetCAServerLdapInfo(1001,&,1,504)",
                "SetExchangeScheduleKeyword(1001,&,0,505)",
                "SetExchangeScheduleKeyword(1001,&,1,505)",
            }, Calls());
        }

        [Fact]
        public void StructureRequestsReachTheLibrary()
        {
            TimeInfo time = new TimeInfo { year = 2024, month = 1, day = 2 };
            List<ServerScheduleList> schedules = new List<ServerScheduleList> { new ServerScheduleList { scheduleNo = 1, startTime = time, endTime = time, functionName = "Lunch" } };
            Assert.Equal(ErrorCode.CSTA_OK, KXCstaAPILibrary.SetCAServerScheduleList("1001", schedules, false, "", 511));
            GetCAServerUserProfileResult profile = new GetCAServerUserProfileResult { phoneOffice = "1001", password = "pass", blfirstName = true, firstName = "Ann" };
            Assert.Equal(ErrorCode.CSTA_OK, KXCstaAPILibrary.SetCAServerUserProfile("1001", profile, 512));
            Assert.Equal(ErrorCode.CSTA_OK, KXCstaAPILibrary.SetSystemDataInfoWakeUp("1001", new GetSystemDataInfoWakeUp { hour = "7", minute = "30" }, 513));
            Assert.Equal(ErrorCode.CSTA_OK, KXCstaAPILibrary.SetFwdDnd("1001", (IntFwdDNDType)2, "2002", true, ExtFwdDNDType.DNDExt, "", false, 514));

            string[] calls = Calls();
            // A schedule list of one entry produces ten identical requests.
            Assert.Equal(Enumerable.Repeat("SetCAServerScheduleList(1001,0,,511,&)", 10), calls.Take(10));
            // The boolean true and ExtFwdDNDType.DNDExt both appear as 1 in the logged forwarding
            // request.
            Assert.Equal(new[] { "SetCAServerUserProfile(1001,&,512)", "SetSystemDataInfoWakeUp(1001,&,513)", "SetFwdDnd(1001,2,2002,1,1,,0,514)" }, calls.Skip(10));
        }

        #endregion

        #region replies and events

        [Fact]
        public void RepliesArriveThroughTheirHelpers()
        {
            // Two COS structures are placed back to back in memory, and the linked-list structure
            // then points at them with Count 2.
            IntPtr cos = Unmanaged(new StCOSSettingList { cosNo = 1, managerEnabled = true }, new StCOSSettingList { cosNo = 2, chatEnabled = true, CAICDGroupLogOutEnabled = true });
            Raise(ReplyKind, 601, ReplyType.GetCOSSettingList_Result, new StLinkedList { pInfo = cos, Count = 2 });
            List<COSSettingList> cosList = Reply<GetCOSSettingListResult>(601, ReplyType.GetCOSSettingList_Result).cosSettingList;
            Assert.Equal("1 True False False|2 False True True", string.Join("|", cosList.Select(c => c.cosNo + " " + c.managerEnabled + " " + c.chatEnabled + " " + c.CAICDGroupLogOutEnabled)));

            Raise(ReplyKind, 602, ReplyType.GetCOSSettingList_Result, new StLinkedList { pInfo = IntPtr.Zero, Count = 0 });
            // A null pointer with a count of zero gives an empty list rather than null.
            Assert.Empty(Reply<GetCOSSettingListResult>(602, ReplyType.GetCOSSettingList_Result).cosSettingList);

            Raise(ReplyKind, 603, ReplyType.GetPBXNumber_Result, new StPBXNumberList { pbxNumber = "81" });
            Assert.Equal("81", Reply<GetPBXNumberResult>(603, ReplyType.GetPBXNumber_Result).pbxNumber);

            Raise(ReplyKind, 604, ReplyType.GetCAServerLicenseList_Result, new StCAserverLicenseInfoList { enhancedFeatureAvailable = true });
            Assert.True(Reply<GetCAServerLicenseInfoListResult>(604, ReplyType.GetCAServerLicenseList_Result).enhancedFeatureAvailable);

            Raise(ReplyKind, 605, ReplyType.GetSystemDataInfoSxdpMaster_Result, new StSystemDataInfoSxdpMasterResult { SxdpMasterExtension = "1009", deviceNumber = 9 });
            GetSystemDataInfoSxdpMasterResult master = Reply<GetSystemDataInfoSxdpMasterResult>(605, ReplyType.GetSystemDataInfoSxdpMaster_Result);
            Assert.Equal("1009 9", master.SxdpMasterExtension + " " + master.deviceNumber);

            Raise(ReplyKind, 606, ReplyType.GetDeviceLocation_Result, new StGetDeviceLocationResult { locationID = 4 });
            Assert.Equal(4, Reply<GetDeviceLocationResult>(606, ReplyType.GetDeviceLocation_Result).locationID);

            IntPtr devices = Unmanaged(new StNetworkInterfaceDevice { deviceNumber = 10, locationID = 1, status = BOOL.False }, new StNetworkInterfaceDevice { deviceNumber = 11, locationID = 2, status = BOOL.True });
            Raise(ReplyKind, 607, ReplyType.GetNetworkInterfaceDeviceList_Result, new StGetNetworkInterfaceDeviceListResult { pNetworkInterfaceDevice = devices, nCount = 2 });
            List<NetworkInterfaceDevice> deviceList = Reply<GetNetworkInterfaceDeviceListResult>(607, ReplyType.GetNetworkInterfaceDeviceList_Result).listNetworkInterfaceDevice;
            Assert.Equal("10 1 True|11 2 False", string.Join("|", deviceList.Select(d => d.deviceNumber + " " + d.locationID + " " + d.status)));
        }

        [Fact]
        public void EventsArriveThroughTheirHelpers()
        {
            // Events carry no request ID, so 0 is passed and Event matches by type alone.
            Raise(EventKind, 0, EventType.ConfGroupStatus_Event, new StConfGroupStatusEvent { iGroupNo = 3, iStatus = 1 });
            ConfGroupStatusEvent status = Event<ConfGroupStatusEvent>(EventType.ConfGroupStatus_Event);
            Assert.Equal("3 1", status.GroupNo + " " + status.Status);

            Raise(EventKind, 0, EventType.ConfGroupFlowStatus_Event, new StConfGroupFlowStatusEvent { deviceNumber = "1001", confGroupNo = 2, callID = "77", flowStatus = 5 });
            ConfGroupFlowStatusEvent flow = Event<ConfGroupFlowStatusEvent>(EventType.ConfGroupFlowStatus_Event);
            Assert.Equal("1001 2 77 5", flow.deviceNumber + " " + flow.confGroupNo + " " + flow.callID + " " + flow.flowStatus);

            Raise(EventKind, 0, EventType.LocationStatus_Event, new StLocationStatusEvent { locationID = 6, status = 2 });
            LocationStatusEvent location = Event<LocationStatusEvent>(EventType.LocationStatus_Event);
            Assert.Equal("6 2", location.locationID + " " + location.status);
        }

        #endregion
    }
}

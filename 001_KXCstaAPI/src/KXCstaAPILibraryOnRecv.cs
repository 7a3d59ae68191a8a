/*
 * Routes what the CSTA layer hands back to per-type handlers. ReplyOnRecv switches on the reply
 * type and passes the request ID and the structure address on unread. EventOnRecv does the same
 * for event types, which come without a request ID. Any type without a case is dropped silently.
 */
using System;

namespace KXCstaAPI
{
    public partial class KXCstaAPILibrary
    {
        #region "コールバック関数"

        /// <summary>
        /// 同期応答受信時処理関数
        /// </summary>
        /// <param name="requestID">リクエストID</param>
        /// <param name="type">応答種別</param>
        /// <param name="Dat">応答情報構造体アドレス</param>
        private static void ReplyOnRecv(int requestID, ReplyType type, IntPtr Dat)
        {
            // Each case passes Dat on untouched and reading the structure behind it is left to the
            // matching handler, so a new reply type needs both a case here and a handler for its
            // layout.
            switch (type)
            {
                case ReplyType.GetCOSSettingList_Result:
                    OnGetCOSSettingResult(requestID, Dat);
                    break;
                case ReplyType.GetPBXNumber_Result:
                    OnGetPBXNumberResult(requestID, Dat);
                    break;
                case ReplyType.GetCAServerLicenseList_Result:
                    OnGetCAServerLicenseInfoResult(requestID, Dat);
                    break;
                case ReplyType.GetSystemDataInfoSxdpMaster_Result:
                    OnGetSystemInfoSxdpMasterResult(requestID, Dat);
                    break;
                case ReplyType.GetDeviceLocation_Result:
                    OnGetDeviceLocationResult(requestID, Dat);
                    break;
                case ReplyType.GetNetworkInterfaceDeviceList_Result:
                    OnGetNetworkInterfaceDeviceListResult(requestID, Dat);
                    break;
                // Reply types with no case end here, and nothing is done with their Dat.
                default:
                    break;
            }
        }

        /// <summary>
        /// イベント受信時処理関数
        /// </summary>
        /// <param name="type">イベント種別</param>
        /// <param name="Dat">イベント情報構造体アドレス</param>
        private static void EventOnRecv(EventType type, IntPtr Dat)
        {
            // Events are matched on type alone; there is no request ID to tie them to an earlier
            // call.
            switch (type)
            {
                case EventType.ConfGroupStatus_Event:
                    OnConfGroupStatusEvent(Dat);
                    break;
                case EventType.ConfGroupFlowStatus_Event:
                    OnConfGroupFlowStatusEvent(Dat);
                    break;
                case EventType.LocationStatus_Event:
                    OnLocationStatusEvent(Dat);
                    break;
                // Unhandled event types are ignored the same way.
                default:
                    break;
            }
        }

        #endregion
    }
}

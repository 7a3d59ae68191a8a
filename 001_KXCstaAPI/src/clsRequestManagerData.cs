using System.Collections.Generic;

namespace KXCstaAPI
{
    /// <summary>
    /// CA server login queue: one login in flight at a time, later ones are held
    /// until the login result of the one in flight arrives
    /// </summary>
    internal class clsRequestManagerData
    {
        #region "Login request"

        /// <summary>
        /// arguments of one CAServerLogin
        /// </summary>
        internal struct CACLoginStruct
        {
            public string OrgCallNumber;
            public string Password;
            public Aptitle Aptitle;
            public byte[] IpAddress;
            public int Port;
            public string VersionNo;
            public int SessionID;
            public int RequestID;
            public int AsscId;

            public CACLoginStruct(string orgCallNumber, string password, Aptitle aptitle, byte[] ipAddress, int port, string versionNo, int sessionID, int requestID, int asscId)
            {
                OrgCallNumber = orgCallNumber;
                Password = password;
                Aptitle = aptitle;
                IpAddress = ipAddress;
                Port = port;
                VersionNo = versionNo;
                SessionID = sessionID;
                RequestID = requestID;
                AsscId = asscId;
            }
        }

        #endregion

        #region "Member variables"

        private static readonly clsRequestManagerData m_instance = new clsRequestManagerData();
        private readonly object m_lock = new object();
        private readonly Queue<CACLoginStruct> m_heldLogins = new Queue<CACLoginStruct>();
        private bool m_loginInFlight;
        private int m_inFlightRequestID;

        #endregion

        public static clsRequestManagerData GetInstance
        {
            get { return m_instance; }
        }

        /// <summary>
        /// sends the login when none is in flight, else holds it
        /// </summary>
        public ErrorCode AddCACLoginRequest(CACLoginStruct req)
        {
            lock (m_lock)
            {
                if (m_loginInFlight)
                {
                    m_heldLogins.Enqueue(req);
                    return ErrorCode.CSTA_OK;
                }
                return Send(req);
            }
        }

        /// <summary>
        /// ends the login in flight when the result is its own
        /// </summary>
        public bool RemoveCACLoginRequest(int requestID)
        {
            lock (m_lock)
            {
                if (!m_loginInFlight || m_inFlightRequestID != requestID)
                {
                    return false;
                }
                m_loginInFlight = false;
                return true;
            }
        }

        /// <summary>
        /// sends the next held login; hands it back (true) only when its send fails
        /// </summary>
        public bool ProcessNextCACLoginRequest(ref CACLoginStruct data)
        {
            lock (m_lock)
            {
                if (m_loginInFlight || m_heldLogins.Count == 0)
                {
                    return false;
                }
                data = m_heldLogins.Dequeue();
                return Send(data) != ErrorCode.CSTA_OK;
            }
        }

        private ErrorCode Send(CACLoginStruct req)
        {
            ErrorCode ret = (ErrorCode)CSTA_APIAdapter.CAServerLogin(req.OrgCallNumber, req.Password, (int)req.Aptitle, req.IpAddress, req.Port, req.VersionNo, req.SessionID, req.RequestID, req.AsscId);
            if (ret == ErrorCode.CSTA_OK)
            {
                m_loginInFlight = true;
                m_inFlightRequestID = req.RequestID;
            }
            return ret;
        }
    }
}

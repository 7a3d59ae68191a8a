/*
 * Runs a peer-to-peer chat protocol between extensions. A ChatServer receives the packets, a
 * ChatParser encodes and decodes them, and a Dispatcher sends them and retransmits them until
 * answered. Sessions live in two tables guarded by mChatListObject: main PBX peers keyed by
 * extension, and CA server peers keyed by extension and server IP. Callers must initialize first,
 * then prepare a session per peer before sending to it. Incoming packets pass through
 * ServerSocketCallback into per-type handlers, and results reach the application only through
 * MessageRecieveEvent. Text typed before a connection exists waits in per-key queues until the
 * peer answers the connection request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Globalization;
using System.Net.NetworkInformation;

namespace TALVINIX.Shared.ChatEngine
{
    /// <summary>
    /// PrepareConnection, UnprepareConnection, SendMessage and SendTypingInfo return
    /// ChatControllerNotInitialised while mInitialize is false, and UserLogout then does nothing.
    /// Several locks are in play, so a maintainer adding one must check the nesting used by the
    /// existing handlers: mChatServerCallbackObject wraps all receive processing, and
    /// mConnectionCloseObject is always taken before mChatListObject. The Dispatcher receives this
    /// instance so it can call TimeOutCallback and StopTranmissionPacket.
    /// </summary>
    public class ChatController : IRetranmissionTimeOut
    {
        /// <summary>
        /// Kinds of notification handed to MessageRecieveEvent. TypingMessage and
        /// TypingMessageClear are never named directly in this class; they are produced by casting
        /// the incoming packet type in TypingMessageProcessing, so the order of those two members
        /// matters to that cast.
        /// </summary>
        public enum MessageType
        {
            StartChatSessionSuceed,
            FailStartChatSession,
            UserDoNotSupportOtherPBXChat,
            UserReachMaximumChatLimit,
            IncomingChatSession,
            IncomingMessage,
            MessageFailtoDeliver,
            UserLogout,
            UserCloseConnection,
            ConnectionIsNotInitialize,
            Unknown,
            TypingMessage,
            TypingMessageClear,
            ChatServerDisconnected,
            UserChatControllerShutDown,
            ReplyForPBXAccessCode,
            ConferencePortResponse
        }

        /// <summary>
        /// Result codes of the public calls. InternalPrepare starts from ReachMaximumChatLimit, so
        /// that value comes back exactly when a new key would exceed MaxChatSession.
        /// CAServerChatNotSupported is returned whenever a CA server table operation is attempted
        /// while CA support was switched off at initialization.
        /// </summary>
        public enum ChatControllerErrorCode
        {
            Suceed,
            ChatSessionExists,
            ChatSessionNotExists,
            ReachMaximumChatLimit,
            FailToStartChatController,
            FailStartChatSession,
            ChatControllerNotInitialised,
            CAServerChatNotSupported,
            Error,
            Unknown
        }
        
        #region Reply Message Delegate
        /// <summary>
        /// Reply message delegate.
        /// </summary>
        /// <param name="inMessageType"></param>
        /// <param name="inExtensionNumber"></param>
        /// <param name="inMessage"></param>
        /// <param name="inOtherServer"></param>
        public delegate void MessageRecieve(MessageType inMessageType, string inExtensionNumber, string inMessage, bool inOtherServer, string inExtensionName, string inIPAddress, int inServerPort);
        #endregion

        #region private Members

        //Application message version
        private const double CHAT_VERSION = 2.0;

        //Refrain for the number of chat connection
        private int mMaxChatSession = 4;

        //To identify CAServer Support or not
        private bool mCAServerSupport = false;

        //Local device IP address
        private string mLocalDeviceIP = string.Empty;

        //Initialization done or not
        private bool mInitialize = false;

        //Tcp and Udp port number
        private int mPortNumber = 42525;

        //Conference port number
        private int mConferencePort;

        //Ur own extension name 
        private string mOwnExtensionName = string.Empty;

        //Ur own extension number 
        private string mOwnExtensionNumber = string.Empty;

        //CA Server IP Address
        private string mServerIPAddress = string.Empty;

        //CA Server port number
        private int mServerPortNo = -1;

        //PBX access code
        private string mPBXAccessCode = string.Empty;

        //Retransmission time-out counter
        private int mRetranmisionLimit = 4;

        //Retransmission time-out Timer
        private int mRetranmisionTimer = 6;

        //Chat server
        private ChatServer mChatServer = null;

        //Dispatcher
        private Dispatcher mDispatcher = null;

        //Packet parser
        private ChatParser mParser = null;

        //lock object for active chat session hash table
        private object mChatListObject = new object();

        /// lock object for recieve callback function from ChatServer object
        private object mChatServerCallbackObject = new object();

        /// lock object for connection close processing
        private object mConnectionCloseObject = new object();

        private object mTimeOutcallbackObject = new object();

        /// <summary>
        /// Invariant compare culture info used to convert string
        /// to unicode encode for protocol parsing. If CultureInfo is
        /// not specified then in some of Indian culture start the parsing is
        /// not done correctly.
        /// </summary>
        private CultureInfo mCultureInfo = new CultureInfo("en-US", true);

        /// <summary>
        /// Chat connection session information object
        /// </summary>
        private class ChatConnectionSessionInfo
        {
            /// <summary>
            /// Peer's listening port, where packets for this session are addressed. It comes from
            /// the prepare call or from the port the peer advertises in its connection request or
            /// response, and it is returned as the port of a match by ValidChatExtensionCheck.
            /// </summary>
            public int mPortNumber = 0;

            /// <summary>
            /// Set once a ConnectionRequest has gone out for this session, so later SendMessage
            /// calls only queue text instead of sending another request. A timeout, refusal, close
            /// or ConnectionNotInitialize packet clears it again so the next text retries.
            /// </summary>
            public bool mConnectionInit = false;
            
            /// <summary>
            /// Set when a UserLogout event has been raised for this session, so repeated Logout
            /// packets from the same peer raise it only once. A new connection request from the
            /// peer or a connection response clears it.
            /// </summary>
            public bool mLogout = false;
            
            public bool mConnectionRequested = false;

            /// <summary>
            /// True when the peer reported a version below 2.0. Such sessions send plain Text
            /// without acknowledgement, get no typing notices, and are removed at once on unprepare
            /// instead of going through the close handshake.
            /// </summary>
            public bool mLegacyMode = false;

            /// <summary>
            /// Source port the peer's packets arrive from. Zero means not yet known, and
            /// ValidChatExtensionCheck then compares the listening port instead.
            /// ConnectionCloseProcessing resets it to 0, so a later reconnect can come from a
            /// different port.
            /// </summary>
            public int mSendingPortNumber = 0;

            /// <summary>
            /// Transaction ID of the last Text_V2 or close packet received from this peer, used to
            /// spot retransmitted duplicates. -1 means none yet, and an incoming connection request
            /// resets it so the first text of the new connection is not mistaken for a repeat.
            /// </summary>
            public int mLastRecieveTransactionID = -1;

            /// <summary>
            /// Transaction ID of the CloseConnection request this side sent.
            /// SendCloseConnectionRequest writes it through a ref argument, and an Acknowledgement
            /// that carries the same ID completes the close and removes the session.
            /// </summary>
            public int mCloseConnectionTransactionID = -1;
            
            /// <summary>
            /// Initial Connection flag. When this flag is set to true then connection is
            /// closed between both side and if there is any outgoing message then sent double
            /// not delivery event to user.
            /// </summary>
            public bool mInitialConnection = true;

            /// <summary>
            /// True for an entry of the main PBX table, false for one of the CA server table. When
            /// the entry is later found through mTotalList, this flag decides which table and which
            /// key form are used to look it up again.
            /// </summary>
            public bool mMainConnection = true;

            /// <summary>
            /// Peer's extension, also stored inside the key, kept here so entries reached through
            /// mTotalList can rebuild their table key.
            /// </summary>
            public string mExtensionNumber = string.Empty;
            
            /// <summary>
            /// Peer's address. Packets claiming this extension are accepted only from this address,
            /// and an empty value lets an incoming connection request take the entry over.
            /// </summary>
            public string mIPAddress = string.Empty;

            /// <summary>
            /// Server address the CA server key was built from; used to rebuild the key and copied
            /// into outgoing packets for this session.
            /// </summary>
            public string mServerIPAddress = string.Empty;
        }

        /// Connection session information table list
        private List<ChatConnectionSessionInfo> mTotalList = null;

        //List of active chat session. MainSPUConnection = PrimaryChat, NonMainSPUConnection = SecondaryChat
        private Dictionary<string, ChatConnectionSessionInfo> mActiveChat_MainPBX = null;

        //List of active chat session. MainSPUConnection = PrimaryChat, NonMainSPUConnection = SecondaryChat
        private Dictionary<string, ChatConnectionSessionInfo> mActiveChat_CAServerPBX = null;

        //List of mMainPBX pending message because of connection does not established
        private Dictionary<string, Queue<string>> mMainPBX_PendingMessage = null;

        //List of CAServer PBX pending message because of connection does not established
        private Dictionary<string, Queue<string>> mChatServerPBX_PendingMessage = null;

        //Logging Instance object
        private ILogging mLoggingInstance = null;

        /// <summary>
        /// CloseConnection packets whose retransmissions ran out, recorded by TimeOutCallback.
        /// StopTranmissionPacket removes a session only for a packet found here. The list itself is
        /// the lock object, and uninitialization empties it.
        /// </summary>
        private List<PacketInfo> mConnectionCloseTimeOutPacket = null;

        #endregion

        /// <summary>
        /// Gets the Extension of the Chat Controller.
        /// </summary>
        public string OwnExtensionName
        {
            get
            {
                return mOwnExtensionName;
            }
            set
            {
                // Null is stored as an empty string so the name can be copied into outgoing
                // messages without null checks.
                mOwnExtensionName = (value != null) ? value : string.Empty;
            }
        }

        ///<summary>
        ///Gets the maximum number of chat sessions
        ///</summary>
        public int MaxChatSession
        {
            get
            {
                return mMaxChatSession;
            }
        }

        ///<summary>
        ///Gets whether CAServer chat is supported
        ///</summary>
        public bool CAServerSupported
        {
            get
            {
                return mCAServerSupport;
            }
        }

        ///<summary>
        ///Gets the CAServer IP address
        ///</summary>
        public string CAServerIPAddress
        {
            get
            {
                return mServerIPAddress;
            }
        }

        ///<summary>
        ///Gets the Chat TCP and Udp port number
        ///</summary>
        public int ChatPortNumber
        {
            get
            {
                return mPortNumber;
            }
        }

        ///<summary>
        ///Gets the number of active chat session for a user
        ///</summary>
        public int ActiveChatSession
        {
            get
            {
                // Counts both tables together, the same total InternalPrepare and
                // ConnectionRequestProcessing compare with MaxChatSession.
                return mActiveChat_MainPBX.Count + mActiveChat_CAServerPBX.Count;
            }
        }

        ///<summary>
        ///Set the logging instance object
        ///</summary>
        public ILogging LoggingInstance
        {
            set
            {
                // The logger is passed on to the server, parser and dispatcher as well, so setting
                // it once covers the whole engine; the sub-objects are built in the constructor,
                // so setting it before initialization already reaches them.
                mLoggingInstance = value;
                if (mChatServer != null)
                {
                    mChatServer.LoggingInstance = value;
                }
                if (mParser != null)
                {
                    mParser.LoggingInstance = value;
                }
                if (mDispatcher != null)
                {
                    mDispatcher.LoggingInstance = value;
                }
            }
        }

        /// <summary>
        /// Set retransmission counter
        /// </summary>
        public int RetransmitionLimit
        {
            get
            {
                return mRetranmisionLimit;
            }
            set
            {
                // The limit is handed to the dispatcher only inside StartInitializeChatController,
                // so a change made after initialization takes effect at the next initialization.
                mRetranmisionLimit = value;
            }
        }

        /// <summary>
        /// Set retransmission timer
        /// </summary>
        public int RetransmitionTimer
        {
            get
            {
                return mRetranmisionTimer;
            }
            set
            {
                // Like the limit, the timer value reaches the dispatcher only when the controller
                // is initialized.
                mRetranmisionTimer = value;
            }
        }

        /// <summary>
        /// Set or retrieve PBX access code
        /// </summary>
        public string PBXAccessCode
        {
            get
            {
                return mPBXAccessCode;
            }
            set
            {
                // Null becomes an empty string, which GeneratePBXAccessCodeReply would otherwise
                // also substitute.
                mPBXAccessCode = (value != null) ? value : string.Empty;
            }
        }

        /// <summary>
        /// Message recieve event
        /// </summary>
        public event MessageRecieve MessageRecieveEvent;

        /// <summary>
        /// Constructor
        /// </summary>
        public ChatController()
        {
            // The server's receive and disconnect events are wired up here, once, so
            // reinitializing through InitializeChatController reuses the same subscriptions rather
            // than adding new ones.
            mChatServer = new ChatServer();
            mChatServer.SocketCallbackEvent += new ChatServer.SocketCallback(ServerSocketCallback);
            mChatServer.ChatServerDisconnectedEvent += new ChatServer.ChatServerDisconnected(ServerDisconnectedEvent);
            // The dispatcher is given this controller so it can call back into TimeOutCallback and
            // StopTranmissionPacket when retransmissions end.
            mDispatcher = new Dispatcher(this);
            mParser = new ChatParser();
            // All tables and lists are created empty here and only ever cleared afterwards, so the
            // instance never sees null collections during normal use.
            mActiveChat_MainPBX = new Dictionary<string, ChatConnectionSessionInfo>();
            mActiveChat_CAServerPBX = new Dictionary<string, ChatConnectionSessionInfo>();
            mMainPBX_PendingMessage = new Dictionary<string, Queue<string>>();
            mChatServerPBX_PendingMessage = new Dictionary<string, Queue<string>>();
            mTotalList = new List<ChatConnectionSessionInfo>();
            mConnectionCloseTimeOutPacket = new List<PacketInfo>();
        }

        /// <summary>
        /// Initialize Chat Controller
        /// </summary>
        /// <param name="inExtension"></param>
        /// <param name="inIPAddress"></param>
        /// <param name="inPortNumber"></param>
        /// <param name="inMaxChatConnection"></param>
        /// <param name="inCAServerSupport"></param>
        /// <param name="inOwnName"></param>
        /// <param name="inServerIPAddress"></param>
        /// <param name="inPBXAccessCode"></param>
        /// <param name="inServerPort"></param>
        /// <returns></returns>
        public ChatControllerErrorCode InitializeChatController(string inExtension, string inIPAddress, 
            ref int inPortNumber, int inMaxChatConnection, bool inCAServerSupport, string inOwnName,
            string inServerIPAddress, string inPBXAccessCode, int inServerPort)
        {
            if (mLoggingInstance != null)
            {
                StringBuilder sbLog = new StringBuilder();
                sbLog.AppendFormat(mCultureInfo, "[ChatEngine] F:ChatController::InitializeChatController M:Extension-{0} IP-{1} Port-{2} MaxChatConnection-{3} CAServerSupport-{4} OwnName-{5}", inExtension, inIPAddress, inPortNumber, inMaxChatConnection, inCAServerSupport, inOwnName);
                mLoggingInstance.Logging(LogLevel.DEBUG, sbLog.ToString());
            }
            // A second initialization first tears the running instance down with a
            // ChatControllerShutDown notice to known peers, not a Logout, and empties every table
            // before the new settings are stored.
            if (mInitialize)
            {
                UnInitializeChatController(false);
            }
            ChatControllerErrorCode tErrorCode = ChatControllerErrorCode.Suceed;
            // Settings must be stored before starting, because StartInitializeChatController reads
            // the local IP and own extension, and the dispatcher takes the retransmission values
            // from the fields.
            mOwnExtensionNumber = inExtension;
            mLocalDeviceIP = inIPAddress;
            mPortNumber = inPortNumber;
            mMaxChatSession = inMaxChatConnection;
            mOwnExtensionName = inOwnName;
            mCAServerSupport = inCAServerSupport;
            mServerIPAddress = inServerIPAddress;
            mPBXAccessCode = inPBXAccessCode;
            mServerPortNo = inServerPort;
            // inPortNumber is passed by ref and rewritten with the port the chat server actually
            // bound, or -1 when the server could not be set up, which reaches the caller through
            // its own ref argument.
            tErrorCode = StartInitializeChatController(ref inPortNumber);
            if (mLoggingInstance != null)
            {
                mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::InitializeChatController M:Port Number = " + inPortNumber.ToString());
            }
            return tErrorCode;
        }

        /// <summary>
        /// Initializes the Chat Controller.
        /// </summary>
        /// <returns>Error Code.</returns>
        /// <param name="inExtension">
        /// The Extension of the Chat Controller.
        /// </param>
        /// <param name="inIPAddress"></param>
        /// <param name="inPortNumber"></param>
        /// <param name="inMaxChatConnection"></param>
        /// <param name="inCAServerSupport"></param>
        /// <param name="inOwnName"></param>
        /// <param name="inServerIPAddress"></param>
        /// <param name="inPBXAccessCode"></param>
        /// <param name="inConferencePort"></param>
        /// <param name="inServerPort"></param>
        /// <returns></returns>
        public ChatControllerErrorCode InitializeChatController(string inExtension, string inIPAddress,
            ref int inPortNumber, int inMaxChatConnection, bool inCAServerSupport, string inOwnName,
            string inServerIPAddress, string inPBXAccessCode, int inConferencePort, int inServerPort)
        {
            // The conference port is set only through this overload. Without it the field stays 0,
            // and RequestForConferencePortProcessing answers peers with that value.
            mConferencePort = inConferencePort;
            mServerPortNo = inServerPort;
            // The remaining work is delegated to the shorter overload, which stores mServerPortNo
            // again from the same argument.
            return InitializeChatController(inExtension, inIPAddress, ref inPortNumber, inMaxChatConnection,
                   inCAServerSupport, inOwnName, inServerIPAddress, inPBXAccessCode, inServerPort);
        }
        
        /// <summary>
        /// Uninitialize Chat Controller
        /// </summary>
        /// <returns></returns>
        public ChatControllerErrorCode UnInitializeChatController()
        {
            // Public teardown sends Logout to every peer in mTotalList; internal restarts and
            // server loss use the private overload with false and send ChatControllerShutDown
            // instead.
            return UnInitializeChatController(true);
        }

        /// <summary>
        /// Uninitialize Chat Controller
        /// </summary>
        /// <param name="inNotifyLogout"></param>
        /// <returns></returns>
        private ChatControllerErrorCode UnInitializeChatController(bool inNotifyLogout)
        {
            if (mLoggingInstance != null)
            {
                mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::UnInitializeChatController M:Uninitialize Chat Control Start");
            }
            // Cleared first so the public send and prepare calls return
            // ChatControllerNotInitialised while teardown is still running.
            mInitialize = false;
            if (mLoggingInstance != null)
            {
                mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::UnInitializeChatController M:ConnectionClose Clear TimeOut Enter");
            }
            lock (mConnectionCloseTimeOutPacket)
            {
                // Close requests that already timed out are forgotten; a later
                // StopTranmissionPacket call for them finds nothing and removes no session.
                mConnectionCloseTimeOutPacket.Clear();
            }
            if (mLoggingInstance != null)
            {
                mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::UnInitializeChatController M:ConnectionClose Clear TimeOut Exit");
            }
            // Peers are told before the server and dispatcher stop, because the notices go out
            // through the dispatcher.
            if (inNotifyLogout)
            {
                NotifyAllLogout();
            }
            else
            {
                NotifyChatControllerStop();
            }
            if (mLoggingInstance != null)
            {
                mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::UnInitializeChatController M:Clear Total List enter");
            }
            lock (mTotalList)
            {
                // The list of peers ever connected is cleared only after the notices, so every one
                // of them receives the Logout or shutdown packet.
                mTotalList.Clear();
            }
            if (mLoggingInstance != null)
            {
                mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::UnInitializeChatController M:Clear Total List exit");
            }
            // The server stops before the dispatcher, so no new packets arrive while outgoing
            // state is being dropped.
            mChatServer.StopChatServer();
            mDispatcher.UnInitializeDispatcher();
            // Both session tables and every pending text queue are emptied under the session lock.
            // Queued texts are discarded without MessageFailtoDeliver events.
            lock (mChatListObject)
            {
                mActiveChat_MainPBX.Clear();
                mActiveChat_CAServerPBX.Clear();
                foreach (KeyValuePair<string, Queue<string>> tEntry in mMainPBX_PendingMessage)
                {
                    tEntry.Value.Clear();
                }
                mMainPBX_PendingMessage.Clear();
                foreach (KeyValuePair<string, Queue<string>> tEntry in mChatServerPBX_PendingMessage)
                {
                    tEntry.Value.Clear();
                }
                mChatServerPBX_PendingMessage.Clear();
            }
            if (mLoggingInstance != null)
            {
                mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::UnInitializeChatController M:Uninitialize Chat Control End");
            }
            // Teardown has no failure path and always reports Suceed.
            return ChatControllerErrorCode.Suceed;
        }

        /// <summary>
        /// Prepare chat connection. Incoming and outgoing request for an user should go through this functions
        /// </summary>
        /// <param name="inExtension"></param>
        /// <param name="inIPAddress"></param>
        /// <param name="inPortNumber"></param>
        /// <param name="inMainConnectionPBX"></param>
        /// <param name="inServerIPAddress"></param>
        /// <returns></returns>
        public ChatControllerErrorCode PrepareConnection(string inExtension, string inIPAddress, int inPortNumber, bool inMainConnectionPBX, string inServerIPAddress)
        {
            if (mLoggingInstance != null)
            {
                StringBuilder sbLog = new StringBuilder();
                sbLog.AppendFormat(mCultureInfo, "[ChatEngine] F:ChatController::PrepareConnection M:Extension-{0} IP-{1} Port-{2} MainConnectionPBX-{3} ServerIP-{4}", inExtension, inIPAddress, inPortNumber, inMainConnectionPBX, inServerIPAddress);
                mLoggingInstance.Logging(LogLevel.DEBUG, sbLog.ToString());
            }
            ChatControllerErrorCode tErrorCode = ChatControllerErrorCode.ChatControllerNotInitialised;
            // No session is registered while uninitialized; the error code then stays
            // ChatControllerNotInitialised.
            if (mInitialize)
            {
                // Only creates a not-yet-connected entry; no packet is sent here. The
                // ConnectionRequest goes out with the first SendMessage for this key.
                tErrorCode = InternalPrepare(inExtension, inIPAddress, inPortNumber, inMainConnectionPBX, inServerIPAddress);
                if (tErrorCode == ChatControllerErrorCode.Suceed)
                {
                    // The dispatcher learns about the session only when the entry was actually
                    // added, so a duplicate or over-limit prepare leaves the dispatcher untouched.
                    mDispatcher.PrepareConnection(inExtension, inMainConnectionPBX, inServerIPAddress);
                }
            }
            return tErrorCode;
        }

        /// <summary>
        /// Unprepare chat connection.
        /// </summary>
        /// <param name="inExtension"></param>
        /// <param name="inMainConnectionPBX"></param>
        /// <param name="inServerIPAddress"></param>
        /// <returns></returns>
        public ChatControllerErrorCode UnprepareConnection(string inExtension, bool inMainConnectionPBX, string inServerIPAddress)
        {
            if (mLoggingInstance != null)
            {
                StringBuilder sbLog = new StringBuilder();
                sbLog.AppendFormat(mCultureInfo, "[ChatEngine] F:ChatController::UnprepareConnection M:Extension-{0} MainConnectionPBX-{1} ServerIP-{2}", inExtension, inMainConnectionPBX, inServerIPAddress);
                mLoggingInstance.Logging(LogLevel.DEBUG, sbLog.ToString());
            }
            ChatControllerErrorCode tErrorCode = ChatControllerErrorCode.ChatControllerNotInitialised;
            if (mInitialize)
            {
                // Either starts the close handshake or removes the entry at once, depending on the
                // session state; see InternalUnPrepare.
                tErrorCode = InternalUnPrepare(inExtension, inMainConnectionPBX, inServerIPAddress);
            }
            return tErrorCode;
        }

        /// <summary>
        /// Send a ap chat message
        /// </summary>
        /// <param name="inExtensionNumber"></param>
        /// <param name="inMainConnection"></param>
        /// <param name="inMessage"></param>
        /// <param name="inServerIPAddress"></param>
        /// <returns></returns>
        public ChatControllerErrorCode SendMessage(string inExtensionNumber, bool inMainConnection, string inMessage, string inServerIPAddress)
        {
            if(mLoggingInstance != null)
            {
                StringBuilder sbLog = new StringBuilder();
                sbLog.AppendFormat(mCultureInfo, "[ChatEngine] F:ChatController::SendMessage M:Extension-{0} MainConnectionPBX-{1} Message-{2}", inExtensionNumber, inMainConnection, inMessage);
                mLoggingInstance.Logging(LogLevel.DEBUG, sbLog.ToString());
            }
            ChatControllerErrorCode tErrorCode = ChatControllerErrorCode.ChatControllerNotInitialised;
            if(mInitialize)
            {
                // Stays ChatSessionNotExists unless the key is found in the chosen table under the
                // lock.
                tErrorCode = ChatControllerErrorCode.ChatSessionNotExists;
                // Chat through the CA server table is refused outright when CA support was
                // disabled at initialization.
                if (!inMainConnection && !mCAServerSupport)
                {
                    tErrorCode = ChatControllerErrorCode.CAServerChatNotSupported;
                }
                else
                {
                    Dictionary<string, ChatConnectionSessionInfo> tChatList = null;
                    string tKeyValue = string.Empty;
                    if (inMainConnection)
                    {
                        tChatList = mActiveChat_MainPBX;
                        tKeyValue = inExtensionNumber;
                    }
                    else
                    {
                        tChatList = mActiveChat_CAServerPBX;
                        tKeyValue = inExtensionNumber + ";" + inServerIPAddress;
                    }
                    if (mLoggingInstance != null)
                    {
                        mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::SendMessage M:Chat List Enter");
                    }
                    // The whole send runs under the session lock, so the state flags and the
                    // pending queue change together with ConnectionRequestResponseProcessing,
                    // which drains that queue under the same lock.
                    lock (mChatListObject)
                    {
                        if (tChatList.ContainsKey(tKeyValue))
                        {
                            bool tLegacy = tChatList[tKeyValue].mLegacyMode;
                            tErrorCode = ChatControllerErrorCode.Suceed;
                            // The session is not connected yet, so the text cannot be sent; it is
                            // queued, and a connection request is sent first if none is
                            // outstanding.
                            if (tChatList[tKeyValue].mInitialConnection)
                            {
                                bool tSendConnection = true;
                                // Only the first text since the last reset sends a
                                // ConnectionRequest; mConnectionInit then stays true, so further
                                // texts only join the queue until a response, timeout or close
                                // arrives.
                                if (!tChatList[tKeyValue].mConnectionInit)
                                {
                                    tSendConnection = SendConnectionRequest(tChatList[tKeyValue].mIPAddress, tChatList[tKeyValue].mPortNumber,
                                                                            inExtensionNumber, inMainConnection, inServerIPAddress);
                                    tChatList[tKeyValue].mInitialConnection = tSendConnection;
                                    tChatList[tKeyValue].mConnectionInit = true;
                                }
                                if (tSendConnection)
                                {
                                    // Queued texts are sent in order when ConectionOk arrives, or
                                    // reported one by one as MessageFailtoDeliver if the request
                                    // times out or is refused.
                                    Dictionary<string, Queue<string>> tPendingMessageList = (inMainConnection) ? mMainPBX_PendingMessage : mChatServerPBX_PendingMessage;
                                    if (!tPendingMessageList.ContainsKey(tKeyValue))
                                    {
                                        tPendingMessageList.Add(tKeyValue, new Queue<string>());
                                    }

                                    tPendingMessageList[tKeyValue].Enqueue(inMessage);
                                }
                                else
                                {
                                    // The dispatcher did not accept the connection request, so the
                                    // text is not queued and the caller gets FailStartChatSession.
                                    tErrorCode = ChatControllerErrorCode.FailStartChatSession;
                                }
                            }
                            else
                            {
                                // Connected session: the text goes straight to the peer's
                                // listening port, with the stored sending port attached.
                                PacketInfo tInfo = new PacketInfo();
                                tInfo.mDestIPAddress = tChatList[tKeyValue].mIPAddress;
                                tInfo.mPortNumber = tChatList[tKeyValue].mPortNumber;
                                tInfo.mServerIPAddress = inServerIPAddress;
                                tInfo.mSendingPortNumber = tChatList[tKeyValue].mSendingPortNumber;
                                tInfo.mChatMessage = new ChatMessage();
                                tInfo.mChatMessage.mExtensionNumber = inExtensionNumber;
                                tInfo.mChatMessage.mExtensionName = mOwnExtensionName;
                                // Legacy peers get plain Text without a transaction ID, so nothing
                                // is retransmitted and no failure is ever reported for it.
                                if (tLegacy)
                                {
                                    tInfo.mChatMessage.mType = ChatPacketType.Text;
                                    tInfo.mChatMessage.mResponseNeeded = false;
                                }
                                else
                                {
                                    // Version 2 peers get Text_V2 with a fresh transaction ID from
                                    // the dispatcher and this side's server port; it expects an
                                    // Acknowledgement, and if none comes TimeOutCallback reports
                                    // the text as MessageFailtoDeliver.
                                    tInfo.mChatMessage.mType = ChatPacketType.Text_V2;
                                    tInfo.mChatMessage.mServerPortNo = mServerPortNo;
                                    tInfo.mChatMessage.mResponseNeeded = true;
                                    tInfo.mChatMessage.mTransactionID = mDispatcher.RequestTransactionID(inExtensionNumber, inMainConnection, inServerIPAddress);
                                }
                                tInfo.mChatMessage.mMessage = inMessage;
                                // A null encoding means the message could not be built; nothing is
                                // sent and the caller gets Error.
                                tInfo.mData = mParser.EncodeData(tInfo.mChatMessage);
                                if (tInfo.mData != null)
                                {
                                    mDispatcher.DispatchPacket(tInfo, false, inMainConnection);
                                }
                                else
                                {
                                    tErrorCode = ChatControllerErrorCode.Error;
                                }
                            }
                        }
                    }
                    if (mLoggingInstance != null)
                    {
                        mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::SendMessage M:Chat List Exit");
                    }
                }
            }
            return tErrorCode;
        }

        /// <summary>
        /// Send a typeing message
        /// </summary>
        /// <param name="inExtensionNumber"></param>
        /// <param name="inMainConnection"></param>
        /// <param name="inTyping"></param>
        /// <param name="inServerIPAddress"></param>
        /// <returns></returns>
        public ChatControllerErrorCode SendTypingInfo(string inExtensionNumber, bool inMainConnection, bool inTyping, string inServerIPAddress)
        {
            if (mLoggingInstance != null)
            {
                StringBuilder sbLog = new StringBuilder();
                sbLog.AppendFormat(mCultureInfo, "[ChatEngine] F:ChatController::SendMessage M:Extension-{0} MainConnectionPBX-{1} Typing-{2}", inExtensionNumber, inMainConnection, inTyping);
                mLoggingInstance.Logging(LogLevel.DEBUG, sbLog.ToString());
            }
            ChatControllerErrorCode tErrorCode = ChatControllerErrorCode.ChatControllerNotInitialised;
            if (mInitialize)
            {
                tErrorCode = ChatControllerErrorCode.ChatSessionNotExists;
                if (!inMainConnection && !mCAServerSupport)
                {
                    tErrorCode = ChatControllerErrorCode.CAServerChatNotSupported;
                }
                else
                {
                    Dictionary<string, ChatConnectionSessionInfo> tChatList = null;
                    string tKeyValue = string.Empty;
                    if (inMainConnection)
                    {
                        tChatList = mActiveChat_MainPBX;
                        tKeyValue = inExtensionNumber;
                    }
                    else
                    {
                        tChatList = mActiveChat_CAServerPBX;
                        tKeyValue = inExtensionNumber + ";" + inServerIPAddress;
                    }
                    if (mLoggingInstance != null)
                    {
                        mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::SendTypingInfo M:Chat List Enter");
                    }
                    lock (mChatListObject)
                    {
                        if (tChatList.ContainsKey(tKeyValue))
                        {
                            // Once the key exists the default becomes Error, since typing notices
                            // go only to connected version 2 sessions; legacy or not-yet-connected
                            // sessions get Error.
                            tErrorCode = ChatControllerErrorCode.Error;
                            if (!tChatList[tKeyValue].mInitialConnection)
                            {
                                bool tLegacyMode = tChatList[tKeyValue].mLegacyMode;
                                if (!tLegacyMode && !tChatList[tKeyValue].mInitialConnection)
                                {
                                    tErrorCode = ChatControllerErrorCode.Suceed;
                                    PacketInfo tInfo = new PacketInfo();
                                    tInfo.mDestIPAddress = tChatList[tKeyValue].mIPAddress;
                                    tInfo.mPortNumber = tChatList[tKeyValue].mPortNumber;
                                    tInfo.mServerIPAddress = tChatList[tKeyValue].mServerIPAddress;
                                    tInfo.mSendingPortNumber = tChatList[tKeyValue].mSendingPortNumber;
                                    tInfo.mChatMessage = new ChatMessage();
                                    tInfo.mChatMessage.mExtensionNumber = inExtensionNumber;
                                    // The flag picks between the two packet types, start and
                                    // clear, that the peer turns into TypingMessage and
                                    // TypingMessageClear events.
                                    if (inTyping)
                                    {
                                        tInfo.mChatMessage.mType = ChatPacketType.TypingMessage;
                                    }
                                    else
                                    {
                                        tInfo.mChatMessage.mType = ChatPacketType.TypingMessageClear;
                                    }
                                    tInfo.mData = mParser.EncodeData(tInfo.mChatMessage);
                                    if (tInfo.mData != null)
                                    {
                                        // Typing notices are dispatched in the same mode as
                                        // acknowledgements and other fire-and-forget packets, and
                                        // the encoding result is not reported back to the caller.
                                        mDispatcher.DispatchPacket(tInfo, true, inMainConnection);
                                    }
                                }
                            }
                        }
                    }
                    if (mLoggingInstance != null)
                    {
                        mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::SendTypingInfo M:Chat List Exit");
                    }
                }
            }
            return tErrorCode;
        }

        
        /// <summary>
        /// User logout
        /// </summary>
        /// <param name="inExtensionNumber"></param>
        /// <param name="inMainConnection"></param>
        public void UserLogout(string inExtensionNumber, bool inMainConnection, string inServerIPAddress)
        {
            // Nothing is sent or changed while the controller is not initialized.
            if (mInitialize)
            {
                Dictionary<string, ChatConnectionSessionInfo> tChatList = null;
                string tKeyValue = string.Empty;
                if (inMainConnection)
                {
                    tChatList = mActiveChat_MainPBX;
                    tKeyValue = inExtensionNumber;
                }
                else
                {
                    tChatList = mActiveChat_CAServerPBX;
                    tKeyValue = inExtensionNumber + ";" + inServerIPAddress;
                }
                if (mLoggingInstance != null)
                {
                    mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::UserLogout M:Enter");
                }

                // Takes mConnectionCloseObject before mChatListObject, the same order
                // ConnectionCloseProcessing uses when it takes these locks again on this thread.
                lock (mConnectionCloseObject)
                lock (mChatListObject)
                {
                    if (tChatList.ContainsKey(tKeyValue))
                {
                    if (mLoggingInstance != null)
                    {
                        StringBuilder sbLog = new StringBuilder();
                        sbLog.AppendFormat(mCultureInfo, "[ChatEngine] F:ChatController::UserLogout M:Exists and connection close! Chat List Contain  Extension-{0} MainConnectionPBX-{1} IPAddress-{2}", inExtensionNumber, inMainConnection, inServerIPAddress);
                        mLoggingInstance.Logging(LogLevel.DEBUG, sbLog.ToString());
                    }

                    // Builds a Logout message as if the peer had sent it and runs it through
                    // ConnectionCloseProcessing. This reuses the incoming-close path to reset the
                    // session, drop its pending texts and raise UserLogout at most once. The
                    // transaction ID -1 leaves the stored last-received ID unchanged.
                    ChatMessage tMessage = new ChatMessage();
                    tMessage.mExtensionNumber = inExtensionNumber;
                    tMessage.mMessage = string.Empty;
                    tMessage.mOtherPBX = !inMainConnection;
                    tMessage.mPortNumber = tChatList[tKeyValue].mPortNumber;
                    tMessage.mResponseNeeded = false;
                    tMessage.mTransactionID = -1;
                    tMessage.mType = ChatPacketType.Logout;
                    // The stored sending port lets ValidChatExtensionCheck match the session; if
                    // that port is still 0, the Logout type makes it accept any listening port.
                    ConnectionCloseProcessing(tChatList[tKeyValue].mIPAddress, tChatList[tKeyValue].mSendingPortNumber,
                        tMessage);
                    }
                }
                if (mLoggingInstance != null)
                {
                    mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::UserLogout M:Exit");
                }
            }
        }

        /// <summary>
        /// Request PBX access code
        /// </summary>
        /// <param name="inExtensionNumber"></param>
        /// <param name="inServerIPaddress"></param>
        /// <returns></returns>
        public ChatControllerErrorCode RequestPBXAccessCode(string inExtensionNumber, string inServerIPaddress)
        {
            ChatControllerErrorCode tError = ChatControllerErrorCode.ChatSessionNotExists;
            // Only CA server sessions can ask for an access code; without CA support the call
            // fails before any lookup. This method does not check mInitialize.
            if (mCAServerSupport)
            {
                // The key uses the same extension;server form as the rest of the CA server table.
                string tKeyValue = inExtensionNumber + ";" + inServerIPaddress;

                lock (mChatListObject)
                {
                    if (mActiveChat_CAServerPBX.ContainsKey(tKeyValue))
                    {
                        tError = ChatControllerErrorCode.Suceed;
                        PacketInfo tInfo = new PacketInfo();
                        tInfo.mDestIPAddress = mActiveChat_CAServerPBX[tKeyValue].mIPAddress;
                        tInfo.mPortNumber = mActiveChat_CAServerPBX[tKeyValue].mPortNumber;
                        tInfo.mServerIPAddress = mActiveChat_CAServerPBX[tKeyValue].mServerIPAddress;
                        tInfo.mSendingPortNumber = mActiveChat_CAServerPBX[tKeyValue].mSendingPortNumber;
                        tInfo.mChatMessage = new ChatMessage();
                        tInfo.mChatMessage.mExtensionNumber = inExtensionNumber;
                        tInfo.mChatMessage.mType = ChatPacketType.RequestForPBXAccessCode;
                        tInfo.mData = mParser.EncodeData(tInfo.mChatMessage);
                        // The reply comes back later as a ReplyForPBXAccessCode packet and is
                        // raised as the ReplyForPBXAccessCode event with the code as message text.
                        mDispatcher.DispatchPacket(tInfo, true, false);
                    }
                }
            }
            else
            {
                tError = ChatControllerErrorCode.CAServerChatNotSupported;
            }
            return tError;
        }

        #region Internal Instance

        /// <summary>
        /// Send connection request to server
        /// </summary>
        /// <param name="inIPAddress"></param>
        /// <param name="inPortNumber"></param>
        /// <param name="inExtensionNumber"></param>
        /// <param name="inMainConnection"></param>
        /// <param name="inServerIPAddress"></param>
        /// <returns></returns>
        private bool SendConnectionRequest(string inIPAddress, int inPortNumber, string inExtensionNumber, bool inMainConnection, string inServerIPAddress)
        {
            if (mLoggingInstance != null)
            {
                StringBuilder sbLog = new StringBuilder();
                sbLog.AppendFormat(mCultureInfo, "[ChatEngine] F:ChatController::SendConnectionRequest M:IP-{0} PortNo-{1} Extension-{2} MainConnectionPBX-{3} ServerIP-{4}", inIPAddress, inPortNumber, inExtensionNumber, inMainConnection, inServerIPAddress);
                mLoggingInstance.Logging(LogLevel.DEBUG, sbLog.ToString());
            }
            // The result is whatever DispatchPacket reports. The request carries this side's
            // version, own name, CA server address and server port, so the peer can decide on
            // legacy mode and build its key.
            PacketInfo tInfo = new PacketInfo();
            tInfo.mDestIPAddress = inIPAddress;
            tInfo.mPortNumber = inPortNumber;
            tInfo.mServerIPAddress = inServerIPAddress;
            tInfo.mChatMessage = new ChatMessage();
            tInfo.mChatMessage.mOtherPBX = !inMainConnection;
            tInfo.mChatMessage.mExtensionName = mOwnExtensionName;
            tInfo.mChatMessage.mExtensionNumber = inExtensionNumber;
            // A response is required, so an unanswered request ends in TimeOutCallback as
            // FailStartChatSession and the queued texts fail with it.
            tInfo.mChatMessage.mResponseNeeded = true;
            tInfo.mChatMessage.mType = ChatPacketType.ConnectionRequest;
            tInfo.mChatMessage.mVersion = CHAT_VERSION;
            tInfo.mChatMessage.mServerIPAddress = mServerIPAddress;
            tInfo.mChatMessage.mServerPortNo = mServerPortNo;
            tInfo.mData = mParser.EncodeData(tInfo.mChatMessage);
            return mDispatcher.DispatchPacket(tInfo, false, inMainConnection);
        }

        /// <summary>
        /// Send connection close request to the CAServer
        /// </summary>
        /// <param name="inIPAddress"></param>
        /// <param name="inPortNumber"></param>
        /// <param name="inExtensionNumber"></param>
        /// <param name="inMainConnection"></param>
        /// <param name="inServerIPAddress"></param>
        /// <param name="inTransactionID"></param>
        /// <returns></returns>
        private bool SendCloseConnectionRequest(string inIPAddress, int inPortNumber, string inExtensionNumber, bool inMainConnection, string inServerIPAddress, ref int inTransactionID)
        {
            if (mLoggingInstance != null)
            {
                StringBuilder sbLog = new StringBuilder();
                sbLog.AppendFormat(mCultureInfo, "[ChatEngine] F:ChatController::SendCloseConnectionRequest M:IP-{0} PortNo-{1} Extension-{2} MainConnectionPBX-{3} ID-{4}", inIPAddress, inPortNumber, inExtensionNumber, inMainConnection, inTransactionID);
                mLoggingInstance.Logging(LogLevel.DEBUG, sbLog.ToString());
            }
            PacketInfo tInfo = new PacketInfo();
            tInfo.mDestIPAddress = inIPAddress;
            tInfo.mPortNumber = inPortNumber;
            tInfo.mServerIPAddress = inServerIPAddress;
            tInfo.mChatMessage = new ChatMessage();
            tInfo.mChatMessage.mExtensionNumber = inExtensionNumber;
            tInfo.mChatMessage.mResponseNeeded = true;
            tInfo.mChatMessage.mType = ChatPacketType.CloseConnection;
            tInfo.mChatMessage.mOtherPBX = !inMainConnection;
            // The dispatcher hands out the ID, and it is written back through the ref parameter.
            // InternalUnPrepare points that parameter at the session's
            // mCloseConnectionTransactionID so AcknowledgementProcessing can recognise the
            // matching acknowledgement.
            tInfo.mChatMessage.mTransactionID = mDispatcher.RequestTransactionID(inExtensionNumber, inMainConnection, inServerIPAddress);
            inTransactionID = tInfo.mChatMessage.mTransactionID;
            tInfo.mData = mParser.EncodeData(tInfo.mChatMessage);
            return mDispatcher.DispatchPacket(tInfo, false, inMainConnection);
        }

        /// <summary>
        /// Send conference port request
        /// </summary>
        /// <param name="inIPAddress"></param>
        /// <param name="inPortNumber"></param>
        /// <param name="inExtensionNumber"></param>
        /// <param name="inMainConnection"></param>
        /// <param name="inServerIPAddress"></param>
        /// <returns></returns>
        public bool SendConferencePortRequest(string inIPAddress, int inPortNumber, string inExtensionNumber, bool inMainConnection, string inServerIPAddress)
        {
            if (mLoggingInstance != null)
            {
                StringBuilder sbLog = new StringBuilder();
                sbLog.AppendFormat(mCultureInfo, "[ChatEngine] F:ChatController::SendConferencePortRequest M:IP-{0} PortNo-{1} Extension-{2} MainConnectionPBX-{3} ServerIP-{4}", inIPAddress, inPortNumber, inExtensionNumber, inMainConnection, inServerIPAddress);
                mLoggingInstance.Logging(LogLevel.DEBUG, sbLog.ToString());
            }
            PacketInfo tInfo = new PacketInfo();
            tInfo.mDestIPAddress = inIPAddress;
            tInfo.mPortNumber = inPortNumber;
            tInfo.mServerIPAddress = inServerIPAddress;
            tInfo.mChatMessage = new ChatMessage();
            tInfo.mChatMessage.mOtherPBX = !inMainConnection;
            tInfo.mChatMessage.mExtensionName = mOwnExtensionName;
            tInfo.mChatMessage.mExtensionNumber = inExtensionNumber;
            // No response is tracked for this request; the peer's answer arrives as a separate
            // ConferencePortResponse packet and is raised as an event without any session check.
            tInfo.mChatMessage.mResponseNeeded = false;
            tInfo.mChatMessage.mType = ChatPacketType.ConferencePortRequest;
            tInfo.mChatMessage.mVersion = CHAT_VERSION;
            tInfo.mChatMessage.mServerIPAddress = mServerIPAddress;
            tInfo.mData = mParser.EncodeData(tInfo.mChatMessage);
            return mDispatcher.DispatchPacket(tInfo, true, inMainConnection);
        }

        /// <summary>
        /// Get destination information
        /// </summary>
        /// <param name="inExtensionNumber"></param>
        /// <param name="inMainConnection"></param>
        /// <param name="inServerIPAddress"></param>
        /// <param name="inDestIPAddress"></param>
        /// <param name="inDestPortNumber"></param>
        /// <returns></returns>
        public bool GetDestinationInfo(string inExtensionNumber, bool inMainConnection, string inServerIPAddress, ref string inDestIPAddress, ref int inDestPortNumber)
        {
            if (mLoggingInstance != null)
            {
                StringBuilder sbLog = new StringBuilder();
                sbLog.AppendFormat(mCultureInfo, "[ChatEngine] F:ChatController::GetDestinationInfo M:Ext-{0} MainConnection-{1} ServerIPAddress-{2}", inExtensionNumber, inMainConnection, inServerIPAddress);
                mLoggingInstance.Logging(LogLevel.DEBUG, sbLog.ToString());
            }
            // The main table is searched first by the bare extension, then the CA server table by
            // the composite key, so if both hold an entry the main one wins. With no match the ref
            // arguments are left untouched and false is returned.
            if (mActiveChat_MainPBX != null)
            {
                Dictionary<string, ChatConnectionSessionInfo> tList = mActiveChat_MainPBX;
                string tKeyValue = inExtensionNumber;
                // Each table is searched under its own lock scope; the lock is released between
                // the two lookups.
                lock (mChatListObject)
                {
                    if (tList.ContainsKey(tKeyValue))
                    {
                        inDestIPAddress = tList[tKeyValue].mIPAddress;
                        inDestPortNumber = tList[tKeyValue].mPortNumber;
                        return true;
                    }
                }
            }
            if (mActiveChat_CAServerPBX != null)
            {
                Dictionary<string, ChatConnectionSessionInfo> tList = mActiveChat_CAServerPBX;
                string tKeyValue = inExtensionNumber + ";" + inServerIPAddress;
                lock (mChatListObject)
                {
                    if (tList.ContainsKey(tKeyValue))
                    {
                        inDestIPAddress = tList[tKeyValue].mIPAddress;
                        inDestPortNumber = tList[tKeyValue].mPortNumber;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// TimeOut callback function from dispatcher object
        /// </summary>
        /// <param name="inPacket"></param>
        /// <returns></returns>
        public bool TimeOutCallback(PacketInfo inPacket)
        {
            if (mLoggingInstance != null)
            {
                StringBuilder sbLog = new StringBuilder();
                sbLog.AppendFormat(mCultureInfo,"[ChatEngine] F:ChatController::TimeOutCallback M:IP-{0} PortNo-{1} Extension-{2} MessageType-{3} Message-{4} OtherPBX-{5}", inPacket.mDestIPAddress, inPacket.mPortNumber, inPacket.mChatMessage.mExtensionNumber, inPacket.mChatMessage.mType, inPacket.mChatMessage.mMessage, inPacket.mChatMessage.mOtherPBX);
                mLoggingInstance.Logging(LogLevel.DEBUG, sbLog.ToString());
            }
            // Returns false for timed-out connection and close requests and true for every other
            // type. Every type except CloseConnection also produces an event for the registered
            // client.
            bool tResult = true;
            MessageType tMessageType = MessageType.MessageFailtoDeliver;
            string tExtensionNumber = inPacket.mChatMessage.mExtensionNumber;
            // mOtherPBX on the packet selects the table: false means the main PBX table keyed by
            // extension, true means the CA server table keyed with the packet's server IP.
            bool tMainConnection = !inPacket.mChatMessage.mOtherPBX;
            Dictionary<string, ChatConnectionSessionInfo> tChatList;
            string tKeyValue;
            if (tMainConnection)
            {
                tChatList = mActiveChat_MainPBX;
                tKeyValue = tExtensionNumber;
            }
            else
            {
                tChatList = mActiveChat_CAServerPBX;
                tKeyValue = tExtensionNumber + ";" + inPacket.mServerIPAddress;
            }
            // A connection request got no answer, so the session is reset to not connected and its
            // queued texts are given up.
            if (inPacket.mChatMessage.mType == ChatPacketType.ConnectionRequest)
            {
                tResult = false;
                tMessageType = MessageType.FailStartChatSession;
                // Outgoing packets still queued in the dispatcher for this peer are dropped first.
                mDispatcher.ClearAllQueueOutgoingPacket(tExtensionNumber, tMainConnection, true, inPacket.mServerIPAddress);
                if (mLoggingInstance != null)
                {
                    mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::TimeOutCallback M:Chat List Enter");
                }
                lock (mChatListObject)
                {
                    if (tChatList.ContainsKey(tKeyValue))
                    {
                        Dictionary<string, Queue<string>> tPendingMessageList = (tMainConnection) ? mMainPBX_PendingMessage : mChatServerPBX_PendingMessage;
                        if (tPendingMessageList.ContainsKey(tKeyValue))
                        {
                            // Each queued text is reported as MessageFailtoDeliver before the
                            // queue is removed, so the client learns about every text the user
                            // typed while connecting.
                            TimeoutMessageSent(tKeyValue, tExtensionNumber, tPendingMessageList, !tMainConnection, inPacket.mServerIPAddress);
                            tPendingMessageList.Remove(tKeyValue);
                        }
                        // Resetting both flags makes the next SendMessage send a fresh
                        // ConnectionRequest instead of only queueing.
                        tChatList[tKeyValue].mInitialConnection = true;
                        tChatList[tKeyValue].mConnectionInit = false;
                    }
                }
                if (mLoggingInstance != null)
                {
                    mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::TimeOutCallback M:Chat List Exit");
                }
            }
            else if (inPacket.mChatMessage.mType == ChatPacketType.CloseConnection)
            {
                // A close request that got no acknowledgement is only recorded here;
                // StopTranmissionPacket removes the session later when the dispatcher hands the
                // same packet back.
                tResult = false;
                if (mLoggingInstance != null)
                {
                    mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::TimeOutCallback M:ConnectionClose Add Enter");
                }
                lock (mConnectionCloseTimeOutPacket)
                {
                    mConnectionCloseTimeOutPacket.Add(inPacket);
                }
                if (mLoggingInstance != null)
                {
                    mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::TimeOutCallback M:ConnectionClose Add Exit");
                }
            }
            // For a timed-out connection request the event is FailStartChatSession; for anything
            // else it is MessageFailtoDeliver carrying the packet's own text, so an unacknowledged
            // Text_V2 saying "hi" is reported with "hi".
            if (inPacket.mChatMessage.mType != ChatPacketType.CloseConnection)
            {
                NotifyRegisterClient(tMessageType, tExtensionNumber, inPacket.mChatMessage.mMessage, !tMainConnection, inPacket.mChatMessage.mExtensionName, inPacket.mServerIPAddress);
            }
            return tResult;
        }

        /// <summary>
        /// Stop tranmission packet
        /// </summary>
        /// <param name="tInfo"></param>
        public void StopTranmissionPacket(PacketInfo tInfo)
        {
            if (mLoggingInstance != null)
            {
                mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::StopTranmissionPacket M:Enter");
            }
            // Runs under the list's own lock so it cannot interleave with TimeOutCallback adding
            // to the list or uninitialization clearing it.
            lock (mConnectionCloseTimeOutPacket)
            {
                if (mLoggingInstance != null)
                {
                    StringBuilder sbLog = new StringBuilder();
                    sbLog.AppendFormat(mCultureInfo, "[ChatEngine] F:ChatController::StopTranmissionPacket M:Extension-{0} Other PBX-{1} PacketType-{2}", tInfo.mChatMessage.mExtensionNumber, tInfo.mChatMessage.mOtherPBX, tInfo.mChatMessage.mType);
                    mLoggingInstance.Logging(LogLevel.DEBUG, sbLog.ToString());
                }
                // Only packets TimeOutCallback recorded as timed-out close requests cause a
                // removal; any other packet passed in is ignored.
                if (mConnectionCloseTimeOutPacket.Contains(tInfo))
                {
                    if (mLoggingInstance != null)
                    {
                        mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::StopTranmissionPacket M:Packet Match and Remove Connection");
                    }
                    // The packet's mOtherPBX flag is inverted to pick the table, the same mapping
                    // TimeOutCallback uses.
                    RemoveConnection(tInfo.mChatMessage.mExtensionNumber, !tInfo.mChatMessage.mOtherPBX, tInfo.mServerIPAddress);
                    mConnectionCloseTimeOutPacket.Remove(tInfo);
                }
            }
            if (mLoggingInstance != null)
            {
                mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::StopTranmissionPacket M:Exit");
            }
        }

        #region Initialize and Uninitialize Functions

        /// <summary>
        /// Start internal functions for initializing chat controller
        /// </summary>
        ///<param name="inPortNumber"></param>
        private ChatControllerErrorCode StartInitializeChatController(ref int inPortNumber)
        { 
            // Stays FailToStartChatController unless the server, its start and the dispatcher all
            // succeed.
            ChatControllerErrorCode tResult = ChatControllerErrorCode.FailToStartChatController;
            try
            {
                // A malformed local address raises FormatException, caught below, and the result
                // becomes Error.
                System.Net.IPAddress tIPAddress = System.Net.IPAddress.Parse(mLocalDeviceIP);
                inPortNumber = mChatServer.InitializeChatServer(tIPAddress, inPortNumber);
                // -1 from the server means it could not be set up; the server is then not started
                // and the result stays FailToStartChatController.
                if (inPortNumber != -1)
                {
                    ChatServer.ChatServerErrorMessage tErrorCode = mChatServer.StartChatServer();
                    if (tErrorCode == ChatServer.ChatServerErrorMessage.Suceed)
                    {
                        // This is where the retransmission limit and timer reach the dispatcher.
                        bool tDispatcherInitialized = mDispatcher.InitializeDispatcher(tIPAddress, mRetranmisionLimit, mRetranmisionTimer);
                        if (tDispatcherInitialized == true)
                        {
                            tResult = ChatControllerErrorCode.Suceed;
                            // Only a fully started engine sets mInitialize, which unlocks the
                            // public calls.
                            mInitialize = true;
                        }
                        else
                        {
                            // The server that was already started is torn down again, so a failed
                            // dispatcher leaves nothing running.
                            UnInitializeChatController(false);
                        }
                    }
                }
                // Port and parser fields are updated even on failure, so ChatPortNumber reports -1
                // after the server could not be set up.
                mPortNumber = inPortNumber;
                mParser.ExtensionNumber = mOwnExtensionNumber;
                mParser.PortNumber = mPortNumber;
            }
            catch (FormatException tException)
            {
                tResult = ChatControllerErrorCode.Error;
                if (mLoggingInstance != null)
                {
                    mLoggingInstance.Logging(LogLevel.WARN, "[ChatEngine] F:ChatController::StartInitializeChatController M:Format Exception - " + tException.Message);
                }
            }
            return tResult;
        }

        /// <summary>
        /// Messages are recieved by the chat server
        /// </summary>
        /// <param name="inIPAddress"></param>
        /// <param name="inPortNumber"></param>
        /// <param name="inData"></param>
        /// <param name="inLen"></param>
        private void ServerSocketCallback(string inIPAddress,int inPortNumber,byte[] inData,int inLen)
        {
            // Every received packet is handled under this one lock, so handlers run one at a time
            // and never race each other over session state.
            lock (mChatServerCallbackObject)
            {
                if (mLoggingInstance != null)
                {
                    mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::ServerSocketCallback");
                }
                ChatMessage tMessage = mParser.DecodeData(inData, inLen);
                // The source port is recorded on the decoded message; ConnectionRequestProcessing
                // stores it as the session's sending port.
                tMessage.mSendingPortNumber = inPortNumber;
                if (mLoggingInstance != null)
                {
                    StringBuilder sbLog = new StringBuilder();
                    sbLog.AppendFormat(mCultureInfo, "[ChatEngine] F:ChatController::ServerSocketCallback M:IP-{0} PortNumber-{1} Ext-{2} Version-{3} Type-{4} Message-{5}", inIPAddress, inPortNumber, tMessage.mExtensionNumber, tMessage.mVersion, tMessage.mType, tMessage.mMessage);
                    mLoggingInstance.Logging(LogLevel.DEBUG, sbLog.ToString());
                }
                // Packets the parser could not decode are dropped without a reply or event.
                if (tMessage.mType != ChatPacketType.NotValidFormat)
                {
                    switch (tMessage.mType)
                    {

                        case ChatPacketType.ConnectionRequest:
                            ConnectionRequestProcessing(inIPAddress, inPortNumber, tMessage);
                            break;
                        // Both refusals and ConectionOk go through the same response handler,
                        // which tells them apart by type.
                        case ChatPacketType.ExistMaxChatSession:
                        case ChatPacketType.NotSupportedOtherServerChat:
                            ConnectionRequestResponseProcessing(inIPAddress, inPortNumber, tMessage);
                            break;
                        case ChatPacketType.ConectionOk:
                            ConnectionRequestResponseProcessing(inIPAddress, inPortNumber, tMessage);
                            break;
                        case ChatPacketType.Text:
                            TextProcessing(inIPAddress, inPortNumber, tMessage);
                            break;
                        case ChatPacketType.Text_V2:
                            TextV2Processing(inIPAddress, inPortNumber, tMessage);
                            break;
                        case ChatPacketType.Acknowledgement:
                            AcknowledgementProcessing(inIPAddress, inPortNumber, tMessage);
                            break;
                        case ChatPacketType.UnknownError:
                            UnKnownErrorProcessing(inIPAddress, inPortNumber, tMessage);
                            break;
                        // Logout, CloseConnection and ChatControllerShutDown share one handler; it
                        // acknowledges only CloseConnection and raises a different event for each.
                        case ChatPacketType.Logout:
                        case ChatPacketType.CloseConnection:
                        case ChatPacketType.ChatControllerShutDown:
                            ConnectionCloseProcessing(inIPAddress, inPortNumber, tMessage);
                            break;
                        case ChatPacketType.ConnectionNotInitialize:
                            ConnectionNotInitialize(inIPAddress, inPortNumber, tMessage);
                            break;
                        case ChatPacketType.TypingMessage:
                            TypingMessageProcessing(inIPAddress, inPortNumber, tMessage);
                            break;
                        case ChatPacketType.TypingMessageClear:
                            TypingMessageProcessing(inIPAddress, inPortNumber, tMessage);
                            break;
                        case ChatPacketType.ReplyForPBXAccessCode:
                            ReplyForPBXAccessCodeProcessing(inIPAddress, inPortNumber, tMessage);
                            break;
                        case ChatPacketType.RequestForPBXAccessCode:
                            RequestPBXAccessCodeProcessing(inIPAddress, inPortNumber, tMessage);
                            break;
                        case ChatPacketType.ConferencePortRequest:
                            RequestForConferencePortProcessing(inIPAddress, inPortNumber, tMessage);
                            break;
                        case ChatPacketType.ConferencePortResponse:
                            ResponseForConferencePortProcessing(inIPAddress, inPortNumber, tMessage);
                            break;
                        // Unhandled packet types are ignored.
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Notify Server disconnect event
        /// </summary>
        private void ServerDisconnectedEvent()
        {
            if (mLoggingInstance != null)
            {
                mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::ServerDisconnectedEvent Recieve Enter");
            }
            // Only an initialized controller reacts. It tears itself down with a shutdown notice
            // to peers and then raises ChatServerDisconnected with empty fields, so the client
            // must initialize again before chatting.
            if (mInitialize)
            {
                UnInitializeChatController(false);
                NotifyRegisterClient(ChatController.MessageType.ChatServerDisconnected, string.Empty, string.Empty, false, string.Empty, string.Empty);
            }
            if (mLoggingInstance != null)
            {
                mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::ServerDisconnectedEvent Recieve Exit");
            }
        }

        /// <summary>
        /// Check the extension and iP address
        /// </summary>
        /// <param name="inExtension"></param>
        /// <param name="inIPAddress"></param>
        /// <param name="inPortNumber"></param>
        /// <param name="inMainConnectionPBX"></param>
        /// <param name="inServerIPAddress"></param>
        /// <returns></returns>
        private ChatControllerErrorCode InternalPrepare(string inExtension, string inIPAddress, int inPortNumber, bool inMainConnectionPBX, string inServerIPAddress)
        {
            // Starts as ReachMaximumChatLimit, so falling through the capacity check returns that
            // code without extra assignments.
            ChatControllerErrorCode tErrorCode = ChatControllerErrorCode.ReachMaximumChatLimit;
            bool tResult = true;
            // A CA server session cannot be prepared without CA support; no table is touched.
            if (!inMainConnectionPBX && !mCAServerSupport)
            {
                tResult = false;
                tErrorCode = ChatControllerErrorCode.CAServerChatNotSupported;
            }

            if (tResult)
            {
                Dictionary<string, ChatConnectionSessionInfo> tChatList = null;
                string tKeyValue = string.Empty;
                if (inMainConnectionPBX)
                {
                    tChatList = mActiveChat_MainPBX;
                    tKeyValue = inExtension;
                }
                else
                {
                    tChatList = mActiveChat_CAServerPBX;
                    tKeyValue = inExtension + ";" + inServerIPAddress;
                }
                if (mLoggingInstance != null)
                {
                    mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::InternalPrepare M:Chat List Enter");
                }
                lock (mChatListObject)
                {

                    // Capacity counts both tables together. With MaxChatSession 4 and three main
                    // plus one CA session, a fifth prepare fails with ReachMaximumChatLimit. An
                    // existing key returns ChatSessionExists whatever the capacity.
                    if (!tChatList.ContainsKey(tKeyValue))
                    {
                        int tTotalChatConnection = mActiveChat_MainPBX.Count + mActiveChat_CAServerPBX.Count;
                        if (tTotalChatConnection < this.MaxChatSession)
                        {
                            // The entry starts as not connected: no request sent,
                            // mInitialConnection true, sending port 0, so the first SendMessage
                            // triggers the connection request.
                            ChatConnectionSessionInfo tInfo = new ChatConnectionSessionInfo();
                            tInfo.mExtensionNumber = inExtension;
                            tInfo.mIPAddress = inIPAddress;
                            tInfo.mPortNumber = inPortNumber;
                            tInfo.mInitialConnection = true;
                            tInfo.mMainConnection = inMainConnectionPBX;
                            tInfo.mConnectionInit = false;
                            tInfo.mServerIPAddress = inServerIPAddress;
                            tChatList.Add(tKeyValue, tInfo);
                            tErrorCode = ChatControllerErrorCode.Suceed;
                        }
                    }
                    else
                    {
                        tErrorCode = ChatControllerErrorCode.ChatSessionExists;
                    }
                }
                if (mLoggingInstance != null)
                {
                    mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::InternalPrepare M:Chat List Exit");
                }
            }
            return tErrorCode;
        }

        /// <summary>
        /// Unprepare connection for user
        /// </summary>
        /// <param name="inExtension"></param>
        /// <param name="inMainConnectionPBX"></param>
        /// <param name="inServerIPAddress"></param>
        /// <returns></returns>
        private ChatControllerErrorCode InternalUnPrepare(string inExtension, bool inMainConnectionPBX, string inServerIPAddress)
        {
            ChatControllerErrorCode tErrorCode = ChatControllerErrorCode.Suceed;
            bool tResult = true;
            // Unpreparing a CA server session without CA support fails before any lookup, matching
            // InternalPrepare.
            if (!inMainConnectionPBX && !mCAServerSupport)
            {
                tResult = false;
                tErrorCode = ChatControllerErrorCode.CAServerChatNotSupported;
            }
            if (tResult)
            {
                Dictionary<string, ChatConnectionSessionInfo> tChatList = null;
                string tKeyValue = string.Empty;
                if (inMainConnectionPBX)
                {
                    tChatList = mActiveChat_MainPBX;
                    tKeyValue = inExtension;
                }
                else
                {
                    tChatList = mActiveChat_CAServerPBX;
                    tKeyValue = inExtension + ";" + inServerIPAddress;
                }
                if (mLoggingInstance != null)
                {
                    mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::InternalUnPrepare M:Chat List Enter");
                }
                lock (mChatListObject)
                {
                    if (tChatList.ContainsKey(tKeyValue))
                    {
                        // A connected version 2 session is closed with a handshake: the
                        // dispatcher's queued packets are dropped and a CloseConnection is sent.
                        // The entry stays until its Acknowledgement (AcknowledgementProcessing) or
                        // its timeout (TimeOutCallback then StopTranmissionPacket) removes it.
                        // Legacy or unconnected sessions are removed at once.
                        if (!tChatList[tKeyValue].mInitialConnection && !tChatList[tKeyValue].mLegacyMode)
                        {
                            mDispatcher.ClearAllQueueOutgoingPacket(inExtension, inMainConnectionPBX, false, inServerIPAddress);
                            bool tCloseRequestSent = SendCloseConnectionRequest(tChatList[tKeyValue].mIPAddress, tChatList[tKeyValue].mPortNumber,
                                inExtension, inMainConnectionPBX, inServerIPAddress, ref tChatList[tKeyValue].mCloseConnectionTransactionID);
                            // If the close request could not be dispatched the caller gets Error,
                            // and the entry stays in the table.
                            if (!tCloseRequestSent)
                            {
                                tErrorCode = ChatControllerErrorCode.Error;
                            }
                        }
                        else
                        {
                            RemoveConnection(inExtension, inMainConnectionPBX, inServerIPAddress);
                        }
                    }
                    else
                    {
                        tErrorCode = ChatControllerErrorCode.ChatSessionNotExists;
                    }
                }
                if (mLoggingInstance != null)
                {
                    mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::InternalUnPrepare M:Chat List Exit");
                }
            }
            return tErrorCode;
        }

        /// <summary>
        /// Remove connection from hash table
        /// </summary>
        /// <param name="inExtensionNumber"></param>
        /// <param name="inMainConnection"></param>
        /// <param name="inServerIPAddress"></param>
        private void RemoveConnection(string inExtensionNumber, bool inMainConnection, string inServerIPAddress)
        {
            if (mLoggingInstance != null)
            {
                mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::RemoveConnection M:Extension Number-" + inExtensionNumber);
            }
            Dictionary<string, ChatConnectionSessionInfo> tList = null;
            string tKeyValue;
            if (inMainConnection)
            {
                tList = mActiveChat_MainPBX;
                tKeyValue = inExtensionNumber;
            }
            else
            {
                tList = mActiveChat_CAServerPBX;
                tKeyValue = inExtensionNumber + ";" + inServerIPAddress;
            }
            if (mLoggingInstance != null)
            {
                mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::RemoveConnection M:Chat List Enter");
            }
            // Callers such as InternalUnPrepare already hold this lock; taking it again on the
            // same thread is allowed.
            lock (mChatListObject)
            {

                // A missing key is a no-op, so a removal after the close acknowledgement and
                // another after the close timeout do not clash.
                if (tList.ContainsKey(tKeyValue))
                {
                    if (mLoggingInstance != null)
                    {
                        mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::RemoveConnection M:Extension Found");
                    }
                    // Only the active table entry goes; the session stays in mTotalList, so peers
                    // still receive the Logout or shutdown notice at teardown.
                    tList.Remove(tKeyValue);
                    // The dispatcher forgets the session only when an entry was actually removed.
                    mDispatcher.UnPrepareConnection(inExtensionNumber, inMainConnection, inServerIPAddress);
                }
            }
            if (mLoggingInstance != null)
            {
                mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::RemoveConnection M:Chat List Exit");
            }
        }

        #endregion

        #region Notify User

        /// <summary>
        /// Notify user by raising events
        /// </summary>
        /// <param name="inMessageType"></param>
        /// <param name="inExtensionNumber"></param>
        /// <param name="inMessage"></param>
        /// <param name="inOtherServer"></param>
        /// <param name="inExtensionName"></param>
        /// <param name="inServerIPAddress"></param>
        /// <param name="inServerPortNo"></param>
        private void NotifyRegisterClient(MessageType inMessageType, string inExtensionNumber, string inMessage, bool inOtherServer, string inExtensionName, string inServerIPAddress, ref int inServerPortNo)
        {
            if (mLoggingInstance != null)
            {
                StringBuilder sbLog = new StringBuilder();
                sbLog.AppendFormat(mCultureInfo, "[ChatEngine] F:ChatController::NotifyRegisterClient M:MessageType-{0} Extension-{1} Message-{2} OtherServer-{3} inExtensionName-{4}", inMessageType, inExtensionNumber, inMessage, inOtherServer, inExtensionName);
                mLoggingInstance.Logging(LogLevel.DEBUG, sbLog.ToString());
            }
            // Handlers run synchronously on the calling thread, and many callers still hold
            // mChatListObject, the receive lock or the close lock at this point, so a handler that
            // blocks holds up packet processing.
            if (MessageRecieveEvent != null)
            {
                // inServerPortNo is passed by ref only to forward the value from the message; it
                // is not changed here.
                MessageRecieveEvent(inMessageType, inExtensionNumber, inMessage, inOtherServer, inExtensionName, inServerIPAddress, inServerPortNo);
            }
        }

        /// <summary>
        /// Notify user by raising event
        /// </summary>
        /// <param name="inMessageType"></param>
        /// <param name="inExtensionNumber"></param>
        /// <param name="inMessage"></param>
        /// <param name="inOtherServer"></param>
        /// <param name="inExtensionName"></param>
        /// <param name="inServerIPAddress"></param>
        private void NotifyRegisterClient(MessageType inMessageType, string inExtensionNumber, string inMessage, bool inOtherServer, string inExtensionName, string inServerIPAddress)
        {
            // Notifications without a known server port report -1.
            int tServerPortNo = -1;
            this.NotifyRegisterClient(inMessageType, inExtensionNumber, inMessage, inOtherServer, inExtensionName, inServerIPAddress, ref tServerPortNo);
        }

        #endregion

        #region ChatServer Recieve a message

        /// <summary>
        /// Check ChatList for valid extension and IPAddress
        /// </summary>
        /// <param name="inIPAddress"></param>
        /// <param name="inPortNumber"></param>
        /// <param name="inExtension"></param>
        /// <param name="inCAServerConnection"></param>
        /// <param name="inCheckTransactionID"></param>
        /// <param name="inTransactionID"></param>
        /// <param name="inServerIPAddress"></param>
        /// <param name="inListeningPort"></param>
        /// <returns></returns>
        private bool ValidChatExtensionCheck(string inIPAddress, int inPortNumber, string inExtension, ref bool inCAServerConnection, bool inCheckTransactionID, ref int inTransactionID, ref string inServerIPAddress, ref int inListeningPort)
        {
            // inCAServerConnection starts true and is set false only on a main table match. The
            // callers' variable, named tMainConnection, is therefore false for a main PBX session
            // and true for a CA server match or no match, and callers pick the main table when it
            // is false.
            inCAServerConnection = true;
            bool tResult = false;
            if (mLoggingInstance != null)
            {
                mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::ValidChatExtensionCheck M:Chat List Enter");
            }
            lock (mChatListObject)
            {

                // Main table: the extension is the key, and the packet must also come from the
                // stored IP.
                if (mActiveChat_MainPBX.ContainsKey(inExtension) && mActiveChat_MainPBX[inExtension].mIPAddress == inIPAddress)
                {
                    ChatConnectionSessionInfo tInfo = mActiveChat_MainPBX[inExtension];
                    // Port rule: once the peer's sending port is known, it must equal the packet's
                    // source port. While it is still 0, the packet passes if inListeningPort is
                    // -1, used as a wildcard, or equals the stored listening port.
                    if (tInfo.mSendingPortNumber == 0)
                    {
                        if (inListeningPort == -1)
                        {
                            tResult = true;
                        }
                        else if (tInfo.mPortNumber == inListeningPort)
                        {
                            tResult = true;
                        }
                    }
                    else if (tInfo.mSendingPortNumber == inPortNumber)
                    {
                        tResult = true;
                    }
                    if (tResult)
                    {
                        inCAServerConnection = false;
                        // The stored listening port is handed back so callers address replies to
                        // it.
                        inListeningPort = mActiveChat_MainPBX[inExtension].mPortNumber;
                        // Acknowledgement mode returns the stored close-request ID for comparison
                        // and changes nothing.
                        if (inCheckTransactionID)
                        {
                            inTransactionID = mActiveChat_MainPBX[inExtension].mCloseConnectionTransactionID;
                        }
                        else
                        {
                            // Otherwise the IDs are swapped: the previous last-received ID is
                            // returned, and the incoming one is stored unless it is -1. With 7
                            // stored and 8 arriving, 7 comes back and 8 is stored; when 8 arrives
                            // again, 8 comes back, and the caller sees a duplicate.
                            int tReply = inTransactionID;
                            inTransactionID = mActiveChat_MainPBX[inExtension].mLastRecieveTransactionID;
                            mActiveChat_MainPBX[inExtension].mLastRecieveTransactionID = (tReply == -1) ? inTransactionID : tReply;
                        }
                    }
                }

                // The CA server table is searched only when the main table did not match and CA
                // support is on.
                if (inCAServerConnection && mCAServerSupport && !tResult)
                {
                    // CA server entries are matched by IP and port only; the extension is not
                    // compared, so the first entry from that address and port is taken.
                    foreach (KeyValuePair<string, ChatConnectionSessionInfo> tEntry in mActiveChat_CAServerPBX)
                    {
                        ChatConnectionSessionInfo tInfo = tEntry.Value;
                        if (tInfo != null && tInfo.mIPAddress == inIPAddress)
                        {
                            if (tInfo.mSendingPortNumber == 0)
                            {
                                if (inListeningPort == -1)
                                {
                                    tResult = true;
                                }
                                else if (tInfo.mPortNumber == inListeningPort)
                                {
                                    tResult = true;
                                }
                            }
                            else if (tInfo.mSendingPortNumber == inPortNumber)
                            {
                                tResult = true;
                            }
                            if (tResult)
                            {
                                inListeningPort = tInfo.mPortNumber;
                                // The entry's server IP is handed back so the caller can rebuild
                                // the extension;server key.
                                inServerIPAddress = tInfo.mServerIPAddress;
                                if (inCheckTransactionID)
                                {
                                    inTransactionID = tInfo.mCloseConnectionTransactionID;
                                    // The loop stops at the first accepted entry in both modes.
                                    break;
                                }
                                else
                                {
                                    int tReply = inTransactionID;
                                    inTransactionID = tInfo.mLastRecieveTransactionID;
                                    tInfo.mLastRecieveTransactionID = (tReply == -1) ? inTransactionID : tReply;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            if (mLoggingInstance != null)
            {
                mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::ValidChatExtensionCheck M:Chat List Exit");
            }
            return tResult;
        }

        /// <summary>
        /// Generate acknowledment packet
        /// </summary>
        /// <param name="inIPAddress"></param>
        /// <param name="inPortNumber"></param>
        /// <param name="inTransactionID"></param>
        /// <param name="inExtensionNumber"></param>
        /// <param name="inServerIPAddress"></param>
        /// <param name="inSendingPort"></param>
        /// <returns></returns>
        private PacketInfo GenerateAcknowledgement(string inIPAddress, int inPortNumber, int inTransactionID, string inExtensionNumber, string inServerIPAddress, int inSendingPort, int inServerPort)
        {
            // Builds but does not send an Acknowledgement. The destination is the peer's listening
            // port; inSendingPort and inServerPort only fill packet fields. A null mData means
            // encoding failed, and callers then skip sending.
            PacketInfo tInfo = new PacketInfo();
            tInfo.mDestIPAddress = inIPAddress;
            tInfo.mPortNumber = inPortNumber;
            tInfo.mServerIPAddress = inServerIPAddress;
            tInfo.mSendingPortNumber = inSendingPort;
            tInfo.mChatMessage = new ChatMessage();
            tInfo.mChatMessage.mTransactionID = inTransactionID;
            tInfo.mChatMessage.mExtensionNumber = inExtensionNumber;
            tInfo.mChatMessage.mType = ChatPacketType.Acknowledgement;
            tInfo.mChatMessage.mServerPortNo = inServerPort;
            tInfo.mData = mParser.EncodeData(tInfo.mChatMessage);
            return tInfo;
        }

        /// <summary>
        /// Generate connection not initialize packet
        /// </summary>
        /// <param name="inIPAddress"></param>
        /// <param name="inPortNumber"></param>
        /// <param name="inExtensionNumber"></param>
        /// <returns></returns>
        private PacketInfo GenerateConnectionNotInitialise(string inIPAddress, int inPortNumber, string inExtensionNumber)
        {
            // Builds a ConnectionNotInitialize packet addressed to the given port, carrying no
            // server address, sending port or transaction ID.
            PacketInfo tInfo = new PacketInfo();
            tInfo.mDestIPAddress = inIPAddress;
            tInfo.mPortNumber = inPortNumber;
            tInfo.mChatMessage = new ChatMessage();
            tInfo.mChatMessage.mExtensionNumber = inExtensionNumber;
            tInfo.mChatMessage.mType = ChatPacketType.ConnectionNotInitialize;
            tInfo.mData = mParser.EncodeData(tInfo.mChatMessage);
            return tInfo;
        }

        /// <summary>
        /// Generate PBX access code reply
        /// </summary>
        /// <param name="inIPAddress"></param>
        /// <param name="inPortNumber"></param>
        /// <param name="inExtensionNumber"></param>
        /// <param name="inPBXAccessCode"></param>
        /// <returns></returns>
        private PacketInfo GeneratePBXAccessCodeReply(string inIPAddress, int inPortNumber, string inExtensionNumber, string inPBXAccessCode)
        {
            PacketInfo tInfo = new PacketInfo();
            tInfo.mDestIPAddress = inIPAddress;
            tInfo.mPortNumber = inPortNumber;
            tInfo.mChatMessage = new ChatMessage();
            tInfo.mChatMessage.mExtensionNumber = inExtensionNumber;
            tInfo.mChatMessage.mType = ChatPacketType.ReplyForPBXAccessCode;
            // Null becomes empty so the length field is 0 instead of throwing.
            if (inPBXAccessCode == null)
            {
                inPBXAccessCode = string.Empty;
            }
            tInfo.mChatMessage.mMessage = inPBXAccessCode;
            tInfo.mChatMessage.mMessageLength = inPBXAccessCode.Length;
            tInfo.mData = mParser.EncodeData(tInfo.mChatMessage);
            return tInfo;
        }
        #endregion

        #region Process Messages from Server
        /// <summary>
        /// Process the connection request message.
        /// </summary>
        /// <param name="inIPAddress"></param>
        /// <param name="inPortNumber"></param>
        /// <param name="inMessage"></param>
        private void ConnectionRequestProcessing(string inIPAddress,int inPortNumber,ChatMessage inMessage)
        {
            if (mLoggingInstance != null)
            {
                StringBuilder sbLog = new StringBuilder();
                sbLog.AppendFormat(mCultureInfo, "[ChatEngine] F:ChatController::ConnectionRequestProcessing M:IP-{0} PortNumber-{1} Ext-{2} Version-{3} ListeningPort-{4} OtherPBX-{5}", inIPAddress, inPortNumber, inMessage.mExtensionNumber, inMessage.mVersion, inMessage.mPortNumber, inMessage.mOtherPBX);
                mLoggingInstance.Logging(LogLevel.DEBUG, sbLog.ToString());
            }
            // The reply goes to the listening port the peer advertised in its request, not to the
            // port the request came from.
            PacketInfo tInfo = new PacketInfo();
            tInfo.mDestIPAddress = inIPAddress;
            tInfo.mPortNumber = inMessage.mPortNumber;
            tInfo.mSendingPortNumber = inPortNumber;
            tInfo.mServerIPAddress = inMessage.mServerIPAddress;
            tInfo.mSendingPortNumber = inMessage.mServerPortNo;
            tInfo.mChatMessage = new ChatMessage();
            tInfo.mChatMessage.mExtensionNumber = inMessage.mExtensionNumber;
            bool tSucess = true;
            bool tNotify = false;
            bool tSendReply = true;
            // Peers below version 2.0 are legacy: 1.5 means legacy, 2.0 does not.
            bool tLegacyCall = (inMessage.mVersion >= 2.0) ? false : true;
            bool tOtherPBX = inMessage.mOtherPBX;
            // Only version 2 peers are refused for CA server chat when CA support is off; a legacy
            // request carries on into the table checks.
            if (!tLegacyCall)
            {
                if (tOtherPBX && !mCAServerSupport)
                {
                    tSucess = false;
                    tInfo.mChatMessage.mType = ChatPacketType.NotSupportedOtherServerChat;
                }
            }
            if (tSucess)
            {
                // The total is read before the lock is taken and then compared inside it.
                int tTotalChatConnection = mActiveChat_CAServerPBX.Count + mActiveChat_MainPBX.Count;
                Dictionary<string, ChatConnectionSessionInfo> tChatList;
                string tKeyValue;
                // The requester's own mOtherPBX flag and server IP decide the table and key, in
                // the same forms as the local calls.
                if (!tOtherPBX)
                {
                    tChatList = mActiveChat_MainPBX;
                    tKeyValue = inMessage.mExtensionNumber;
                }
                else
                {
                    tChatList = mActiveChat_CAServerPBX;
                    tKeyValue = inMessage.mExtensionNumber + ";" + inMessage.mServerIPAddress;
                }
                if (mLoggingInstance != null)
                {
                    mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::ConnectionRequestProcessing M:Chat List Enter");
                }
                lock (mChatListObject)
                {


                    // The default reply is ConectionOk with this side's version; the branches
                    // below may turn it into ExistMaxChatSession.
                    tInfo.mChatMessage.mVersion = CHAT_VERSION;
                    tInfo.mChatMessage.mType = ChatPacketType.ConectionOk;

                    if (!tChatList.ContainsKey(tKeyValue))
                    {
                        if (tTotalChatConnection < this.MaxChatSession)
                        {
                            ChatConnectionSessionInfo tSessionInfo = new ChatConnectionSessionInfo();
                            tSessionInfo.mExtensionNumber = inMessage.mExtensionNumber;
                            tSessionInfo.mIPAddress = inIPAddress;
                            tSessionInfo.mPortNumber = inMessage.mPortNumber;
                            // The entry is created already connected, since the peer started the
                            // exchange, so texts to it are sent at once without a request of our
                            // own.
                            tSessionInfo.mInitialConnection = false;
                            tSessionInfo.mLegacyMode = tLegacyCall;
                            tSessionInfo.mMainConnection = !tOtherPBX;
                            tSessionInfo.mServerIPAddress = inMessage.mServerIPAddress;
                            tSessionInfo.mSendingPortNumber = inMessage.mSendingPortNumber;
                            tChatList.Add(tKeyValue, tSessionInfo);
                            // The session goes into mTotalList only if no entry with the same IP,
                            // extension and listening port is there yet.
                            bool tExist = CheckChatSessionExits(tSessionInfo.mIPAddress, tSessionInfo.mExtensionNumber, tSessionInfo.mPortNumber, tSessionInfo.mServerIPAddress);
                            if (!tExist)
                            {
                                lock (mTotalList)
                                {
                                    mTotalList.Add(tSessionInfo);
                                }
                            }
                            // The dispatcher is told about the new session, with retransmission on
                            // only for version 2 peers.
                            mDispatcher.PrepareConnection(inMessage.mExtensionNumber, !tOtherPBX, inMessage.mServerIPAddress);
                            mDispatcher.SetRetransmissionMode(inMessage.mExtensionNumber, !tLegacyCall, !tOtherPBX, inMessage.mServerIPAddress);
                        }
                        else
                        {
                            // Capacity is full, so the peer is told ExistMaxChatSession and no
                            // entry is created.
                            tInfo.mChatMessage.mType = ChatPacketType.ExistMaxChatSession;
                        }
                    }
                    else if (string.IsNullOrEmpty(tChatList[tKeyValue].mIPAddress) || tChatList[tKeyValue].mIPAddress == inIPAddress)
                    {
                        tChatList[tKeyValue].mLogout = false;
                        tChatList[tKeyValue].mSendingPortNumber = inMessage.mSendingPortNumber;
                        tChatList[tKeyValue].mInitialConnection = false;
                        tChatList[tKeyValue].mLastRecieveTransactionID = -1;
                        tChatList[tKeyValue].mIPAddress = inIPAddress;
                        tChatList[tKeyValue].mPortNumber = inMessage.mPortNumber;
                        if (!CheckChatSessionExits(inIPAddress, inMessage.mExtensionNumber, inMessage.mPortNumber, inMessage.mServerIPAddress))
                        {
                            lock (mTotalList)
                            {
                                mTotalList.Add(tChatList[tKeyValue]);
                            }
                        }
                    }
                    else
                    {
                        // A request for a key already held by a different IP gets no reply at all.
                        tSendReply = false;
                        if (mLoggingInstance != null)
                        {
                            mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::ConnectionRequestProcessing M:Session exists with different IP, request ignored");
                        }
                    }
                }
                if (mLoggingInstance != null)
                {
                    mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::ConnectionRequestProcessing M:Chat List Exit");
                }
            }
            // The reply is encoded even when it will not be sent; only tSendReply and a non-null
            // encoding decide whether it goes out.
            tInfo.mData = mParser.EncodeData(tInfo.mChatMessage);
            if (tSendReply && tInfo.mData != null)
            {
                // The reply is sent in the fire-and-forget mode; the peer's ConectionOk handling
                // does not acknowledge it back.
                mDispatcher.DispatchPacket(tInfo, true, !tOtherPBX);
                if (tNotify)
                {
                    NotifyRegisterClient(MessageType.IncomingChatSession, inMessage.mExtensionNumber, inMessage.mVersion.ToString(), tOtherPBX, inMessage.mExtensionName, inMessage.mServerIPAddress, ref inMessage.mServerPortNo);
                }
            }
        }

        /// <summary>
        /// Process the connection response.
        /// </summary>
        /// <param name="inIPAddress"></param>
        /// <param name="inPortNumber"></param>
        /// <param name="inMessage"></param>
        private void ConnectionRequestResponseProcessing(string inIPAddress, int inPortNumber, ChatMessage inMessage)
        {
            if (mLoggingInstance != null)
            {
                StringBuilder sbLog = new StringBuilder();
                sbLog.AppendFormat(mCultureInfo, "[ChatEngine] F:ChatController::ConnectionRequestResponseProcessing M:IP-{0} PortNumber-{1} Ext-{2} Type-{3} Version-{4}", inIPAddress, inPortNumber, inMessage.mExtensionNumber, inMessage.mType, inMessage.mVersion);
                mLoggingInstance.Logging(LogLevel.DEBUG, sbLog.ToString());
            }
            string tExtensionNumber = inMessage.mExtensionNumber;
            bool tMainConnection = true;
            string tServerIPAddress = string.Empty;
            int tTransactionID = 0;
            // The advertised listening port is passed in, so while the session's sending port is
            // still 0 only a response naming the port the request was sent to is accepted.
            int tPortNumber = inMessage.mPortNumber;
            bool tResult = ValidChatExtensionCheck(inIPAddress, inPortNumber, tExtensionNumber, ref tMainConnection, false, ref tTransactionID, ref tServerIPAddress, ref tPortNumber);
            if (tResult)
            {
                Dictionary<string, ChatConnectionSessionInfo> tChatList;
                string tKeyValue;
                // tMainConnection is false here for a main PBX session, as set by
                // ValidChatExtensionCheck, so the main table is picked when it is false.
                if (!tMainConnection)
                {
                    tChatList = mActiveChat_MainPBX;
                    tKeyValue = tExtensionNumber;
                }
                else
                {
                    tChatList = mActiveChat_CAServerPBX;
                    tKeyValue = tExtensionNumber + ";" + tServerIPAddress;
                }

                PacketInfo tInfo = new PacketInfo();
                tInfo.mDestIPAddress = inIPAddress;
                tInfo.mPortNumber = tPortNumber;
                tInfo.mServerIPAddress = tServerIPAddress;
                tInfo.mChatMessage = new ChatMessage();
                tInfo.mChatMessage.mType = inMessage.mType;
                tInfo.mChatMessage.mExtensionNumber = inMessage.mExtensionNumber;
                if (mLoggingInstance != null)
                {
                    mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::ConnectionRequestResponseProcessing M:Chat List Enter");
                }
                lock (mChatListObject)
                {
                    // The response's source port becomes the session's sending port, which later
                    // packets from this peer must match.
                    tChatList[tKeyValue].mSendingPortNumber = inPortNumber;
                    // A response below version 2.0, such as 1.0, turns retransmission off and
                    // marks the session legacy; otherwise retransmission is on.
                    if (inMessage.mVersion < 2.00)
                    {
                        mDispatcher.SetRetransmissionMode(tExtensionNumber, false, !tMainConnection, tServerIPAddress);
                        tChatList[tKeyValue].mLegacyMode = true;
                    }
                    else
                    {
                        mDispatcher.SetRetransmissionMode(tExtensionNumber, true, !tMainConnection, tServerIPAddress);
                        tChatList[tKeyValue].mLegacyMode = false;
                    }
                    // The dispatcher gets a packet carrying the response type before any queued
                    // text is dispatched.
                    mDispatcher.ResponseRecieve(tInfo, !tMainConnection);
                    MessageType tMessageType = MessageType.StartChatSessionSuceed;
                    string tMessage = inMessage.mVersion.ToString();
                    bool tStartTranmission = true;
                    // Both refusal types stop the queued texts from being sent.
                    if (inMessage.mType == ChatPacketType.ExistMaxChatSession)
                    {
                        tMessageType = MessageType.UserReachMaximumChatLimit;
                        tStartTranmission = false;
                    }
                    else if (inMessage.mType == ChatPacketType.NotSupportedOtherServerChat)
                    {
                        tMessageType = MessageType.UserDoNotSupportOtherPBXChat;
                        tStartTranmission = false;
                    }
                    
                    tChatList[tKeyValue].mLogout = false;
                    if (!tStartTranmission)
                    {
                        // On refusal every queued text is reported as MessageFailtoDeliver, the
                        // queue is removed, and the session returns to not connected so a later
                        // SendMessage retries.
                        Dictionary<string, Queue<string>> tPendingMessageList = (!tMainConnection) ? mMainPBX_PendingMessage : mChatServerPBX_PendingMessage;
                        if (tPendingMessageList.ContainsKey(tKeyValue))
                        {
                            TimeoutMessageSent(tKeyValue, tExtensionNumber,
                                tPendingMessageList, tMainConnection, tServerIPAddress);
                            tPendingMessageList.Remove(tKeyValue);
                        }
                        tChatList[tKeyValue].mInitialConnection = true;
                        tChatList[tKeyValue].mConnectionInit = false;
                    }
                    else
                    {
                        // The peer is recorded in mTotalList once, using the same IP, extension
                        // and listening port check as ConnectionRequestProcessing.
                        bool tAlreadyExist = CheckChatSessionExits(tChatList[tKeyValue].mIPAddress, tChatList[tKeyValue].mExtensionNumber, tChatList[tKeyValue].mPortNumber, tChatList[tKeyValue].mServerIPAddress);
                        if (!tAlreadyExist)
                        {
                            if (mLoggingInstance != null)
                            {
                                mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::ConnectionRequestResponseProcessing M:Add Total List Enter");
                            }
                            lock (mTotalList)
                            {
                                mTotalList.Add(tChatList[tKeyValue]);
                            }
                            if (mLoggingInstance != null)
                            {
                                mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::ConnectionRequestResponseProcessing M:Add Total List Exit");
                            }
                        }

                        // The session is marked connected before draining, so a SendMessage after
                        // this point sends directly instead of queueing.
                        tChatList[tKeyValue].mInitialConnection = false;
                        Dictionary<string, Queue<string>> tPendingMessageList = (!tMainConnection) ? mMainPBX_PendingMessage : mChatServerPBX_PendingMessage;
                        if (tPendingMessageList.ContainsKey(tKeyValue))
                        {
                            // Queued texts are sent in the order typed, each as Text or Text_V2
                            // according to the mode just set, each Text_V2 with its own
                            // transaction ID; a text whose encoding fails is dropped without an
                            // event.
                            while (tPendingMessageList[tKeyValue].Count != 0)
                            {
                                string tPendingMessage = tPendingMessageList[tKeyValue].Dequeue();
                                PacketInfo tPendingInfo = new PacketInfo();
                                tPendingInfo.mDestIPAddress = tChatList[tKeyValue].mIPAddress;
                                tPendingInfo.mPortNumber = tChatList[tKeyValue].mPortNumber;
                                tPendingInfo.mServerIPAddress = tServerIPAddress;
                                tPendingInfo.mSendingPortNumber = inPortNumber;
                                tPendingInfo.mChatMessage = new ChatMessage();
                                tPendingInfo.mChatMessage.mExtensionNumber = tExtensionNumber;
                                tPendingInfo.mChatMessage.mMessage = tPendingMessage;
                                tPendingInfo.mChatMessage.mServerPortNo = mServerPortNo;
                                tPendingInfo.mChatMessage.mExtensionName = mOwnExtensionName;
                                if (tChatList[tKeyValue].mLegacyMode)
                                {
                                    tPendingInfo.mChatMessage.mType = ChatPacketType.Text;
                                    tPendingInfo.mChatMessage.mResponseNeeded = false;
                                }
                                else
                                {
                                    tPendingInfo.mChatMessage.mType = ChatPacketType.Text_V2;
                                    tPendingInfo.mChatMessage.mResponseNeeded = true;
                                    tPendingInfo.mChatMessage.mTransactionID = mDispatcher.RequestTransactionID(tExtensionNumber, !tMainConnection, tChatList[tKeyValue].mServerIPAddress);
                                }
                                tPendingInfo.mData = mParser.EncodeData(tPendingInfo.mChatMessage);
                                if (tPendingInfo.mData != null)
                                {
                                    mDispatcher.DispatchPacket(tPendingInfo, false, !tMainConnection);
                                }
                            }
                        }
                    }
                    // StartChatSessionSuceed carries the peer's version as text; refusals raise
                    // UserReachMaximumChatLimit or UserDoNotSupportOtherPBXChat instead. The event
                    // is raised while the session lock is held.
                    NotifyRegisterClient(tMessageType, inMessage.mExtensionNumber, tMessage, tMainConnection, inMessage.mExtensionName, tServerIPAddress);
                }
                if (mLoggingInstance != null)
                {
                    mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::ConnectionRequestResponseProcessing M:Chat List Exit");
                }
            }
        }

        /// <summary>
        /// Process the text message.
        /// </summary>
        /// <param name="inIPAddress"></param>
        /// <param name="inPortNumber"></param>
        /// <param name="inMessage"></param>
        private void TextProcessing(string inIPAddress, int inPortNumber, ChatMessage inMessage)
        {
            if (mLoggingInstance != null)
            {
                StringBuilder sbLog = new StringBuilder();
                sbLog.AppendFormat(mCultureInfo, "[ChatEngine] F:ChatController::TextProcessing M:IP-{0} PortNumber-{1} Ext-{2} Text-{3}", inIPAddress, inPortNumber, inMessage.mExtensionNumber, inMessage.mMessage);
                mLoggingInstance.Logging(LogLevel.DEBUG, sbLog.ToString());
            }
            string tExtensionNumber = inMessage.mExtensionNumber;
            bool tMainConnection = true;
            string tServerIPAddress = string.Empty;
            int tTransactionID = -1;
            int tPortNumber = 0;
            // tTransactionID -1 leaves the stored last-received ID unchanged; legacy Text carries
            // no ID and is never treated as a duplicate.
            bool tResult = ValidChatExtensionCheck(inIPAddress, inPortNumber, tExtensionNumber, ref tMainConnection, false, ref tTransactionID, ref tServerIPAddress, ref tPortNumber);
            if (tResult)
            {
                NotifyRegisterClient(MessageType.IncomingMessage, tExtensionNumber, inMessage.mMessage, tMainConnection, inMessage.mExtensionName, tServerIPAddress);
            }
            else
            {
                //Recieved Text message without Connection request. So as per protocol need to do connectionREquest
                if (mLoggingInstance != null)
                {
                    mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::TextProcessing M:Iterate Total List enter");
                }
                // Only mTotalList, the peers seen during this run, is searched, matching IP and
                // extension. The first match is prepared again and sent a fresh ConnectionRequest,
                // and the client then gets IncomingChatSession followed by the text. A sender
                // never seen before is ignored.
                lock (mTotalList)
                {
                    foreach (ChatConnectionSessionInfo tInfo in mTotalList)
                    {
                        if (tInfo.mIPAddress == inIPAddress && tInfo.mExtensionNumber == tExtensionNumber)
                        {
                            // PrepareConnection fails with ChatSessionExists or
                            // ReachMaximumChatLimit when an entry already exists or capacity is
                            // full; nothing is raised in that case.
                            ChatControllerErrorCode tPrepareResult = PrepareConnection(tInfo.mExtensionNumber,
                                tInfo.mIPAddress, tInfo.mPortNumber, tInfo.mMainConnection, tInfo.mServerIPAddress);
                            if (tPrepareResult == ChatControllerErrorCode.Suceed)
                            {
                                Dictionary<string, ChatConnectionSessionInfo> tChatList;
                                string tKeyValue;
                                if (tInfo.mMainConnection)
                                {
                                    tChatList = mActiveChat_MainPBX;
                                    tKeyValue = tInfo.mExtensionNumber;
                                }
                                else
                                {
                                    tChatList = mActiveChat_CAServerPBX;
                                    tKeyValue = tInfo.mExtensionNumber + ";" + tInfo.mServerIPAddress;
                                }
                                if (tChatList.ContainsKey(tKeyValue))
                                {
                                    bool tSendConnection = SendConnectionRequest(tInfo.mIPAddress, tInfo.mPortNumber,
                                        tInfo.mExtensionNumber, tInfo.mMainConnection, tInfo.mServerIPAddress);
                                    // Like SendMessage, the request result is written into the
                                    // session flags, and mConnectionInit marks the request as
                                    // sent.
                                    tChatList[tKeyValue].mInitialConnection = tSendConnection;
                                    tChatList[tKeyValue].mConnectionInit = true;
                                    NotifyRegisterClient(MessageType.IncomingChatSession, tExtensionNumber, CHAT_VERSION.ToString(), !tInfo.mMainConnection, string.Empty, tInfo.mServerIPAddress);
                                    NotifyRegisterClient(MessageType.IncomingMessage, tExtensionNumber, inMessage.mMessage, !tInfo.mMainConnection, inMessage.mExtensionName, tInfo.mServerIPAddress);
                                }
                            }
                            // The search stops after the first match, whether or not the prepare
                            // succeeded.
                            break;
                        }
                    }
                }
                if (mLoggingInstance != null)
                {
                    mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::TextProcessing M:Iterate Total List Exit");
                }
            }
        }

        /// <summary>
        /// Process the text V2 message.
        /// </summary>
        /// <param name="inIPAddress"></param>
        /// <param name="inPortNumber"></param>
        /// <param name="inMessage"></param>
        private void TextV2Processing(string inIPAddress, int inPortNumber, ChatMessage inMessage)
        {
            if (mLoggingInstance != null)
            {
                StringBuilder sbLog = new StringBuilder();
                sbLog.AppendFormat(mCultureInfo, "[ChatEngine] F:ChatController::TextV2Processing M:IP-{0} PortNumber-{1} Ext-{2} TID-{3} Text-{4}", inIPAddress, inPortNumber, inMessage.mExtensionNumber, inMessage.mTransactionID, inMessage.mMessage);
                mLoggingInstance.Logging(LogLevel.DEBUG, sbLog.ToString());
            }
            string tExtensionNumber = inMessage.mExtensionNumber;
            bool tMainConnection = true;
            string tServerIPAddress = string.Empty;
            int tTransactionID = inMessage.mTransactionID;
            int tListeningPortNumber = -1;
            int tPortNumber = 0;
            // The incoming ID is swapped with the stored one. If ID 9 arrives after 8, 8 comes
            // back, 9 differs, and the text is raised; a retransmitted 9 gets 9 back and is only
            // acknowledged.
            bool tResult = ValidChatExtensionCheck(inIPAddress, inPortNumber, tExtensionNumber,  
                ref tMainConnection, false, ref tTransactionID, ref tServerIPAddress, ref tPortNumber);
            if (tResult)
            {
                // Every valid Text_V2 is acknowledged, duplicates included, so a retransmission
                // caused by a lost acknowledgement is still answered. The acknowledgement carries
                // the sender's transaction ID and this side's own extension.
                PacketInfo tAck = GenerateAcknowledgement(inIPAddress, tPortNumber,
                    inMessage.mTransactionID, mOwnExtensionNumber, tServerIPAddress, inPortNumber, tListeningPortNumber);
                if (tAck.mData != null)
                {
                    mDispatcher.DispatchPacket(tAck, true, !tMainConnection);
                }
                // Only a new transaction ID reaches the client, which suppresses duplicate
                // IncomingMessage events.
                if (inMessage.mTransactionID != tTransactionID)
                {
                    NotifyRegisterClient(MessageType.IncomingMessage, tExtensionNumber,
                         inMessage.mMessage, tMainConnection, inMessage.mExtensionName, tServerIPAddress, ref inMessage.mServerPortNo);
                }
            }
        }

        /// <summary>
        /// Process the acknowledgement packet.
        /// </summary>
        /// <param name="inIPAddress"></param>
        /// <param name="inPortNumber"></param>
        /// <param name="inMessage"></param>
        private void AcknowledgementProcessing(string inIPAddress, int inPortNumber, ChatMessage inMessage)
        {
            if (mLoggingInstance != null)
            {
                StringBuilder sbLog = new StringBuilder();
                sbLog.AppendFormat(mCultureInfo, "[ChatEngine] F:ChatController::AcknowledgementProcessing M:IP-{0} PortNumber-{1} Ext-{2} TID-{3}", inIPAddress, inPortNumber, inMessage.mExtensionNumber, inMessage.mTransactionID);
                mLoggingInstance.Logging(LogLevel.DEBUG, sbLog.ToString());
            }
            string tExtensionNumber = inMessage.mExtensionNumber;
            bool tMainConnection = true;
            string tServerIPAddress = string.Empty;
            int tTransactionID = 0;
            int tPortNumber = 0;
            // Acknowledgement mode returns the session's close-request ID without touching the
            // last-received ID.
            bool tResult = ValidChatExtensionCheck(inIPAddress, inPortNumber, tExtensionNumber,
                ref tMainConnection, true, ref tTransactionID, ref tServerIPAddress, ref tPortNumber);
            if (tResult)
            {
                PacketInfo tInfo = new PacketInfo();
                tInfo.mDestIPAddress = inIPAddress;
                tInfo.mPortNumber = tPortNumber;
                tInfo.mServerIPAddress = tServerIPAddress;
                tInfo.mSendingPortNumber = tPortNumber;
                tInfo.mChatMessage = new ChatMessage();
                tInfo.mDestIPAddress = inIPAddress;
                tInfo.mChatMessage.mTransactionID = inMessage.mTransactionID;
                tInfo.mChatMessage.mExtensionNumber = tExtensionNumber;
                tInfo.mChatMessage.mType = ChatPacketType.Acknowledgement;
                // The dispatcher is told about every valid acknowledgement, whether it answers a
                // text or a close request.
                mDispatcher.ResponseRecieve(tInfo, !tMainConnection);
                // When the acknowledged ID equals the close-request ID, the close handshake is
                // complete and the session is removed. A CloseConnection sent with ID 12 is
                // finished by an ack for 12, while an ack for 11 only settles a text.
                if (tTransactionID == inMessage.mTransactionID)
                {
                    RemoveConnection(tExtensionNumber, !tMainConnection, tServerIPAddress);
                }
            }
        }

        /// <summary>
        /// Process the unknown packet.
        /// </summary>
        /// <param name="inIPAddress"></param>
        /// <param name="inPortNumber"></param>
        /// <param name="inMessage"></param>
        private void UnKnownErrorProcessing(string inIPAddress, int inPortNumber, ChatMessage inMessage)
        {
            if (mLoggingInstance != null)
            {
                StringBuilder sbLog = new StringBuilder();
                sbLog.AppendFormat(mCultureInfo, "[ChatEngine] F:ChatController::UnKnownErrorProcessing M:IP-{0} PortNumber-{1} Ext-{2}", inIPAddress, inPortNumber, inMessage.mExtensionNumber);
                mLoggingInstance.Logging(LogLevel.DEBUG, sbLog.ToString());
            }
            string tExtensionNumber = inMessage.mExtensionNumber;
            bool tMainConnection = true;
            string tServerIPAddress = string.Empty;
            int tTransactionID = -1;
            int tPortNumber = 0;
            bool tResult = ValidChatExtensionCheck(inIPAddress, inPortNumber, tExtensionNumber,
                                                   ref tMainConnection, false, ref tTransactionID,
                                                   ref tServerIPAddress,
                                                   ref tPortNumber);
            // Unknown-error packets from a matching session are raised as Unknown with the
            // packet's text; others are dropped.
            if (tResult)
            {
                NotifyRegisterClient(MessageType.Unknown, tExtensionNumber, inMessage.mMessage, tMainConnection, inMessage.mExtensionName, tServerIPAddress);
            }
        }

        /// <summary>
        /// Process the connection close packet.
        /// </summary>
        /// <param name="inIPAddress"></param>
        /// <param name="inPortNumber"></param>
        /// <param name="inMessage"></param>
        private void ConnectionCloseProcessing(string inIPAddress, int inPortNumber, ChatMessage inMessage)
        {
            if (mLoggingInstance != null)
                {
                    mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::ConnectionCloseProcessing M:Enter");
                }
            // Serializes with UserLogout, which feeds its synthetic Logout through this method
            // while already holding this lock.
            lock (mConnectionCloseObject)
            {
                if(mLoggingInstance != null)
                {
                    StringBuilder sbLog = new StringBuilder();
                    sbLog.AppendFormat(mCultureInfo, "[ChatEngine] F:ChatController::ConnectionCloseProcessing M:IP-{0} PortNumber-{1} TID-{2} Ext-{3}", inIPAddress, inPortNumber, inMessage.mTransactionID, inMessage.mExtensionNumber);
                    mLoggingInstance.Logging(LogLevel.DEBUG, sbLog.ToString());
                }
                string tExtensionNumber = inMessage.mExtensionNumber;
                bool tMainConnection = true;
                string tServerIPAddress = string.Empty;
                int tTransactionID = 0;
                int tPortNumber = 0;
                // A Logout may arrive before the sending port is known; -1 makes
                // ValidChatExtensionCheck accept any listening port in that case.
                if (inMessage.mType == ChatPacketType.Logout)
                {
                    tPortNumber = -1;
                }
                // The incoming ID is swapped with the stored one, so tTransactionID afterwards
                // holds the previous last-received ID for the duplicate test below.
                tTransactionID = inMessage.mTransactionID;
                bool tResult = ValidChatExtensionCheck(inIPAddress, inPortNumber, tExtensionNumber, ref tMainConnection, false, 
                    ref tTransactionID, ref tServerIPAddress, ref tPortNumber);
                if (tResult)
                {
                    // Only CloseConnection is acknowledged, with the sender's ID and server port;
                    // Logout and ChatControllerShutDown get no reply.
                    if (inMessage.mType == ChatPacketType.CloseConnection)
                    {
                        PacketInfo tInfo = GenerateAcknowledgement(inIPAddress, tPortNumber,
                            inMessage.mTransactionID, mOwnExtensionNumber, tServerIPAddress, inPortNumber, inMessage.mServerPortNo);
                        if (tInfo.mData != null)
                        {
                            mDispatcher.DispatchPacket(tInfo, true, !tMainConnection);
                        }
                    }
                    Dictionary<string, ChatConnectionSessionInfo> tChatList;
                    string tKeyValue;
                    // tMainConnection false means the main table, as set by
                    // ValidChatExtensionCheck.
                    if (!tMainConnection)
                    {
                        tChatList = mActiveChat_MainPBX;
                        tKeyValue = tExtensionNumber;
                    }
                    else
                    {
                        tChatList = mActiveChat_CAServerPBX;
                        tKeyValue = tExtensionNumber + ";" + tServerIPAddress;
                    }
                    if (mLoggingInstance != null)
                    {
                        mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::ConnectionCloseProcessing M:Chat List Enter");
                    }
                    lock (mChatListObject)
                    {
                        if (tChatList.ContainsKey(tKeyValue))
                        {
                            // The entry is kept but reset to not connected, with its sending port
                            // cleared, so the next SendMessage sends a fresh ConnectionRequest to
                            // the same peer.
                            tChatList[tKeyValue].mInitialConnection = true;
                            tChatList[tKeyValue].mConnectionInit = false;
                            tChatList[tKeyValue].mSendingPortNumber = 0;
                        }
                        // Texts still queued for this peer are discarded without
                        // MessageFailtoDeliver events.
                        Dictionary<string, Queue<string>> tPendingMessageList = (!tMainConnection) ? mMainPBX_PendingMessage : mChatServerPBX_PendingMessage;
                        if (tPendingMessageList.ContainsKey(tKeyValue))
                        {
                            tPendingMessageList[tKeyValue].Clear();
                            tPendingMessageList.Remove(tKeyValue);
                        }
                        MessageType tMessageType = MessageType.UserCloseConnection;
                        if (inMessage.mType != ChatPacketType.CloseConnection)
                        {
                            if (inMessage.mType == ChatPacketType.Logout)
                            {
                                tMessageType = MessageType.UserLogout;
                            }
                            else if (inMessage.mType == ChatPacketType.ChatControllerShutDown)
                            {
                                tMessageType = MessageType.UserChatControllerShutDown;
                            }
                        }
                        // CloseConnection raises UserCloseConnection only for a new ID; a second
                        // close with ID 5 after the first returns 5 and is silent. Logout is
                        // raised once per session through mLogout, and ChatControllerShutDown is
                        // raised every time.
                        if (inMessage.mTransactionID != tTransactionID && tMessageType == MessageType.UserCloseConnection)
                        {
                            NotifyRegisterClient(tMessageType, tExtensionNumber, inMessage.mMessage, tMainConnection, inMessage.mExtensionName, tServerIPAddress);
                        }
                        else if (tMessageType == MessageType.UserLogout)
                        {
                            if (tChatList.ContainsKey(tKeyValue) && !(tChatList[tKeyValue].mLogout))
                            {
                                tChatList[tKeyValue].mLogout = true;
                                NotifyRegisterClient(tMessageType, tExtensionNumber, inMessage.mMessage, tMainConnection, inMessage.mExtensionName, tServerIPAddress);
                            }
                        }
                        else if (tMessageType == MessageType.UserChatControllerShutDown)
                        {
                            NotifyRegisterClient(tMessageType, tExtensionNumber, inMessage.mMessage, tMainConnection, inMessage.mExtensionName, tServerIPAddress);
                        }
                    }
                    if (mLoggingInstance != null)
                    {
                        mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::ConnectionCloseProcessing M:Chat List Exit");
                    }
                }
            }
            if (mLoggingInstance != null)
            {
                mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::ConnectionCloseProcessing M:Exit");
            }
        }

        /// <summary>
        /// Process connection not initialize packet. 
        /// </summary>
        /// <param name="inIPAddress"></param>
        /// <param name="inPortNumber"></param>
        /// <param name="inMessage"></param>
        private void ConnectionNotInitialize(string inIPAddress, int inPortNumber, ChatMessage inMessage)
        {
            if (mLoggingInstance != null)
            {
                StringBuilder sbLog = new StringBuilder();
                sbLog.AppendFormat(mCultureInfo, "[ChatEngine] F:ChatController::ConnectionNotInitialize M:IP-{0} PortNumber-{1} Ext-{2}", inIPAddress, inPortNumber, inMessage.mExtensionNumber);
                mLoggingInstance.Logging(LogLevel.DEBUG, sbLog.ToString());
            }
            string tExtensionNumber = inMessage.mExtensionNumber;
            bool tMainConnection = true;
            string tServerIPAddress = string.Empty;
            int tTransactionID = -1;
            int tPortNumber = 0;
            bool tResult = ValidChatExtensionCheck(inIPAddress, inPortNumber, tExtensionNumber, ref tMainConnection, false, ref tTransactionID, ref tServerIPAddress, ref tPortNumber);
            if (tResult)
            {
                Dictionary<string, ChatConnectionSessionInfo> tChatList;
                string tKeyValue;
                if (!tMainConnection)
                {
                    tChatList = mActiveChat_MainPBX;
                    tKeyValue = tExtensionNumber;
                }
                else
                {
                    tChatList = mActiveChat_CAServerPBX;
                    tKeyValue = tExtensionNumber + ";" + tServerIPAddress;
                }
                if (mLoggingInstance != null)
                {
                    mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::ConnectionNotInitialize M:Chat List Enter");
                }
                lock (mChatListObject)
                {
                    if (tChatList.ContainsKey(tKeyValue))
                    {
                        // The peer reports it has no connection for us, so the session returns to
                        // not connected and the dispatcher's queued outgoing packets for it are
                        // dropped before the client is told.
                        tChatList[tKeyValue].mInitialConnection = true;
                        tChatList[tKeyValue].mConnectionInit = false;
                        mDispatcher.ClearAllQueueOutgoingPacket(tExtensionNumber, !tMainConnection, true, tServerIPAddress);
                        NotifyRegisterClient(MessageType.ConnectionIsNotInitialize, tExtensionNumber, inMessage.mMessage, tMainConnection, inMessage.mExtensionName, tServerIPAddress);
                    }
                }
                if (mLoggingInstance != null)
                {
                    mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::ConnectionNotInitialize M:Chat List Exit");
                }
            }
        }

        /// <summary>
        /// Process typing message
        /// </summary>
        /// <param name="inIPAddress"></param>
        /// <param name="inPortNumber"></param>
        /// <param name="inMessage"></param>
        private void TypingMessageProcessing(string inIPAddress, int inPortNumber, ChatMessage inMessage)
        {
            if (mLoggingInstance != null)
            {
                StringBuilder sbLog = new StringBuilder();
                sbLog.AppendFormat(mCultureInfo, "[ChatEngine] F:ChatController::TypingMessageProcessing M:IP-{0} PortNumber-{1} Ext-{2} TypingType-{3}", inIPAddress, inPortNumber, inMessage.mExtensionNumber, inMessage.mType);
                mLoggingInstance.Logging(LogLevel.DEBUG, sbLog.ToString());
            }
            string tExtensionNumber = inMessage.mExtensionNumber;
            bool tMainConnection = true;
            string tServerIPAddress = string.Empty;
            int tTransactionID = -1;
            int tPortNumber = 0;
            bool tResult = ValidChatExtensionCheck(inIPAddress, inPortNumber, tExtensionNumber, ref tMainConnection, false, ref tTransactionID, ref tServerIPAddress, ref tPortNumber);
            if (tResult)
            {
                Dictionary<string, ChatConnectionSessionInfo> tChatList;
                string tKeyValue;
                if (!tMainConnection)
                {
                    tChatList = mActiveChat_MainPBX;
                    tKeyValue = tExtensionNumber;
                }
                else
                {
                    tChatList = mActiveChat_CAServerPBX;
                    tKeyValue = tExtensionNumber + ";" + tServerIPAddress;
                }
                if (mLoggingInstance != null)
                {
                    mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::TypingMessageProcessing M:Chat List Enter");
                }
                lock (mChatListObject)
                {
                    if (tChatList.ContainsKey(tKeyValue))
                    {
                        // The packet type is cast straight to MessageType instead of being mapped,
                        // so the event type is the packet type's numeric value.
                        NotifyRegisterClient((MessageType)inMessage.mType, tExtensionNumber, inMessage.mMessage, tMainConnection, inMessage.mExtensionName, tServerIPAddress);
                    }
                }
                if (mLoggingInstance != null)
                {
                    mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::TypingMessageProcessing M:Chat List Exit");
                }
            }
        }

        /// <summary>
        /// Process PBX access code reply from the server
        /// </summary>
        /// <param name="inIPAddress"></param>
        /// <param name="inPortNumber"></param>
        /// <param name="inMessage"></param>
        private void ReplyForPBXAccessCodeProcessing(string inIPAddress, int inPortNumber, ChatMessage inMessage)
        {
            if (mLoggingInstance != null)
            {
                StringBuilder sbLog = new StringBuilder();
                sbLog.AppendFormat(mCultureInfo, "[ChatEngine] F:ChatController::ReplyForPBXAccessCodeProcessing M:IP-{0} PortNumber-{1} Ext-{2} AccessCodeLength-{3} AccessCode-{4}", inIPAddress, inPortNumber, inMessage.mExtensionNumber, inMessage.mMessageLength, inMessage.mMessage);
                mLoggingInstance.Logging(LogLevel.DEBUG, sbLog.ToString());
            }
            string tExtensionNumber = inMessage.mExtensionNumber;
            bool tMainConnection = true;
            string tServerIPAddress = string.Empty;
            int tTransactionID = -1;
            int tPortNumber = 0;
            bool tResult = ValidChatExtensionCheck(inIPAddress, inPortNumber, tExtensionNumber, ref tMainConnection, 
                false, ref tTransactionID, ref tServerIPAddress, ref tPortNumber);
            if (tResult)
            {
                Dictionary<string, ChatConnectionSessionInfo> tChatList;
                string tKeyValue;
                if (!tMainConnection)
                {
                    tChatList = mActiveChat_MainPBX;
                    tKeyValue = tExtensionNumber;
                }
                else
                {
                    tChatList = mActiveChat_CAServerPBX;
                    tKeyValue = tExtensionNumber + ";" + tServerIPAddress;
                }
                if (mLoggingInstance != null)
                {
                    mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::ReplyForPBXAccessCodeProcessing M:Chat List Enter");
                }
                lock (mChatListObject)
                {
                    if (tChatList.ContainsKey(tKeyValue))
                    {
                        // The access code reaches the client as the event's message text, only for
                        // a matching session.
                        NotifyRegisterClient(MessageType.ReplyForPBXAccessCode, tExtensionNumber, inMessage.mMessage,
                            tMainConnection, inMessage.mExtensionName, tServerIPAddress);
                    }
                }
                if (mLoggingInstance != null)
                {
                    mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::ReplyForPBXAccessCodeProcessing M:Chat List Exit");
                }
            }
        }

        /// <summary>
        /// Process request for PBX access code
        /// </summary>
        /// <param name="inIPAddress"></param>
        /// <param name="inPortNumber"></param>
        /// <param name="inMessage"></param>
        private void RequestPBXAccessCodeProcessing(string inIPAddress, int inPortNumber, ChatMessage inMessage)
        {
            if (mLoggingInstance != null)
            {
                StringBuilder sbLog = new StringBuilder();
                sbLog.AppendFormat(mCultureInfo, "[ChatEngine] F:ChatController::ReplyForPBXAccessCodeProcessing M:IP-{0} PortNumber-{1} Ext-{2} AccessCodeLength-{3} AccessCode-{4}", inIPAddress, inPortNumber, inMessage.mExtensionNumber, inMessage.mMessageLength, inMessage.mMessage);
                mLoggingInstance.Logging(LogLevel.DEBUG, sbLog.ToString());
            }
            string tExtensionNumber = inMessage.mExtensionNumber;
            bool tMainConnection = true;
            string tServerIPAddress = string.Empty;
            int tTransactionID = -1;
            int tPortNumber = 0;
            bool tResult = ValidChatExtensionCheck(inIPAddress, inPortNumber, tExtensionNumber, ref tMainConnection, false, ref tTransactionID, ref tServerIPAddress, ref tPortNumber);
            if (tResult)
            {
                // The reply carries this side's own extension and stored access code and goes to
                // the requester's listening port.
                PacketInfo tInfo = GeneratePBXAccessCodeReply(inIPAddress, tPortNumber, mOwnExtensionNumber, mPBXAccessCode);
                if (tInfo.mData != null)
                {
                    mDispatcher.DispatchPacket(tInfo, true, !tMainConnection);
                }
            }
        }

        /// <summary>
        /// Process Reply for request of conference port from server
        /// </summary>
        /// <param name="inIPAddress"></param>
        /// <param name="inPortNumber"></param>
        /// <param name="inMessage"></param>
        private void ResponseForConferencePortProcessing(string inIPAddress, int inPortNumber, ChatMessage inMessage)
        {
            if (mLoggingInstance != null)
            {
                StringBuilder sbLog = new StringBuilder();
                sbLog.AppendFormat(mCultureInfo, "[ChatEngine] F:ChatController::ResponseForConferencePortProcessing M:IP-{0} PortNumber-{1} Ext-{2} ConferencePort-{3}", inIPAddress, inPortNumber, inMessage.mExtensionNumber, inMessage.mMessage);
                mLoggingInstance.Logging(LogLevel.DEBUG, sbLog.ToString());
            }
            if (mLoggingInstance != null)
            {
                mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::ResponseForConferencePortProcessing M:Chat List Enter");
            }
            lock (mChatListObject)
            {
                // No sender check is made; the event reports main PBX and empty name and server,
                // with the peer's port as message text. It is raised while the session lock is
                // held.
                NotifyRegisterClient(MessageType.ConferencePortResponse, inMessage.mExtensionNumber,
                    inMessage.mMessage, false, string.Empty, string.Empty);
            }
            if (mLoggingInstance != null)
            {
                mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::ResponseForConferencePortProcessing M:Chat List Exit");
            }
        }

        /// <summary>
        /// Process request for conference port from another PBX sip/chat client
        /// </summary>
        /// <param name="inIPAddress"></param>
        /// <param name="inPortNumber"></param>
        /// <param name="inMessage"></param>
        private void RequestForConferencePortProcessing(string inIPAddress, int inPortNumber, ChatMessage inMessage)
        {
            if (mLoggingInstance != null)
            {
                mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::RequestForConferencePortProcessing M:Enter");
            }
            // Requests are answered without any session check, addressed to the listening port
            // given in the request.
            PacketInfo tInfo = new PacketInfo();
            tInfo.mDestIPAddress = inIPAddress;
            tInfo.mPortNumber = inMessage.mPortNumber;
            tInfo.mSendingPortNumber = inPortNumber;
            tInfo.mChatMessage = new ChatMessage();
            tInfo.mChatMessage.mExtensionNumber = inMessage.mExtensionNumber;
            tInfo.mChatMessage.mType = ChatPacketType.ConferencePortResponse;
            // The port goes out as text, 0 if the controller was initialized through the overload
            // without a conference port.
            tInfo.mChatMessage.mMessage = mConferencePort.ToString();
            tInfo.mData = mParser.EncodeData(tInfo.mChatMessage);
            if (tInfo.mData != null)
            {
                // The requester's mOtherPBX flag picks the connection kind used for the reply.
                mDispatcher.DispatchPacket(tInfo, true, !inMessage.mOtherPBX);
            }
        }
        #endregion

        /// <summary>
        /// Indicate message failed to deliver while timeout
        /// </summary>
        /// <param name="inKeyValue"></param>
        /// <param name="inExtension"></param>
        /// <param name="inPendingMessageList"></param>
        /// <param name="inOtherServer"></param>
        /// <param name="inServerIPAddress"></param>
        private void TimeoutMessageSent(string inKeyValue, string inExtension, Dictionary<string, Queue<string>> inPendingMessageList, bool inOtherServer, string inServerIPAddress)
        {
            // Drains the queue, raising MessageFailtoDeliver for each text in the order it was
            // typed with an empty extension name; callers remove the emptied key themselves
            // afterwards.
            if (inPendingMessageList.ContainsKey(inKeyValue))
            {
                while (inPendingMessageList[inKeyValue].Count > 0)
                {
                    string tPendingMessage = inPendingMessageList[inKeyValue].Dequeue();
                    NotifyRegisterClient(MessageType.MessageFailtoDeliver, inExtension, tPendingMessage, inOtherServer, string.Empty, inServerIPAddress);
                }
            }
        }

        /// <summary>
        /// Notify all chat/sip client if application logout's without calling ChatControllerLogout.
        /// </summary>
        private void NotifyAllLogout()
        {
            // One packet and one message object are reused for every peer, with only the address
            // fields and encoding replaced each time; no server address is set.
            PacketInfo tInfo = new PacketInfo();
            ChatMessage tMessage = new ChatMessage();
            tMessage.mType = ChatPacketType.Logout;
            if (mLoggingInstance != null)
            {
                mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::NotifyAllLogout M:Iterate Total List enter");
            }
            lock (mTotalList)
            {
                // Every peer connected during this run is told, including those no longer in the
                // active tables.
                foreach (ChatConnectionSessionInfo tEntry in mTotalList)
                {
                    tInfo.mDestIPAddress = tEntry.mIPAddress;
                    tInfo.mPortNumber = tEntry.mPortNumber;
                    tInfo.mChatMessage = tMessage;
                    tInfo.mData = mParser.EncodeData(tMessage);
                    mDispatcher.DispatchPacket(tInfo, true, tEntry.mMainConnection);
                }
            }
            if (mLoggingInstance != null)
            {
                mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::NotifyAllLogout M:Iterate Total List exit");
            }
        }

        /// <summary>
        /// Notify that chat controller is stopping now.
        /// </summary>
        private void NotifyChatControllerStop()
        {
            // Same loop as NotifyAllLogout, but with ChatControllerShutDown, which peers raise as
            // UserChatControllerShutDown.
            PacketInfo tInfo = new PacketInfo();
            ChatMessage tMessage = new ChatMessage();
            tMessage.mType = ChatPacketType.ChatControllerShutDown;
            if (mLoggingInstance != null)
            {
                mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::NotifyChatControllerStop M:Iterate Total List enter");
            }
            lock (mTotalList)
            {
                foreach (ChatConnectionSessionInfo tEntry in mTotalList)
                {
                    tInfo.mDestIPAddress = tEntry.mIPAddress;
                    tInfo.mPortNumber = tEntry.mPortNumber;
                    tInfo.mChatMessage = tMessage;
                    tInfo.mData = mParser.EncodeData(tMessage);
                    mDispatcher.DispatchPacket(tInfo, true, tEntry.mMainConnection);
                }
            }
            if (mLoggingInstance != null)
            {
                mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::NotifyChatControllerStop M:Iterate Total List enter");
            }
        }

        /// <summary>
        /// Check user chat session already exits.
        /// </summary>
        /// <param name="inIPAddress"></param>
        /// <param name="inExtension"></param>
        /// <param name="inPortNumber"></param>
        /// <param name="inServerIPAddress"></param>
        /// <returns></returns>
        private bool CheckChatSessionExits(string inIPAddress, string inExtension, int inPortNumber, string inServerIPAddress)
        {
            bool tAlreadyExist = false;
            if (mLoggingInstance != null)
            {
                mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::CheckChatSessionExits M:Enter");
            }
            lock (mTotalList)
            {
                foreach (ChatConnectionSessionInfo tEntry in mTotalList)
                {
                    if (tEntry.mIPAddress == inIPAddress && tEntry.mExtensionNumber == inExtension && tEntry.mPortNumber == inPortNumber)
                    {
                        tAlreadyExist = true;
                        break;
                    }
                }
            }
            if (mLoggingInstance != null)
            {
                mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatController::CheckChatSessionExits M:Exit");
            }
            return tAlreadyExist;
        }
        #endregion
    }
}

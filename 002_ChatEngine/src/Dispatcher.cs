/*
 * Routes outgoing chat packets either straight to a shared ChatSocket or through a per-connection
 * Transmitter. Main connections are keyed by extension, and additional connections by extension
 * plus ";" plus server IP text. InitializeDispatcher must succeed first: it binds the socket and
 * stores the retransmission limit and timer given to each new Transmitter. Most other public
 * methods do nothing until then. PrepareConnection creates a transmitter and subscribes the
 * IRetranmissionTimeOut instance to its timeout and stop events. DispatchPacket, ResponseRecieve,
 * RequestTransactionID, SetRetransmissionMode and ClearAllQueueOutgoingPacket look that
 * transmitter up by the same key. UnPrepareConnection and UnInitializeDispatcher unsubscribe and
 * dispose transmitters; the collections are guarded by their SyncRoot.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Diagnostics.CodeAnalysis;

namespace TALVINIX.Shared.ChatEngine
{
    internal class Dispatcher
    {
        #region Fields
        /// <summary>
        /// One socket shared by every transmitter and by bypass sends.
        /// </summary>
        private ChatSocket mChatSocket;
        /// <summary>
        /// True only while the socket from the last InitializeDispatcher call is bound.
        /// </summary>
        private bool mInitialize;

        /// <summary>
        /// Transmitters for main connections, keyed by the bare extension string.
        /// </summary>
        private Hashtable mTransmitterCollection;
        private object mTranmitterLock;

        /// <summary>
        /// Transmitters for additional connections. For example, extension "201" with server
        /// address text A is keyed as "201;" followed by A.
        /// </summary>
        private Hashtable mAdditionalTransmitterCollection;

        /// <summary>
        /// Subscribed to every transmitter's TimeOutEvent and StopTranmissionEvent while that
        /// transmitter sits in a collection.
        /// </summary>
        private IRetranmissionTimeOut mRetransmissionTimeoutInstance;

        // Logging Instance
        private ILogging mLoggingInstance;

        /// <summary>
        /// Stored by InitializeDispatcher and read only when PrepareConnection constructs a
        /// Transmitter.
        /// </summary>
        private int mRetranmisionLimit;

        private int mRetranmisionTimer;

        private CultureInfo mCultureInfo = new CultureInfo("en-US", true);

        #endregion

        #region Properties

        /// <summary>
        /// gives the instance of a logger to log the messages to
        /// </summary>
        public ILogging LoggingInstance
        {
            // Forwarded to the socket at once. Transmitters receive a logger only when they are
            // created, so ones created earlier keep what they had.
            set
            {
                mLoggingInstance = value;

                if (mChatSocket != null)
                {
                    mChatSocket.LoggingInstance = value;
                }
            }
        }

        #endregion

        #region Constructor

        public Dispatcher(IRetranmissionTimeOut inInstance)
        {
            // Only the object is created here; binding waits for InitializeDispatcher.
            mChatSocket = new ChatSocket();
            mInitialize = false;

            mTransmitterCollection = new Hashtable();
            mAdditionalTransmitterCollection = new Hashtable();
            mTranmitterLock = new object();

            mRetransmissionTimeoutInstance = inInstance;
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Initialize the Dispatcher, which will create the socket.
        /// </summary>
        /// <param name="inLocalIPAddress">Local IP Address which is used to create the socket.</param>
        /// <param name="inRetransmitionLimit">Retransmission limit</param>
        /// <param name="inRetranmitionTime">Retransmission time</param>
        /// <returns>true if succeed, false other wise</returns>
        public bool InitializeDispatcher(IPAddress inLocalIPAddress, int inRetransmitionLimit, int inRetranmitionTime)
        {
            // A repeated initialization starts from empty collections and a fresh socket.
            UnInitializeDispatcher();

            // The retransmission settings below are stored even when binding fails; in that case
            // mInitialize is false and no transmitter can be prepared.
            mInitialize = mChatSocket.InitializeChatSocket(inLocalIPAddress);

            mRetranmisionLimit = inRetransmitionLimit;
            mRetranmisionTimer = inRetranmitionTime;

            return mInitialize;
        }

        /// <summary>
        /// Uninitialize the Dispatcher, which will delete the socket.
        /// </summary>
        public void UnInitializeDispatcher()
        {
            lock (mTransmitterCollection.SyncRoot)
            {
                foreach (DictionaryEntry pair in mTransmitterCollection)
                {
                    Transmitter transmitterInst = (Transmitter)(pair.Value);
                    // Handlers are detached before Dispose, in the same order as
                    // UnPrepareConnection, so this transmitter's events no longer reach the
                    // timeout receiver.
                    transmitterInst.TimeOutEvent -= mRetransmissionTimeoutInstance.TimeOutCallback;
                    transmitterInst.StopTranmissionEvent -= mRetransmissionTimeoutInstance.StopTranmissionPacket;

                    transmitterInst.Dispose();
                }
                mTransmitterCollection.Clear();
            }

            lock (mAdditionalTransmitterCollection.SyncRoot)
            {
                foreach (DictionaryEntry pair in mAdditionalTransmitterCollection)
                {
                    Transmitter transmitterInst = (Transmitter)(pair.Value);
                    transmitterInst.TimeOutEvent -= mRetransmissionTimeoutInstance.TimeOutCallback;
                    transmitterInst.StopTranmissionEvent -= mRetransmissionTimeoutInstance.StopTranmissionPacket;

                    transmitterInst.Dispose();
                }
                mAdditionalTransmitterCollection.Clear();
            }

            // The socket is closed only after every transmitter has been disposed.
            mChatSocket.UnInitializeChatSocket();
            mInitialize = false;
        }

        /// <summary>
        /// Prepare the connection so that messages can be sent and recieved.
        /// </summary>
        /// <param name="inExtension">Extension</param>
        public void PrepareConnection(string inExtension, bool inMainConnection, string inIPAddress)
        {
            // Ignored while not initialized, so no transmitter exists without a bound socket.
            if (mInitialize)
            {
                Hashtable collection;
                string lTransmitterID;

                if (inMainConnection)
                {
                    collection = mTransmitterCollection;
                    lTransmitterID = inExtension;
                }
                else
                {
                    collection = mAdditionalTransmitterCollection;
                    // The IP passed here must match the mServerIPAddress of later packets, because
                    // DispatchPacket and ResponseRecieve build the same key from the packet.
                    lTransmitterID = inExtension + ";" + inIPAddress;
                }

                lock (collection.SyncRoot)
                {
                    // A duplicate call keeps the existing transmitter and its state; nothing is
                    // replaced.
                    if (!collection.ContainsKey(lTransmitterID))
                    {
                        
                        // Each transmitter shares mChatSocket and takes the current limit and
                        // timer values.
                        Transmitter lTransmitterInst = new Transmitter(mChatSocket, mRetranmisionLimit, mRetranmisionTimer);

                        lTransmitterInst.TimeOutEvent += new Transmitter.TimeOutCallback(mRetransmissionTimeoutInstance.TimeOutCallback);
                        lTransmitterInst.StopTranmissionEvent += new Transmitter.StopTranmissionPacketCallback(mRetransmissionTimeoutInstance.StopTranmissionPacket);

                        collection.Add(lTransmitterID, lTransmitterInst);

                        if (mLoggingInstance != null)
                        {
                            lTransmitterInst.LoggingInstance = mLoggingInstance;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reverses PrepareConnection for the same key; an unknown key or an uninitialized
        /// dispatcher does nothing.
        /// </summary>
        public void UnPrepareConnection(string inExtension, bool inMainConnection, string inIPAddress)
        {
            if (mInitialize)
            {
                Hashtable collection;
                string lTransmitterID;

                if (inMainConnection)
                {
                    collection = mTransmitterCollection;
                    lTransmitterID = inExtension;
                }
                else
                {
                    collection = mAdditionalTransmitterCollection;
                    lTransmitterID = inExtension + ";" + inIPAddress;
                }

                lock (collection.SyncRoot)
                {
                    if (collection.ContainsKey(lTransmitterID))
                    { 
                        Transmitter lTransmitterInst = (Transmitter)collection[lTransmitterID];

                        lTransmitterInst.TimeOutEvent -= mRetransmissionTimeoutInstance.TimeOutCallback;
                        lTransmitterInst.StopTranmissionEvent -= mRetransmissionTimeoutInstance.StopTranmissionPacket;

                        lTransmitterInst.Dispose();

                        collection.Remove(lTransmitterID);
                    }
                }
            }
        }

        /// <summary>
        /// Dispatch the packet based upon the Node Id. This may either bypass the process or sent to transmitter.
        /// </summary>
        /// <param name="inPacket">Packet consisting of information on where to send, what message to send and etc</param>
        /// <param name="inBypass">true to bypass else false</param>
        /// <param name="inMainConnection">true to main connection else false</param>
        /// <returns>true if successful in sending else false if streams are not properly configured</returns>
        public bool DispatchPacket(PacketInfo inPacket, bool inBypass, bool inMainConnection)
        {
            // Stays false when the dispatcher is not initialized or no transmitter is prepared for
            // the key.
            bool result = false;
            if (mInitialize)
            {
                if (mLoggingInstance != null)
                {
                    StringBuilder logText = new StringBuilder();
                    logText.AppendFormat(mCultureInfo, "[ChatEngine] F:Dispatcher::DispatchPacket M: IP-{0} PortNo-{1} Type-{2} ByPass-{3}, MainConnection-{4} TID-{5} ServerIP-{6} SPort-{7}",
                        inPacket.mDestIPAddress, inPacket.mPortNumber, inPacket.mChatMessage.mType, inBypass, inMainConnection,
                        inPacket.mChatMessage.mTransactionID, inPacket.mServerIPAddress, inPacket.mSendingPortNumber);
                    mLoggingInstance.Logging(LogLevel.DEBUG, logText.ToString());
                }

                string lTransmitterID = inPacket.mChatMessage.mExtensionNumber;

                // Bypass needs no prepared transmitter and gets no retransmission; the result is
                // the socket's send result.
                if (inBypass)
                {
                    // bypass the process and sent it directly
                    result = mChatSocket.SendMessage(inPacket.mDestIPAddress, inPacket.mPortNumber, inPacket.mData);
                }
                else
                {
                    Hashtable collection;
                    string transmitterID;

                    if (inMainConnection)
                    {
                        collection = mTransmitterCollection;
                        transmitterID = lTransmitterID;
                    }
                    else
                    {
                        collection = mAdditionalTransmitterCollection;
                        // For additional connections the key uses the packet's mServerIPAddress,
                        // not its destination address.
                        transmitterID = lTransmitterID + ";" + inPacket.mServerIPAddress;
                    }

                    lock (collection.SyncRoot)
                    {
                        if (collection.ContainsKey(transmitterID))
                        {
                            Transmitter lTransmitterInst = (Transmitter)collection[transmitterID];
                            // The result is whatever Transmit returns for this packet.
                            result = lTransmitterInst.Transmit(inPacket);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Request for new transaction id. When a new extension setup has to be done, send a message requesting for a 
        /// new transaction id. getting older transaction id will cause for recieved response for gateway ignored
        /// 
        /// new extension setup is identified with Registered, Register Failed, Not Registered, Register Suspended
        /// </summary>
        /// <param name="inExtension">Extension</param>
        /// <returns>new transaction id if extensition exist else -1 </returns>
        public int RequestTransactionID(string inExtension, bool inMainConnection, string inIPAddress)
        {
            // Stays -1 when the dispatcher is not initialized or the connection is not prepared.
            int transactionID = -1;

            if (mInitialize)
            {
                Hashtable collection;
                string transmitterID;

                if (inMainConnection)
                {
                    collection = mTransmitterCollection;
                    transmitterID = inExtension;
                }
                else
                {
                    collection = mAdditionalTransmitterCollection;
                    transmitterID = inExtension + ";" + inIPAddress;
                }

                lock (collection.SyncRoot)
                {
                    if (collection.ContainsKey(transmitterID))
                    {
                        Transmitter lTransmitterInst = (Transmitter)collection[transmitterID];
                        // Read from the transmitter's TransactionID property; how that value
                        // advances is decided inside Transmitter.
                        transactionID = lTransmitterInst.TransactionID;
                    }
                }
            }
            return transactionID;
        }

        /// <summary>
        /// change the retranmission mode to stop/no stop and clears all pending packets.
        /// </summary>
        /// <param name="inExtension">Extension</param>
        /// <param name="inActivate">Stop or not</param>
        public void SetRetransmissionMode(string inExtension, bool inActivate, bool inMainConnection, string inIPAddress)
        {
            if (mLoggingInstance != null)
            {
                StringBuilder logText = new StringBuilder();
                logText.AppendFormat(mCultureInfo, "[ChatEngine] F:Dispatcher::SetRetransmissionMode M: Ext-{0} RetransmitMode-{1} MainConnection-{2} IP-{3}", 
                    inExtension, inActivate, inMainConnection, inIPAddress);
                mLoggingInstance.Logging(LogLevel.DEBUG, logText.ToString());
            }

            // Unlike the neighbouring methods, no mInitialize check guards this lookup; after
            // UnInitializeDispatcher the collections are empty, so the lookup simply misses.
            Hashtable collection;
            string transmitterID;

            if (inMainConnection)
            {
                collection = mTransmitterCollection;
                transmitterID = inExtension;
            }
            else
            {
                collection = mAdditionalTransmitterCollection;
                transmitterID = inExtension + ";" + inIPAddress;
            }

            lock (collection.SyncRoot)
            {
                if (collection.ContainsKey(transmitterID))
                {
                    Transmitter lTransmitterInst = (Transmitter)collection[transmitterID];
                    // Applied only to a prepared transmitter; an unknown key is ignored.
                    lTransmitterInst.RestransmitterMode = inActivate;

                }
            }
        }

        /// <summary>
        /// Informs the dispatch that a response has been recieved
        /// </summary>
        /// <param name="inPacket">Packet</param>
        /// <param name="inMainConnection">true attached to main server else false</param>
        public void ResponseRecieve(PacketInfo inPacket, bool inMainConnection)
        {
            if (mInitialize)
            {
                if (mLoggingInstance != null)
                {
                    StringBuilder logText = new StringBuilder();
                    logText.AppendFormat(mCultureInfo, "[ChatEngine] F:Dispatcher::ResponseRecieve M: IP-{0} Port-{1} Ext-{2} Type-{3} TID-{4} MainConnection-{5} ServerIP-{6} SPort-{7}",
                        inPacket.mDestIPAddress, inPacket.mPortNumber, inPacket.mChatMessage.mExtensionNumber, inPacket.mChatMessage.mType,
                        inPacket.mChatMessage.mTransactionID, inMainConnection, inPacket.mServerIPAddress, inPacket.mSendingPortNumber);
                    mLoggingInstance.Logging(LogLevel.DEBUG, logText.ToString());
                }

                // Uses the same key construction as DispatchPacket, so a response reaches the
                // transmitter that sent the request.
                string lTransmitterID = inPacket.mChatMessage.mExtensionNumber;

                Hashtable collection;
                string transmitterID;

                if (inMainConnection)
                {
                    collection = mTransmitterCollection;
                    transmitterID = lTransmitterID;
                }
                else
                {
                    collection = mAdditionalTransmitterCollection;
                    transmitterID = lTransmitterID + ";" + inPacket.mServerIPAddress;
                }

                lock (collection.SyncRoot)
                {
                    if (collection.ContainsKey(transmitterID))
                    {
                        Transmitter lTransmitterInst = (Transmitter)collection[transmitterID];
                        // Responses for connections with no prepared transmitter are dropped
                        // silently.
                        lTransmitterInst.ResponseRecieve(inPacket);
                    }
                }
            }
        }

        /// <summary>
        /// Clear all queue packets for the transmitter represented by the extension number. Normally this will invoked 
        /// when stack sends primitive REQ_STOP
        /// </summary>
        /// <param name="inExtensionNumber">Extension Number</param>
        /// <param name="inMainConnection">Main Connection</param>
        /// <param name="inTimeOut">true when timeout else false</param>
        /// <param name="inIPAddress">IPAddress of the prov gatway</param>
        public void ClearAllQueueOutgoingPacket(string inExtensionNumber, bool inMainConnection, bool inTimeOut, string inIPAddress)
        {
            if (mInitialize)
            {
                if (mLoggingInstance != null)
                {
                    StringBuilder logText = new StringBuilder();
                    logText.AppendFormat(mCultureInfo, "[ChatEngine] F:Dispatcher::ClearAllQueueOutgoingPacket M: Ext-{0} MainConnection-{1} Timeout-{2} IP-{3}",
                        inExtensionNumber, inMainConnection, inTimeOut, inIPAddress);
                    mLoggingInstance.Logging(LogLevel.DEBUG, logText.ToString());
                }

                Hashtable collection;
                string transmitterID;

                if (inMainConnection)
                {
                    collection = mTransmitterCollection;
                    transmitterID = inExtensionNumber;
                }
                else
                {
                    collection = mAdditionalTransmitterCollection;
                    transmitterID = inExtensionNumber + ";" + inIPAddress;
                }

                if (collection.ContainsKey(transmitterID))
                {
                    Transmitter lTransmitterInst = (Transmitter)collection[transmitterID];

                    // On timeout the transmitter first times out all its packets and is then
                    // reset. Otherwise only its pending packets are cleared.
                    if (inTimeOut)
                    {
                        lTransmitterInst.TimeOutAllPakcet();
                        lTransmitterInst.ResetTransmitter();
                    }
                    else
                    {
                        lTransmitterInst.ClearAllPendingPacket();
                    }
                }
            }
        }

        #endregion
    }
}

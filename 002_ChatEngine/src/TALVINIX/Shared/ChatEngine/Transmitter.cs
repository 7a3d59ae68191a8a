using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading;

namespace TALVINIX.Shared.ChatEngine
{
    /// <summary>
    /// Class handles all transmission related operations
    /// </summary>
    internal class Transmitter : IDisposable
    {
        #region Private Member

        private const int TRANSACTION_ID_BOUNDRY = 9999;
        private bool mRetransmitterMode;
        private Queue mPacketQueue;
        private int mTransactionID;
        private object mTransmitterObject = new object();
        private CultureInfo mCultureInfo = new CultureInfo("en-US", true);
        private int mRetransmitCounter;
        private Timer mRetransmitTimer;
        private int mRetranmisionLimit;
        private int mRetranmisionTimer;
        private ISocketClass mSocketInstance;
        private ILogging mLoggingInstance;
        private bool mShuttingdown;


        #endregion

        #region Public Member

        /// <summary>
        /// Delegate which will be called when there is no reponse even after retransmission
        /// </summary>
        /// <param name="inPacket">packetinfo which did not get reponse</param>
        /// <returns>True Indicate Retransmission false Indicate stop tranmission</returns>
        public delegate bool TimeOutCallback(PacketInfo inPacket);
        /// <summary>
        /// Stop retransmission callback singal return
        /// </summary>
        public delegate void StopTranmissionPacketCallback(PacketInfo inPacket);

        /// <summary>
        /// Get/Set the retransmitter mode
        /// Retransmitter mode true sent the first item in the queue other send all item in the queue 
        /// gets reset when peer not responding
        /// </summary>
        public bool RestransmitterMode
        {
            get
            {
                return mRetransmitterMode;
            }

            set
            {
                mRetransmitterMode = value;
            }
        }
        /// <summary>
        /// Get/Set the Transction ID 
        /// </summary>
        public int TransactionID
        {
            get
            {
                lock (mTransmitterObject)
                {
                    Interlocked.Increment(ref mTransactionID);

                    if (mTransactionID > TRANSACTION_ID_BOUNDRY)
                    {
                        mTransactionID = 1;
                    }

                    return mTransactionID;
                }
            }
            set
            {
                mTransactionID = value;
            }

        }

        /// <summary>
        /// Logging Instance, If null will not log ChatEngine Log
        /// will be used when new internal class is instantiated
        /// </summary>
        public ILogging LoggingInstance
        {
            set
            {
                mLoggingInstance = value;
            }
        }
        /// <summary>
        /// Event gets fired when a packet gets no response within the retransmission limit
        /// </summary>
        public event TimeOutCallback TimeOutEvent;

        /// <summary>
        /// Event gets fired when retransmission is stopped after a time out
        /// </summary>
        public event StopTranmissionPacketCallback StopTranmissionEvent;
        #endregion

        #region Constructor

        /// <param name="inRetransmitionLimit"> number of retransmission to be made when dont get response from peer</param>
        /// <param name="inRetranmitionTime">Time in Second at which retransmission has to done</param>
        public Transmitter(ISocketClass inSocketInstance, int inRetransmitionLimit, int inRetranmitionTime)
        {
            RestransmitterMode = true;
            TransactionID = 0;

            mPacketQueue = new Queue();

            TimerCallback tTimerCallback = new TimerCallback(RetranmissionCallback);

            //------timer will be started later once the data is transmitted
            mRetransmitTimer = new Timer(tTimerCallback, null, Timeout.Infinite, Timeout.Infinite);

            mSocketInstance = inSocketInstance;

            mRetranmisionLimit = inRetransmitionLimit;

            //-----multiplied by 1000 because to Change function is accepting time interval as Ms
            mRetranmisionTimer = inRetranmitionTime * 1000;
        }
        #endregion

        #region IDisposable Methods
        /// <summary>
        /// Implements the dispose method of IDispoable, resets the transmitter and disposes the timer
        /// </summary>
        public void Dispose()
        {

            mShuttingdown = true;

            ResetTransmitter();

            if (mRetransmitTimer != null)
            {
                lock (mTransmitterObject)
                {
                    mRetransmitTimer.Dispose();
                }
            }

        }
        #endregion

        #region Public Methods

        /// <summary>
        /// sends the bytes array, data contains actual PDU a transaction is made.
        /// </summary>
        /// <param name="inPacketInfo">packet containing receiver details and the actual PDU</param>
        /// <returns>Send Status</returns>
        public bool Transmit(PacketInfo inPacketInfo)
        {
            //---------- when retranmition in progress just queue the packet
            bool tReturn = true;

            if (mRetransmitterMode)
            {
                lock (mPacketQueue.SyncRoot)
                {
                    if (mPacketQueue.Count == 0)
                    {
                        AddItemToQueue(inPacketInfo);
                        //------send only for that case where hadnt framed any packet
                        tReturn = StartTransmission();
                    }
                    else
                    {
                        AddItemToQueue(inPacketInfo);
                    }
                }
            }
            else
            {
                if (mLoggingInstance != null)
                {
                    StringBuilder tLogMessageBuilder = new StringBuilder();

                    tLogMessageBuilder.AppendFormat(mCultureInfo, "[ChatEngine] F:Transmitter::Transmit M:IP-{0} PortNumber-{1} Ext-{2} TID-{3} Type-{4} Msg-{5}",
                        inPacketInfo.mDestIPAddress,
                        inPacketInfo.mPortNumber,
                        inPacketInfo.mChatMessage.mExtensionNumber,
                        inPacketInfo.mChatMessage.mTransactionID,
                        inPacketInfo.mChatMessage.mType,
                        inPacketInfo.mChatMessage.mMessage
                        );
                    mLoggingInstance.Logging(LogLevel.DEBUG, tLogMessageBuilder.ToString());

                }

                tReturn = mSocketInstance.SendMessage(inPacketInfo.mDestIPAddress, inPacketInfo.mPortNumber, inPacketInfo.mData);

            }
            return tReturn;
        }

        /// <summary>
        /// Function KIIL TRANSCTIONS
        /// </summary>
        public void ResponseRecieve(PacketInfo inPacketInfo)
        {
            //----- Posible there wil be different kind of response but the check which is done ere
            //------is a very generic with this understanding we removing the first item from the queue

            //--------KILL Transction
            lock (mPacketQueue.SyncRoot)
            {
                if (mPacketQueue.Count > 0)
                {
                    PacketInfo tQueueTopItemInfo = (PacketInfo)mPacketQueue.Peek();

                    //--------------------RESPONSE SHOULD CONTAIN A VALID TRANSACTION ID----------------------
                    if ((inPacketInfo.mChatMessage.mType == ChatPacketType.ConectionOk) || (inPacketInfo.mChatMessage.mType == ChatPacketType.ExistMaxChatSession) || (inPacketInfo.mChatMessage.mType == ChatPacketType.NotSupportedOtherServerChat))
                    {
                        //--- Request Transaciton Only can unlock the top of the queue
                        if (tQueueTopItemInfo.mChatMessage.mType == ChatPacketType.ConnectionRequest)
                        {
                            ResetRetransmitionTimer();

                            RemoveItemFromQueue();

                            //-----OnlyConection ok , should start 
                            if (inPacketInfo.mChatMessage.mType == ChatPacketType.ConectionOk)
                            {
                                if (mRetransmitterMode)
                                {
                                    StartTransmission();
                                }

                                else
                                {
                                    ClearAllPendingPacket();
                                }
                            }
                            else
                            {
                                TimeOutAllPakcet();

                                ResetTransmitter();
                            }
                        }
                    }
                    else if ((inPacketInfo.mChatMessage.mType == ChatPacketType.Acknowledgement) &&
                        (tQueueTopItemInfo.mChatMessage.mTransactionID == inPacketInfo.mChatMessage.mTransactionID))
                    {
                        ResetRetransmitionTimer();
                        RemoveItemFromQueue();

                        StartTransmission();
                    }
                }
            }
        }
        /// <summary>
        /// Clear all transital queues and reset all the parameter to intialized already stop all the process.
        /// </summary>
        public void ResetTransmitter()
        {
            ResetRetransmitionTimer();

            //---------------pakcet queue
            if (mPacketQueue != null)
            {
                lock (mPacketQueue.SyncRoot)
                {
                    mPacketQueue.Clear();

                    //------------reset all the related variable
                    mRetransmitterMode = true;
                    mRetransmitCounter = 0;
                    TransactionID = 0;

                }

            }
        }
        public void TimeOutAllPakcet()
        {
            ResetRetransmitionTimer();

            lock (mPacketQueue.SyncRoot)
            {
                while (mPacketQueue.Count > 0)
                {
                    PacketInfo tTopPacket = (PacketInfo)mPacketQueue.Dequeue();

                    if (TimeOutEvent != null)
                    {
                        TimeOutEvent(tTopPacket);
                    }
                }
            }

        }

        #endregion

        #region Private Method

        private void StartRetransmitionTimer()
        {
            if (mRetransmitTimer != null)
            {
                lock (mTransmitterObject)
                {
                    //--------after the change period and interval change to do not repeat it self
                    if (!mShuttingdown)
                    {
                        mRetransmitTimer.Change(mRetranmisionTimer, Timeout.Infinite);
                    }
                }
            }
        }

        private void ResetRetransmitionTimer()
        {
            if (mRetransmitTimer != null)
            {
                lock (mTransmitterObject)
                {
                    mRetransmitCounter = 0;
                    if (!mShuttingdown)
                    {
                        mRetransmitTimer.Change(Timeout.Infinite, Timeout.Infinite);
                    }
                }
            }
        }

        private void RetranmissionCallback(Object inState)
        {
            if (!mShuttingdown)
            {
                mRetransmitCounter++;

                if (mRetransmitCounter > mRetranmisionLimit)
                {
                    mRetransmitCounter = 0;

                    PacketInfo tPacketInfo = new PacketInfo();
                    bool tTimedOut = false;

                    lock (mPacketQueue.SyncRoot)
                    {
                        if (mPacketQueue.Count > 0)
                        {
                            //----------remove the top item first and then see wether the need of retranmission is false.
                            tPacketInfo = (PacketInfo)mPacketQueue.Peek();

                            RemoveItemFromQueue();

                            tTimedOut = true;
                        }
                    }

                    if (tTimedOut)
                    {
                        bool tNeedRetransmission = true;

                        //----one who raised the event need to say wether retransmission really needed
                        if (TimeOutEvent != null)
                        {
                            tNeedRetransmission = TimeOutEvent(tPacketInfo);
                        }

                        //---------yes retransmission needed and continue the question mark in packet
                        if (tNeedRetransmission)
                        {
                            StartTransmission();
                        }
                        else
                        {

                            TimeOutAllPakcet();

                            //-------raise event to stop transmission
                            if (StopTranmissionEvent != null)
                            {
                                StopTranmissionEvent(tPacketInfo);
                            }
                        }

                    }
                }
                else
                {
                    StartTransmission();
                }
            }
        }

        private bool StartTransmission()
        {
            bool tReturn = false;


            lock (mPacketQueue.SyncRoot)
            {
                if ((mSocketInstance != null) && (mPacketQueue.Count > 0))
                {
                    //------------------check the first packet in the queue
                    PacketInfo tPacketInfo = (PacketInfo)mPacketQueue.Peek();

                    if (mLoggingInstance != null)
                    {
                        StringBuilder tLogMessageBuilder = new StringBuilder();

                        tLogMessageBuilder.AppendFormat(mCultureInfo, "[ChatEngine] F:Transmitter::StartTransmission M:IP-{0} PortNumber-{1} Ext-{2} TID-{3} Type-{4} Msg-{5}",
                            tPacketInfo.mDestIPAddress,
                            tPacketInfo.mPortNumber,
                            tPacketInfo.mChatMessage.mExtensionNumber,
                            tPacketInfo.mChatMessage.mTransactionID,
                            tPacketInfo.mChatMessage.mType,
                            tPacketInfo.mChatMessage.mMessage
                            );
                        mLoggingInstance.Logging(LogLevel.DEBUG, tLogMessageBuilder.ToString());

                    }
                    //-------sends the packet 
                    tReturn = mSocketInstance.SendMessage(tPacketInfo.mDestIPAddress, tPacketInfo.mPortNumber, tPacketInfo.mData);

                    //-------if transmission successful start the time out
                    if (tReturn)
                    {
                        StartRetransmitionTimer();
                    }
                }
            }
            return tReturn;
        }

        public void ClearAllPendingPacket()
        {
            StringBuilder tLogMessageBuilder;

            lock (mPacketQueue.SyncRoot)
            {
                tLogMessageBuilder = new StringBuilder();

                while (mPacketQueue.Count > 0)
                {
                    PacketInfo tTopPacket = (PacketInfo)mPacketQueue.Dequeue();

                    if (mLoggingInstance != null)
                    {
                        tLogMessageBuilder.Length = 0;

                        tLogMessageBuilder.AppendFormat(mCultureInfo, "[ChatEngine] F:Transmitter::StartTransmission M:IP-{0} PortNumber-{1} Ext-{2} TID-{3} Type-{4} Msg-{5}",
                             tTopPacket.mDestIPAddress,
                              tTopPacket.mPortNumber,
                              tTopPacket.mChatMessage.mExtensionNumber,
                              tTopPacket.mChatMessage.mTransactionID,
                              tTopPacket.mChatMessage.mType,
                            tTopPacket.mChatMessage.mMessage
                            );
                        mLoggingInstance.Logging(LogLevel.DEBUG, tLogMessageBuilder.ToString());

                    }

                    mSocketInstance.SendMessage(tTopPacket.mDestIPAddress, tTopPacket.mPortNumber, tTopPacket.mData);

                }
            }
        }
        private void AddItemToQueue(PacketInfo tItem)
        {
            lock (mPacketQueue.SyncRoot)
            {
                mPacketQueue.Enqueue(tItem);
            }
        }
        private void RemoveItemFromQueue()
        {
            lock (mPacketQueue.SyncRoot)
            {
                if (mPacketQueue.Count > 0)
                {
                    mPacketQueue.Dequeue();
                }
            }
        }
        #endregion

    }
}

namespace TALVINIX.Shared.ChatEngine
{
    /// <summary>
    /// Contains information about the message to be sent and recd
    /// </summary>
    internal struct ChatMessage
    {
        /// <summary>
        /// value check thru ChatPacketType enum
        /// </summary>
        public ChatPacketType mType;                    
        /// <summary>
        /// unsigned short
        /// check thru the ChatProtocol.h file for valid values
        /// </summary>
        public int mTransactionID;                
        /// <summary>
        /// check thru the ChatProtocol.h file for valid values
        /// </summary>
        public int mMessageLength;                       
        /// <summary>
        /// unsigned int
        /// check thru thru the ChatProtocol.h file for valid values
        /// </summary>
        public int mPortNumber;
        /// <summary>
        ///the chat version. 
        /// </summary>
        public double mVersion;
        /// <summary>
        /// true when the peer belongs to another PBX
        /// </summary>
        public bool mOtherPBX;
        public bool mResponseNeeded;
        /// <summary>
        /// char[EXT_NO_SIZE + 1]
        ///  check thru the ChatProtocol.h file for valid values
        /// </summary>
       public string mExtensionNumber;               
        /// <summary>
        /// char[MSG_SIZE+1]
        /// check thru check thru the ChatProtocol.h file for valid values
        /// </summary>
        public string   mMessage;                       
        /// <summary>
        /// char[EXT_NAME_SIZE + 1]
        /// </summary>
        public string   mExtensionName;
        public string mServerIPAddress;

        public int mSendingPortNumber;

        public int mServerPortNo;
    }
}

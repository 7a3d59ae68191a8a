using System;

namespace TALVINIX.Shared.ChatEngine
{
    /// <summary>
    /// Contians information about the LL and HL message
    /// combines all the details of Chat message and LL message
    /// </summary>
    public struct PacketInfo  
    {
        internal string mDestIPAddress;
        /// <summary>
        /// Byte array representaion the Data Message
        /// </summary>
        internal byte[] mData;
        internal int mPortNumber;
        internal ChatMessage mChatMessage;

        internal string mServerIPAddress;


        internal int mSendingPortNumber;

       
    }
}

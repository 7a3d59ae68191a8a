/*
 * Declares the log severity levels passed to ILogging and the packet kinds stored in
 * ChatMessage.mType.
 */
namespace TALVINIX.Shared.ChatEngine
{
    public enum LogLevel
    {
        DEBUG,
        INFO,
        WARN,
        ERROR,
        FATAL
    }
    internal enum ChatPacketType
    {
        /// <summary>
        /// Stays at the head of Transmitter's queue until ConectionOk, ExistMaxChatSession or
        /// NotSupportedOtherServerChat arrives.
        /// </summary>
        ConnectionRequest,
        ConectionOk,
        Text,
        Logout,
        ExistMaxChatSession,
        UnknownError,
        CloseConnection,
        Text_V2,    
        Acknowledgement,
        ConnectionNotInitialize,
        NotSupportedOtherServerChat,
        TypingMessage,
        TypingMessageClear,
        NotValidFormat,
        ChatControllerShutDown,
        RequestForPBXAccessCode,
        ReplyForPBXAccessCode,
        ConferencePortRequest,
        ConferencePortResponse

    }
}

using System;
using System.Globalization;
using System.Text;

namespace TALVINIX.Shared.ChatEngine
{
    /// <summary>
    /// Encodes a ChatMessage into one UDP datagram and decodes it back.
    /// The datagram is UTF-8 text, one field a line, in this order: type, sender's extension,
    /// sender's listening port, transaction id, version, other PBX, server IP address, server port,
    /// length of the extension name, then the extension name followed by the message text.
    /// Numbers are written with the invariant culture.
    /// </summary>
    internal class ChatParser
    {
        #region Fields

        private const char FIELD_SEPARATOR = '\n';

        private const int FIELD_COUNT = 10;

        // Own extension number, sent as the sender of every packet
        private string mExtensionNumber = string.Empty;

        // Own listening port, sent as the port to answer to
        private int mPortNumber;

        // Logging Instance
        private ILogging mLoggingInstance;

        #endregion

        #region Properties

        /// <summary>
        /// gives the instance of a logger to log the messages to
        /// </summary>
        public ILogging LoggingInstance
        {
            set { mLoggingInstance = value; }
        }

        /// <summary>
        /// Own extension number written into every packet
        /// </summary>
        public string ExtensionNumber
        {
            set { mExtensionNumber = value; }
        }

        /// <summary>
        /// Own listening port written into every packet
        /// </summary>
        public int PortNumber
        {
            set { mPortNumber = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Encode a message into a datagram. The extension and port of the message are those of the peer;
        /// the packet carries the own ones instead.
        /// </summary>
        /// <param name="inMessage">Message to send</param>
        /// <returns>Datagram</returns>
        public byte[] EncodeData(ChatMessage inMessage)
        {
            string tName = (inMessage.mExtensionName != null) ? inMessage.mExtensionName : string.Empty;
            string[] tFields = new string[]
            {
                ((int)inMessage.mType).ToString(CultureInfo.InvariantCulture),
                mExtensionNumber,
                mPortNumber.ToString(CultureInfo.InvariantCulture),
                inMessage.mTransactionID.ToString(CultureInfo.InvariantCulture),
                inMessage.mVersion.ToString("R", CultureInfo.InvariantCulture),
                inMessage.mOtherPBX.ToString(),
                inMessage.mServerIPAddress,
                inMessage.mServerPortNo.ToString(CultureInfo.InvariantCulture),
                tName.Length.ToString(CultureInfo.InvariantCulture),
                tName + inMessage.mMessage
            };
            return Encoding.UTF8.GetBytes(string.Join(FIELD_SEPARATOR.ToString(), tFields));
        }

        /// <summary>
        /// Decode a datagram. What does not decode comes back with the type NotValidFormat.
        /// </summary>
        /// <param name="inData">Datagram</param>
        /// <param name="inLen">Length of the datagram</param>
        /// <returns>Message; mExtensionNumber and mPortNumber are the sender's</returns>
        public ChatMessage DecodeData(byte[] inData, int inLen)
        {
            ChatMessage tMessage = new ChatMessage();
            tMessage.mType = ChatPacketType.NotValidFormat;
            try
            {
                string[] tFields = Encoding.UTF8.GetString(inData, 0, inLen).Split(new char[] { FIELD_SEPARATOR }, FIELD_COUNT);
                int tType, tNameLength;
                if (tFields.Length == FIELD_COUNT
                    && int.TryParse(tFields[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out tType)
                    && Enum.IsDefined(typeof(ChatPacketType), tType)
                    && int.TryParse(tFields[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out tMessage.mPortNumber)
                    && int.TryParse(tFields[3], NumberStyles.Integer, CultureInfo.InvariantCulture, out tMessage.mTransactionID)
                    && double.TryParse(tFields[4], NumberStyles.Float, CultureInfo.InvariantCulture, out tMessage.mVersion)
                    && bool.TryParse(tFields[5], out tMessage.mOtherPBX)
                    && int.TryParse(tFields[7], NumberStyles.Integer, CultureInfo.InvariantCulture, out tMessage.mServerPortNo)
                    && int.TryParse(tFields[8], NumberStyles.Integer, CultureInfo.InvariantCulture, out tNameLength)
                    && tNameLength >= 0 && tNameLength <= tFields[9].Length)
                {
                    tMessage.mType = (ChatPacketType)tType;
                    tMessage.mExtensionNumber = tFields[1];
                    tMessage.mServerIPAddress = tFields[6];
                    tMessage.mExtensionName = tFields[9].Substring(0, tNameLength);
                    tMessage.mMessage = tFields[9].Substring(tNameLength);
                    tMessage.mMessageLength = tMessage.mMessage.Length;
                }
            }
            catch (ArgumentException tException)
            {
                if (mLoggingInstance != null)
                {
                    mLoggingInstance.Logging(LogLevel.WARN, "[ChatEngine] F:ChatParser::DecodeData M:ArgumentException -" + tException.Message);
                }
            }
            if (tMessage.mType == ChatPacketType.NotValidFormat && mLoggingInstance != null)
            {
                mLoggingInstance.Logging(LogLevel.WARN, "[ChatEngine] F:ChatParser::DecodeData M:Not valid format, Length-" + inLen.ToString(CultureInfo.InvariantCulture));
            }
            return tMessage;
        }

        #endregion
    }
}

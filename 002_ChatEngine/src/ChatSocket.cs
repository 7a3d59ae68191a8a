/*
 * Holds the one UDP socket used to send datagrams to any address and port, bound to a chosen local
 * interface on an OS-assigned port. InitializeChatSocket closes any previous socket through
 * UnInitializeChatSocket before binding a new one. SendMessage and UnInitializeChatSocket lock on
 * the socket instance itself, so a close cannot run in the middle of a send. Failures are logged
 * and reported as false rather than thrown, except the critical types picked out by IsCriticalExp.
 */
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Diagnostics.CodeAnalysis;

namespace TALVINIX.Shared.ChatEngine
{

    internal class ChatSocket : ISocketClass
    {
        #region Fields

        /// <summary>
        /// Null while uninitialized. The instance also serves as the lock object shared by
        /// SendMessage and UnInitializeChatSocket.
        /// </summary>
        private UdpClient mSocket;
        // Logging Instance
        private ILogging mLoggingInstance;

        private CultureInfo mCultureInfo = new CultureInfo("en-US", true);
        #endregion

        #region Properties

        /// <summary>
        /// gives the instance of a logger to log the messages to
        /// </summary>
        public ILogging LoggingInstance
        {
            set { mLoggingInstance = value; }
        }

        #endregion

        #region Constructor

        public ChatSocket()
        {
        }


        #endregion

        #region Public Method
        /// <summary>
        /// Initialize The Chat Socket
        /// </summary>
        /// <param name="inLocalIPAddress">Local IP Address</param>
        /// <returns>true when successful else false</returns>
        public bool InitializeChatSocket(IPAddress inLocalIPAddress)
        {
            bool lresult = false;
            try
            {
                // If closing the old socket fails, no new socket is created and false is returned.
                bool ldeinitResult = UnInitializeChatSocket();
                if (ldeinitResult)
                {
                    // Port 0 lets the OS choose the local sending port.
                    IPEndPoint lIPEndPoint = new IPEndPoint(inLocalIPAddress, 0);

                    mSocket = new UdpClient(lIPEndPoint);
                    lresult = true;
                }

            }
            catch (SocketException socExp)
            {
                if (mLoggingInstance != null)
                {
                    mLoggingInstance.Logging(LogLevel.WARN, "[ChatEngine] F:ChatSocet::InitializeChatSocket M:SocketException -" + socExp.Message);
                }
            }
            catch (ArgumentNullException argExp)
            {
                if (mLoggingInstance != null)
                {
                    mLoggingInstance.Logging(LogLevel.WARN, "[ChatEngine] F:ChatSocet::InitializeChatSocket M:ArgumentNullException -" + argExp.Message);
                }
            }
            catch (ArgumentOutOfRangeException argoutExp)
            {
                if (mLoggingInstance != null)
                {
                    mLoggingInstance.Logging(LogLevel.WARN, "[ChatEngine] F:ChatSocet::InitializeChatSocket M:ArgumentOutOfRangeException -" + argoutExp.Message);
                }
            }
            return lresult;
        }

        /// <summary>
        /// UnInitializeChatSocket
        /// </summary>
        /// <returns>true when successful else false</returns>
        public bool UnInitializeChatSocket()
        {
            bool result = true;

            try
            {
                if (mSocket != null)
                {
                    // Waits for any SendMessage currently holding this instance, then closes the
                    // socket and clears the field.
                    lock (mSocket)
                    {
                        mSocket.Close();
                        mSocket = null;
                    }
                }
            }
            catch (SocketException socExp)
            {
                if (mLoggingInstance != null)
                {
                    mLoggingInstance.Logging(LogLevel.WARN, "[ChatEngine] F:ChatSocet::UnInitializeChatSocket M:SocketException -" + socExp.Message);
                }
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Placed a request to stack to send the datagram
        /// </summary>
        /// <param name="inRecieverIPAddress">Reciever IP Address</param>
        /// <param name="inRecieverChatPort">Reciever Chat Port Number</param>
        /// <param name="inData">Datagram</param>
        /// <returns>true when successful else false</returns>
        public bool SendMessage(string inRecieverIPAddress, int inRecieverChatPort, byte[] inData)
        {
            bool result = false;
            // A local copy ensures the lock is taken on a non-null instance even if another thread
            // clears the field in between.
            UdpClient lSocket = mSocket;
            if (lSocket == null)
            {
                return result;
            }
            lock (lSocket)
            {
                // Checked again under the lock. If UnInitializeChatSocket closed the socket while
                // this call waited, the field is now null and false is returned.
                if (mSocket != null)
                {
                    try
                    {
                        // Malformed or null address text throws here, is caught by the general
                        // handler below, and yields false.
                        IPAddress lIPAddress = IPAddress.Parse(inRecieverIPAddress);

                        IPEndPoint endPoint = new IPEndPoint(lIPAddress, inRecieverChatPort);

                        // True means only that Send returned without throwing; nothing here
                        // confirms delivery.
                        mSocket.Send(inData, inData.Length, endPoint);
                        result = true;
                    }
                    catch (SocketException socExp)
                    {
                        if (mLoggingInstance != null)
                        {
                            mLoggingInstance.Logging(LogLevel.WARN, "[ChatEngine] F:ChatSocet::SendMessage M:SocketException -" + socExp.Message);
                        }

                    }
                    catch (Exception exp)
                    {
                        if (mLoggingInstance != null)
                        {
                            mLoggingInstance.Logging(LogLevel.WARN, "[ChatEngine] F:ChatSocet::SendMessage M:Exception -" + exp.Message);
                        }
                        if (IsCriticalExp(exp))
                        {
                            throw;
                        }
                    }
                }
            }
            return result;
        }

       
        #endregion

        #region Private Method

        /// <summary>
        /// Determines whether a OS exception is critical
        /// </summary>
        /// <param name="ex"></param>
        /// <returns>true when exception is critical else false</returns>
        private bool IsCriticalExp(Exception ex)
        {
            // SendMessage rethrows these exception types instead of returning false.
            if ((ex is OutOfMemoryException) ||
                (ex is AppDomainUnloadedException) ||
                (ex is BadImageFormatException) ||
                (ex is CannotUnloadAppDomainException) ||
                (ex is InvalidProgramException) || (ex is ThreadAbortException))
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}

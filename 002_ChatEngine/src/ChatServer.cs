/*
 * Receives UDP datagrams on one local endpoint with a background thread and passes each one to
 * SocketCallbackEvent subscribers. InitializeChatServer must run first: it binds the UdpClient,
 * falling back to an OS-chosen port, and StartChatServer refuses to start without it.
 * StartChatServer runs StartListeningMessage on a new thread. StopChatServer clears the flags,
 * closes the socket to unblock the pending Receive, and then waits on a ManualResetEvent that the
 * thread sets as it exits. The caller's thread and the listening thread share mListeningSocket,
 * mRemoteIpEndPoint, mServerStarted and mThreadIsActive. ChatServerDisconnectedEvent is raised
 * only when the loop dies on its own.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace TALVINIX.Shared.ChatEngine
{
    internal class ChatServer
    {

        #region Fields

        /// <summary>
        /// Bound by ConfigureListenerSocket and read by the listening thread. StopChatServer closes
        /// it, which is what makes the blocked Receive call return.
        /// </summary>
        private UdpClient mListeningSocket;
        /// <summary>
        /// Reset to Any:0 before each start. Every Receive overwrites it with the sender's address
        /// and port, which are then passed to the callback.
        /// </summary>
        private IPEndPoint mRemoteIpEndPoint;
        private Thread mListeningThread;
        /// <summary>
        /// True only after a successful bind. Closing the socket in StopChatServer clears it, so
        /// after any stop InitializeChatServer must be called again before StartChatServer.
        /// </summary>
        private bool mIsLocalConfigure;
        /// <summary>
        /// Set just before the thread starts. It is cleared by StopChatServer and also by the
        /// listening thread when it leaves, so a server whose loop died reports
        /// ChatServerNotStarted on stop.
        /// </summary>
        private bool mServerStarted;
        /// <summary>
        /// Loop condition of the listening thread. StopChatServer clears it before closing the
        /// socket, so the exception caused by the close is not treated as a disconnect.
        /// </summary>
        private bool mThreadIsActive;
        /// <summary>
        /// Starts unsignaled. The listening thread resets it on entry and sets it on exit, and
        /// StopChatServer blocks on it until the receive loop has finished.
        /// </summary>
        private ManualResetEvent mSocketThreadResetEvent;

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

        #endregion

        #region Events

        /// <summary>
        /// Raised on the listening thread for every datagram received while active; inLen always
        /// equals inData.Length.
        /// </summary>
        public delegate void SocketCallback(string inIPAddress, int inPortNumber, byte[] inData, int inLen);

        public event SocketCallback SocketCallbackEvent;

        #endregion

        #region Types/Enums

        /// <summary>
        /// Results of StartChatServer and StopChatServer; InitializeChatServer reports through a
        /// port number instead.
        /// </summary>
        public enum ChatServerErrorMessage { Suceed, ChatServerNotInitialize, FailToStartChatServer, ChatServerNotStarted, FailToStopChatServer }


        #endregion

        #region Listener

        /// <summary>
        /// delegate defines the Chat Server disconnected to the outside world
        /// </summary>
        public delegate void ChatServerDisconnected();

        /// <summary>
        /// Raised from the listening thread only when the loop ended on an exception while
        /// mThreadIsActive was still true, never as a result of StopChatServer.
        /// </summary>
        public event ChatServerDisconnected ChatServerDisconnectedEvent;


        #endregion

        #region Construnctor

        public ChatServer()
        {
            mIsLocalConfigure = false;
            mServerStarted = false;
            mThreadIsActive = false;
            mSocketThreadResetEvent = new ManualResetEvent(false);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Initialize the Chat Server. This will configure the listener end point.
        /// </summary>
        /// <param name="inLocalIPAddress">Network interface address</param>
        /// <param name="inPortNumber">Port number</param>
        /// <returns>Port number used by the chat server</returns>
        public int InitializeChatServer(IPAddress inLocalIPAddress, int inPortNumber)
        {
            // Returns the port actually bound, or -1 when both bind attempts fail or the endpoint
            // cannot be built.
            int returnPortNumber = inPortNumber;
            try
            {
                // A running server is stopped first so its receive thread is not left reading a
                // socket that is about to be replaced.
                if(mServerStarted)
                {
                    StopChatServer();
                }
                IPEndPoint lIPEndPoint = new IPEndPoint(inLocalIPAddress, inPortNumber);

                bool result = ConfigureListenerSocket(lIPEndPoint);

                if (!result)
                {
                    // Port 0 asks the OS for any free port. For example, if 6000 is already taken,
                    // the first bind fails, the retry binds an ephemeral port, and that port
                    // number is returned instead of 6000.
                    lIPEndPoint.Port = 0;
                    result = ConfigureListenerSocket(lIPEndPoint);
                }

                if (!result)
                {
                    returnPortNumber = -1;
                    mIsLocalConfigure = false;
                }
                else
                {
                    // The bound port is read back from the socket, because after the port 0
                    // fallback the requested number is not the real one.
                    returnPortNumber = ((IPEndPoint)mListeningSocket.Client.LocalEndPoint).Port;
                    mIsLocalConfigure = true;
                }
            }
            catch (ArgumentOutOfRangeException argexp)
            {
                if (mLoggingInstance != null)
                {
                    mLoggingInstance.Logging(LogLevel.WARN, "[ChatEngine] F:ChatServer::InitializeChatServer M:ArgumentOutOfRangeException -" + argexp.Message);
                }
                returnPortNumber = -1;
                mIsLocalConfigure = false;
            }
            return returnPortNumber;
        }

        /// <summary>
        /// Start the Chat Server
        /// </summary>
        /// <returns>Return Chat Error Message</returns>
        public ChatServerErrorMessage StartChatServer()
        {
            // Returned unchanged when InitializeChatServer has not succeeded.
            ChatServerErrorMessage message = ChatServerErrorMessage.ChatServerNotInitialize;
            if(mIsLocalConfigure)
            {
                if (mServerStarted)
                {
                    StopChatServer();
                }
                mRemoteIpEndPoint = new IPEndPoint(IPAddress.Any, 0);
                bool lResult =false;
                try
                {
                    ThreadStart lThreadStart = new ThreadStart(this.StartListeningMessage);
                    mListeningThread = new Thread(lThreadStart);
                    // Both flags are set before Start so that the new thread already sees
                    // mThreadIsActive true when it first tests its loop condition.
                    mServerStarted = true;
                    mThreadIsActive = true;

                    mListeningThread.Start();

                    lResult = true;
                }
                catch (OutOfMemoryException memoryExcp)
                {
                    if (mLoggingInstance != null)
                    {
                        mLoggingInstance.Logging(LogLevel.WARN, "[ChatEngine] F:ChatServer::StartChatServer M:OutOfMemoryException -" + memoryExcp.Message);
                    }
                }
                catch (ThreadStateException tsExcp)
                {
                    if (mLoggingInstance != null)
                    {
                        mLoggingInstance.Logging(LogLevel.WARN, "[ChatEngine] F:ChatServer::StartChatServer M:ThreadStateException -" + tsExcp.Message);
                    }
                }
                catch (Exception exp)
                {
                    if (mLoggingInstance != null)
                    {
                        mLoggingInstance.Logging(LogLevel.WARN, "[ChatEngine] F:ChatServer::StartChatServer M:Exception -" + exp.Message);
                    }

                    // Process-level failures are rethrown after logging; all other failures fall
                    // through to FailToStartChatServer.
                    if (IsCriticalExp(exp))
                    {
                        throw;
                    }

                }

                if(lResult)
                {
                    message = ChatServerErrorMessage.Suceed;
                }
                else
                {
                    message = ChatServerErrorMessage.FailToStartChatServer;
                    // Rolls the flags back so a later StopChatServer does not wait for a thread
                    // that never ran.
                    mServerStarted = false;
                    mThreadIsActive = false;
                }
            }
            return message;
        }

        /// <summary>
        /// Stop the Chat Server
        /// </summary>
        /// <returns>Return Chat Error Message</returns>
        public ChatServerErrorMessage StopChatServer()
        {
            ChatServerErrorMessage message = ChatServerErrorMessage.ChatServerNotStarted;
            if (mServerStarted)
            {
                // Cleared before the socket is closed so the listening thread, on catching the
                // close-induced exception, computes abortExp as false and stays silent.
                mServerStarted = false;
                mThreadIsActive = false;

                try
                {
                    if(mListeningSocket != null)
                    {
                        // Closing unblocks the thread's Receive with an exception, which ends its
                        // loop.
                        mListeningSocket.Close();
                        mListeningSocket = null;
                        mIsLocalConfigure = false;
                    }

                    message = ChatServerErrorMessage.Suceed;

                    // Blocks until StartListeningMessage has passed its Set call, so the loop is
                    // known to be finished before the thread object is dropped.
                    mSocketThreadResetEvent.WaitOne();

                    if(mListeningThread != null)
                    {
                        mListeningThread.Abort();
                        mListeningThread = null;
                    }

                }
                catch (SocketException socExp)
                {
                    if (mLoggingInstance != null)
                    {
                        mLoggingInstance.Logging(LogLevel.WARN, "[ChatEngine] F:ChatServer::StopChatServer M:SocketException -" + socExp.Message);
                    }
                    message = ChatServerErrorMessage.FailToStopChatServer;
                }
                catch (Exception exp)
                {
                    if (mLoggingInstance != null)
                    {
                        mLoggingInstance.Logging(LogLevel.WARN, "[ChatEngine] F:ChatServer::StopChatServer M:Exception -" + exp.Message);
                    }
                    message = ChatServerErrorMessage.FailToStopChatServer;

                    if (IsCriticalExp(exp))
                    {
                        throw;
                    }
                }
            }
            else if (mListeningSocket != null)
            {
                mListeningSocket.Close();
                mListeningSocket = null;
                mIsLocalConfigure = false;
            }
            return message;
        }

        #endregion

        #region Private Methods


        /// <summary>
        /// This function continously listens the port. 
        /// </summary>
        private void StartListeningMessage()
        {
            if (mLoggingInstance != null)
            {
                mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatServer::StartListeningMessage");
            }

            bool abortExp = false;

            // With no socket, the loop is skipped, mServerStarted is cleared and the event is set
            // without a prior Reset.
            if (mListeningSocket != null)
            {
                // Unsignaled from here until the thread leaves the loop, which keeps
                // StopChatServer's WaitOne blocked until then.
                mSocketThreadResetEvent.Reset();

                while (mThreadIsActive)
                {
                    try
                    {

                        // Blocks until a datagram arrives. Passing the field by ref stores the
                        // sender's endpoint for the callback below.
                        byte[] lBuffer = mListeningSocket.Receive(ref mRemoteIpEndPoint);

                        // Checked again because a stop may have been requested while Receive was
                        // blocked.
                        if (mThreadIsActive && SocketCallbackEvent != null)
                        {

                            SocketCallbackEvent(mRemoteIpEndPoint.Address.ToString(), mRemoteIpEndPoint.Port, lBuffer, lBuffer.Length);
                        }
                    }
                    catch (ObjectDisposedException objDispose)
                    {
                        abortExp = true;
                        if (mLoggingInstance != null)
                        {
                            mLoggingInstance.Logging(LogLevel.WARN, "[ChatEngine] F:ChatServer::StartListeningMessage M:ObjectDisposedException -" + objDispose.Message);
                        }
                        break;
                    }
                    catch (SocketException socExp)
                    {
                        abortExp = true;
                        if (mLoggingInstance != null)
                        {
                            mLoggingInstance.Logging(LogLevel.WARN, "[ChatEngine] F:ChatServer::StartListeningMessage M:SocketException -" + socExp.Message);
                        }
                        break;
                    }
                    catch (ThreadAbortException threadAbortExp)
                    {
                        abortExp = true;
                        if (mLoggingInstance != null)
                        {
                            mLoggingInstance.Logging(LogLevel.WARN, "[ChatEngine] F:ChatServer::StartListeningMessage M:ThreadAbortException -" + threadAbortExp.Message);
                        }
                        break;
                    }
                    catch (Exception exp)
                    {
                        abortExp = true;
                        if (mLoggingInstance != null)
                        {
                            mLoggingInstance.Logging(LogLevel.WARN, "[ChatEngine] F:ChatServer::StartListeningMessage M:Exception -" + exp.Message);
                        }

                        if (IsCriticalExp(exp))
                        {
                            throw;
                        }
                        break;
                    }
                }
            }
            // A failure counts as a disconnect only if no stop was requested. For example, a
            // SocketException during normal running leaves abortExp true and mThreadIsActive true,
            // so the event fires. After StopChatServer, mThreadIsActive is false, so it does not.
            abortExp = abortExp && mThreadIsActive;
            mServerStarted = false;

            // Releases StopChatServer's wait. It comes before the disconnect event, so a waiting
            // stop is not held up by event handlers.
            mSocketThreadResetEvent.Set();

            if (abortExp && ChatServerDisconnectedEvent != null)
            {
                ChatServerDisconnectedEvent();
            }

            if (mLoggingInstance != null)
            {
                mLoggingInstance.Logging(LogLevel.DEBUG, "[ChatEngine] F:ChatServer::StartListeningMessage End");
            }

        }

        /// <summary>
        /// Configure the Listener Socket with the end point;
        /// </summary>
        /// <param name="inEndPoint">IP End point which has the IP Address and Port number</param>
        /// <returns>true if suceeded, false if failed</returns>
        private bool ConfigureListenerSocket(IPEndPoint inEndPoint)
        {
            // Starts true, so a null endpoint reports success without creating a socket.
            bool result = true;
            if (inEndPoint != null)
            {
                try
                {
                    if (mListeningSocket != null)
                    {
                        // Any previous socket is closed before binding again, so a retry on the
                        // same object does not keep the earlier binding open.
                        mListeningSocket.Close();
                    }
                    // The constructor binds immediately and throws SocketException, for example
                    // when the address and port are already in use; that yields false.
                    mListeningSocket = new UdpClient(inEndPoint);
                }
                catch (SocketException socExp)
                {
                    if (mLoggingInstance != null)
                    {
                        mLoggingInstance.Logging(LogLevel.WARN, "[ChatEngine] F:ChatServer::ConfigureListenerSocket M:SocketException -" + socExp.Message);
                    }
                    result = false;
                }
            }
            return result;
        }


        /// <summary>
        /// Determines whether a OS exception is critical
        /// </summary>
        /// <param name="ex"></param>
        /// <returns>true when exception is critical else false</returns>
        private bool IsCriticalExp(Exception ex)
        {
            // Callers rethrow these exception types instead of logging them and carrying on.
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

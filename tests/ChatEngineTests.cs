/*
 * Exercises the chat engine with xUnit over loopback UDP. ChatPeer wraps a ChatController with
 * short retransmission and records every MessageRecieveEvent. RawPeer plays a remote side on a
 * plain UdpClient, encoding and decoding through the engine's ChatParser, while CountingSocket and
 * CloseLogoutGate let Transmitter and the controller's logging be driven directly. Start builds
 * and initializes a peer and keeps it in m_Peers, so Dispose uninitializes it after each test.
 * Connect prepares a connection, sends one text and waits until it arrives. Tests mostly wait
 * through WaitFor's monitor and five-second deadline instead of fixed sleeps.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using TALVINIX.Shared.ChatEngine;
using Xunit;
using ErrorCode = TALVINIX.Shared.ChatEngine.ChatController.ChatControllerErrorCode;
using MessageType = TALVINIX.Shared.ChatEngine.ChatController.MessageType;

namespace Tests
{
    public class ChatEngineTests : IDisposable
    {
        /// <summary>
        /// Every controller binds to this address and every peer is addressed through it, even when
        /// a test gives a peer a different ServerIP.
        /// </summary>
        private const string Local = "127.0.0.1";
        /// <summary>
        /// Holds every peer made by Start, including one whose Initialize assertion failed, so
        /// Dispose can uninitialize them all after the test.
        /// </summary>
        private readonly List<ChatPeer> m_Peers = new List<ChatPeer>();

        /// <summary>
        /// A chat controller on loopback with short retransmission, and the events it raised as "extension:message".
        /// </summary>
        private sealed class ChatPeer
        {
            public readonly ChatController Chat = new ChatController();
            public readonly string Extension;
            public readonly string ServerIP;
            /// <summary>
            /// Not readonly because Initialize passes it by ref and the controller writes back the
            /// port it really bound, which can differ from the one asked for when that one is busy.
            /// </summary>
            public int Port;
            private readonly int m_MaxSessions;
            private readonly bool m_CAServer;
            /// <summary>
            /// Each entry is the event type with "extension:message". The list doubles as the
            /// monitor that the event handler pulses and WaitFor waits on.
            /// </summary>
            private readonly List<KeyValuePair<MessageType, string>> m_Events = new List<KeyValuePair<MessageType, string>>();

            public ChatPeer(string extension, int port, int maxSessions, bool caServer, string serverIP)
            {
                Extension = extension;
                Port = port;
                m_MaxSessions = maxSessions;
                m_CAServer = caServer;
                ServerIP = serverIP;
                // Keeping the retransmission limit and timer at 1 lets an unreachable peer or
                // unacknowledged text be reported within WaitFor's five-second deadline.
                Chat.RetransmitionLimit = 1;
                Chat.RetransmitionTimer = 1;
                // Raised on the engine's own threads, so the append happens under the lock and
                // PulseAll wakes any WaitFor blocked on the list.
                Chat.MessageRecieveEvent += (type, ext, message, otherServer, name, ip, serverPort) =>
                {
                    lock (m_Events)
                    {
                        m_Events.Add(new KeyValuePair<MessageType, string>(type, ext + ":" + message));
                        Monitor.PulseAll(m_Events);
                    }
                };
            }

            public ErrorCode Initialize()
            {
                // Other values are derived from the extension: the name "Name 102", the access
                // code "9102" and 5000 + 102 = 5102 for extension "102".
                // CAServerChatGivesAccessCodeConferencePortAndDestination expects these. int.Parse
                // needs a numeric extension.
                return Chat.InitializeChatController(Extension, Local, ref Port, m_MaxSessions, m_CAServer, "Name " + Extension,
                    ServerIP, "9" + Extension, 5000 + int.Parse(Extension), -1);
            }

            public List<string> Events(MessageType type)
            {
                lock (m_Events)
                {
                    // Returns a new list, so callers can keep it while events go on arriving. The
                    // C# lock is reentrant, so WaitFor can call this while already holding it.
                    return m_Events.Where(e => e.Key == type).Select(e => e.Value).ToList();
                }
            }

            /// <summary>
            /// count is the total number of events of that type so far, not new ones. After five
            /// seconds whatever has arrived is returned, so the caller's assertion reports the
            /// actual list instead of hanging.
            /// </summary>
            public List<string> WaitFor(MessageType type, int count = 1)
            {
                DateTime deadline = DateTime.UtcNow.AddSeconds(5);
                lock (m_Events)
                {
                    while (Events(type).Count < count && DateTime.UtcNow < deadline)
                    {
                        // Wait releases the lock until a pulse or 100 ms pass, so the deadline is
                        // rechecked even when no event comes.
                        Monitor.Wait(m_Events, TimeSpan.FromMilliseconds(100));
                    }
                    return Events(type);
                }
            }
        }

        /// <summary>
        /// A peer played by the test on a plain UDP socket, speaking through the engine's own parser.
        /// </summary>
        private sealed class RawPeer : IDisposable
        {
            /// <summary>
            /// Port 0 lets the operating system pick a free loopback port, read back in the
            /// constructor.
            /// </summary>
            private readonly UdpClient m_Socket = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            private readonly ChatParser m_Parser = new ChatParser();
            public readonly int Port;

            public RawPeer(string extension)
            {
                Port = ((IPEndPoint)m_Socket.Client.LocalEndPoint).Port;
                // The parser stamps its own extension and port on every packet it encodes, as
                // ParserCarriesOwnExtensionAndPortAnyTextAndInvariantNumbers shows, so these
                // identify this raw peer to the controller.
                m_Parser.ExtensionNumber = extension;
                m_Parser.PortNumber = Port;
                // With this timeout Receive throws SocketException after 1.5 s of silence, which
                // lets a test prove that nothing more was sent.
                m_Socket.Client.ReceiveTimeout = 1500;
            }

            public void Send(int port, ChatPacketType type, double version, int transactionID = -1, string text = null)
            {
                ChatMessage message = new ChatMessage { mType = type, mVersion = version, mTransactionID = transactionID, mMessage = text };
                byte[] data = m_Parser.EncodeData(message);
                m_Socket.Send(data, data.Length, Local, port);
            }

            public ChatMessage Receive()
            {
                IPEndPoint from = null;
                byte[] data = m_Socket.Receive(ref from);
                return m_Parser.DecodeData(data, data.Length);
            }

            public void Dispose()
            {
                m_Socket.Close();
            }
        }

        /// <summary>
        /// stands in for the chat socket under a transmitter and counts what it sends
        /// </summary>
        private sealed class CountingSocket : ISocketClass
        {
            /// <summary>
            /// Incremented with Interlocked because the transmitter may send from its timer thread
            /// while test threads call Transmit.
            /// </summary>
            public int Sent;

            public bool SendMessage(string inRecieverIPAddress, int inRecieverChatPort, byte[] inData)
            {
                Interlocked.Increment(ref Sent);
                return true;
            }
        }

        /// <summary>
        /// holds the thread that logs the first connection close until a user logout has taken the chat list, or a second has passed
        /// </summary>
        private sealed class CloseLogoutGate : ILogging
        {
            public readonly ManualResetEvent InClose = new ManualResetEvent(false);
            private readonly ManualResetEvent m_InLogout = new ManualResetEvent(false);

            public void Logging(LogLevel inLevel, string inLogMessage)
            {
                // Only the first close line blocks: InClose is already set for later ones. The
                // logging thread is then held up to a second for a logout to log "UserLogout
                // M:Exists", so the two run at the same time.
                if (inLogMessage.Contains("ConnectionCloseProcessing M:IP-") && !InClose.WaitOne(0))
                {
                    InClose.Set();
                    m_InLogout.WaitOne(1000);
                }
                else if (inLogMessage.Contains("UserLogout M:Exists"))
                {
                    m_InLogout.Set();
                }
            }
        }

        /// <summary>
        /// Carries a one-byte payload and only the type and transaction ID, which is what the
        /// Transmitter tests hand it and acknowledge by.
        /// </summary>
        private static PacketInfo Packet(ChatPacketType type, int transactionID)
        {
            return new PacketInfo { mData = new byte[1], mChatMessage = new ChatMessage { mType = type, mTransactionID = transactionID } };
        }

        private ChatPeer Start(string extension, int port = 0, int maxSessions = 4, bool caServer = false, string serverIP = Local)
        {
            ChatPeer peer = new ChatPeer(extension, port, maxSessions, caServer, serverIP);
            // Added before the Initialize assertion so Dispose still cleans up a peer whose
            // initialization failed.
            m_Peers.Add(peer);
            Assert.Equal(ErrorCode.Suceed, peer.Initialize());
            return peer;
        }

        /// <summary>
        /// from prepares to, sends one text and waits until to has it
        /// </summary>
        private static void Connect(ChatPeer from, ChatPeer to, string text, bool mainPBX = true)
        {
            // A main-PBX connection passes an empty server address; another PBX is named by the
            // target's ServerIP.
            string server = mainPBX ? string.Empty : to.ServerIP;
            // The count before sending is the baseline, so the wait needs one more arrival even
            // when the target has received texts earlier.
            int received = to.Events(MessageType.IncomingMessage).Count;
            Assert.Equal(ErrorCode.Suceed, from.Chat.PrepareConnection(to.Extension, Local, to.Port, mainPBX, server));
            Assert.Equal(ErrorCode.Suceed, from.Chat.SendMessage(to.Extension, mainPBX, text, server));
            Assert.Equal(from.Extension + ":" + text, to.WaitFor(MessageType.IncomingMessage, received + 1).Last());
        }

        private static int FreePort()
        {
            // The socket is closed on return, so the port was free a moment ago and nothing
            // listens there: an address for a peer that never answers.
            using (UdpClient socket = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                return ((IPEndPoint)socket.Client.LocalEndPoint).Port;
            }
        }

        public void Dispose()
        {
            foreach (ChatPeer peer in m_Peers)
            {
                peer.Chat.UnInitializeChatController();
            }
        }

        /// <summary>
        /// binds a socket that does not share its port; Mono binds its own sockets with SO_REUSEADDR,
        /// so a port is busy for them only while such a socket holds it
        /// </summary>
        private static Socket Hold(int port)
        {
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            // Turning address reuse off makes Bind throw SocketException while any socket holds
            // the port, and makes this socket keep others off it.
            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, false);
            socket.Bind(new IPEndPoint(IPAddress.Loopback, port));
            return socket;
        }

        [Fact]
        public void InitializeFallsBackFromBusyPortAndUnInitializeFreesIt()
        {
            using (Socket busy = Hold(0))
            {
                int busyPort = ((IPEndPoint)busy.LocalEndPoint).Port;
                ChatPeer a = Start("101", busyPort);

                // The controller could not use the held port and fell back to another one, which
                // it reported through the ref parameter.
                Assert.NotEqual(busyPort, a.Port);
                Assert.True(a.Port > 0);
                // While the controller runs, its port cannot be held. After UnInitialize it can,
                // which shows the socket was released.
                Assert.Throws<SocketException>(() => Hold(a.Port));
                Assert.Equal(ErrorCode.Suceed, a.Chat.UnInitializeChatController());
                Hold(a.Port).Close();
                // An uninitialized controller refuses work with ChatControllerNotInitialised
                // instead of trying to send.
                Assert.Equal(ErrorCode.ChatControllerNotInitialised, a.Chat.PrepareConnection("102", Local, busyPort, true, string.Empty));
            }
            int port = 0;
            // An address string that does not parse makes initialization give Error.
            Assert.Equal(ErrorCode.Error, new ChatController().InitializeChatController("101", "no address", ref port, 4, false, "", "", "", -1));

            // a stopped chat server must be initialized again before it starts
            ChatServer server = new ChatServer();
            Assert.True(server.InitializeChatServer(IPAddress.Loopback, 0) > 0);
            Assert.Equal(ChatServer.ChatServerErrorMessage.Suceed, server.StartChatServer());
            Assert.Equal(ChatServer.ChatServerErrorMessage.Suceed, server.StopChatServer());
            Assert.Equal(ChatServer.ChatServerErrorMessage.ChatServerNotInitialize, server.StartChatServer());
        }

        [Fact]
        public void TwoControllersChatBothWaysWithAcknowledgedTexts()
        {
            ChatPeer a = Start("101");
            ChatPeer b = Start("102");

            // Sending needs a prepared connection, and preparing twice for the same extension
            // gives ChatSessionExists.
            Assert.Equal(ErrorCode.ChatSessionNotExists, a.Chat.SendMessage("102", true, "not prepared", string.Empty));
            Assert.Equal(ErrorCode.Suceed, a.Chat.PrepareConnection("102", Local, b.Port, true, string.Empty));
            Assert.Equal(ErrorCode.ChatSessionExists, a.Chat.PrepareConnection("102", Local, b.Port, true, string.Empty));
            Assert.Equal(ErrorCode.Suceed, a.Chat.SendMessage("102", true, "one", string.Empty));
            // Non-Latin scripts, an emoji and an embedded newline must reach the peer unchanged.
            Assert.Equal(ErrorCode.Suceed, a.Chat.SendMessage("102", true, "two: grüße, 日本語, שלום 😀\nline 2", string.Empty));

            Assert.Equal(new[] { "101:one", "101:two: grüße, 日本語, שלום 😀\nline 2" }, b.WaitFor(MessageType.IncomingMessage, 2));
            // The number after the colon follows the version the peer answered with: a version 2.0
            // controller gives "2", and a 1.0 raw peer gives "1" in
            // PeerBelowVersionTwoGetsTextWithoutAcknowledgement.
            Assert.Equal(new[] { "102:2" }, a.WaitFor(MessageType.StartChatSessionSuceed));
            Assert.Equal(ErrorCode.Suceed, b.Chat.SendMessage("101", true, "back", string.Empty));
            Assert.Equal(new[] { "102:back" }, a.WaitFor(MessageType.IncomingMessage));

            // Waits out retransmission. A text left unacknowledged would then show as
            // MessageFailtoDeliver, and a retransmitted one would show as a third incoming text.
            Thread.Sleep(2500);
            Assert.Empty(a.Events(MessageType.MessageFailtoDeliver));
            Assert.Empty(b.Events(MessageType.MessageFailtoDeliver));
            Assert.Equal(2, b.Events(MessageType.IncomingMessage).Count);
            // Each side has one session: a's from PrepareConnection, b's from answering a's
            // connection request.
            Assert.Equal(1, a.Chat.ActiveChatSession);
            Assert.Equal(1, b.Chat.ActiveChatSession);
        }

        [Fact]
        public void TypingInfoReachesThePeer()
        {
            ChatPeer a = Start("101");
            ChatPeer b = Start("102");
            Assert.Equal(ErrorCode.Suceed, a.Chat.PrepareConnection("102", Local, b.Port, true, string.Empty));
            // A prepared connection is not enough: typing info gives Error until a text has passed
            // between the two.
            Assert.Equal(ErrorCode.Error, a.Chat.SendTypingInfo("102", true, true, string.Empty));
            Connect(b, a, "hello");

            Assert.Equal(ErrorCode.Suceed, a.Chat.SendTypingInfo("102", true, true, string.Empty));
            Assert.Equal(new[] { "101:" }, b.WaitFor(MessageType.TypingMessage));
            Assert.Equal(ErrorCode.Suceed, a.Chat.SendTypingInfo("102", true, false, string.Empty));
            Assert.Equal(new[] { "101:" }, b.WaitFor(MessageType.TypingMessageClear));
        }

        [Fact]
        public void UnprepareClosesTheConnectionOnBothSides()
        {
            ChatPeer a = Start("101");
            ChatPeer b = Start("102");
            Connect(a, b, "hello");

            Assert.Equal(ErrorCode.Suceed, a.Chat.UnprepareConnection("102", true, string.Empty));

            Assert.Equal(new[] { "101:" }, b.WaitFor(MessageType.UserCloseConnection));
            // The closing side drops its session on its own thread, so the test polls up to 50 ×
            // 20 ms for the count to reach 0.
            for (int i = 0; i < 50 && a.Chat.ActiveChatSession > 0; i++)
            {
                Thread.Sleep(20);
            }
            Assert.Equal(0, a.Chat.ActiveChatSession);
            Assert.Equal(ErrorCode.ChatSessionNotExists, a.Chat.UnprepareConnection("102", true, string.Empty));
        }

        [Fact]
        public void LogoutAndShutDownReachThePeer()
        {
            ChatPeer a = Start("101");
            ChatPeer b = Start("102");
            Assert.Equal(ErrorCode.Suceed, b.Chat.PrepareConnection("101", Local, a.Port, true, string.Empty));
            Connect(a, b, "hello");

            // Initializing a running controller again sends its peers a shutdown notice. The
            // session still works afterwards, so the next text arrives as b's second incoming
            // message.
            Assert.Equal(ErrorCode.Suceed, b.Initialize());
            Assert.Equal(new[] { "102:" }, a.WaitFor(MessageType.UserChatControllerShutDown));
            Assert.Equal(ErrorCode.Suceed, a.Chat.SendMessage("102", true, "again", string.Empty));
            Assert.Equal("101:again", b.WaitFor(MessageType.IncomingMessage, 2).Last());

            a.Chat.UserLogout("102", true, string.Empty);
            // Read without waiting: the UserLogout event is raised during the call itself.
            Assert.Equal(new[] { "102:" }, a.Events(MessageType.UserLogout));
            Assert.Equal(ErrorCode.Suceed, a.Chat.SendMessage("102", true, "third", string.Empty));
            Assert.Equal("101:third", b.WaitFor(MessageType.IncomingMessage, 3).Last());

            // a user logout while the peer's logout is being processed finishes
            CloseLogoutGate gate = new CloseLogoutGate();
            a.Chat.LoggingInstance = gate;
            // b shutting down makes a process a connection close, which CloseLogoutGate holds in
            // its logging call. The logout started from another thread must still finish within
            // five seconds.
            Assert.Equal(ErrorCode.Suceed, b.Chat.UnInitializeChatController());
            Assert.True(gate.InClose.WaitOne(5000));
            Thread logout = new Thread(() => a.Chat.UserLogout("102", true, string.Empty));
            logout.Start();
            Assert.True(logout.Join(5000));
            Assert.Equal(new[] { "102:", "102:" }, a.WaitFor(MessageType.UserLogout, 2));
        }

        [Fact]
        public void UnreachablePeerFailsTheSessionAndItsTexts()
        {
            ChatPeer a = Start("101");
            // The port from FreePort has no listener, so the connection request goes unanswered
            // and the session fails.
            Assert.Equal(ErrorCode.Suceed, a.Chat.PrepareConnection("109", Local, FreePort(), true, string.Empty));
            Assert.Equal(ErrorCode.Suceed, a.Chat.SendMessage("109", true, "lost", string.Empty));

            Assert.Equal(new[] { "109:" }, a.WaitFor(MessageType.FailStartChatSession));
            // The text queued behind the failed session is reported as undelivered with its own
            // content.
            Assert.Equal(new[] { "109:lost" }, a.Events(MessageType.MessageFailtoDeliver));

            // two texts queued at once start one transmission; a retransmission timer that fires while an
            // acknowledgement takes the head, or while the transmitter is disposed, throws nothing
            CountingSocket socket = new CountingSocket();
            for (int i = 1; i <= 10000; i++)
            {
                using (Transmitter transmitter = new Transmitter(socket, 4, 60))
                using (Barrier barrier = new Barrier(2))
                {
                    // The barrier releases both threads together, so the two Transmit calls race.
                    // After each round exactly one more packet has been sent, since the second
                    // waits behind the first.
                    Thread other = new Thread(() => { barrier.SignalAndWait(); transmitter.Transmit(Packet(ChatPacketType.Text_V2, 1)); });
                    other.Start();
                    barrier.SignalAndWait();
                    transmitter.Transmit(Packet(ChatPacketType.Text_V2, 2));
                    other.Join();
                }
                Assert.Equal(i, socket.Sent);
            }
            for (int i = 1; i <= 20000; i++)
            {
                // The constructor arguments cycle with i and the timeout handler alternates its
                // return value. The spin before the acknowledgement varies, so the timer, the
                // acknowledgement and Dispose meet in many different orders; the loop passes if
                // nothing throws.
                Transmitter transmitter = new Transmitter(socket, i % 3, 0);
                transmitter.TimeOutEvent += packet => i % 2 == 0;
                transmitter.Transmit(Packet(ChatPacketType.Text_V2, 1));
                transmitter.Transmit(Packet(ChatPacketType.Text_V2, 2));
                Thread.SpinWait(i % 1000);
                transmitter.ResponseRecieve(Packet(ChatPacketType.Acknowledgement, 1));
                transmitter.Dispose();
            }
            // the transmitter raised both while its timer callback still runs; let it finish before UnInitialize disposes it
            Thread.Sleep(300);
        }

        [Fact]
        public void FullSessionTableAnswersExistMaxChatSession()
        {
            ChatPeer a = Start("101");
            // With a limit of one session, b's only slot goes to 103, so 104 is refused locally
            // and a's later request is refused remotely.
            ChatPeer b = Start("102", maxSessions: 1);
            Assert.Equal(ErrorCode.Suceed, b.Chat.PrepareConnection("103", Local, FreePort(), true, string.Empty));
            Assert.Equal(ErrorCode.ReachMaximumChatLimit, b.Chat.PrepareConnection("104", Local, FreePort(), true, string.Empty));

            Assert.Equal(ErrorCode.Suceed, a.Chat.PrepareConnection("102", Local, b.Port, true, string.Empty));
            Assert.Equal(ErrorCode.Suceed, a.Chat.SendMessage("102", true, "full", string.Empty));

            // a learns of the full table from b's answer, the queued text fails, and b never shows
            // it.
            Assert.Equal(new[] { "102:2" }, a.WaitFor(MessageType.UserReachMaximumChatLimit));
            Assert.Equal(new[] { "102:full" }, a.Events(MessageType.MessageFailtoDeliver));
            Assert.Empty(b.Events(MessageType.IncomingMessage));
        }

        [Fact]
        public void OtherPBXChatIsRefusedWithoutCAServerSupport()
        {
            // Only a allows chat with another PBX. b refuses such a connection locally, and a's
            // request to b comes back as UserDoNotSupportOtherPBXChat, leaving b with no session.
            ChatPeer a = Start("101", caServer: true);
            ChatPeer b = Start("102");
            Assert.Equal(ErrorCode.CAServerChatNotSupported, b.Chat.PrepareConnection("101", Local, a.Port, false, a.ServerIP));
            Assert.Equal(ErrorCode.CAServerChatNotSupported, b.Chat.SendMessage("101", false, "no", a.ServerIP));

            Assert.Equal(ErrorCode.Suceed, a.Chat.PrepareConnection("102", Local, b.Port, false, b.ServerIP));
            Assert.Equal(ErrorCode.Suceed, a.Chat.SendMessage("102", false, "refused", b.ServerIP));

            Assert.Equal(new[] { "102:0" }, a.WaitFor(MessageType.UserDoNotSupportOtherPBXChat));
            Assert.Equal(new[] { "102:refused" }, a.Events(MessageType.MessageFailtoDeliver));
            Assert.Equal(0, b.Chat.ActiveChatSession);
        }

        [Fact]
        public void GarbageDatagramIsIgnoredAndTheControllerKeepsRunning()
        {
            ChatPeer a = Start("101");
            ChatPeer b = Start("102");
            using (UdpClient socket = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                // Random bytes, an empty datagram and newline-separated text with junk fields. The
                // later Connect and the single session show that none of them stopped the receiver
                // or opened a session.
                foreach (byte[] garbage in new[] { new byte[] { 1, 2, 3 }, new byte[0], Encoding.UTF8.GetBytes("0\n101\nx\n\n\n\n\n\n\n") })
                {
                    socket.Send(garbage, garbage.Length, Local, b.Port);
                }
            }

            Connect(a, b, "still there");
            Assert.Equal(1, b.Chat.ActiveChatSession);
        }

        [Fact]
        public void CAServerChatGivesAccessCodeConferencePortAndDestination()
        {
            // Both bind to Local, but their server addresses differ, so sessions are told apart by
            // extension and server address together.
            ChatPeer a = Start("101", caServer: true, serverIP: "127.0.0.2");
            ChatPeer b = Start("102", caServer: true, serverIP: "127.0.0.3");
            Connect(a, b, "across PBXs", false);
            Assert.Equal(new[] { "102:2" }, a.WaitFor(MessageType.StartChatSessionSuceed));

            Assert.Equal(ErrorCode.Suceed, a.Chat.RequestPBXAccessCode("102", b.ServerIP));
            // 9102 is the "9" + extension access code that Initialize gave b.
            Assert.Equal(new[] { "102:9102" }, a.WaitFor(MessageType.ReplyForPBXAccessCode));
            // An unknown server address finds no session even with the right extension.
            Assert.Equal(ErrorCode.ChatSessionNotExists, a.Chat.RequestPBXAccessCode("102", "127.0.0.4"));

            Assert.True(a.Chat.SendConferencePortRequest(Local, b.Port, "102", false, b.ServerIP));
            // 5102 is 5000 + 102, the conference port that Initialize gave b.
            Assert.Equal(new[] { "102:5102" }, a.WaitFor(MessageType.ConferencePortResponse));

            string ip = null;
            int port = 0;
            // The lookup gives the address and port a really used. The wrong server address finds
            // nothing.
            Assert.True(b.Chat.GetDestinationInfo("101", false, a.ServerIP, ref ip, ref port));
            Assert.Equal(Local + ":" + a.Port, ip + ":" + port);
            Assert.False(b.Chat.GetDestinationInfo("101", false, b.ServerIP, ref ip, ref port));
        }

        [Fact]
        public void RepeatedTextV2RaisesIncomingMessageOnce()
        {
            ChatPeer b = Start("102");
            using (RawPeer a = new RawPeer("101"))
            {
                // The raw peer does the handshake by hand, so the test controls transaction IDs
                // and repeats.
                a.Send(b.Port, ChatPacketType.ConnectionRequest, 2.0);
                Assert.Equal(ChatPacketType.ConectionOk, a.Receive().mType);

                a.Send(b.Port, ChatPacketType.Text_V2, 2.0, 7, "once");
                a.Send(b.Port, ChatPacketType.Text_V2, 2.0, 7, "once");
                a.Send(b.Port, ChatPacketType.Text_V2, 2.0, 8, "next");

                // Every copy is acknowledged with its own transaction ID and b's extension, but
                // the repeated ID 7 yields only one IncomingMessage.
                foreach (int transactionID in new[] { 7, 7, 8 })
                {
                    ChatMessage ack = a.Receive();
                    Assert.Equal(ChatPacketType.Acknowledgement, ack.mType);
                    Assert.Equal(transactionID, ack.mTransactionID);
                    Assert.Equal("102", ack.mExtensionNumber);
                }
                Assert.Equal(new[] { "101:once", "101:next" }, b.WaitFor(MessageType.IncomingMessage, 2));
            }
        }

        [Fact]
        public void PeerBelowVersionTwoGetsTextWithoutAcknowledgement()
        {
            ChatPeer a = Start("101");
            using (RawPeer b = new RawPeer("102"))
            {
                Assert.Equal(ErrorCode.Suceed, a.Chat.PrepareConnection("102", Local, b.Port, true, string.Empty));
                Assert.Equal(ErrorCode.Suceed, a.Chat.SendMessage("102", true, "old", string.Empty));
                // The queued text first triggers a connection request that carries a's extension,
                // port and version 2.0.
                ChatMessage request = b.Receive();
                Assert.Equal(ChatPacketType.ConnectionRequest, request.mType);
                Assert.Equal("101", request.mExtensionNumber);
                Assert.Equal(a.Port, request.mPortNumber);
                Assert.Equal(2.0, request.mVersion);

                // Answering with version 1.0 switches a to old-style Text packets, which the raw
                // peer never acknowledges.
                b.Send(a.Port, ChatPacketType.ConectionOk, 1.0);
                Assert.Equal(new[] { "102:1" }, a.WaitFor(MessageType.StartChatSessionSuceed));
                Assert.Equal(ErrorCode.Suceed, a.Chat.SendMessage("102", true, "older", string.Empty));

                foreach (string text in new[] { "old", "older" })
                {
                    ChatMessage message = b.Receive();
                    Assert.Equal(ChatPacketType.Text, message.mType);
                    Assert.Equal(text, message.mMessage);
                }
                // Typing info gives Error for a peer below version two. The receive timeout then
                // shows nothing else was sent, and no failure is reported for the unacknowledged
                // texts.
                Assert.Equal(ErrorCode.Error, a.Chat.SendTypingInfo("102", true, true, string.Empty));
                Assert.Throws<SocketException>(() => b.Receive());
                Assert.Empty(a.Events(MessageType.MessageFailtoDeliver));
            }
        }

        [Fact]
        public void ParserCarriesOwnExtensionAndPortAnyTextAndInvariantNumbers()
        {
            ChatParser parser = new ChatParser();
            parser.ExtensionNumber = "101";
            parser.PortNumber = 42525;
            ChatMessage message = new ChatMessage
            {
                mType = ChatPacketType.Text_V2, mExtensionNumber = "102", mPortNumber = 1, mTransactionID = -1, mVersion = 1.5,
                mOtherPBX = true, mServerIPAddress = "127.0.0.2", mServerPortNo = 8080,
                mExtensionName = "Zoë\n李", mMessage = "γειά σου\nשלום 😀 ; | 0,5"
            };
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            ChatMessage decoded;
            try
            {
                // Encoding under a comma-decimal culture and decoding under a dot-decimal one
                // proves numbers are written culture-invariantly; otherwise 1.5 would not
                // round-trip.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                byte[] data = parser.EncodeData(message);
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                decoded = parser.DecodeData(data, data.Length);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            Assert.Equal(ChatPacketType.Text_V2, decoded.mType);
            // The decoded extension and port are the parser's own 101 and 42525, not the 102 and 1
            // set on the message.
            Assert.Equal("101", decoded.mExtensionNumber);
            Assert.Equal(42525, decoded.mPortNumber);
            Assert.Equal(-1, decoded.mTransactionID);
            Assert.Equal(1.5, decoded.mVersion);
            Assert.True(decoded.mOtherPBX);
            Assert.Equal("127.0.0.2", decoded.mServerIPAddress);
            Assert.Equal(8080, decoded.mServerPortNo);
            Assert.Equal(message.mExtensionName, decoded.mExtensionName);
            Assert.Equal(message.mMessage, decoded.mMessage);
        }

        [Fact]
        public void ParserGivesNotValidFormatForWhatDoesNotDecode()
        {
            ChatParser parser = new ChatParser();
            byte[] valid = parser.EncodeData(new ChatMessage { mType = ChatPacketType.Text, mMessage = "text" });
            List<byte[]> garbage = new List<byte[]>
            {
                null, new byte[0], new byte[] { 0xFF, 0xFE, 0x00, 0x0A }, valid.Take(valid.Length / 2).ToArray(),
                Encoding.UTF8.GetBytes("99\n101\n1\n-1\n2\nFalse\n\n-1\n0\ntext"),
                Encoding.UTF8.GetBytes("2\n101\n1\n-1\n2,0\nFalse\n\n-1\n0\ntext"),
                Encoding.UTF8.GetBytes("2\n101\n1\n-1\n2\nFalse\n\n-1\n5\ntext")
            };

            Assert.Equal(ChatPacketType.Text, parser.DecodeData(valid, valid.Length).mType);
            // A length one past the data also gives NotValidFormat instead of an exception.
            Assert.Equal(ChatPacketType.NotValidFormat, parser.DecodeData(valid, valid.Length + 1).mType);
            // Null data is passed with length 0.
            Assert.All(garbage, g => Assert.Equal(ChatPacketType.NotValidFormat, parser.DecodeData(g, (g != null) ? g.Length : 0).mType));
        }
    }
}

/*
 * A console chat between two extensions on the loopback address. It initializes a ChatController
 * for the own extension, prepares a connection to the peer, sends each input line to the peer, and
 * prints incoming messages through MessageRecieveEvent. At end of input it unprepares the peer and
 * uninitializes the controller. The exit code is 2 for bad arguments, 1 when initialization fails
 * and 0 otherwise.
 */
using System;
using System.Text;
using TALVINIX.Shared.ChatEngine;

namespace ChatExample
{
    /// <summary>
    /// ./build.sh example Chat ownExtension ownPort peerExtension peerPort [ownName]
    /// starts a chat controller on 127.0.0.1, sends each line of standard input to the peer
    /// and prints every event; at the end of input closes the connection and logs out
    /// </summary>
    internal static class Program
    {
        private const string LocalIPAddress = "127.0.0.1";

        private static int Main(string[] args)
        {
            int ownPort, peerPort;
            // Both ports must parse as integers; the extensions are taken as given.
            if (args.Length < 4 || !int.TryParse(args[1], out ownPort) || !int.TryParse(args[3], out peerPort))
            {
                Console.Error.WriteLine("usage: ChatExample ownExtension ownPort peerExtension peerPort [ownName]");
                return 2;
            }
            // Both streams use UTF-8 without a byte order mark, so non-ASCII text passes through
            // unchanged.
            Console.InputEncoding = new UTF8Encoding(false);
            Console.OutputEncoding = new UTF8Encoding(false);
            string peerExtension = args[2];
            ChatController chat = new ChatController();
            // The handler is attached before initialization. The name shows in parentheses only
            // when it is not empty.
            chat.MessageRecieveEvent += (type, extension, message, otherServer, extensionName, ipAddress, serverPort) =>
                Console.WriteLine("<< " + type + " " + extension + (string.IsNullOrEmpty(extensionName) ? "" : " (" + extensionName + ")") + ": " + message);

            // ownPort goes in by ref, and the next line prints it after the call. The display name
            // falls back to the own extension when the fifth argument is missing.
            ChatController.ChatControllerErrorCode result = chat.InitializeChatController(args[0], LocalIPAddress, ref ownPort, 4, false,
                (args.Length > 4) ? args[4] : args[0], string.Empty, string.Empty, -1);
            Console.WriteLine("initialize " + args[0] + ": " + result + ", listening on " + LocalIPAddress + ":" + ownPort);
            if (result != ChatController.ChatControllerErrorCode.Suceed)
            {
                return 1;
            }
            Console.WriteLine("prepare " + peerExtension + ": " + chat.PrepareConnection(peerExtension, LocalIPAddress, peerPort, true, string.Empty));

            string line;
            // ReadLine returns null at end of input, which ends the loop; empty lines are still
            // sent.
            while ((line = Console.ReadLine()) != null)
            {
                result = chat.SendMessage(peerExtension, true, line, string.Empty);
                if (result != ChatController.ChatControllerErrorCode.Suceed)
                {
                    // A failed send is reported and the loop goes on with the next line.
                    Console.WriteLine("send: " + result);
                }
            }
            Console.WriteLine("unprepare " + peerExtension + ": " + chat.UnprepareConnection(peerExtension, true, string.Empty));
            Console.WriteLine("uninitialize: " + chat.UnInitializeChatController());
            return 0;
        }
    }
}

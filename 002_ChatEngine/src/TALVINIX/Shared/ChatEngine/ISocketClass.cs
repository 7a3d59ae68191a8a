/*
 * Sends packet bytes to an IP address and port, and a true result lets Transmitter start its
 * retransmission timer.
 */
namespace TALVINIX.Shared.ChatEngine
{
    internal interface ISocketClass
    {
         bool SendMessage(string inRecieverIPAddress, int inRecieverChatPort,  byte[] inData);
    }
}

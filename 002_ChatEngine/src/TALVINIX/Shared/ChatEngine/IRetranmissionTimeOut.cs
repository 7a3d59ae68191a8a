namespace TALVINIX.Shared.ChatEngine
{
    /// <summary>
    /// Header file for Implementing Retransmission time Out
    /// </summary>
    internal interface IRetranmissionTimeOut
    {
        bool TimeOutCallback(PacketInfo inPacket);

        void StopTranmissionPacket(PacketInfo inPacket);

    }
}

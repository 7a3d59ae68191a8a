namespace TALVINIX.Shared.ChatEngine
{
    /// <summary>
    /// Header only implementation fo the Logging, Used to intitialize the logger once only for the 
    /// engine life cycle
    /// </summary>
    public interface ILogging
    {
        void Logging(LogLevel inLevel, string inLogMessage);
    }
}

namespace PellaRa.BridaRa.Commons.Log
{
    /// <summary>
    /// A named logger.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// True when debug messages are written anywhere.
        /// </summary>
        bool IsDebugEnabled { get; }

        /// <summary>
        /// Writes a debug message; args, when given, are formatted into message.
        /// </summary>
        void Debug(string message, params object[] args);
    }
}

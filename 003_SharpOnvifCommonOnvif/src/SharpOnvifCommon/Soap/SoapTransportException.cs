using System;

namespace SharpOnvifCommon.Soap
{
    /// <summary>
    /// Raised when a request cannot be carried out or its response read.
    /// </summary>
    public class SoapTransportException : Exception
    {
        public SoapTransportException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// TimedOut starts false and has an internal setter, so only this assembly can mark a
        /// timeout.
        /// </summary>
        public SoapTransportException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Set when the underlying failure was a timeout.
        /// </summary>
        public bool TimedOut { get; internal set; }
    }
}

/*
 * Exception base class for the other exceptions here. Each of its three constructors passes the
 * new instance to Logging.Error, so derived types reach the log when they are constructed, even if
 * they are never thrown.
 */
using System;
using System.Runtime.CompilerServices;

namespace EvvaZa.Core
{
    public class CustomException : Exception
    {
        public CustomException() 
        {
            LogException();
        }

        public CustomException(string message) 
            : base(message)
        {
            LogException();
        }

        public CustomException(string message, Exception innerException) 
            : base(message, innerException)
        {
            LogException();
        }

        public override string Message 
        {
            get {
                return base.Message;
            }
        }

        protected void LogException()
        {
            // This runs inside the constructor, so the message and inner exception are already set
            // but there is no stack trace yet.
            Logging.Error(this);
        }
    }
}

/*
 * Exception that keeps its text in CustomMessage, while Message stays the framework default.
 */
using System;

namespace EvvaZa.Core
{
    public class ExceptionWithCustomMessage : Exception
    {
        public string CustomMessage { get; }

        public ExceptionWithCustomMessage(string customMessage) : base()
        {
            this.CustomMessage = customMessage;
        }
    }
}

/*
 * Exception built only through Create, since the constructor is protected. Create takes the
 * description of what is missing, fills in the calling member, file and line from caller-info
 * attributes, and formats them with Logging.GetLogEntryText into the message.
 */
using System.Runtime.CompilerServices;

namespace EvvaZa.Core
{
    public class CustomNullReferenceException : CustomException
    {
        protected CustomNullReferenceException(string message) 
            : base(message)
        {
        }

        public static CustomNullReferenceException Create(
            string missing,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            return new CustomNullReferenceException(
                Logging.GetLogEntryText(
                    nameof(CustomNullReferenceException),
                    missing,
                    memberName,
                    sourceFilePath,
                    sourceLineNumber));
        }
    }
}

/*
 * Exception whose message is the Unkown_version_channel resource; construction logs it through
 * CustomException.
 */
using EvvaZa.Core.Properties;

namespace EvvaZa.Core
{
    public class UnkownUpdateChannelException : CustomException
    {
        public UnkownUpdateChannelException() : base(Resources.Unkown_version_channel)
        {
        }
    }
}

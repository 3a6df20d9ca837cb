/*
 * Parameterless CustomException subclass; constructing it passes it to Logging.Error.
 */
namespace EvvaZa.Core
{
    public class ReachedMaximumActivationException : CustomException
    {
        public ReachedMaximumActivationException() : base()
        {
        }
    }
}

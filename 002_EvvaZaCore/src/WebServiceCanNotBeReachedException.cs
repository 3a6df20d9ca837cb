/*
 * Exception with an optional message; both constructors chain to CustomException, so creating one
 * passes it to Logging.Error.
 */
namespace EvvaZa.Core
{
    public class WebServiceCanNotBeReachedException : CustomException
    {
        public WebServiceCanNotBeReachedException() : base()
        {
        }

        public WebServiceCanNotBeReachedException(string message) : base(message)
        {
        }
    }
}

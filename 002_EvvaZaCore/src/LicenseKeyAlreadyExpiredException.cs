/*
 * Exception with an optional message; both constructors chain to CustomException, which logs the
 * instance.
 */
namespace EvvaZa.Core
{
    public class LicenseKeyAlreadyExpiredException : CustomException
    {
        public LicenseKeyAlreadyExpiredException() : base()
        {
        }

        public LicenseKeyAlreadyExpiredException(string message) : base(message)
        {
        }
    }
}

/*
 * Exception with no message of its own; constructing it passes it to Logging.Error.
 */
namespace EvvaZa.Core
{
    public class LicenseConfirmationDeviceIdDoesNotMatchWithTheCurrentOneException : CustomException
    {
        public LicenseConfirmationDeviceIdDoesNotMatchWithTheCurrentOneException() : base()
        {
        }
    }
}

/*
 * Parameterless CustomException subclass, so creating one passes it to Logging.Error.
 */
namespace EvvaZa.Core
{
    public class LicenseConfirmationFileAlreadyExistsException : CustomException
    {
        public LicenseConfirmationFileAlreadyExistsException() : base()
        {
        }
    }
}

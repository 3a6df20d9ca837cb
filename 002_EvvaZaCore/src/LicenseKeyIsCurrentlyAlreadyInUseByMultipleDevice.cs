/*
 * Parameterless CustomException subclass; constructing it passes it to Logging.Error.
 */
namespace EvvaZa.Core
{
    public class LicenseKeyIsCurrentlyAlreadyInUseByMultipleDevice : CustomException
    {
        public LicenseKeyIsCurrentlyAlreadyInUseByMultipleDevice() : base()
        {
        }
    }
}

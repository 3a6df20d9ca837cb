/*
 * Parameterless CustomException subclass; constructing one passes it to Logging.Error.
 */
namespace EvvaZa.Core
{
    public class LicenseKeyIsNotValidByCheck : CustomException
    {
        public LicenseKeyIsNotValidByCheck() : base()
        {
        }
    }
}

/*
 * Parameterless CustomException subclass; creating an instance passes it to Logging.Error.
 */
namespace EvvaZa.Core
{
    public class LicenseKeyIsUnkownException : CustomException
    {
        public LicenseKeyIsUnkownException() : base()
        {
        }
    }
}

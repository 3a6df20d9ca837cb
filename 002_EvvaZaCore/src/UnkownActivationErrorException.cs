/*
 * Parameterless exception whose message is the LicenseKeyAlreadyExpired resource; construction
 * logs it.
 */
using EvvaZa.Core.Properties;

namespace EvvaZa.Core
{
    public class UnkownActivationErrorException : CustomException
    {
        public UnkownActivationErrorException() : base(Resources.LicenseKeyAlreadyExpired)
        {

        }
    }
}

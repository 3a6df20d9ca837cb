/*
 * Defines one application-wide constant holding the server base address.
 */
using System.Security.Policy;

namespace ValneRa.Common
{
    public static class AppConstants
    {
        public const string ServerBaseIpAddr = "203.0.113.10";
    }
}

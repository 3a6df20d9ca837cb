using System.Linq;
using SharpOnvifCommon.Onvif;

namespace SharpOnvifCommon.Soap
{
    /// <summary>
    /// Raised when the device answers with a SOAP Fault; the fault as read is kept in
    /// <see cref="Fault"/>.
    /// </summary>
    public class SoapFaultException : SoapTransportException
    {
        public SoapFaultException(Fault fault)
            : base(Describe(fault))
        {
            Fault = fault;
        }

        public Fault Fault { get; }

        /// <summary>The innermost subcode, such as ter:NotAuthorized, or null.</summary>
        public System.Xml.XmlQualifiedName? Subcode
        {
            get
            {
                var subcode = Fault?.Code?.Subcode;
                while (subcode?.Subcode1 != null)
                    subcode = subcode.Subcode1;
                return subcode?.Value;
            }
        }

        private static string Describe(Fault fault)
        {
            var reason = fault?.Reason?.FirstOrDefault()?.Value;
            var code = fault?.Code == null ? "" : EnumXml.ToXml(fault.Code.Value);
            var subcode = fault?.Code?.Subcode?.Value;
            return $"SOAP fault {code}{(subcode == null ? "" : " / " + subcode)}: {reason}";
        }
    }
}

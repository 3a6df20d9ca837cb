/*
 * Holds the open extension content of ONVIF Defogging settings as raw XML elements. Every child
 * element read is appended to Any, whatever its name or namespace, and EndXmlRead trims that array
 * once reading ends. Writing replays the stored elements. The metadata table has a single Any
 * entry, built lazily and shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using SharpOnvifCommon.Xml;
using Re = System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    ///Extension of DefoggingSettings.
    /// </summary>
    [Re.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class DefoggingExtension : XmlContract {
        
        /// <summary>
        /// The only state in this type, null until something is read or assigned.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        [Re.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        #region XmlContract

        protected override string XmlTypeName => "DefoggingExtension";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // There is no name check: each element is consumed and true is returned, so nothing
            // reaching this type is reported as unhandled.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs after the last child element, once Append has finished growing the array.
            reader.Trim(ref this.anyField);
        }
        #endregion

        #region XML metadata

        private static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // Caches the one-entry table after the first call.
            return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance()
        {
            return new DefoggingExtension();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            return
        [
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((DefoggingExtension)o).Any, (o, v) => ((DefoggingExtension)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n])
        ];
        }
        #endregion
    }
}

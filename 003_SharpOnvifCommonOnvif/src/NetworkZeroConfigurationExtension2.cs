/*
 * Serializes a schema type whose only content is a list of arbitrary XML elements. On write,
 * WriteXmlContent passes the stored array to WriteAny. On read, each child element is appended to
 * that same array, and EndXmlRead passes the array to reader.Trim after all children have been
 * read. A member table, built once per process, describes this single list for code that works
 * through XmlMembers instead of the overrides.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class NetworkZeroConfigurationExtension2 : XmlContract {
        #region fields
    
        /// <summary>
        /// Backing store for Any. It stays null until the first child element is read or a caller
        /// assigns it.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        #endregion
    
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0, Namespace="http://www.onvif.org/ver10/schema")]
        public System.Xml.XmlElement[] Any
        {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        #region custom code

        protected override string XmlTypeName => "NetworkZeroConfigurationExtension2";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Claims every child element, whatever its name or namespace, so this always returns true.
        /// Append takes the field by ref, so it can replace the array with a larger one as elements
        /// arrive.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Runs after the last child element, so Trim sees the complete array built by
        /// ReadXmlElement.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }

        /// <summary>
        /// Volatile, so a thread that reads a non-null array also sees its filled entries.
        /// </summary>
        static volatile XmlMember[] s_xmlMembers;
        /// <summary>
        /// The ?? skips LazyInitializer once the table exists. If two threads race, both may run
        /// BuildXmlMembers, but EnsureInitialized publishes only one array and both callers receive
        /// it.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
            => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers
            => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new NetworkZeroConfigurationExtension2();
        /// <summary>
        /// The getter and setter lambdas cast the object to this class, so passing any other type
        /// throws InvalidCastException.
        /// </summary>
        static XmlMember[] BuildXmlMembers() => new XmlMember[] {
            new XmlMember(
                "Any",
                XmlMemberKind.AnyElement,
                typeof(XmlElement[]),
                typeof(XmlElement),
                XmlValueKind.XmlElement,
                true,
                "",
                null,
                0,
                false,
                o => ((NetworkZeroConfigurationExtension2)o).Any,
                (o, v) => ((NetworkZeroConfigurationExtension2)o).Any = (XmlElement[])v,
                null,
                null,
                () => new XmlElement[0],
                null,
                n => new XmlElement[n],
                null,
                null,
                null),
        };
        #endregion
    }
}

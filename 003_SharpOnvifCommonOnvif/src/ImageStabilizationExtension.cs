/*
 * Wraps the open extension point of image stabilization as a list of raw XML elements. Reading
 * accepts every child element, whatever its name or namespace, and appends it to Any. Writing
 * emits them back through WriteAny, and EndXmlRead runs after the last child. A single-entry
 * XmlMember table describes Any as an element wildcard.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// Optional extension part of configurations for image stabilization
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ImageStabilizationExtension
        : SharpOnvifCommon.Xml.XmlContract
    {

        /// <summary>
        /// Null until the first child is read, after which each child adds one element in document
        /// order.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        [System.Xml.Serialization.XmlAnyElement(Order = 0)]
        public System.Xml.XmlElement[] Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }


        // ---- generated contract support ------------------------
        protected override string XmlTypeName { get { return @"ImageStabilizationExtension"; } }
        protected override string XmlTypeNamespace { get { return @"http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Writes the stored elements back as this contract's content, in the order they are
            // held in the array.
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Returns true for every child, so no element under this contract is left unhandled,
            // unlike the switch-based contracts.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs once after all children are read, after the last Append.
            reader.Trim(ref this.anyField);
        }

        private static XmlMember[] s_xmlMembers;

        /// <summary>The serializable members of this contract, in schema order.</summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
            => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        /// <summary>See <see cref="XmlContract.XmlMembers"/>.</summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>See <see cref="XmlContract.CreateXmlInstance()"/>.</summary>
        public override XmlContract CreateXmlInstance() => new ImageStabilizationExtension();

        private static XmlMember[] BuildXmlMembers()
        {
            var members = new XmlMember[1];
            // Wildcard member with an empty name and a null namespace. The n => lambda builds
            // arrays of a requested length.
            members[0] = new XmlMember(@"Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true,
                @"", null, 0, false,
                o => ((ImageStabilizationExtension)o).Any,
                (o, v) => ((ImageStabilizationExtension)o).Any = (System.Xml.XmlElement[])v,
                null, null,
                () => new System.Xml.XmlElement[0],
                null,
                n => new System.Xml.XmlElement[n],
                null, null, null);
            return members;
        }
    }
}

/*
 * Extends the MPEG-4 encoder options with a bitrate range and with capture of extension elements
 * and attributes. Each hook runs the base behaviour first or as a fallback, then adds its own.
 * Elements are written as the five base members, then BitrateRange, then extensions. On read,
 * BitrateRange is checked first, then the base names, and anything left is kept in Any. Its member
 * table is the base table combined with three entries of its own.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using SharpOnvifCommon.Xml;
namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class Mpeg4Options2 : Mpeg4Options
    {
        private IntRange? bitrateRangeField;
        
        private System.Xml.XmlElement[]? anyField;
        
        private System.Xml.XmlAttribute[]? anyAttrField;

        /// <summary>
        /// Separate from the base class cache because each class declares its own private static,
        /// and it holds the combined table.
        /// </summary>
        private static XmlMember[]? s_xmlMembers;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public IntRange? BitrateRange
        {
            get { return this.bitrateRangeField; } 
            set { this.bitrateRangeField = value; } 
        }

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=1)]
        public System.Xml.XmlElement[]? Any
        {
            get { return this.anyField; } 
            set { this.anyField = value; } 
        }
        
        [System.Xml.Serialization.XmlAnyAttribute()]
        public System.Xml.XmlAttribute[]? AnyAttr
        {
            get { return this.anyAttrField; } 
            set { this.anyAttrField = value; } 
        }

        protected override string XmlTypeName => "Mpeg4Options2";
        protected override string? XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // Base attributes, if any, come before the captured extra ones.
            base.WriteXmlAttributes(writer);
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Writing the base content first puts BitrateRange and the extensions after the five
            // base elements, that is, after the Mpeg4ProfilesSupported list.
            base.WriteXmlContent(writer);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "BitrateRange", this.bitrateRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
            writer.WriteAny(this.anyField);
        }
        
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Only attributes the base does not claim are captured, so no attribute is stored
            // twice.
            if (base.ReadXmlAttribute(reader)) {
                return true;
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Tried before the base cases, since the base has no BitrateRange case and would
            // return false for it.
            if (((reader.LocalName == "BitrateRange") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.bitrateRangeField = reader.ReadElementObject<IntRange>(() => new IntRange());
                return true;
            }
            // A false from the base means neither class knows the element. For example, a
            // GovLengthRange in a foreign namespace fails both checks and ends up in Any.
            if (base.ReadXmlElement(reader)) {
                return true;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        
        protected override void EndXmlRead(IXmlReader reader)
        {
            // The base trims its two lists first, then this class trims the arrays it appended to.
            base.EndXmlRead(reader);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
        
        /// <summary>
        /// The new modifier hides Mpeg4Options.GetXmlMembers, so which static table is returned
        /// depends on the type named at the call site.
        /// </summary>
        public static new IReadOnlyList<XmlMember> GetXmlMembers() =>
            LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
        
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        
        public override XmlContract CreateXmlInstance() => new Mpeg4Options2();

        private static XmlMember[] BuildXmlMembers()
        {
            XmlMember[] members = new XmlMember[] {
                new XmlMember("BitrateRange", XmlMemberKind.Element, typeof(IntRange), typeof(IntRange), XmlValueKind.Contract, false, "BitrateRange", "http://www.onvif.org/ver10/schema", 0, false,
                        o => ((Mpeg4Options2)o).BitrateRange, (o, v) => ((Mpeg4Options2)o).BitrateRange = (IntRange?)v, null, null, () => new IntRange(), () => new IntRange(), null),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 1, false,
                        o => ((Mpeg4Options2)o).Any, (o, v) => ((Mpeg4Options2)o).Any = (XmlElement[]?)v, null, null,
                        () => Array.Empty<XmlElement>(), null, n => new XmlElement[n]),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
                        o => ((Mpeg4Options2)o).AnyAttr, (o, v) => ((Mpeg4Options2)o).AnyAttr = (XmlAttribute[]?)v, null, null,
                        () => Array.Empty<XmlAttribute>(), null, n => new XmlAttribute[n])
            };
            // The base table is fetched through its own cache and combined with these three
            // entries, whose order numbers restart at 0.
            return XmlMember.Combine(Mpeg4Options.GetXmlMembers(), members);
        }
    }
}

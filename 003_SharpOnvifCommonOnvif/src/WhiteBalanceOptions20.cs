/*
 * Serializes and parses white balance options: a repeated list of Mode enum values, then the
 * YrGain and YbGain ranges and an Extension, all in the ONVIF ver10 schema namespace.
 * WriteXmlContent writes the children in the same 0 to 3 order that the XmlElement attributes and
 * the member table declare, so all three must change together. On read, each child element goes to
 * ReadXmlElement, which fills the matching field, and EndXmlRead then passes the mode array to
 * reader.Trim. The static member table exposes the same four members through getters, setters and
 * factory lambdas.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class WhiteBalanceOptions20 : XmlContract
    {
        /// <summary>
        /// Starts null. During parsing it is passed by ref to reader.Append for each Mode element
        /// and to reader.Trim at the end, so either call may replace the array instance.
        /// </summary>
        private WhiteBalanceMode[] modeField;

        private FloatRange yrGainField;

        private FloatRange ybGainField;

        private WhiteBalanceOptions20Extension extensionField;

        [global::System.Xml.Serialization.XmlElementAttribute("Mode", Order=0)]
        public WhiteBalanceMode[] Mode
        {
            get
            {
                return this.modeField;
            }
            set
            {
                this.modeField = value;
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public FloatRange YrGain
        {
            get
            {
                return this.yrGainField;
            }
            set
            {
                this.yrGainField = value;
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public FloatRange YbGain
        {
            get
            {
                return this.ybGainField;
            }
            set
            {
                this.ybGainField = value;
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public WhiteBalanceOptions20Extension Extension
        {
            get
            {
                return this.extensionField;
            }
            set
            {
                this.extensionField = value;
            }
        }

        protected override string XmlTypeName => "WhiteBalanceOptions20";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // A null or empty array writes no Mode element at all. Otherwise each entry becomes
            // its own Mode element, so a two-entry array yields two sibling Mode elements in array
            // order.
            if (this.modeField != null)
            {
                for (int i = 0; i < this.modeField.Length; i++)
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField[i]));
            }
            // YrGain, YbGain and Extension go to WriteElement without a null check, with
            // FloatRange or WhiteBalanceOptions20Extension as the schema type name. How a null
            // value is written is left to the writer.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "YrGain", this.yrGainField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "YbGain", this.ybGainField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "WhiteBalanceOptions20Extension");
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Both the local name and the namespace must match. A Mode element in another
            // namespace falls to default and returns false, as does any unknown element, while
            // each matched case reads its element and returns true.
            switch (reader.LocalName)
            {
                case "Mode" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    {
                        // Each parsed Mode is added through reader.Append, so repeated Mode
                        // elements build up in document order instead of overwriting each other.
                        reader.Append(ref this.modeField, EnumXml.ParseWhiteBalanceMode(reader.ReadElementText()));
                        return true;
                    }
                case "YrGain" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    {
                        // Single-valued members are assigned, not appended, so if YrGain appears
                        // twice the second FloatRange replaces the first. The lambda supplies a
                        // fresh instance for the reader to fill.
                        this.yrGainField = reader.ReadElementObject(() => new FloatRange());
                        return true;
                    }
                case "YbGain" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    {
                        this.ybGainField = reader.ReadElementObject(() => new FloatRange());
                        return true;
                    }
                case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    {
                        this.extensionField = reader.ReadElementObject(() => new WhiteBalanceOptions20Extension());
                        return true;
                    }
                default:
                    return false;
            }
        }

        /// <summary>
        /// Only modeField is passed here because it is the one member built up through Append; the
        /// gain ranges and the extension are assigned whole.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.modeField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // EnsureInitialized builds the table on first use and stores it in s_xmlMembers.
            // Concurrent first callers may each run BuildXmlMembers, but only one array is
            // published and returned to all of them.
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new WhiteBalanceOptions20();
        /// <summary>
        /// Builds one XmlMember per serialized member, with the same names, orders and namespace as
        /// the write and read code. Mode is the only array entry and is not nillable; its extra
        /// lambdas give an empty array, an AUTO element value, an n-element array and the enum
        /// value list. The gain and extension entries are nillable and use new instances as factory
        /// values. The two nulls after each setter sit where WideDynamicRange20 passes specified
        /// accessors, so none of these members has a Specified flag.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new[]
        {
            new XmlMember("Mode", XmlMemberKind.Element, typeof(WhiteBalanceMode[]), typeof(WhiteBalanceMode), XmlValueKind.Enum, isArray: true, localName: "Mode", namespaceUri: "http://www.onvif.org/ver10/schema", order: 0, nillable: false, getter: (o) => ((WhiteBalanceOptions20)o).Mode, setter: (o, v) => ((WhiteBalanceOptions20)o).Mode = (WhiteBalanceMode[])v, null, null, () => (WhiteBalanceMode[])new WhiteBalanceMode[0], () => (WhiteBalanceMode)WhiteBalanceMode.AUTO, (n) => new WhiteBalanceMode[n], () => EnumXml.ValuesOfWhiteBalanceMode(), null, null),
            new XmlMember("YrGain", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, isArray: false, localName: "YrGain", namespaceUri: "http://www.onvif.org/ver10/schema", order: 1, nillable: true, getter: (o) => ((WhiteBalanceOptions20)o).YrGain, setter: (o, v) => ((WhiteBalanceOptions20)o).YrGain = (FloatRange)v, null, null, () => (FloatRange)new FloatRange(), () => (FloatRange)new FloatRange(), null, null, null, null),
            new XmlMember("YbGain", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, isArray: false, localName: "YbGain", namespaceUri: "http://www.onvif.org/ver10/schema", order: 2, nillable: true, getter: (o) => ((WhiteBalanceOptions20)o).YbGain, setter: (o, v) => ((WhiteBalanceOptions20)o).YbGain = (FloatRange)v, null, null, () => (FloatRange)new FloatRange(), () => (FloatRange)new FloatRange(), null, null, null, null),
            new XmlMember("Extension", XmlMemberKind.Element, typeof(WhiteBalanceOptions20Extension), typeof(WhiteBalanceOptions20Extension), XmlValueKind.Contract, isArray: false, localName: "Extension", namespaceUri: "http://www.onvif.org/ver10/schema", order: 3, nillable: true, getter: (o) => ((WhiteBalanceOptions20)o).Extension, setter: (o, v) => ((WhiteBalanceOptions20)o).Extension = (WhiteBalanceOptions20Extension)v, null, null, () => (WhiteBalanceOptions20Extension)new WhiteBalanceOptions20Extension(), () => (WhiteBalanceOptions20Extension)new WhiteBalanceOptions20Extension(), null, null, null, null),
        };

        /// <summary>
        /// Cached member table: null until the first GetXmlMembers call, then shared by every
        /// instance.
        /// </summary>
        private static XmlMember[] s_xmlMembers;
    }
}

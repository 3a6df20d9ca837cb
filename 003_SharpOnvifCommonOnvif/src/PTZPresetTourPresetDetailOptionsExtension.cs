/*
 * Holds the open extension point of the preset-detail options as nothing but a list of arbitrary
 * child elements. Reading stores every child element in anyField whatever its name or namespace,
 * and writing emits that list back. EndXmlRead passes the list through reader.Trim once reading
 * ends, and the one-entry member table is built lazily and shared.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZPresetTourPresetDetailOptionsExtension : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Filled by one reader.Append call per child element read; passed by ref so the array
        /// itself can be replaced.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        protected override string XmlTypeName => "PTZPresetTourPresetDetailOptionsExtension";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // This class overrides no attribute methods, so anyField is its only content.
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // No name or namespace test is made here, despite the Namespace on the Any attribute;
            // every child is captured and true is returned for each.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
        }

        /// <summary>
        /// EnsureInitialized may run BuildXmlMembers more than once on racing first calls, but only
        /// one array is stored and reused.
        /// </summary>
        public static IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() =>
            LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new PTZPresetTourPresetDetailOptionsExtension();

        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            return new[]
            {
                new SharpOnvifCommon.Xml.XmlMember(
                    "Any",
                    SharpOnvifCommon.Xml.XmlMemberKind.AnyElement,
                    typeof(System.Xml.XmlElement[]),
                    typeof(System.Xml.XmlElement),
                    SharpOnvifCommon.Xml.XmlValueKind.XmlElement,
                    true,
                    "",
                    null,
                    0,
                    false,
                    getValue: o => ((PTZPresetTourPresetDetailOptionsExtension)o).Any,
                    setValue: (o, v) => ((PTZPresetTourPresetDetailOptionsExtension)o).Any = (System.Xml.XmlElement[])v,
                    defaultValueFactory: () => new System.Xml.XmlElement[0],
                    arrayFactory: n => new System.Xml.XmlElement[n])
            };
        }
    }
}

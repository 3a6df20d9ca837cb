/*
 * Carries the extension content of a preset-tour starting condition as raw XML elements, so child
 * content with no schema here is kept intact. ReadXmlElement accepts every child and appends it to
 * Any, and EndXmlRead calls Trim on that array afterwards. WriteXmlContent writes the collected
 * elements back through WriteAny. The XmlMember table is built lazily and shared, in the same way
 * as in the containing condition type.
 */
namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZPresetTourStartingConditionExtension : SharpOnvifCommon.Xml.XmlContract
    {

        /// <summary>
        /// Null until a caller assigns it or reading fills it through Append.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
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

        protected override string XmlTypeName
        {
            get
            {
                return "PTZPresetTourStartingConditionExtension";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Always returns true, so every child element, whatever its name or namespace, is captured
        /// rather than left unhandled.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Called once all children are read, after the Append calls have finished growing the
        /// array.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
        }

        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            SharpOnvifCommon.Xml.XmlMember[] members = PTZPresetTourStartingConditionExtension.s_xmlMembers;
            if ((members is null)) {
                members = System.Threading.LazyInitializer.EnsureInitialized(ref PTZPresetTourStartingConditionExtension.s_xmlMembers, PTZPresetTourStartingConditionExtension.BuildXmlMembers);
            }
            return members;
        }

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers
        {
            get
            {
                return PTZPresetTourStartingConditionExtension.GetXmlMembers();
            }
        }

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            return new PTZPresetTourStartingConditionExtension();
        }

        /// <summary>
        /// The single entry describes Any as an any-element array, with an empty-array factory and
        /// a factory n =&gt; new XmlElement[n]. Unlike every entry in the other two types, its flag
        /// after the order is false.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            return new SharpOnvifCommon.Xml.XmlMember[] {
                        new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 0, false, o => ((PTZPresetTourStartingConditionExtension)o).Any, (o, v) => ((PTZPresetTourStartingConditionExtension)o).Any = ((System.Xml.XmlElement[])v), null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null)};
        }
    }
}

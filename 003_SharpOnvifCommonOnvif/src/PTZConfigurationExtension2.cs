/*
 * Wraps open extension content for a PTZ configuration. It has no named children, so every child
 * element read is appended to the Any array and the stored elements are written back as they are.
 * EndXmlRead passes that array to the reader after the children are read. The static member table
 * describes Any alone, for code that uses XmlMembers.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class PTZConfigurationExtension2 : XmlContract
{
    
    /// <summary>
    /// Starts null; filled only by reading or by the Any setter.
    /// </summary>
    private System.Xml.XmlElement[] anyField;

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
    
    #region IXmlSerializable Support
        protected override string XmlTypeName => "PTZConfigurationExtension2";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Any is the only content, since this type declares no named child elements.
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // There is no name or namespace test, so each child element is appended whatever it is
            // called, and true is returned in every case.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // After reading ends, the ref parameter lets Trim replace the collected array.
            reader.Trim(ref this.anyField);
        }
    #endregion

    #region Contract Member Metadata
        private static XmlMember[]? s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            if (s_xmlMembers is not null)
            {
                return s_xmlMembers;
            }

            // Racing threads may build the table more than once, yet only one array is stored and
            // shared by all callers.
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance()
        {
            return new PTZConfigurationExtension2();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // A single AnyElement member at order 0, with an empty explicitName because any
            // element name is accepted.
            return new XmlMember[]
            {
                new XmlMember(
                    propertyName: "Any",
                    kind: XmlMemberKind.AnyElement,
                    clrType: typeof(System.Xml.XmlElement[]),
                    itemClrType: typeof(System.Xml.XmlElement),
                    valueKind: XmlValueKind.XmlElement,
                    isArray: true,
                    explicitName: "",
                    explicitNamespace: null,
                    order: 0,
                    isNullable: false,
                    getValue: static owner => ((PTZConfigurationExtension2)owner).Any,
                    setValue: static (owner, value) => ((PTZConfigurationExtension2)owner).Any = (System.Xml.XmlElement[])value,
                    getValueOrDefault: null,
                    setValueOrDefault: null,
                    createArray: static () => Array.Empty<System.Xml.XmlElement>(),
                    isEmpty: null,
                    createArrayWithLength: static count => new System.Xml.XmlElement[count],
                    createDefault: null,
                    initializeValue: null),
            };
        }
    #endregion
    
}

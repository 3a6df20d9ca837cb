/*
 * Extends DeviceEntity with open content, keeping any XML attributes and child elements the base
 * type does not claim. Each override calls the base first, so base content is written before the
 * extra elements, and on reading the base sees every attribute and element first; only what it
 * rejects is stored here. The member table likewise adds these two entries to DeviceEntity's.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
    public class AudioOutput : DeviceEntity
    {

        /// <summary>
        /// Elements the base did not handle, written back after the base content.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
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

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr
        {
            get
            {
                return this.anyAttrField;
            }
            set
            {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName { get { return "AudioOutput"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            base.WriteXmlAttributes(writer);
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            base.WriteXmlContent(writer);
            // Writing Any after base.WriteXmlContent keeps the base members ahead of the open
            // content.
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // A true result from the base means it consumed the attribute; anything else is
            // appended to anyAttrField, so this method never returns false.
            if (base.ReadXmlAttribute(reader)) return true;
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute()); return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            if (base.ReadXmlElement(reader)) return true;
            // Same pattern for elements: unclaimed children go to anyField, so none are left
            // unhandled.
            reader.Append(ref this.anyField, reader.ReadAnyElement()); return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // The base finishes its own fields before these two arrays are trimmed.
            base.EndXmlRead(reader);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        private static XmlMember[] s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ??= BuildXmlMembers();
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new AudioOutput();

        /// <summary>
        /// Combine takes DeviceEntity's cached member list together with the two entries declared
        /// here.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => XmlMember.Combine(DeviceEntity.GetXmlMembers(), new XmlMember[]
        {
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, useDefaultWhenMissing: true, order: 0, getValue: o => ((AudioOutput)o).Any, setValue: (o, v) => ((AudioOutput)o).Any = (System.Xml.XmlElement[])v, defaultValue:  () => Array.Empty<System.Xml.XmlElement>(), createArray: n => new System.Xml.XmlElement[n]),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, useDefaultWhenMissing: true, elementName: "", ns: null, order: 0, true, getValue: o => ((AudioOutput)o).AnyAttr, setValue: (o, v) => ((AudioOutput)o).AnyAttr = (System.Xml.XmlAttribute[])v, defaultValue: () => Array.Empty<System.Xml.XmlAttribute>(), createArray: n => new System.Xml.XmlAttribute[n]),
        });
    }
}

/*
 * Serializes a plain list of floats in the ONVIF schema namespace as repeated Items elements, one
 * element per value. Writing formats each float with writer.ToXml. Reading converts each Items
 * text with reader.ToSingle and appends it, and EndXmlRead hands the grown array to Trim once all
 * children are read.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FloatItems : XmlContract
    {
        /// <summary>
        /// Null until the first Items element is read; built up through Append.
        /// </summary>
        private float[] itemsField;

        private static XmlMember[] s_xmlMembers;

        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute("Items", Order = 0)]
        public float[] Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }

        protected override string XmlTypeName
        {
            get
            {
                return "FloatItems";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Null or empty arrays produce no output; for the values 1.5 and 2, two Items elements
            // are written in array order.
            if ((this.itemsField != null))
            {
                for (int i = 0; (i < this.itemsField.Length); i = (i + 1))
                {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Items", writer.ToXml(this.itemsField[i]));
                }
            }
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Items":
                    // An Items element in another namespace breaks to the false return and is not
                    // added.
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                    {
                        break;
                    }
                    // Each element adds exactly one converted value to the array.
                    reader.Append(ref this.itemsField, reader.ToSingle(reader.ReadElementText()));
                    return true;
            }
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Passed by ref so Trim can assign a different array after reading.
            reader.Trim(ref this.itemsField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // One shared array is published, even if threads race on first use.
            return LazyInitializer.EnsureInitialized(
                ref s_xmlMembers,
                BuildXmlMembers
            );
        }

        public override IReadOnlyList<XmlMember> XmlMembers
        {
            get { return GetXmlMembers(); }
        }

        public override XmlContract CreateXmlInstance()
        {
            return new FloatItems();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // A single Primitive entry whose factories give an empty float array, a zero item and
            // an array of n floats.
            return new XmlMember[] {
                new XmlMember("Items", XmlMemberKind.Element, typeof(float[]), typeof(float), XmlValueKind.Primitive, true, "Items", "http://www.onvif.org/ver10/schema", 0, true, o => ((FloatItems)o).Items, (o, v) => ((FloatItems)o).Items = (float[])v, null, null, () => new float[0], () => (float)0, n => new float[n], null, null, null)
            };
        }
    }
}

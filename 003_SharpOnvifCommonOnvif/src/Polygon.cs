/*
 * Represents a polygon as an ordered list of Vector points, serialised as repeated Point elements
 * in the ONVIF schema namespace. Writing emits one Point element per vector in array order.
 * Reading passes each matching Point to Append on the same array. Any other child element is
 * reported as unhandled, and the member table lists only Point.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using System.Threading;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
     /// <summary>
     /// A polygon with any amount of vertexes.
    ///The coordinate system is always normalized.
     /// </summary>
     [XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class Polygon : XmlContract
    {

        private Vector[] pointField;

        private static XmlMember[]? s_xmlMembers;

        /// <remarks/>
        [XmlElementAttribute("Point", Order=0)]
        public Vector[] Point
        {
            get
            {
                return this.pointField;
            }
            set
            {
                this.pointField = value;
            }
        }

        protected override string XmlTypeName => "Polygon";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // A null array writes no points. Three vectors write three Point elements with no
            // wrapper around them.
            if (pointField != null)
            {
                for (int i = 0; i < pointField.Length; i++)
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Point", pointField[i], "http://www.onvif.org/ver10/schema", "Vector");
                }
            }
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Both the local name and the namespace must match, so a Point in another namespace is
            // reported as unhandled.
            if (reader.LocalName == "Point" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
            {
                reader.Append(ref pointField, reader.ReadElementObject(() => new Vector()));
                return true;
            }
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Called after the last child, giving the reader a final pass over the array that
            // Append built one point at a time.
            reader.Trim(ref pointField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new Polygon();

        private static XmlMember[] BuildXmlMembers()
        {
            return [
new XmlMember("Point", XmlMemberKind.Element, typeof(Vector[]), typeof(Vector), XmlValueKind.Contract, true, "Point", "http://www.onvif.org/ver10/schema", 0, false, o => ((Polygon)o).Point, (o, v) => ((Polygon)o).Point = (Vector[])v, factory: () => new Vector[0], itemFactory: () => new Vector(), arrayFactory: n => new Vector[n])
            ];
        }
    }
}

/*
 * Holds the position and speed ranges for an absolute focus move as two FloatRange values, and
 * maps them to and from XML elements in the ONVIF schema namespace. WriteXmlContent emits Position
 * and then Speed. ReadXmlElement fills a field only when both the element name and the namespace
 * match. The static member table describes the same two members, with order indexes 0 and 1, for
 * metadata-driven access.
 */
using SharpOnvifCommon.Xml;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;


namespace SharpOnvifCommon.Onvif
{
  [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
  public class AbsoluteFocusOptions : XmlContract
  {

    private FloatRange positionField;

    private FloatRange speedField;
    private static XmlMember[] s_xmlMembers;

    /// <remarks/>
    [XmlElement(Order=0)]
    public FloatRange Position
    {
      get { return this.positionField; }
      set { this.positionField = value; }
    }

    /// <remarks/>
    [XmlElement(Order=1)]
    public FloatRange Speed
    {
      get { return this.speedField; }
      set { this.speedField = value; }
    }

    protected override string XmlTypeName => "AbsoluteFocusOptions";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    /// <summary>
    /// Position is always written before Speed, which matches the Order values 0 and 1 on the
    /// properties and in BuildXmlMembers, so changing one of these orderings without the others
    /// makes them disagree.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer)
    {
      writer.WriteElement("http://www.onvif.org/ver10/schema", "Position", this.positionField, "http://www.onvif.org/ver10/schema", "FloatRange");
      writer.WriteElement("http://www.onvif.org/ver10/schema", "Speed", this.speedField, "http://www.onvif.org/ver10/schema", "FloatRange");
    }

    /// <summary>
    /// Claims an element only when both the local name and the namespace match, so a Position
    /// element in another namespace falls out of the switch and gets false. A repeated Position or
    /// Speed element replaces the value read earlier.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
      switch (reader.LocalName)
      {
        case "Position":
          if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
          {
            this.positionField = reader.ReadElementObject(() => new FloatRange());
            return true;
          }
          break;
        case "Speed":
          if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
          {
            this.speedField = reader.ReadElementObject(() => new FloatRange());
            return true;
          }
          break;
      }

      return false;
    }

    /// <summary>
    /// EnsureInitialized publishes a single array to s_xmlMembers, and although concurrent first
    /// callers may each run BuildXmlMembers, all of them get back the same stored instance.
    /// </summary>
    public static IReadOnlyList<XmlMember> GetXmlMembers() => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance() => new AbsoluteFocusOptions();

    private static XmlMember[] BuildXmlMembers() => [
      new XmlMember("Position", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, false, "Position", "http://www.onvif.org/ver10/schema", 0, false, o => ((AbsoluteFocusOptions)o).Position, (o, v) => ((AbsoluteFocusOptions)o).Position = (FloatRange)v, null, null, () => new FloatRange(), () => new FloatRange(), null, null, null, null),
      new XmlMember("Speed", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, false, "Speed", "http://www.onvif.org/ver10/schema", 1, true, o => ((AbsoluteFocusOptions)o).Speed, (o, v) => ((AbsoluteFocusOptions)o).Speed = (FloatRange)v, null, null, () => new FloatRange(), () => new FloatRange(), null, null, null, null),
    ];
  }

}

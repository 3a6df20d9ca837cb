/*
 * Describes the accessories seen on a detected face as eight optional AccessoryDescription
 * elements in the humanface analytics namespace, plus open-ended extension elements and
 * attributes. Writing emits the extension attributes first, then the eight named elements in a
 * fixed order, then the extension elements. Reading routes each child element by local name and
 * namespace into its field, and sends every unmatched element into Any and every attribute into
 * AnyAttr, so no input is rejected. EndXmlRead trims both extension arrays after parsing, and the
 * lazily built member table repeats the same names, types and order indexes.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;


namespace SharpOnvifCommon.Onvif
{

  [XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
  public class Accessory : XmlContract
  {

    /// <summary>
    /// Each accessory field stays null unless it is set or read from a matching element.
    /// </summary>
    private AccessoryDescription opticalsField;

    private AccessoryDescription hatField;

    private AccessoryDescription maskField;

    private AccessoryDescription hijabField;

    private AccessoryDescription helmetField;

    private AccessoryDescription kerchiefField;

    private AccessoryDescription rightEyePatchField;

    private AccessoryDescription leftEyePatchField;

    /// <summary>
    /// Collects child elements that match none of the eight named accessories, including known
    /// names in a foreign namespace; ReadXmlElement fills it and WriteXmlContent writes it last.
    /// </summary>
    private XmlElement[] anyField;

    /// <summary>
    /// Holds every attribute read on this element, since ReadXmlAttribute accepts them all without
    /// checking their names.
    /// </summary>
    private XmlAttribute[] anyAttrField;
    private static XmlMember[] s_xmlMembers;

    /// <remarks/>
    [XmlElement(Order=0)]
    public AccessoryDescription Opticals
    {
      get { return this.opticalsField; }
      set { this.opticalsField = value; }
    }

    /// <remarks/>
    [XmlElement(Order=1)]
    public AccessoryDescription Hat
    {
      get { return this.hatField; }
      set { this.hatField = value; }
    }

    /// <remarks/>
    [XmlElement(Order=2)]
    public AccessoryDescription Mask
    {
      get { return this.maskField; }
      set { this.maskField = value; }
    }

    /// <remarks/>
    [XmlElement(Order=3)]
    public AccessoryDescription Hijab
    {
      get { return this.hijabField; }
      set { this.hijabField = value; }
    }

    /// <remarks/>
    [XmlElement(Order=4)]
    public AccessoryDescription Helmet
    {
      get { return this.helmetField; }
      set { this.helmetField = value; }
    }

    /// <remarks/>
    [XmlElement(Order=5)]
    public AccessoryDescription Kerchief
    {
      get { return this.kerchiefField; }
      set { this.kerchiefField = value; }
    }

    /// <remarks/>
    [XmlElement(Order=6)]
    public AccessoryDescription RightEyePatch
    {
      get { return this.rightEyePatchField; }
      set { this.rightEyePatchField = value; }
    }

    /// <remarks/>
    [XmlElement(Order=7)]
    public AccessoryDescription LeftEyePatch
    {
      get { return this.leftEyePatchField; }
      set { this.leftEyePatchField = value; }
    }

    /// <remarks/>
    [XmlAnyElement(Order=8)]
    public XmlElement[] Any
    {
      get { return this.anyField; }
      set { this.anyField = value; }
    }

    /// <remarks/>
    [XmlAnyAttribute]
    public XmlAttribute[] AnyAttr
    {
      get { return this.anyAttrField; }
      set { this.anyAttrField = value; }
    }

    protected override string XmlTypeName => "Accessory";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/analytics/humanface";

    /// <summary>
    /// Extension attributes are the only attributes on this type, so the attribute pass writes just
    /// AnyAttr.
    /// </summary>
    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
      writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// The element order here follows the Order values 0 to 7 on the properties, with Any at 8
    /// written last; the member table uses the same indexes, so any reordering must be done in all
    /// three places.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer)
    {
      writer.WriteElement("http://www.onvif.org/ver20/analytics/humanface", "Opticals", this.opticalsField, "http://www.onvif.org/ver20/analytics/humanface", "AccessoryDescription");
      writer.WriteElement("http://www.onvif.org/ver20/analytics/humanface", "Hat", this.hatField, "http://www.onvif.org/ver20/analytics/humanface", "AccessoryDescription");
      writer.WriteElement("http://www.onvif.org/ver20/analytics/humanface", "Mask", this.maskField, "http://www.onvif.org/ver20/analytics/humanface", "AccessoryDescription");
      writer.WriteElement("http://www.onvif.org/ver20/analytics/humanface", "Hijab", this.hijabField, "http://www.onvif.org/ver20/analytics/humanface", "AccessoryDescription");
      writer.WriteElement("http://www.onvif.org/ver20/analytics/humanface", "Helmet", this.helmetField, "http://www.onvif.org/ver20/analytics/humanface", "AccessoryDescription");
      writer.WriteElement("http://www.onvif.org/ver20/analytics/humanface", "Kerchief", this.kerchiefField, "http://www.onvif.org/ver20/analytics/humanface", "AccessoryDescription");
      writer.WriteElement("http://www.onvif.org/ver20/analytics/humanface", "RightEyePatch", this.rightEyePatchField, "http://www.onvif.org/ver20/analytics/humanface", "AccessoryDescription");
      writer.WriteElement("http://www.onvif.org/ver20/analytics/humanface", "LeftEyePatch", this.leftEyePatchField, "http://www.onvif.org/ver20/analytics/humanface", "AccessoryDescription");
      writer.WriteAny(this.anyField);

    }

    /// <summary>
    /// Accepts every attribute and always returns true, and Append takes the field by ref so the
    /// reader can store a new array in it.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
      reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
      return true;
    }

    /// <summary>
    /// Each case claims the element only when its namespace is the humanface one, and otherwise
    /// breaks out of the switch to the catch-all below. A repeated named element, such as a second
    /// Hat, overwrites the first.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
      switch (reader.LocalName)
      {
        case "Opticals":


          if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")
          {
            this.opticalsField = reader.ReadElementObject(() => new AccessoryDescription());
            return true;
          }
          break;
        case "Hat":


          if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")
          {
            this.hatField = reader.ReadElementObject(() => new AccessoryDescription());
            return true;
          }
          break;
        case "Mask":


          if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")
          {
            this.maskField = reader.ReadElementObject(() => new AccessoryDescription());
            return true;
          }
          break;
        case "Hijab":


          if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")
          {
            this.hijabField = reader.ReadElementObject(() => new AccessoryDescription());
            return true;
          }
          break;
        case "Helmet":


          if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")
          {
            this.helmetField = reader.ReadElementObject(() => new AccessoryDescription());
            return true;
          }
          break;
        case "Kerchief":


          if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")
          {
            this.kerchiefField = reader.ReadElementObject(() => new AccessoryDescription());
            return true;
          }
          break;
        case "RightEyePatch":


          if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")
          {
            this.rightEyePatchField = reader.ReadElementObject(() => new AccessoryDescription());
            return true;
          }
          break;
        case "LeftEyePatch":


          if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")
          {
            this.leftEyePatchField = reader.ReadElementObject(() => new AccessoryDescription());
            return true;
          }
          break;
      }

      // Reached for unknown names and for known names in the wrong namespace: a Hat element in the
      // ver10 schema namespace, for example, skips the Hat field and is appended to Any instead.
      // Returning true here means this type consumes every child element, unlike
      // AbsoluteFocusOptions, whose ReadXmlElement returns false for unmatched names.
      reader.Append(ref this.anyField, reader.ReadAnyElement());
      return true;
    }

    /// <summary>
    /// Runs after all attributes and children are read; Trim takes both arrays by ref so the reader
    /// can replace them, and calling it here, after the last Append, leaves the arrays in their
    /// final form.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
      reader.Trim(ref this.anyField);
      reader.Trim(ref this.anyAttrField);
    }


    /// <summary>
    /// Built once on first use and cached in s_xmlMembers; LazyInitializer may run BuildXmlMembers
    /// on several threads at once but publishes a single array.
    /// </summary>
    public static IReadOnlyList<XmlMember> GetXmlMembers() => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);






    /// <summary>
    /// The instance property returns the shared static table, so every Accessory reports the same
    /// member metadata.
    /// </summary>
    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    /// <summary>
    /// Returns a fresh empty Accessory, so a caller holding only an XmlContract can create another
    /// instance of the same concrete type.
    /// </summary>
    public override XmlContract CreateXmlInstance() => new Accessory();



    /// <summary>
    /// Ten entries: eight contract elements with orders 0 to 7, the Any element array at 8, and
    /// AnyAttr with kind AnyAttribute and order 0. Each getter and setter lambda casts the object
    /// to Accessory, so they must only be given Accessory instances. The two array entries also
    /// supply factories for an empty array and for an array of size n.
    /// </summary>
    private static XmlMember[] BuildXmlMembers() => [
      new XmlMember("Opticals", XmlMemberKind.Element, typeof(AccessoryDescription), typeof(AccessoryDescription), XmlValueKind.Contract, false, "Opticals", "http://www.onvif.org/ver20/analytics/humanface", 0, true, o => ((Accessory)o).Opticals, (o, v) => ((Accessory)o).Opticals = (AccessoryDescription)v, null, null, () => new AccessoryDescription(), () => new AccessoryDescription(), null, null, null, null),
      new XmlMember("Hat", XmlMemberKind.Element, typeof(AccessoryDescription), typeof(AccessoryDescription), XmlValueKind.Contract, false, "Hat", "http://www.onvif.org/ver20/analytics/humanface", 1, true, o => ((Accessory)o).Hat, (o, v) => ((Accessory)o).Hat = (AccessoryDescription)v, null, null, () => new AccessoryDescription(), () => new AccessoryDescription(), null, null, null, null),
      new XmlMember("Mask", XmlMemberKind.Element, typeof(AccessoryDescription), typeof(AccessoryDescription), XmlValueKind.Contract, false, "Mask", "http://www.onvif.org/ver20/analytics/humanface", 2, true, o => ((Accessory)o).Mask, (o, v) => ((Accessory)o).Mask = (AccessoryDescription)v, null, null, () => new AccessoryDescription(), () => new AccessoryDescription(), null, null, null, null),
      new XmlMember("Hijab", XmlMemberKind.Element, typeof(AccessoryDescription), typeof(AccessoryDescription), XmlValueKind.Contract, false, "Hijab", "http://www.onvif.org/ver20/analytics/humanface", 3, true, o => ((Accessory)o).Hijab, (o, v) => ((Accessory)o).Hijab = (AccessoryDescription)v, null, null, () => new AccessoryDescription(), () => new AccessoryDescription(), null, null, null, null),
      new XmlMember("Helmet", XmlMemberKind.Element, typeof(AccessoryDescription), typeof(AccessoryDescription), XmlValueKind.Contract, false, "Helmet", "http://www.onvif.org/ver20/analytics/humanface", 4, true, o => ((Accessory)o).Helmet, (o, v) => ((Accessory)o).Helmet = (AccessoryDescription)v, null, null, () => new AccessoryDescription(), () => new AccessoryDescription(), null, null, null, null),
      new XmlMember("Kerchief", XmlMemberKind.Element, typeof(AccessoryDescription), typeof(AccessoryDescription), XmlValueKind.Contract, false, "Kerchief", "http://www.onvif.org/ver20/analytics/humanface", 5, true, o => ((Accessory)o).Kerchief, (o, v) => ((Accessory)o).Kerchief = (AccessoryDescription)v, null, null, () => new AccessoryDescription(), () => new AccessoryDescription(), null, null, null, null),
      new XmlMember("RightEyePatch", XmlMemberKind.Element, typeof(AccessoryDescription), typeof(AccessoryDescription), XmlValueKind.Contract, false, "RightEyePatch", "http://www.onvif.org/ver20/analytics/humanface", 6, true, o => ((Accessory)o).RightEyePatch, (o, v) => ((Accessory)o).RightEyePatch = (AccessoryDescription)v, null, null, () => new AccessoryDescription(), () => new AccessoryDescription(), null, null, null, null),
      new XmlMember("LeftEyePatch", XmlMemberKind.Element, typeof(AccessoryDescription), typeof(AccessoryDescription), XmlValueKind.Contract, false, "LeftEyePatch", "http://www.onvif.org/ver20/analytics/humanface", 7, true, o => ((Accessory)o).LeftEyePatch, (o, v) => ((Accessory)o).LeftEyePatch = (AccessoryDescription)v, null, null, () => new AccessoryDescription(), () => new AccessoryDescription(), null, null, null, null),
      new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 8, false, o => ((Accessory)o).Any, (o, v) => ((Accessory)o).Any = (XmlElement[])v, null, null, () => new XmlElement[0], null, n => new XmlElement[n], null, null, null),
      new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((Accessory)o).AnyAttr, (o, v) => ((Accessory)o).AnyAttr = (XmlAttribute[])v, null, null, () => new XmlAttribute[0], null, n => new XmlAttribute[n], null, null, null),
    ];
  }

}

/*
 * Maps part of the schema's preset-tour types to and from XML through XmlContract overrides. Each
 * class reports its XML type name and namespace, writes attributes and child elements in schema
 * order, and reads them back one attribute or child element at a time. Nested members are read
 * through ReadElementObject with a factory for the child contract: PTZPresetTourSpot holds a
 * PTZPresetTourPresetDetail, and PTZPresetTourSpotOptions holds a
 * PTZPresetTourPresetDetailOptions. Optional value-type members have a companion Specified flag
 * that reading sets and writing checks. Unmatched content is collected with Append into Any or
 * AnyAttr arrays, and EndXmlRead then passes each of those arrays to Trim.
 */
using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Schema;
using SharpOnvifCommon;
using SharpOnvifCommon.Onvif;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class PTZPresetTourPresetDetail : XmlContract {

  /// <summary>
  /// Holds one of four choice values: a string token, a bool, a PTZVector or a
  /// PTZPresetTourTypeExtension. Reading overwrites it with the most recent matching element. A
  /// value of any other type can be assigned, but WriteXmlContent writes no choice element for it.
  /// </summary>
  private object itemField;

  /// <summary>
  /// Receives every child element that ReadXmlElement does not match as a choice, so unknown
  /// content is kept after a read and written back after the choice element.
  /// </summary>
  private System.Xml.XmlElement[] anyField;

  /// <summary>
  /// Receives every attribute, because ReadXmlAttribute has no named attribute to match here.
  /// </summary>
  private System.Xml.XmlAttribute[] anyAttrField;

  /// <remarks/>
  [System.Xml.Serialization.XmlElementAttribute("Home", typeof(bool), Order=0)]
  [System.Xml.Serialization.XmlElementAttribute("PTZPosition", typeof(PTZVector), Order=0)]
  [System.Xml.Serialization.XmlElementAttribute("PresetToken", typeof(string), Order=0)]
  [System.Xml.Serialization.XmlElementAttribute("TypeExtension", typeof(PTZPresetTourTypeExtension), Order=0)]
  public object Item {
    get {
      return this.itemField;
    }
    set {
      this.itemField = value;
    }
  }

  /// <remarks/>
  [System.Xml.Serialization.XmlAnyElementAttribute(Order=1)]
  public System.Xml.XmlElement[] Any {
    get {
      return this.anyField;
    }
    set {
      this.anyField = value;
    }
  }

  /// <remarks/>
  [System.Xml.Serialization.XmlAnyAttributeAttribute()]
  public System.Xml.XmlAttribute[] AnyAttr {
    get {
      return this.anyAttrField;
    }
    set {
      this.anyAttrField = value;
    }
  }

  /// <inheritdoc />
  protected override string XmlTypeName => "PTZPresetTourPresetDetail";

  /// <inheritdoc />
  protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

  /// <inheritdoc />
  protected override void WriteXmlAttributes(IXmlWriter writer) {
    writer.WriteAnyAttributes(anyAttrField);
  }

  /// <inheritdoc />
  protected override void WriteXmlContent(IXmlWriter writer) {
    // The type tests pick the element name. A null itemField matches none of them, so only the Any
    // content is written. For example, Item = true writes a Home element whose text comes from
    // writer.ToXml(true), and Item = "p1" writes a PresetToken element containing p1.
    if (itemField is string write_PresetTokenField) {
      writer.WriteElementString("http://www.onvif.org/ver10/schema", "PresetToken", write_PresetTokenField);
    } else if (itemField is bool write_HomeField) {
      writer.WriteElementString("http://www.onvif.org/ver10/schema", "Home", writer.ToXml(write_HomeField));
    } else if (itemField is PTZVector write_PTZPositionField) {
      writer.WriteElement("http://www.onvif.org/ver10/schema", "PTZPosition", write_PTZPositionField, "http://www.onvif.org/ver10/schema", "PTZVector");
    } else if (itemField is PTZPresetTourTypeExtension write_PresetTourTypeExtensionField) {
      writer.WriteElement("http://www.onvif.org/ver10/schema", "TypeExtension", write_PresetTourTypeExtensionField, "http://www.onvif.org/ver10/schema", "PTZPresetTourTypeExtension");
    }
    // Unknown elements are written after the choice element, which matches Order=1 on Any.
    writer.WriteAny(anyField);
  }

  /// <inheritdoc />
  protected override bool ReadXmlAttribute(IXmlReader reader) {
    // The array is passed by ref so that Append can hand back a different array. Returning true
    // reports the attribute as handled, so no attribute is rejected.
    reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
    return true;

  }

  /// <inheritdoc />
  protected override bool ReadXmlElement(IXmlReader reader) {
    // Each case requires the schema namespace. A Home element in any other namespace falls through
    // to anyField. If a document has both PresetToken and Home, the one read later replaces the
    // earlier value in itemField.
    switch (reader.LocalName) {
      case "PresetToken" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
        itemField = reader.ReadElementText();
        return true;
      case "Home" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
        itemField = reader.ToBoolean(reader.ReadElementText());
        return true;
      case "PTZPosition" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
        // The factory supplies a fresh PTZVector, which ReadElementObject fills from the element
        // and returns.
        itemField = reader.ReadElementObject(() => new PTZVector());
        return true;
      case "TypeExtension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
        itemField = reader.ReadElementObject(() => new PTZPresetTourTypeExtension());
        return true;
    }

    // Returning true claims every remaining child element. The options classes below return false
    // for names they do not know.
    reader.Append(ref anyField, reader.ReadAnyElement());
    return true;
  }

  /// <inheritdoc />
  protected override void EndXmlRead(IXmlReader reader) {
    // Both arrays grown by Append during the read go through Trim here.
    reader.Trim(ref anyField);
    reader.Trim(ref anyAttrField);
  }
}

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class PTZPresetTourPresetDetailOptions : XmlContract {

  /// <summary>
  /// Holds one entry per PresetToken element, in the order they were read. It stays null when no
  /// such element appears.
  /// </summary>
  private string[] presetTokenField;

  /// <summary>
  /// Written only when homeFieldSpecified is true. Without the flag, the default false could not be
  /// told apart from an absent element.
  /// </summary>
  private bool homeField;

  /// <summary>
  /// Set by ReadXmlElement when a Home element is read. A caller who sets Home = true must also set
  /// HomeSpecified = true, or no Home element is written.
  /// </summary>
  private bool homeFieldSpecified;

  /// <summary>
  /// Like the zoom space and extension members below, this is written by WriteElement without a
  /// null check here.
  /// </summary>
  private Space2DDescription panTiltPositionSpaceField;

  private Space1DDescription zoomPositionSpaceField;

  private PTZPresetTourPresetDetailOptionsExtension extensionField;

  private System.Xml.XmlAttribute[] anyAttrField;

  /// <remarks/>
  [System.Xml.Serialization.XmlElementAttribute("PresetToken", Order=0)]
  public string[] PresetToken {
    get {
      return this.presetTokenField;
    }
    set {
      this.presetTokenField = value;
    }
  }

  /// <remarks/>
  [System.Xml.Serialization.XmlElementAttribute(Order=1)]
  public bool Home {
    get {
      return this.homeField;
    }
    set {
      this.homeField = value;
    }
  }

  /// <remarks/>
  [System.Xml.Serialization.XmlIgnoreAttribute()]
  public bool HomeSpecified {
    get {
      return this.homeFieldSpecified;
    }
    set {
      this.homeFieldSpecified = value;
    }
  }

  /// <remarks/>
  [System.Xml.Serialization.XmlElementAttribute(Order=2)]
  public Space2DDescription PanTiltPositionSpace {
    get {
      return this.panTiltPositionSpaceField;
    }
    set {
      this.panTiltPositionSpaceField = value;
    }
  }

  /// <remarks/>
  [System.Xml.Serialization.XmlElementAttribute(Order=3)]
  public Space1DDescription ZoomPositionSpace {
    get {
      return this.zoomPositionSpaceField;
    }
    set {
      this.zoomPositionSpaceField = value;
    }
  }

  /// <remarks/>
  [System.Xml.Serialization.XmlElementAttribute(Order=4)]
  public PTZPresetTourPresetDetailOptionsExtension Extension {
    get {
      return this.extensionField;
    }
    set {
      this.extensionField = value;
    }
  }

  /// <remarks/>
  [System.Xml.Serialization.XmlAnyAttributeAttribute()]
  public System.Xml.XmlAttribute[] AnyAttr {
    get {
      return this.anyAttrField;
    }
    set {
      this.anyAttrField = value;
    }
  }

  /// <inheritdoc />
  protected override string XmlTypeName => "PTZPresetTourPresetDetailOptions";

  /// <inheritdoc />
  protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

  /// <inheritdoc />
  protected override void WriteXmlAttributes(IXmlWriter writer) {
    writer.WriteAnyAttributes(anyAttrField);
  }

  /// <inheritdoc />
  protected override void WriteXmlContent(IXmlWriter writer) {
    // A null array writes no PresetToken elements. Each entry becomes its own element, so an array
    // holding "a" and "b" gives two PresetToken elements in that order.
    if (presetTokenField != null) {
      for (var __i = 0; __i < presetTokenField.Length; __i++) {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "PresetToken", presetTokenField[__i]);
      }
    }
    // Checks the flag and not the value, so Home = false with HomeSpecified = true still writes a
    // Home element.
    if (homeFieldSpecified) {
      writer.WriteElementString("http://www.onvif.org/ver10/schema", "Home", writer.ToXml(homeField));
    }
    // The three object members are written in their Order 2, 3 and 4 sequence after the tokens and
    // Home. This class has no Any member, so unknown child elements are not stored.
    writer.WriteElement("http://www.onvif.org/ver10/schema", "PanTiltPositionSpace", panTiltPositionSpaceField, "http://www.onvif.org/ver10/schema", "Space2DDescription");
    writer.WriteElement("http://www.onvif.org/ver10/schema", "ZoomPositionSpace", zoomPositionSpaceField, "http://www.onvif.org/ver10/schema", "Space1DDescription");
    writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "PTZPresetTourPresetDetailOptionsExtension");
  }

  /// <inheritdoc />
  protected override bool ReadXmlAttribute(IXmlReader reader) {
    reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
    return true;

  }

  /// <inheritdoc />
  protected override bool ReadXmlElement(IXmlReader reader) {
    switch (reader.LocalName) {
      case "PresetToken" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
        // Repeated PresetToken elements each add one entry, so three elements give a three-item
        // array.
        reader.Append(ref presetTokenField, reader.ReadElementText());
        return true;
      case "Home" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
        homeField = reader.ToBoolean(reader.ReadElementText());
        // Setting the flag during the read makes a Home value that was read get written out again.
        homeFieldSpecified = true;
        return true;
      case "PanTiltPositionSpace" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
        panTiltPositionSpaceField = reader.ReadElementObject(() => new Space2DDescription());
        return true;
      case "ZoomPositionSpace" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
        zoomPositionSpaceField = reader.ReadElementObject(() => new Space1DDescription());
        return true;
      case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
        extensionField = reader.ReadElementObject(() => new PTZPresetTourPresetDetailOptionsExtension());
        return true;
    }

    // Unlike PTZPresetTourPresetDetail, unmatched child elements are not stored here. Returning
    // false reports the element as unhandled.
    return false;
  }

  /// <inheritdoc />
  protected override void EndXmlRead(IXmlReader reader) {
    // Only these two arrays are filled through Append in this class.
    reader.Trim(ref presetTokenField);
    reader.Trim(ref anyAttrField);
  }
}

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class PTZPresetTourPresetDetailOptionsExtension : XmlContract {

  /// <summary>
  /// Filled from every child element. ReadXmlElement does no name or namespace check, although the
  /// attribute names a namespace.
  /// </summary>
  private System.Xml.XmlElement[] anyField;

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

  /// <inheritdoc />
  protected override string XmlTypeName => "PTZPresetTourPresetDetailOptionsExtension";

  /// <inheritdoc />
  protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

  /// <inheritdoc />
  protected override void WriteXmlContent(IXmlWriter writer) {
    writer.WriteAny(anyField);
  }

  /// <inheritdoc />
  protected override bool ReadXmlElement(IXmlReader reader) {
    // Each child element is appended in turn, and the method always returns true.
    reader.Append(ref anyField, reader.ReadAnyElement());
    return true;
  }

  /// <inheritdoc />
  protected override void EndXmlRead(IXmlReader reader) {
    reader.Trim(ref anyField);
  }
}

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class PTZPresetTourSpot : XmlContract {

  /// <summary>
  /// Written first, matching Order=0, as a nested PTZPresetTourPresetDetail element.
  /// </summary>
  private PTZPresetTourPresetDetail presetDetailField;

  private PTZSpeed speedField;

  /// <summary>
  /// Holds the duration as raw element text. It is neither parsed nor checked here and is written
  /// back unchanged.
  /// </summary>
  private string stayTimeField;

  private PTZPresetTourSpotExtension extensionField;

  private System.Xml.XmlAttribute[] anyAttrField;

  /// <remarks/>
  [System.Xml.Serialization.XmlElementAttribute(Order=0)]
  public PTZPresetTourPresetDetail PresetDetail {
    get {
      return this.presetDetailField;
    }
    set {
      this.presetDetailField = value;
    }
  }

  /// <remarks/>
  [System.Xml.Serialization.XmlElementAttribute(Order=1)]
  public PTZSpeed Speed {
    get {
      return this.speedField;
    }
    set {
      this.speedField = value;
    }
  }

  /// <remarks/>
  [System.Xml.Serialization.XmlElementAttribute(Order=2, DataType="duration")]
  public string StayTime {
    get {
      return this.stayTimeField;
    }
    set {
      this.stayTimeField = value;
    }
  }

  /// <remarks/>
  [System.Xml.Serialization.XmlElementAttribute(Order=3)]
  public PTZPresetTourSpotExtension Extension {
    get {
      return this.extensionField;
    }
    set {
      this.extensionField = value;
    }
  }

  /// <remarks/>
  [System.Xml.Serialization.XmlAnyAttributeAttribute()]
  public System.Xml.XmlAttribute[] AnyAttr {
    get {
      return this.anyAttrField;
    }
    set {
      this.anyAttrField = value;
    }
  }

  /// <inheritdoc />
  protected override string XmlTypeName => "PTZPresetTourSpot";

  /// <inheritdoc />
  protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

  /// <inheritdoc />
  protected override void WriteXmlAttributes(IXmlWriter writer) {
    writer.WriteAnyAttributes(anyAttrField);
  }

  /// <inheritdoc />
  protected override void WriteXmlContent(IXmlWriter writer) {
    writer.WriteElement("http://www.onvif.org/ver10/schema", "PresetDetail", presetDetailField, "http://www.onvif.org/ver10/schema", "PTZPresetTourPresetDetail");
    writer.WriteElement("http://www.onvif.org/ver10/schema", "Speed", speedField, "http://www.onvif.org/ver10/schema", "PTZSpeed");
    // StayTime has no Specified flag and is written on every call, whatever its value.
    writer.WriteElementString("http://www.onvif.org/ver10/schema", "StayTime", stayTimeField);
    writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "PTZPresetTourSpotExtension");
  }

  /// <inheritdoc />
  protected override bool ReadXmlAttribute(IXmlReader reader) {
    reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
    return true;

  }

  /// <inheritdoc />
  protected override bool ReadXmlElement(IXmlReader reader) {
    // Only the four known names in the schema namespace are read. Any other child element returns
    // false and is not kept, because this class has no Any array.
    switch (reader.LocalName) {
      case "PresetDetail" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
        presetDetailField = reader.ReadElementObject(() => new PTZPresetTourPresetDetail());
        return true;
      case "Speed" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
        speedField = reader.ReadElementObject(() => new PTZSpeed());
        return true;
      case "StayTime" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
        stayTimeField = reader.ReadElementText();
        return true;
      case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
        extensionField = reader.ReadElementObject(() => new PTZPresetTourSpotExtension());
        return true;
    }

    return false;
  }

  /// <inheritdoc />
  protected override void EndXmlRead(IXmlReader reader) {
    // anyAttrField is the only array filled through Append here.
    reader.Trim(ref anyAttrField);
  }
}

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class PTZPresetTourSpotExtension : XmlContract {

  /// <summary>
  /// Collects every child element through Append with no name or namespace filter, as in the other
  /// extension classes.
  /// </summary>
  private System.Xml.XmlElement[] anyField;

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

  /// <inheritdoc />
  protected override string XmlTypeName => "PTZPresetTourSpotExtension";

  /// <inheritdoc />
  protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

  /// <inheritdoc />
  protected override void WriteXmlContent(IXmlWriter writer) {
    writer.WriteAny(anyField);
  }

  /// <inheritdoc />
  protected override bool ReadXmlElement(IXmlReader reader) {
    // Always returns true, so no child element of an extension is reported as unhandled.
    reader.Append(ref anyField, reader.ReadAnyElement());
    return true;
  }

  /// <inheritdoc />
  protected override void EndXmlRead(IXmlReader reader) {
    reader.Trim(ref anyField);
  }
}

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class PTZPresetTourSpotOptions : XmlContract {

  private PTZPresetTourPresetDetailOptions presetDetailField;

  /// <summary>
  /// Holds a DurationRange object. PTZPresetTourSpot, by contrast, keeps StayTime as a plain
  /// duration string.
  /// </summary>
  private DurationRange stayTimeField;

  /// <summary>
  /// Receives any child element other than PresetDetail and StayTime in the schema namespace.
  /// </summary>
  private System.Xml.XmlElement[] anyField;

  private System.Xml.XmlAttribute[] anyAttrField;

  /// <remarks/>
  [System.Xml.Serialization.XmlElementAttribute(Order=0)]
  public PTZPresetTourPresetDetailOptions PresetDetail {
    get {
      return this.presetDetailField;
    }
    set {
      this.presetDetailField = value;
    }
  }

  /// <remarks/>
  [System.Xml.Serialization.XmlElementAttribute(Order=1)]
  public DurationRange StayTime {
    get {
      return this.stayTimeField;
    }
    set {
      this.stayTimeField = value;
    }
  }

  /// <remarks/>
  [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=2)]
  public System.Xml.XmlElement[] Any {
    get {
      return this.anyField;
    }
    set {
      this.anyField = value;
    }
  }

  /// <remarks/>
  [System.Xml.Serialization.XmlAnyAttributeAttribute()]
  public System.Xml.XmlAttribute[] AnyAttr {
    get {
      return this.anyAttrField;
    }
    set {
      this.anyAttrField = value;
    }
  }

  /// <inheritdoc />
  protected override string XmlTypeName => "PTZPresetTourSpotOptions";

  /// <inheritdoc />
  protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

  /// <inheritdoc />
  protected override void WriteXmlAttributes(IXmlWriter writer) {
    writer.WriteAnyAttributes(anyAttrField);
  }

  /// <inheritdoc />
  protected override void WriteXmlContent(IXmlWriter writer) {
    writer.WriteElement("http://www.onvif.org/ver10/schema", "PresetDetail", presetDetailField, "http://www.onvif.org/ver10/schema", "PTZPresetTourPresetDetailOptions");
    writer.WriteElement("http://www.onvif.org/ver10/schema", "StayTime", stayTimeField, "http://www.onvif.org/ver10/schema", "DurationRange");
    // Unknown elements are written last, matching Order=2 on Any.
    writer.WriteAny(anyField);
  }

  /// <inheritdoc />
  protected override bool ReadXmlAttribute(IXmlReader reader) {
    reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
    return true;

  }

  /// <inheritdoc />
  protected override bool ReadXmlElement(IXmlReader reader) {
    switch (reader.LocalName) {
      case "PresetDetail" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
        presetDetailField = reader.ReadElementObject(() => new PTZPresetTourPresetDetailOptions());
        return true;
      case "StayTime" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
        stayTimeField = reader.ReadElementObject(() => new DurationRange());
        return true;
    }

    // Everything not matched above is appended, so the method never returns false.
    reader.Append(ref anyField, reader.ReadAnyElement());
    return true;
  }

  /// <inheritdoc />
  protected override void EndXmlRead(IXmlReader reader) {
    // Trim runs on both arrays grown during the read.
    reader.Trim(ref anyField);
    reader.Trim(ref anyAttrField);
  }
}

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class PTZPresetTourStartingCondition : XmlContract {

  /// <summary>
  /// Written only when recurringTimeFieldSpecified is true. Otherwise the int default 0 could not
  /// be told apart from an absent element.
  /// </summary>
  private int recurringTimeField;

  private bool recurringTimeFieldSpecified;

  /// <summary>
  /// Holds raw duration text with no Specified flag, so WriteXmlContent passes it to
  /// WriteElementString on every call.
  /// </summary>
  private string recurringDurationField;

  /// <summary>
  /// The enum value is converted through EnumXml on both write and read.
  /// </summary>
  private PTZPresetTourDirection directionField;

  private bool directionFieldSpecified;

  private PTZPresetTourStartingConditionExtension extensionField;

  /// <summary>
  /// Goes out as an XML attribute rather than a child element, and only when
  /// randomPresetOrderFieldSpecified is true.
  /// </summary>
  private bool randomPresetOrderField;

  private bool randomPresetOrderFieldSpecified;

  private System.Xml.XmlAttribute[] anyAttrField;

  /// <remarks/>
  [System.Xml.Serialization.XmlElementAttribute(Order=0)]
  public int RecurringTime {
    get {
      return this.recurringTimeField;
    }
    set {
      this.recurringTimeField = value;
    }
  }

  /// <remarks/>
  [System.Xml.Serialization.XmlIgnoreAttribute()]
  public bool RecurringTimeSpecified {
    get {
      return this.recurringTimeFieldSpecified;
    }
    set {
      this.recurringTimeFieldSpecified = value;
    }
  }

  /// <remarks/>
  [System.Xml.Serialization.XmlElementAttribute(Order=1, DataType="duration")]
  public string RecurringDuration {
    get {
      return this.recurringDurationField;
    }
    set {
      this.recurringDurationField = value;
    }
  }

  /// <remarks/>
  [System.Xml.Serialization.XmlElementAttribute(Order=2)]
  public PTZPresetTourDirection Direction {
    get {
      return this.directionField;
    }
    set {
      this.directionField = value;
    }
  }

  /// <remarks/>
  [System.Xml.Serialization.XmlIgnoreAttribute()]
  public bool DirectionSpecified {
    get {
      return this.directionFieldSpecified;
    }
    set {
      this.directionFieldSpecified = value;
    }
  }

  /// <remarks/>
  [System.Xml.Serialization.XmlElementAttribute(Order=3)]
  public PTZPresetTourStartingConditionExtension Extension {
    get {
      return this.extensionField;
    }
    set {
      this.extensionField = value;
    }
  }

  /// <remarks/>
  [System.Xml.Serialization.XmlAttributeAttribute()]
  public bool RandomPresetOrder {
    get {
      return this.randomPresetOrderField;
    }
    set {
      this.randomPresetOrderField = value;
    }
  }

  /// <remarks/>
  [System.Xml.Serialization.XmlIgnoreAttribute()]
  public bool RandomPresetOrderSpecified {
    get {
      return this.randomPresetOrderFieldSpecified;
    }
    set {
      this.randomPresetOrderFieldSpecified = value;
    }
  }

  /// <remarks/>
  [System.Xml.Serialization.XmlAnyAttributeAttribute()]
  public System.Xml.XmlAttribute[] AnyAttr {
    get {
      return this.anyAttrField;
    }
    set {
      this.anyAttrField = value;
    }
  }

  /// <inheritdoc />
  protected override string XmlTypeName => "PTZPresetTourStartingCondition";

  /// <inheritdoc />
  protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

  /// <inheritdoc />
  protected override void WriteXmlAttributes(IXmlWriter writer) {
    // The null namespace writes an unqualified attribute. That matches the empty-namespace test
    // used when reading it back.
    if (randomPresetOrderFieldSpecified) {
      writer.WriteAttributeString(null, "RandomPresetOrder", writer.ToXml(randomPresetOrderField));
    }
    // Extra attributes follow RandomPresetOrder when it is written.
    writer.WriteAnyAttributes(anyAttrField);
  }

  /// <inheritdoc />
  protected override void WriteXmlContent(IXmlWriter writer) {
    // Setting RecurringTime to 3 writes nothing until RecurringTimeSpecified is also true. After
    // that, the text comes from writer.ToXml(3).
    if (recurringTimeFieldSpecified) {
      writer.WriteElementString("http://www.onvif.org/ver10/schema", "RecurringTime", writer.ToXml(recurringTimeField));
    }
    // There is no flag check, unlike RecurringTime and Direction just around it.
    writer.WriteElementString("http://www.onvif.org/ver10/schema", "RecurringDuration", recurringDurationField);
    if (directionFieldSpecified) {
      // EnumXml.ToXml turns the enum into element text, and EnumXml.ParsePTZPresetTourDirection
      // turns that text back on read.
      writer.WriteElementString("http://www.onvif.org/ver10/schema", "Direction", EnumXml.ToXml(directionField));
    }
    writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "PTZPresetTourStartingConditionExtension");
  }

  /// <inheritdoc />
  protected override bool ReadXmlAttribute(IXmlReader reader) {
    switch (reader.LocalName) {
      // Only an unqualified RandomPresetOrder matches. The same local name with a namespace falls
      // through to anyAttrField.
      case "RandomPresetOrder" when string.IsNullOrEmpty(reader.NamespaceUri):
        randomPresetOrderField = reader.ToBoolean(reader.AttributeValue);
        // Setting the flag makes an attribute that was read get written back out.
        randomPresetOrderFieldSpecified = true;
        return true;
    }

    reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
    return true;
  }

  /// <inheritdoc />
  protected override bool ReadXmlElement(IXmlReader reader) {
    switch (reader.LocalName) {
      case "RecurringTime" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
        // The text is converted with ToInt32, and the flag is set so the value is written back
        // later.
        recurringTimeField = reader.ToInt32(reader.ReadElementText());
        recurringTimeFieldSpecified = true;
        return true;
      case "RecurringDuration" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
        recurringDurationField = reader.ReadElementText();
        return true;
      case "Direction" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
        // If the text has no matching enum value, the outcome is decided by
        // EnumXml.ParsePTZPresetTourDirection, not by this method.
        directionField = EnumXml.ParsePTZPresetTourDirection(reader.ReadElementText());
        directionFieldSpecified = true;
        return true;
      case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
        extensionField = reader.ReadElementObject(() => new PTZPresetTourStartingConditionExtension());
        return true;
    }

    // Unknown child elements are not stored, because this class has no Any array.
    return false;
  }

  /// <inheritdoc />
  protected override void EndXmlRead(IXmlReader reader) {
    // anyAttrField is the only array appended to while reading this class.
    reader.Trim(ref anyAttrField);
  }
}

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class PTZPresetTourStartingConditionExtension : XmlContract {

  /// <summary>
  /// Filled from every child element, with no name or namespace check in ReadXmlElement.
  /// </summary>
  private System.Xml.XmlElement[] anyField;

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

  /// <inheritdoc />
  protected override string XmlTypeName => "PTZPresetTourStartingConditionExtension";

  /// <inheritdoc />
  protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

  /// <inheritdoc />
  protected override void WriteXmlContent(IXmlWriter writer) {
    writer.WriteAny(anyField);
  }

  /// <inheritdoc />
  protected override bool ReadXmlElement(IXmlReader reader) {
    // Each child element is appended in turn, and the method returns true for all of them.
    reader.Append(ref anyField, reader.ReadAnyElement());
    return true;
  }

  /// <inheritdoc />
  protected override void EndXmlRead(IXmlReader reader) {
    reader.Trim(ref anyField);
  }
}

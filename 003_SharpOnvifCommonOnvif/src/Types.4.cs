/*
 * Maps a set of ONVIF schema types to and from XML through overrides of the XmlContract base:
 * motion cells, focus move options and MPEG-4 configuration and options. On write,
 * WriteXmlAttributes emits attributes and WriteXmlContent emits child elements in a fixed sequence
 * order. On read, ReadXmlAttribute is called for each attribute and ReadXmlElement for each child
 * element, and EndXmlRead runs once reading is done. Repeated elements and wildcard content are
 * gathered with reader.Append, and every field passed to Append is later passed to reader.Trim in
 * EndXmlRead. Mpeg4Options2 extends Mpeg4Options by calling the base first on every write and read
 * step. It then adds BitrateRange and catches leftover attributes and elements in wildcard arrays.
 */
using SharpOnvifCommon;
using SharpOnvifCommon.Xml;
using System;
using System.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif;

/// <summary>
/// Holds a cell layout as Columns, Rows and a Cells byte array, all carried as attributes, and
/// keeps any element content and unknown attributes so they survive a read–write round trip.
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class MotionInCells : SharpOnvifCommon.Xml.XmlContract {
    
    /// <summary>
    /// Receives every child element on read, since ReadXmlElement claims all of them, and is
    /// written back unchanged by WriteXmlContent.
    /// </summary>
    private System.Xml.XmlElement[] anyField;
    
    /// <summary>
    /// Kept as a string instead of a number because the XSD integer type is unbounded. The text is
    /// copied verbatim in both directions and is never parsed, so a value such as "1000000000000"
    /// is preserved as-is.
    /// </summary>
    private string columnsField;
    
    private string rowsField;
    
    /// <summary>
    /// Converted from attribute text with reader.ToByteArray on read and back to text with
    /// writer.ToXml on write; no length check against Columns times Rows is made here.
    /// </summary>
    private byte[] cellsField;

    /// <summary>
    /// Collects attributes that are not one of the three named ones in the empty namespace,
    /// including a Columns, Rows or Cells attribute that carries a namespace.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;
    
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }
    
    /// <summary>
    /// DataType="integer" lets XmlSerializer accept an arbitrarily large value in a string
    /// property; the hand-written read and write paths below ignore it and pass the string straight
    /// through.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string Columns {
        get {
            return this.columnsField;
        }
        set {
            this.columnsField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string Rows {
        get {
            return this.rowsField;
        }
        set {
            this.rowsField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public byte[] Cells {
        get {
            return this.cellsField;
        }
        set {
            this.cellsField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    /// <summary>
    /// Element type name and namespace reported to the XmlContract base; they repeat the values in
    /// the XmlType attribute above and must stay in step with it.
    /// </summary>
    protected override string XmlTypeName{get { return "MotionInCells";}}

    protected override string XmlTypeNamespace{get { return "http://www.onvif.org/ver10/schema";}}

    /// <summary>
    /// Generated from the «XmlAttribute» and «XmlAnyAttribute» members - corresponds to an XSD «anyAttribute» wildcard definition.
    /// </summary>
    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        // The three named attributes are written with a null namespace, which matches the read
        // side, where they are recognised only when reader.NamespaceUri is null or empty.
        writer.WriteAttributeString(null, "Columns", this.columnsField);
        writer.WriteAttributeString(null, "Rows", this.rowsField);
        writer.WriteAttributeString(null, "Cells", writer.ToXml(this.cellsField));
        // Wildcard attributes are written after the named ones, so a round trip can reorder
        // attributes relative to the input document.
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// Generated from the «XmlAnyElement( Order = 0 )» member - corresponds to the XML content being defined by an XSD «any».
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // The only child content of this type is the wildcard element list, written in the order
        // it was collected.
        writer.WriteAny(this.anyField);
    }

    /// <summary>
    /// Called once per attribute. A known local name in the empty namespace is stored in its field.
    /// Anything else, such as an attribute named Columns in a foreign namespace, falls out of the
    /// switch into the wildcard list. The method returns true in every case, so no attribute is
    /// ever reported as unhandled.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        switch(reader.LocalName)
        {
        case "Columns":
            if(string.IsNullOrEmpty(reader.NamespaceUri))
            {
                // The raw attribute text is stored; for Columns="8" the field becomes the string
                // "8".
                this.columnsField = reader.AttributeValue;
                return true;
            }
            // A name match in a non-empty namespace reaches this break and is then treated as a
            // wildcard attribute below.
            break;
        case "Rows":
            if(string.IsNullOrEmpty(reader.NamespaceUri))
            {
                this.rowsField = reader.AttributeValue;
                return true;
            }
            break;
        case "Cells":
            if(string.IsNullOrEmpty(reader.NamespaceUri))
            {
                this.cellsField = reader.ToByteArray(reader.AttributeValue);
                return true;
            }
            break;
        }
        // Fallback for every attribute not claimed above; Append adds to anyAttrField across
        // successive calls, and EndXmlRead later trims the same field.
        reader.Append( ref this.anyAttrField, reader.ReadAnyAttribute() );
        return true;
    }

    /// <summary>
    /// Generated from the «XmlAnyElement( Order = 0 )» member - corresponds to an XSD «any» wildcard definition.
    /// </summary>
    /// <param name="reader">
    /// Working as opposite from «WriteXmlContent(IXmlWriter)», this is the XML text -reading callback.
    /// </param>
    protected override bool ReadXmlElement( IXmlReader reader )
    {
        // Every child element, whatever its name or namespace, is accumulated into anyField;
        // returning true marks it as consumed.
        reader.Append( ref this.anyField, reader.ReadAnyElement() );
        return true;
    }

    /// <summary>
    /// Runs after all attributes and elements have been read; both arrays filled through Append are
    /// passed to Trim here, so this must come after the last Append call.
    /// </summary>
    protected override void EndXmlRead( IXmlReader reader )
    {
        reader.Trim( ref this.anyField );
        reader.Trim( ref this.anyAttrField );
    }
}

/// <summary>
/// Three optional focus option children written and read in the fixed order Absolute, Relative,
/// Continuous; there is no wildcard, so unknown children are left to the caller via a false return.
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class MoveOptions : SharpOnvifCommon.Xml.XmlContract {
    
    private AbsoluteFocusOptions absoluteField;
    
    private RelativeFocusOptions relativeField;
    
    private ContinuousFocusOptions continuousField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public AbsoluteFocusOptions Absolute {
        get {
            return this.absoluteField;
        }
        set {
            this.absoluteField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public RelativeFocusOptions Relative {
        get {
            return this.relativeField;
        }
        set {
            this.relativeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public ContinuousFocusOptions Continuous {
        get {
            return this.continuousField;
        }
        set {
            this.continuousField = value;
        }
    }

    protected override string XmlTypeName{get { return "MoveOptions";}}

    protected override string XmlTypeNamespace{get { return "http://www.onvif.org/ver10/schema";}}

    /// <summary>
    /// Generated from the «XmlElement( Order = 0 )» members - corresponds to an XSD «sequence» definition.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
        // Each call passes the element name, the value and its XSD type name; all three are
        // written unconditionally here, so any handling of a null value is left to WriteElement.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Absolute", this.absoluteField, "http://www.onvif.org/ver10/schema", "AbsoluteFocusOptions");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Relative", this.relativeField, "http://www.onvif.org/ver10/schema", "RelativeFocusOptions");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Continuous", this.continuousField, "http://www.onvif.org/ver10/schema", "ContinuousFocusOptions");
    }

    /// <summary>
    /// Generated from the «XmlElement( Order = 0 )» members - corresponds to an XSD «sequence» definition.
    /// </summary>
    /// <param name="reader">
    /// Working as opposite from «WriteXmlContent(IXmlWriter)», this is the XML text -reading callback.
    /// </param>
    protected override bool ReadXmlElement( IXmlReader reader )
    {
        // Dispatches on the local name and accepts a child only in the ONVIF schema namespace; a
        // matching name in another namespace drops to the final return false.
        switch(reader.LocalName)
        {
        case "Absolute":
            if ( reader.NamespaceUri == "http://www.onvif.org/ver10/schema" )
            {
                // ReadElementObject is given a factory so it can create and fill a fresh instance;
                // a second Absolute element replaces the first instead of accumulating.
                this.absoluteField = reader.ReadElementObject( () => new AbsoluteFocusOptions() );
                return true;
            }
            break;
        case "Relative":
            if ( reader.NamespaceUri == "http://www.onvif.org/ver10/schema" )
            {
                this.relativeField = reader.ReadElementObject( () => new RelativeFocusOptions() );
                return true;
            }
            break;
        case "Continuous":
            if ( reader.NamespaceUri == "http://www.onvif.org/ver10/schema" )
            {
                this.continuousField = reader.ReadElementObject( () => new ContinuousFocusOptions() );
                return true;
            }
            break;
        }
        // Unrecognised children are not stored; returning false reports them as not consumed.
        return false;
    }
}

/// <summary>
/// Same shape as MoveOptions except that Relative uses RelativeFocusOptions20; the field type, the
/// written XSD type name and the read factory must all change together.
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class MoveOptions20 : SharpOnvifCommon.Xml.XmlContract {
    
    private AbsoluteFocusOptions absoluteField;
    
    /// <summary>
    /// Differs from MoveOptions only in this type; the write path labels it
    /// "RelativeFocusOptions20" and the read path constructs RelativeFocusOptions20.
    /// </summary>
    private RelativeFocusOptions20 relativeField;
    
    private ContinuousFocusOptions continuousField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public AbsoluteFocusOptions Absolute {
        get {
            return this.absoluteField;
        }
        set {
            this.absoluteField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public RelativeFocusOptions20 Relative {
        get {
            return this.relativeField;
        }
        set {
            this.relativeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public ContinuousFocusOptions Continuous {
        get {
            return this.continuousField;
        }
        set {
            this.continuousField = value;
        }
    }

    protected override string XmlTypeName{get { return "MoveOptions20";}}

    protected override string XmlTypeNamespace{get { return "http://www.onvif.org/ver10/schema";}}

    /// <summary>
    /// Generated from the «XmlElement( Order = 0 )» members - corresponds to an XSD «sequence» definition.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Absolute", this.absoluteField, "http://www.onvif.org/ver10/schema", "AbsoluteFocusOptions");
        // The XSD type name passed here must match the field's type, or the written element would
        // describe the wrong schema type.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Relative", this.relativeField, "http://www.onvif.org/ver10/schema", "RelativeFocusOptions20");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Continuous", this.continuousField, "http://www.onvif.org/ver10/schema", "ContinuousFocusOptions");
    }

    /// <summary>
    /// Generated from the «XmlElement( Order = 0 )» members - corresponds to an XSD «sequence» definition.
    /// </summary>
    /// <param name="reader">
    /// Working as opposite from «WriteXmlContent(IXmlWriter)», this is the XML text -reading callback.
    /// </param>
    protected override bool ReadXmlElement( IXmlReader reader )
    {
        switch(reader.LocalName)
        {
        case "Absolute":
            if ( reader.NamespaceUri == "http://www.onvif.org/ver10/schema" )
            {
                this.absoluteField = reader.ReadElementObject( () => new AbsoluteFocusOptions() );
                return true;
            }
            break;
        case "Relative":
            if ( reader.NamespaceUri == "http://www.onvif.org/ver10/schema" )
            {
                // Uses the RelativeFocusOptions20 factory to mirror the write path above.
                this.relativeField = reader.ReadElementObject( () => new RelativeFocusOptions20() );
                return true;
            }
            break;
        case "Continuous":
            if ( reader.NamespaceUri == "http://www.onvif.org/ver10/schema" )
            {
                this.continuousField = reader.ReadElementObject( () => new ContinuousFocusOptions() );
                return true;
            }
            break;
        }
        // No wildcard in this type, so an unknown child returns false as in MoveOptions.
        return false;
    }
}

/// <summary>
/// Two required value-typed children, GovLength and Mpeg4Profile, written in schema order.
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class Mpeg4Configuration : SharpOnvifCommon.Xml.XmlContract {
    
    /// <summary>
    /// A plain int, so an absent GovLength element leaves it at 0 after reading.
    /// </summary>
    private int govLengthField;
    
    /// <summary>
    /// An enum value type; if the element is absent the field keeps default(Mpeg4Profile).
    /// </summary>
    private Mpeg4Profile mpeg4ProfileField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public int GovLength {
        get {
            return this.govLengthField;
        }
        set {
            this.govLengthField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public Mpeg4Profile Mpeg4Profile {
        get {
            return this.mpeg4ProfileField;
        }
        set {
            this.mpeg4ProfileField = value;
        }
    }

    protected override string XmlTypeName{get { return "Mpeg4Configuration";}}

    protected override string XmlTypeNamespace{get { return "http://www.onvif.org/ver10/schema";}}

    /// <summary>
    /// Generated from the «XmlElement( Order = 0 )» members - corresponds to an XSD «sequence» definition.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
        // Neither element is guarded by a null check because both fields are value types, so a
        // freshly constructed instance still writes GovLength with the value 0 and a Mpeg4Profile
        // element.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "GovLength", writer.ToXml(this.govLengthField));
        // EnumXml.ToXml turns the enum into its XML text; EnumXml.ParseMpeg4Profile in
        // ReadXmlElement is the matching reverse step.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mpeg4Profile", EnumXml.ToXml(this.mpeg4ProfileField));
    }

    /// <summary>
    /// Generated from the «XmlElement( Order = 0 )» members - corresponds to an XSD «sequence» definition.
    /// </summary>
    /// <param name="reader">
    /// Working as opposite from «WriteXmlContent(IXmlWriter)», this is the XML text -reading callback.
    /// </param>
    protected override bool ReadXmlElement( IXmlReader reader )
    {
        switch(reader.LocalName)
        {
        case "GovLength":
            if ( reader.NamespaceUri == "http://www.onvif.org/ver10/schema" )
            {
                // The element text is read and then converted with reader.ToInt32; for
                // <GovLength>30</GovLength> the field becomes 30.
                this.govLengthField = reader.ToInt32( reader.ReadElementText() );
                return true;
            }
            break;
        case "Mpeg4Profile":
            if ( reader.NamespaceUri == "http://www.onvif.org/ver10/schema" )
            {
                this.mpeg4ProfileField = EnumXml.ParseMpeg4Profile( reader.ReadElementText() );
                return true;
            }
            break;
        }
        // Unknown children are reported as not consumed; there is no wildcard here.
        return false;
    }
}

/// <summary>
/// Decoder options with two repeated lists, two ranges and trailing wildcard content, plus wildcard
/// attributes; the sequence order on write is ResolutionsAvailable, SupportedMpeg4Profiles,
/// SupportedInputBitrate, SupportedFrameRate, then any.
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class Mpeg4DecOptions : SharpOnvifCommon.Xml.XmlContract {
    
    /// <summary>
    /// Filled one entry per ResolutionsAvailable element by Append during reading and trimmed in
    /// EndXmlRead.
    /// </summary>
    private VideoResolution[] resolutionsAvailableField;
    
    /// <summary>
    /// Each supported profile arrives as its own text element and is appended after parsing with
    /// EnumXml.ParseMpeg4Profile.
    /// </summary>
    private Mpeg4Profile[] supportedMpeg4ProfilesField;
    
    private IntRange supportedInputBitrateField;
    
    private IntRange supportedFrameRateField;
    
    private System.Xml.XmlElement[] anyField;

    private System.Xml.XmlAttribute[] anyAttrField;
    
    [System.Xml.Serialization.XmlElementAttribute("ResolutionsAvailable", Order=0)]
    public VideoResolution[] ResolutionsAvailable {
        get {
            return this.resolutionsAvailableField;
        }
        set {
            this.resolutionsAvailableField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("SupportedMpeg4Profiles", Order=1)]
    public Mpeg4Profile[] SupportedMpeg4Profiles {
        get {
            return this.supportedMpeg4ProfilesField;
        }
        set {
            this.supportedMpeg4ProfilesField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public IntRange SupportedInputBitrate {
        get {
            return this.supportedInputBitrateField;
        }
        set {
            this.supportedInputBitrateField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public IntRange SupportedFrameRate {
        get {
            return this.supportedFrameRateField;
        }
        set {
            this.supportedFrameRateField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=4)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    protected override string XmlTypeName{get { return "Mpeg4DecOptions";}}

    protected override string XmlTypeNamespace{get { return "http://www.onvif.org/ver10/schema";}}

    /// <summary>
    /// Generated from the «XmlAttribute» and «XmlAnyAttribute» members - corresponds to an XSD «anyAttribute» wildcard definition.
    /// </summary>
    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        // This type has no named attributes, so only the collected wildcard attributes are
        // written.
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// Generated from the «XmlElement( Order = 0 )», «XmlElement( Order = 1 )», «XmlElement( Order = 2 )», «XmlElement( Order = 3 )» , «XmlAnyElement( Order = 4 )» members - corresponds 
    /// to an XSD «sequence» definition, followed by an XSD «any» wildcard definition.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
        // A null array writes nothing. Otherwise each entry becomes a separate element with the
        // same name, so an array of three resolutions produces three consecutive
        // ResolutionsAvailable elements.
        if ((this.resolutionsAvailableField != null)) {
            for (int c = 0; c < this.resolutionsAvailableField.Length; c++) {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "ResolutionsAvailable", this.resolutionsAvailableField[c], "http://www.onvif.org/ver10/schema", "VideoResolution");
            }
        }
        if ((this.supportedMpeg4ProfilesField != null)) {
            for (int x = 0; x < this.supportedMpeg4ProfilesField.Length; x++) {
                // Profiles are written as text elements, one per array entry, using the same
                // EnumXml mapping that the reader parses.
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "SupportedMpeg4Profiles", EnumXml.ToXml(this.supportedMpeg4ProfilesField[x]));
            }
        }
        writer.WriteElement("http://www.onvif.org/ver10/schema", "SupportedInputBitrate", this.supportedInputBitrateField, "http://www.onvif.org/ver10/schema", "IntRange");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "SupportedFrameRate", this.supportedFrameRateField, "http://www.onvif.org/ver10/schema", "IntRange");
        // Wildcard elements are written last, after the whole named sequence, whatever position
        // they had in the input.
        writer.WriteAny(this.anyField);
    }

    /// <summary>
    /// Every attribute goes to the wildcard list because the type declares no named attributes;
    /// always returns true.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        reader.Append( ref this.anyAttrField, reader.ReadAnyAttribute() );
        return true;
    }

    /// <summary>
    /// Generated from the «XmlElement( Order = 0 )», «XmlElement( Order = 1 )», «XmlElement( Order = 2 )», «XmlElement( Order = 3 )» and «XmlAnyElement( Order = 4 )» members - corresponds to an XSD «sequence» 
    /// definition, followed by an XSD «any» wildcard definition.
    /// </summary>
    /// <param name="reader">
    /// Working as opposite from «WriteXmlContent(IXmlWriter)», this is the XML text -reading callback.
    /// </param>
    protected override bool ReadXmlElement( IXmlReader reader )
    {
        switch(reader.LocalName)
        {
        case "ResolutionsAvailable":
            if ( reader.NamespaceUri == "http://www.onvif.org/ver10/schema" )
            {
                // Repeated elements accumulate: each ResolutionsAvailable element adds one
                // VideoResolution to the array instead of replacing it.
                reader.Append( ref this.resolutionsAvailableField, reader.ReadElementObject( () => new VideoResolution() ) );
                return true;
            }
            break;
        case "SupportedMpeg4Profiles":
            if ( reader.NamespaceUri == "http://www.onvif.org/ver10/schema" )
            {
                reader.Append( ref this.supportedMpeg4ProfilesField, EnumXml.ParseMpeg4Profile( reader.ReadElementText() ) );
                return true;
            }
            break;
        case "SupportedInputBitrate":
            if ( reader.NamespaceUri == "http://www.onvif.org/ver10/schema" )
            {
                // Single-valued range: a repeated SupportedInputBitrate element overwrites the
                // earlier value.
                this.supportedInputBitrateField = reader.ReadElementObject( () => new IntRange() );
                return true;
            }
            break;
        case "SupportedFrameRate":
            if ( reader.NamespaceUri == "http://www.onvif.org/ver10/schema" )
            {
                this.supportedFrameRateField = reader.ReadElementObject( () => new IntRange() );
                return true;
            }
            break;
        }
        // Any child not matched above, including a known name in a foreign namespace, is kept in
        // anyField, so this method never returns false.
        reader.Append( ref this.anyField, reader.ReadAnyElement() );
        return true;
    }

    /// <summary>
    /// Trims all four arrays that ReadXmlElement and ReadXmlAttribute filled through Append; it
    /// must run after reading has finished.
    /// </summary>
    protected override void EndXmlRead( IXmlReader reader )
    {
        reader.Trim( ref this.resolutionsAvailableField );
        reader.Trim( ref this.supportedMpeg4ProfilesField );
        reader.Trim( ref this.anyField );
        reader.Trim( ref this.anyAttrField );
    }
}

/// <summary>
/// XmlInclude registers the derived Mpeg4Options2 so XmlSerializer can handle it where a
/// Mpeg4Options is expected.
/// </summary>
[System.Xml.Serialization.XmlIncludeAttribute(typeof(Mpeg4Options2))]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class Mpeg4Options : SharpOnvifCommon.Xml.XmlContract {
    
    /// <summary>
    /// Accumulated one entry per ResolutionsAvailable element during reading; trimmed in
    /// EndXmlRead.
    /// </summary>
    private VideoResolution[] resolutionsAvailableField;
    
    private IntRange govLengthRangeField;
    
    private IntRange frameRateRangeField;
    
    private IntRange encodingIntervalRangeField;
    
    /// <summary>
    /// Accumulated one parsed profile per Mpeg4ProfilesSupported element; trimmed in EndXmlRead.
    /// </summary>
    private Mpeg4Profile[] mpeg4ProfilesSupportedField;
    
    [System.Xml.Serialization.XmlElementAttribute("ResolutionsAvailable", Order=0)]
    public VideoResolution[] ResolutionsAvailable {
        get {
            return this.resolutionsAvailableField;
        }
        set {
            this.resolutionsAvailableField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public IntRange GovLengthRange {
        get {
            return this.govLengthRangeField;
        }
        set {
            this.govLengthRangeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public IntRange FrameRateRange {
        get {
            return this.frameRateRangeField;
        }
        set {
            this.frameRateRangeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public IntRange EncodingIntervalRange {
        get {
            return this.encodingIntervalRangeField;
        }
        set {
            this.encodingIntervalRangeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("Mpeg4ProfilesSupported", Order=4)]
    public Mpeg4Profile[] Mpeg4ProfilesSupported {
        get {
            return this.mpeg4ProfilesSupportedField;
        }
        set {
            this.mpeg4ProfilesSupportedField = value;
        }
    }

    protected override string XmlTypeName{get { return "Mpeg4Options";}}

    protected override string XmlTypeNamespace{get { return "http://www.onvif.org/ver10/schema";}}

    /// <summary>
    /// Generated from the «XmlElement( Order = 0 )», «XmlElement( Order = 1 )», «XmlElement( Order = 2 )», «XmlElement( Order = 3 )» and «XmlElement( Order = 4 )» members - corresponds to an XSD «sequence» definition.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
        // Null arrays produce no elements; each non-null entry becomes its own repeated element in
        // array order.
        if ((this.resolutionsAvailableField != null)) {
            for (int c = 0; c < this.resolutionsAvailableField.Length; c++) {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "ResolutionsAvailable", this.resolutionsAvailableField[c], "http://www.onvif.org/ver10/schema", "VideoResolution");
            }
        }
        // The three ranges are written between the two repeated lists, following the Order values
        // 1 to 3.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "GovLengthRange", this.govLengthRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "FrameRateRange", this.frameRateRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "EncodingIntervalRange", this.encodingIntervalRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
        // Profiles are written last of the base sequence, so Mpeg4Options2 can append BitrateRange
        // after them.
        if ((this.mpeg4ProfilesSupportedField != null)) {
            for (int x = 0; x < this.mpeg4ProfilesSupportedField.Length; x++) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mpeg4ProfilesSupported", EnumXml.ToXml(this.mpeg4ProfilesSupportedField[x]));
            }
        }
    }

    /// <summary>
    /// Generated from the «XmlElement( Order = 0 )», «XmlElement( Order = 1 )», «XmlElement( Order = 2 )», «XmlElement( Order = 3 )» and «XmlElement( Order = 4 )» members - corresponds to an XSD «sequence» definition.
    /// </summary>
    /// <param name="reader">
    /// Working as opposite from «WriteXmlContent(IXmlWriter)», this is the XML text -reading callback.
    /// </param>
    protected override bool ReadXmlElement( IXmlReader reader )
    {
        switch(reader.LocalName)
        {
        case "ResolutionsAvailable":
            if ( reader.NamespaceUri == "http://www.onvif.org/ver10/schema" )
            {
                reader.Append( ref this.resolutionsAvailableField, reader.ReadElementObject( () => new VideoResolution() ) );
                return true;
            }
            break;
        case "GovLengthRange":
            if ( reader.NamespaceUri == "http://www.onvif.org/ver10/schema" )
            {
                this.govLengthRangeField = reader.ReadElementObject( () => new IntRange() );
                return true;
            }
            break;
        case "FrameRateRange":
            if ( reader.NamespaceUri == "http://www.onvif.org/ver10/schema" )
            {
                this.frameRateRangeField = reader.ReadElementObject( () => new IntRange() );
                return true;
            }
            break;
        case "EncodingIntervalRange":
            if ( reader.NamespaceUri == "http://www.onvif.org/ver10/schema" )
            {
                this.encodingIntervalRangeField = reader.ReadElementObject( () => new IntRange() );
                return true;
            }
            break;
        case "Mpeg4ProfilesSupported":
            if ( reader.NamespaceUri == "http://www.onvif.org/ver10/schema" )
            {
                reader.Append( ref this.mpeg4ProfilesSupportedField, EnumXml.ParseMpeg4Profile( reader.ReadElementText() ) );
                return true;
            }
            break;
        }
        // Returning false for unknown children is what lets Mpeg4Options2 fall back to its own
        // wildcard list after calling this method.
        return false;
    }

    /// <summary>
    /// Trims only the two arrays this class appends to; Mpeg4Options2 calls this before trimming
    /// its own.
    /// </summary>
    protected override void EndXmlRead( IXmlReader reader )
    {
        reader.Trim( ref this.resolutionsAvailableField );
        reader.Trim( ref this.mpeg4ProfilesSupportedField );
    }
}

/// <summary>
/// Extends Mpeg4Options with a BitrateRange element and wildcard elements and attributes that
/// follow the inherited sequence.
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class Mpeg4Options2 : Mpeg4Options {
    
    /// <summary>
    /// Written after the five inherited elements because WriteXmlContent calls the base first;
    /// XmlSerializer likewise places base-class members before derived ones.
    /// </summary>
    private IntRange bitrateRangeField;
    
    private System.Xml.XmlElement[] anyField;

    private System.Xml.XmlAttribute[] anyAttrField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public IntRange BitrateRange {
        get {
            return this.bitrateRangeField;
        }
        set {
            this.bitrateRangeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=1)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    protected override string XmlTypeName{get { return "Mpeg4Options2";}}

    protected override string XmlTypeNamespace{get { return "http://www.onvif.org/ver10/schema";}}

    /// <summary>
    /// Generated from the «XmlAttribute» and «XmlAnyAttribute» members - corresponds to an XSD «anyAttribute» wildcard definition.
    /// </summary>
    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        // Base attributes are written first and wildcard attributes after them.
        base.WriteXmlAttributes( writer );
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// Generated from the «XmlElement( Order = 0 )» and «XmlAnyElement( Order = 1 )» members - corresponds to an XSD «sequence» definition, followed 
    /// by an XSD «any» wildcard definition.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
        // The base sequence must be written first so the order on the wire is the five
        // Mpeg4Options elements, then BitrateRange, then wildcard elements.
        base.WriteXmlContent( writer );
        writer.WriteElement("http://www.onvif.org/ver10/schema", "BitrateRange", this.bitrateRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // An attribute the base claims is not copied into anyAttrField; anything it does not claim
        // is kept as a wildcard, and the method always returns true.
        if ( base.ReadXmlAttribute( reader ) )
        {
            return true;
        }
        reader.Append( ref this.anyAttrField, reader.ReadAnyAttribute() );
        return true;
    }

    /// <summary>
    /// Generated from the «XmlElement( Order = 0 )» and «XmlAnyElement( Order = 1 )» members - corresponds to an XSD «sequence» definition, followed 
    /// by an XSD «any» wildcard definition.
    /// </summary>
    /// <param name="reader">
    /// Working as opposite from «WriteXmlContent(IXmlWriter)», this is the XML text -reading callback.
    /// </param>
    protected override bool ReadXmlElement( IXmlReader reader )
    {
        // BitrateRange is checked before the base; with a foreign namespace it falls through to
        // the base and then to the wildcard list.
        if ((reader.LocalName == "BitrateRange"))
        {
            if ( reader.NamespaceUri == "http://www.onvif.org/ver10/schema" )
            {
                this.bitrateRangeField = reader.ReadElementObject( () => new IntRange() );
                return true;
            }
        }
        // The base returns false for names it does not know, and only then is the element kept in
        // anyField. For example, a schema-namespace GovLengthRange is consumed by the base, while
        // an element from another namespace ends up in anyField.
        if ( base.ReadXmlElement( reader ) )
        {
            return true;
        }
        reader.Append( ref this.anyField, reader.ReadAnyElement() );
        return true;
    }

    protected override void EndXmlRead( IXmlReader reader )
    {
        // Base arrays are trimmed first, then this class's two wildcard arrays filled by Append
        // above.
        base.EndXmlRead( reader );
        reader.Trim( ref this.anyField );
        reader.Trim( ref this.anyAttrField );
    }
}

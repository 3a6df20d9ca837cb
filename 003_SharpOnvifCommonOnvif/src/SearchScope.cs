/*
 * Maps the ONVIF schema SearchScope type to and from XML through the XmlContract base, using
 * hand-written read and write overrides. Writing emits the wildcard attributes first. It then
 * writes the child elements in schema order: each IncludedSources entry, each IncludedRecordings
 * string, RecordingInformationFilter, then Extension. Reading dispatches each child by local name
 * and namespace and grows the array fields with reader.Append, and EndXmlRead finishes those
 * arrays with Trim once the element is done. A lazily built, shared XmlMember table describes the
 * same five members for code that works from metadata rather than from these overrides.
 */
namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class SearchScope : SharpOnvifCommon.Xml.XmlContract {
    
    /// <summary>
    /// Starts null; WriteXmlContent treats null the same as empty and writes no IncludedSources
    /// elements at all.
    /// </summary>
    private SourceReference[] includedSourcesField;
    
    private string[] includedRecordingsField;
    
    private string recordingInformationFilterField;
    
    private SearchScopeExtension extensionField;
    
    /// <summary>
    /// Receives every attribute found on the SearchScope element, because the type declares no
    /// named attributes of its own.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;

    /// <summary>
    /// Member table shared by all instances, built on first use by GetXmlMembers and never rebuilt
    /// afterwards.
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;
    
    [System.Xml.Serialization.XmlElementAttribute("IncludedSources", Order=0)]
    public SourceReference[] IncludedSources {
        get {
            return this.includedSourcesField;
        }
        set {
            this.includedSourcesField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("IncludedRecordings", Order=1)]
    public string[] IncludedRecordings {
        get {
            return this.includedRecordingsField;
        }
        set {
            this.includedRecordingsField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public string RecordingInformationFilter {
        get {
            return this.recordingInformationFilterField;
        }
        set {
            this.recordingInformationFilterField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public SearchScopeExtension Extension {
        get {
            return this.extensionField;
        }
        set {
            this.extensionField = value;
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
    
    protected override string XmlTypeName => "SearchScope";
    
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";
    
    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
        writer.WriteAnyAttributes(this.anyAttrField);
    }
    
    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
        // Each entry becomes its own sibling element of schema type SourceReference, so three
        // sources give three IncludedSources elements; a null array gives none.
        if ((this.includedSourcesField != null)) {
            int length = this.includedSourcesField.Length;
            for (int i = 0; (i < length); i++) {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "IncludedSources", this.includedSourcesField[i], "http://www.onvif.org/ver10/schema", "SourceReference");
            }
        }
        if ((this.includedRecordingsField != null)) {
            int length = this.includedRecordingsField.Length;
            for (int i = 0; (i < length); i++) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "IncludedRecordings", this.includedRecordingsField[i]);
            }
        }
        // The two single-valued members are passed to the writer even when null; whether a null
        // value emits anything is decided by the IXmlWriter implementation.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "RecordingInformationFilter", this.recordingInformationFilterField);
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "SearchScopeExtension");
    }
    
    /// <summary>
    /// Returns true for every attribute, so none is ever reported as unrecognised.
    /// </summary>
    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }
    
    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
        // Both local name and namespace must match; an IncludedSources element in another
        // namespace falls through to the final false.
        if (((reader.LocalName == "IncludedSources") 
                    && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
            // Repeated elements accumulate through Append instead of replacing the array, so every
            // occurrence is kept.
            reader.Append(ref this.includedSourcesField, reader.ReadElementObject<SourceReference>(() => new SourceReference()));
            return true;
        }
        if (((reader.LocalName == "IncludedRecordings") 
                    && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
            reader.Append(ref this.includedRecordingsField, reader.ReadElementText());
            return true;
        }
        if (((reader.LocalName == "RecordingInformationFilter") 
                    && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
            // Single-valued: if the element appears twice, the second value overwrites the first.
            this.recordingInformationFilterField = reader.ReadElementText();
            return true;
        }
        if (((reader.LocalName == "Extension") 
                    && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
            this.extensionField = reader.ReadElementObject<SearchScopeExtension>(() => new SearchScopeExtension());
            return true;
        }
        // Unknown children are reported as not handled, including well-named ones in a foreign
        // namespace, leaving their treatment to the base class.
        return false;
    }
    
    /// <summary>
    /// Runs after the element's content has been read and applies Trim to each array that Append
    /// filled; the two single-valued fields need no such step.
    /// </summary>
    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
        reader.Trim(ref this.includedSourcesField);
        reader.Trim(ref this.includedRecordingsField);
        reader.Trim(ref this.anyAttrField);
    }

    /// <summary>
    /// LazyInitializer caches the table in s_xmlMembers. Concurrent first callers may each run
    /// BuildXmlMembers, but only one array is stored and handed to all of them.
    /// </summary>
    public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
        return System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

    public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
        return new SearchScope();
    }

    /// <summary>
    /// Each member's Order value matches its attribute (0 to 3), and AnyAttr uses 0 with an empty
    /// name and no namespace. The flag after the value kind is true exactly for the three
    /// array-typed members, which alone supply a sized-array factory.
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
        return new SharpOnvifCommon.Xml.XmlMember[] {
            new SharpOnvifCommon.Xml.XmlMember("IncludedSources", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(SourceReference[]), typeof(SourceReference), SharpOnvifCommon.Xml.XmlValueKind.Contract, true, "IncludedSources", "http://www.onvif.org/ver10/schema", 0, true, o => ((SearchScope)o).IncludedSources, (o, v) => ((SearchScope)o).IncludedSources = (SourceReference[])v, null, null, () => new SourceReference[0], () => new SourceReference(), n => new SourceReference[n], null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("IncludedRecordings", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string[]), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, true, "IncludedRecordings", "http://www.onvif.org/ver10/schema", 1, true, o => ((SearchScope)o).IncludedRecordings, (o, v) => ((SearchScope)o).IncludedRecordings = (string[])v, null, null, () => new string[0], null, n => new string[n], null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("RecordingInformationFilter", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "RecordingInformationFilter", "http://www.onvif.org/ver10/schema", 2, true, o => ((SearchScope)o).RecordingInformationFilter, (o, v) => ((SearchScope)o).RecordingInformationFilter = (string)v, null, null, null, null, null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("Extension", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(SearchScopeExtension), typeof(SearchScopeExtension), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 3, true, o => ((SearchScope)o).Extension, (o, v) => ((SearchScope)o).Extension = (SearchScopeExtension)v, null, null, () => new SearchScopeExtension(), () => new SearchScopeExtension(), null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((SearchScope)o).AnyAttr, (o, v) => ((SearchScope)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null)
        };
    }
}

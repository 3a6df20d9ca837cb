/*
 * Three XML contracts for ONVIF schema types, each with hand-written read and write overrides and
 * a static member table that is built lazily. When reading, each child element is matched on both
 * local name and namespace. A known child is read into its typed field, and anything else is kept
 * as a raw XmlElement so unknown content survives a round trip. Once reading ends, the arrays that
 * were grown with reader.Append are passed to reader.Trim. VideoAnalyticsConfiguration adds its
 * member table to the one from ConfigurationEntity, while the two stream types build tables of
 * their own.
 */
#pragma warning disable

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class VideoAnalyticsConfiguration : ConfigurationEntity {

    /// <summary>
    /// Holds the AnalyticsEngineConfiguration child, or null when the element was absent or never
    /// set.
    /// </summary>
    private AnalyticsEngineConfiguration analyticsEngineConfigurationField;

    private RuleEngineConfiguration ruleEngineConfigurationField;

    /// <summary>
    /// Collects child elements that neither this class nor ConfigurationEntity recognises, in
    /// document order.
    /// </summary>
    private System.Xml.XmlElement[] anyField;

    /// <summary>
    /// Collects attributes that ConfigurationEntity.ReadXmlAttribute did not claim.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public AnalyticsEngineConfiguration AnalyticsEngineConfiguration {
        get {
            return this.analyticsEngineConfigurationField;
        }
        set {
            this.analyticsEngineConfigurationField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public RuleEngineConfiguration RuleEngineConfiguration {
        get {
            return this.ruleEngineConfigurationField;
        }
        set {
            this.ruleEngineConfigurationField = value;
        }
    }

    [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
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

    protected override string XmlTypeName {
        get {
            return "VideoAnalyticsConfiguration";
        }
    }

    protected override string XmlTypeNamespace {
        get {
            return "http://www.onvif.org/ver10/schema";
        }
    }

    /// <summary>
    /// Base attributes are written first and the open attributes after them, so
    /// ConfigurationEntity's own attributes stay on the element.
    /// </summary>
    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
        base.WriteXmlAttributes(writer);
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// The write order is base content, AnalyticsEngineConfiguration, RuleEngineConfiguration, then
    /// Any, which follows the Order values 0, 1 and 2 on the properties, so reordering these calls
    /// would change the element sequence.
    /// </summary>
    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
        base.WriteXmlContent(writer);
        writer.WriteElement("http://www.onvif.org/ver10/schema", "AnalyticsEngineConfiguration", this.analyticsEngineConfigurationField, "http://www.onvif.org/ver10/schema", "AnalyticsEngineConfiguration");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "RuleEngineConfiguration", this.ruleEngineConfigurationField, "http://www.onvif.org/ver10/schema", "RuleEngineConfiguration");
        writer.WriteAny(this.anyField);
    }

    /// <summary>
    /// The base class gets the first chance at each attribute; any attribute it rejects is appended
    /// to anyAttrField, so this method always returns true and no attribute is left unconsumed.
    /// </summary>
    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
        if (base.ReadXmlAttribute(reader)) return true;
        // AnyAttribute
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
        // The negated tests send only an exact name in the ONVIF schema namespace to a typed
        // field; for example, RuleEngineConfiguration in another namespace fails the namespace
        // check and falls through to the base class and then to Any.
        if (!(reader.LocalName == "AnalyticsEngineConfiguration") || reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
        {
            if (!(reader.LocalName == "RuleEngineConfiguration") || reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
        {
            // Elements the base class claims stop here; everything left, known or not, is appended
            // to Any, so this method always returns true.
            if (base.ReadXmlElement(reader)) return true;
                // XmlAny
                reader.Append(ref this.anyField, reader.ReadAnyElement());
                return true;
        }
        else
        {
            // A second RuleEngineConfiguration element replaces the first instead of adding to it.
            this.ruleEngineConfigurationField = reader.ReadElementObject(() => new RuleEngineConfiguration());
            return true;
        }
    }
        else
        {
            // As with the rule engine, a repeated AnalyticsEngineConfiguration element overwrites
            // the earlier value.
            this.analyticsEngineConfigurationField = reader.ReadElementObject(() => new AnalyticsEngineConfiguration());
            return true;
        }
    }

    /// <summary>
    /// The base class finishes its own reading before the two open-content arrays are trimmed.
    /// </summary>
    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
        base.EndXmlRead(reader);
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }

    /// <summary>
    /// A single cached member table, shared by every instance of this class.
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[]? s_xmlMembers;

    /// <summary>
    /// Declared with new so it hides the static GetXmlMembers of ConfigurationEntity, and the table
    /// returned here includes the base members.
    /// </summary>
    public new static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
        // The ??= check makes later calls cheap; EnsureInitialized publishes only one array when
        // first calls race, although BuildXmlMembers may run more than once in that case.
        return s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

    public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
        return new VideoAnalyticsConfiguration();
    }

    /// <summary>
    /// The ConfigurationEntity members are passed first and this class's four entries second. Each
    /// entry pairs a getter and a setter cast to this type with factories: new instances for the
    /// two element members, and empty or n-length arrays for the two open-content members.
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
        return SharpOnvifCommon.Xml.XmlMember.Combine(ConfigurationEntity.GetXmlMembers(), new SharpOnvifCommon.Xml.XmlMember[] {
            new SharpOnvifCommon.Xml.XmlMember("AnalyticsEngineConfiguration", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(AnalyticsEngineConfiguration), typeof(AnalyticsEngineConfiguration), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "AnalyticsEngineConfiguration", "http://www.onvif.org/ver10/schema", 0, false, o => ((VideoAnalyticsConfiguration)o).AnalyticsEngineConfiguration, (o, v) => ((VideoAnalyticsConfiguration)o).AnalyticsEngineConfiguration = (AnalyticsEngineConfiguration)v, null, null, () => new AnalyticsEngineConfiguration(), () => new AnalyticsEngineConfiguration()),
            new SharpOnvifCommon.Xml.XmlMember("RuleEngineConfiguration", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(RuleEngineConfiguration), typeof(RuleEngineConfiguration), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "RuleEngineConfiguration", "http://www.onvif.org/ver10/schema", 1, false, o => ((VideoAnalyticsConfiguration)o).RuleEngineConfiguration, (o, v) => ((VideoAnalyticsConfiguration)o).RuleEngineConfiguration = (RuleEngineConfiguration)v, null, null, () => new RuleEngineConfiguration(), () => new RuleEngineConfiguration()),
            new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 2, false, o => ((VideoAnalyticsConfiguration)o).Any, (o, v) => ((VideoAnalyticsConfiguration)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n]),
            new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((VideoAnalyticsConfiguration)o).AnyAttr, (o, v) => ((VideoAnalyticsConfiguration)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n]),
        });
    }
}

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class VideoAnalyticsStream : SharpOnvifCommon.Xml.XmlContract {

    /// <summary>
    /// Parallel to itemsElementNameField: the value at index i tags the item at index i.
    /// </summary>
    private object[] itemsField;

    /// <summary>
    /// Kept the same length as itemsField by ReadXmlElement, which appends one tag for each item.
    /// </summary>
    private ItemsChoiceType1[] itemsElementNameField;

    [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("Extension", typeof(VideoAnalyticsStreamExtension), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("Frame", typeof(Frame), Order=0)]
    [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
    public object[] Items {
        get {
            return this.itemsField;
        }
        set {
            this.itemsField = value;
        }
    }

    /// <summary>
    /// Because of XmlIgnore this array is never written as XML; it exists only to label which
    /// choice each Items entry came from.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("ItemsElementName", Order=1)]
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public ItemsChoiceType1[] ItemsElementName {
        get {
            return this.itemsElementNameField;
        }
        set {
            this.itemsElementNameField = value;
        }
    }

    protected override string XmlTypeName {
        get {
            return "VideoAnalyticsStream";
        }
    }

    protected override string XmlTypeNamespace {
        get {
            return "http://www.onvif.org/ver10/schema";
        }
    }

    /// <summary>
    /// The element name is chosen from each item's runtime type rather than from ItemsElementName.
    /// An item that is null, or of any other type, matches no branch and writes nothing.
    /// </summary>
    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
        if (this.itemsField != null)
        {
            for (int globalIndex = 0; globalIndex < this.itemsField.Length; globalIndex++) {
                if ((this.itemsField[globalIndex] is Frame)) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Frame", ((Frame)(this.itemsField[globalIndex])), "http://www.onvif.org/ver10/schema", "Frame");
                } else if ((this.itemsField[globalIndex] is VideoAnalyticsStreamExtension)) {
                    // The element name is Extension, but the type passed to the writer is
                    // VideoAnalyticsStreamExtension.
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", ((VideoAnalyticsStreamExtension)(this.itemsField[globalIndex])), "http://www.onvif.org/ver10/schema", "VideoAnalyticsStreamExtension");
                } else if ((this.itemsField[globalIndex] is System.Xml.XmlElement)) {
                    ((System.Xml.XmlElement)(this.itemsField[globalIndex])).WriteTo(writer.Xml);
                }
            }
        }
    }

    /// <summary>
    /// Each branch appends once to both arrays, which keeps the indexes aligned. For children
    /// Frame, a foreign element X, then Extension, Items becomes [Frame, X, Extension] and
    /// ItemsElementName becomes [Frame, Item, Extension]. Every child is consumed, so the method
    /// never returns false.
    /// </summary>
    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
        if (!(reader.LocalName == "Frame") || reader.NamespaceUri != "http://www.onvif.org/ver10/schema") {
            if (!(reader.LocalName == "Extension") || reader.NamespaceUri != "http://www.onvif.org/ver10/schema") {
                // Any element other than Frame or Extension in the ONVIF schema namespace is kept
                // raw and tagged Item.
                reader.Append(ref this.itemsField, reader.ReadAnyElement());
                reader.Append(ref this.itemsElementNameField, ItemsChoiceType1.Item);
                return true;
            }
            else {
                reader.Append(ref this.itemsField, reader.ReadElementObject(() => new VideoAnalyticsStreamExtension()));
                reader.Append(ref this.itemsElementNameField, ItemsChoiceType1.Extension);
                return true;
            }
        }
        else {
            reader.Append(ref this.itemsField, reader.ReadElementObject(() => new Frame()));
            reader.Append(ref this.itemsElementNameField, ItemsChoiceType1.Frame);
            return true;
        }
    }

    /// <summary>
    /// Both parallel arrays are trimmed together, so they stay aligned after reading.
    /// </summary>
    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
        reader.Trim(ref this.itemsField);
        reader.Trim(ref this.itemsElementNameField);
    }

    /// <summary>
    /// A cached member table for VideoAnalyticsStream, filled on first use by GetXmlMembers.
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[]? s_xmlMembers;

    public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
        return s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

    public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
        return new VideoAnalyticsStream();
    }

    /// <summary>
    /// Items is a choice member with three options: Frame, Extension, and a ##any wildcard for
    /// foreign elements. Its last argument names ItemsElementName as the choice identifier, and
    /// that member uses ItemsChoiceType1.Frame as its default, with EnumXml supplying its enum
    /// values.
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
        return new SharpOnvifCommon.Xml.XmlMember[] {
            new SharpOnvifCommon.Xml.XmlMember("Items", SharpOnvifCommon.Xml.XmlMemberKind.Choice, typeof(object[]), typeof(object), SharpOnvifCommon.Xml.XmlValueKind.Object, true, "", null, 0, false, o => ((VideoAnalyticsStream)o).Items, (o, v) => ((VideoAnalyticsStream)o).Items = (object[])v, null, null, () => new object[0], null, n => new object[n], null, () => new SharpOnvifCommon.Xml.XmlChoiceOption[] { new SharpOnvifCommon.Xml.XmlChoiceOption("Frame", "http://www.onvif.org/ver10/schema", typeof(Frame), () => new Frame()), new SharpOnvifCommon.Xml.XmlChoiceOption("Extension", "http://www.onvif.org/ver10/schema", typeof(VideoAnalyticsStreamExtension), () => new VideoAnalyticsStreamExtension()), new SharpOnvifCommon.Xml.XmlChoiceOption("##any:", "##any", null, null) }, "ItemsElementName"),
            new SharpOnvifCommon.Xml.XmlMember("ItemsElementName", SharpOnvifCommon.Xml.XmlMemberKind.ChoiceIdentifier, typeof(ItemsChoiceType1[]), typeof(ItemsChoiceType1), SharpOnvifCommon.Xml.XmlValueKind.Enum, true, "", null, 1, false, o => ((VideoAnalyticsStream)o).ItemsElementName, (o, v) => ((VideoAnalyticsStream)o).ItemsElementName = (ItemsChoiceType1[])v, null, null, () => new ItemsChoiceType1[0], () => (object)ItemsChoiceType1.Frame, n => new ItemsChoiceType1[n], () => EnumXml.ValuesOfItemsChoiceType1()),
        };
    }
}

/// <summary>
/// An extension point whose whole content is open XML elements.
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class VideoAnalyticsStreamExtension : SharpOnvifCommon.Xml.XmlContract {

    private System.Xml.XmlElement[] anyField;

    [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }

    protected override string XmlTypeName {
        get {
            return "VideoAnalyticsStreamExtension";
        }
    }

    protected override string XmlTypeNamespace {
        get {
            return "http://www.onvif.org/ver10/schema";
        }
    }

    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
        writer.WriteAny(this.anyField);
    }

    /// <summary>
    /// Every child element, whatever its name or namespace, is captured into Any, so this method
    /// always returns true.
    /// </summary>
    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// The Any array built up by Append is trimmed once reading has finished.
    /// </summary>
    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
        reader.Trim(ref this.anyField);
    }

    private static SharpOnvifCommon.Xml.XmlMember[]? s_xmlMembers;

    public static new System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
        return s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

    public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
        return new VideoAnalyticsStreamExtension();
    }

    /// <summary>
    /// A single Any entry that covers all of this type's content.
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
        return new SharpOnvifCommon.Xml.XmlMember[] {
            new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 0, false, o => ((VideoAnalyticsStreamExtension)o).Any, (o, v) => ((VideoAnalyticsStreamExtension)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n]),
        };
    }
}

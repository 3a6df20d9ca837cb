/*
 * Declares two XML contracts: an ONVIF schema extension that holds only arbitrary child elements,
 * and a WS-Addressing endpoint reference with Address, ReferenceParameters and Metadata children
 * plus open element and attribute content. Both follow the same pattern. WriteXmlContent emits
 * children in Order sequence, ReadXmlElement consumes every child into a field or the Any array,
 * and EndXmlRead passes the arrays grown by Append to the reader's Trim. A lazily built static
 * XmlMember table exposes the same members for metadata-driven access. The endpoint reference also
 * writes and collects arbitrary attributes through WriteXmlAttributes and ReadXmlAttribute.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
public class EapMethodExtension : SharpOnvifCommon.Xml.XmlContract {

    /// <summary>
    /// Every child element of EapMethodExtension lands here, since the type defines no named
    /// children.
    /// </summary>
    private System.Xml.XmlElement[] anyField;

    /// <summary>
    /// Each contract class declares its own static table, so this one is separate from the
    /// EndpointReferenceType table below.
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

    /// <remarks/>
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }
    protected override string XmlTypeName => "EapMethodExtension";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";
    /// <summary>
    /// Content consists only of the extra elements held in Any.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
        writer.WriteAny(this.anyField);
    }
    /// <summary>
    /// Performs no name check: every child element is read by ReadAnyElement and appended, and the
    /// method returns true, so no child is left unconsumed.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }
    /// <summary>
    /// Pairs with the Append call above by passing the grown array to the reader's Trim.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader) {
        reader.Trim(ref this.anyField);
    }
    /// <summary>
    /// Built on the first call and shared after that; concurrent first calls may build the table
    /// twice, but all callers receive one stored array.
    /// </summary>
    public static IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
    public override XmlContract CreateXmlInstance() => new EapMethodExtension();
    private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() => new SharpOnvifCommon.Xml.XmlMember[] {
        new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 0, false,
            o => ((EapMethodExtension)o).Any,
            (o, v) => ((EapMethodExtension)o).Any = (System.Xml.XmlElement[])v,
            null, null,
            () => new System.Xml.XmlElement[0],
            null,
            n => new System.Xml.XmlElement[n],
            null, null, null),
    };
}

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.w3.org/2005/08/addressing")]
public class EndpointReferenceType : SharpOnvifCommon.Xml.XmlContract {

    /// <summary>
    /// Address, ReferenceParameters and Metadata each hold a single object and are null on a new
    /// instance until they are read or assigned.
    /// </summary>
    private AttributedURIType addressField;

    private ReferenceParametersType referenceParametersField;

    private MetadataType metadataField;

    private System.Xml.XmlElement[] anyField;

    /// <summary>
    /// Holds the attributes on the endpoint reference element itself; ReadXmlAttribute fills it and
    /// WriteXmlAttributes writes it.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;

    private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public AttributedURIType Address {
        get {
            return this.addressField;
        }
        set {
            this.addressField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public ReferenceParametersType ReferenceParameters {
        get {
            return this.referenceParametersField;
        }
        set {
            this.referenceParametersField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public MetadataType Metadata {
        get {
            return this.metadataField;
        }
        set {
            this.metadataField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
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
    protected override string XmlTypeName => "EndpointReferenceType";
    protected override string XmlTypeNamespace => "http://www.w3.org/2005/08/addressing";
    /// <summary>
    /// Writes every captured attribute onto this element, separately from the child content written
    /// by WriteXmlContent.
    /// </summary>
    protected override void WriteXmlAttributes(IXmlWriter writer) {
        writer.WriteAnyAttributes(this.anyAttrField);
    }
    protected override void WriteXmlContent(IXmlWriter writer) {
        // Writes children in the Order sequence 0 to 3. The WS-Addressing namespace is used both
        // for each element and for the type name passed with it, and the writer decides what to do
        // with a null child.
        writer.WriteElement("http://www.w3.org/2005/08/addressing", "Address", this.addressField, "http://www.w3.org/2005/08/addressing", "AttributedURIType");
        writer.WriteElement("http://www.w3.org/2005/08/addressing", "ReferenceParameters", this.referenceParametersField, "http://www.w3.org/2005/08/addressing", "ReferenceParametersType");
        writer.WriteElement("http://www.w3.org/2005/08/addressing", "Metadata", this.metadataField, "http://www.w3.org/2005/08/addressing", "MetadataType");
        writer.WriteAny(this.anyField);
    }
    /// <summary>
    /// Accepts every attribute without a name check, appends each one to AnyAttr and returns true.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader) {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }
    /// <summary>
    /// Known children must match on both local name and the WS-Addressing namespace; anything else,
    /// including an Address in another namespace, goes to Any. The method always returns true.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
        switch (reader.LocalName) {
            case "Address":
                if ((reader.NamespaceUri == "http://www.w3.org/2005/08/addressing")) {
                    // Uses plain assignment, so a second Address child replaces the first: with
                    // two Address elements only the last is kept. ReferenceParameters and Metadata
                    // behave the same way.
                    this.addressField = reader.ReadElementObject(() => new AttributedURIType());
                    return true;
                }
                break;
            case "ReferenceParameters":
                if ((reader.NamespaceUri == "http://www.w3.org/2005/08/addressing")) {
                    this.referenceParametersField = reader.ReadElementObject(() => new ReferenceParametersType());
                    return true;
                }
                break;
            case "Metadata":
                if ((reader.NamespaceUri == "http://www.w3.org/2005/08/addressing")) {
                    this.metadataField = reader.ReadElementObject(() => new MetadataType());
                    return true;
                }
                break;
        }
        // Catch-all for unmatched names and for known names from a foreign namespace.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }
    /// <summary>
    /// Passes both arrays grown by Append, the elements and the attributes, to the reader's Trim.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader) {
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
    /// <summary>
    /// Returns the static table shared by all EndpointReferenceType instances, which
    /// LazyInitializer creates on first access.
    /// </summary>
    public static IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
    public override XmlContract CreateXmlInstance() => new EndpointReferenceType();
    /// <summary>
    /// The element entries carry indexes 0 to 3, matching their Order attributes. The AnyAttr entry
    /// also uses index 0, since its XmlAnyAttribute declares no Order. Single-object members pass a
    /// factory that creates a new contract into both factory slots. The array members instead pass
    /// an empty array and a sized-array factory such as n =&gt; new System.Xml.XmlElement[n], and
    /// neither array member has an item factory.
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() => new SharpOnvifCommon.Xml.XmlMember[] {
        new SharpOnvifCommon.Xml.XmlMember("Address", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(AttributedURIType), typeof(AttributedURIType), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Address", "http://www.w3.org/2005/08/addressing", 0, false,
            o => ((EndpointReferenceType)o).Address,
            (o, v) => ((EndpointReferenceType)o).Address = (AttributedURIType)v,
            null, null,
            () => new AttributedURIType(),
            () => new AttributedURIType(),
            null, null, null, null),
        new SharpOnvifCommon.Xml.XmlMember("ReferenceParameters", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(ReferenceParametersType), typeof(ReferenceParametersType), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "ReferenceParameters", "http://www.w3.org/2005/08/addressing", 1, true,
            o => ((EndpointReferenceType)o).ReferenceParameters,
            (o, v) => ((EndpointReferenceType)o).ReferenceParameters = (ReferenceParametersType)v,
            null, null,
            () => new ReferenceParametersType(),
            () => new ReferenceParametersType(),
            null, null, null, null),
        new SharpOnvifCommon.Xml.XmlMember("Metadata", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(MetadataType), typeof(MetadataType), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Metadata", "http://www.w3.org/2005/08/addressing", 2, true,
            o => ((EndpointReferenceType)o).Metadata,
            (o, v) => ((EndpointReferenceType)o).Metadata = (MetadataType)v,
            null, null,
            () => new MetadataType(),
            () => new MetadataType(),
            null, null, null, null),
        new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 3, false,
            o => ((EndpointReferenceType)o).Any,
            (o, v) => ((EndpointReferenceType)o).Any = (System.Xml.XmlElement[])v,
            null, null,
            () => new System.Xml.XmlElement[0],
            null,
            n => new System.Xml.XmlElement[n],
            null, null, null),
        new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true,
            o => ((EndpointReferenceType)o).AnyAttr,
            (o, v) => ((EndpointReferenceType)o).AnyAttr = (System.Xml.XmlAttribute[])v,
            null, null,
            () => new System.Xml.XmlAttribute[0],
            null,
            n => new System.Xml.XmlAttribute[n],
            null, null, null),
    };
}

/*
 * Maps a topic-set element onto an object whose content is an open list of raw XML elements.
 * Writing emits the base content first and then each stored element. Reading offers each child to
 * the base class first, keeps whatever it declines, and passes the list to Trim once reading ends.
 */
namespace SharpOnvifCommon.Onvif;
using System.Xml;
using SharpOnvifCommon.Xml;

#pragma warning disable 1591


/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/t-1")]
public class TopicSetType: ExtensibleDocumented {
    
    private System.Xml.XmlElement[] anyField;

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

    /// <inheritdoc />
    protected override string XmlTypeName => "TopicSetType";

    /// <inheritdoc />
    protected override string XmlTypeNamespace => "http://docs.oasis-open.org/wsn/t-1";

    /// <inheritdoc />
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        base.WriteXmlContent(writer);
        writer.WriteAny(this.anyField);
    }

    /// <inheritdoc />
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if (base.ReadXmlElement(reader))
            return true;
        // Every child the base class declines is kept here, so this reader never reports an
        // element as unhandled.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <inheritdoc />
    protected override void EndXmlRead(IXmlReader reader)
    {
        base.EndXmlRead(reader);
        reader.Trim(ref this.anyField);
    }
}
#pragma warning restore 1591

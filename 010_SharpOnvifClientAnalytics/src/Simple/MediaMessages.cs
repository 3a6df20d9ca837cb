using SharpOnvifCommon.Xml;

namespace SharpOnvifClient.Media;

/// <summary>Media service message GetProfiles (http://www.onvif.org/ver10/media/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl")]
public class GetProfiles : XmlContract
{
    protected override string XmlTypeName => "GetProfiles";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/media/wsdl";
}

/// <summary>Media service message GetProfilesResponse (http://www.onvif.org/ver10/media/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl")]
public class GetProfilesResponse : XmlContract
{
    public Profile[] Profiles { get; set; }

    protected override string XmlTypeName => "GetProfilesResponse";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/media/wsdl";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        foreach (var item in Profiles ?? System.Array.Empty<Profile>())
            writer.WriteElement("http://www.onvif.org/ver10/media/wsdl", "Profiles", item, "http://www.onvif.org/ver10/schema", "Profile");
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if (reader.NamespaceUri != "http://www.onvif.org/ver10/media/wsdl")
            return false;
        switch (reader.LocalName)
        {
            case "Profiles":
                var profiles = Profiles;
                reader.Append(ref profiles, reader.ReadElementObject(() => new Profile()));
                Profiles = profiles;
                return true;
        }
        return false;
    }
}

/// <summary>Media service message GetStreamUri (http://www.onvif.org/ver10/media/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl")]
public class GetStreamUri : XmlContract
{
    public StreamSetup StreamSetup { get; set; }

    public string ProfileToken { get; set; }

    protected override string XmlTypeName => "GetStreamUri";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/media/wsdl";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElement("http://www.onvif.org/ver10/media/wsdl", "StreamSetup", StreamSetup, "http://www.onvif.org/ver10/schema", "StreamSetup");
        writer.WriteElementString("http://www.onvif.org/ver10/media/wsdl", "ProfileToken", ProfileToken);
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if (reader.NamespaceUri != "http://www.onvif.org/ver10/media/wsdl")
            return false;
        switch (reader.LocalName)
        {
            case "StreamSetup":
                StreamSetup = reader.ReadElementObject(() => new StreamSetup());
                return true;
            case "ProfileToken":
                ProfileToken = reader.ReadElementText();
                return true;
        }
        return false;
    }
}

/// <summary>Media service message GetStreamUriResponse (http://www.onvif.org/ver10/media/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl")]
public class GetStreamUriResponse : XmlContract
{
    public MediaUri MediaUri { get; set; }

    protected override string XmlTypeName => "GetStreamUriResponse";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/media/wsdl";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElement("http://www.onvif.org/ver10/media/wsdl", "MediaUri", MediaUri, "http://www.onvif.org/ver10/schema", "MediaUri");
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if (reader.NamespaceUri != "http://www.onvif.org/ver10/media/wsdl")
            return false;
        switch (reader.LocalName)
        {
            case "MediaUri":
                MediaUri = reader.ReadElementObject(() => new MediaUri());
                return true;
        }
        return false;
    }
}

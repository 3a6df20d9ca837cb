using SharpOnvifCommon.Xml;

namespace SharpOnvifClient.Imaging;

/// <summary>Imaging service message GetImagingSettings (http://www.onvif.org/ver20/imaging/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/imaging/wsdl")]
public class GetImagingSettings : XmlContract
{
    public string VideoSourceToken { get; set; }

    protected override string XmlTypeName => "GetImagingSettings";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/imaging/wsdl";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver20/imaging/wsdl", "VideoSourceToken", VideoSourceToken);
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if (reader.NamespaceUri != "http://www.onvif.org/ver20/imaging/wsdl")
            return false;
        switch (reader.LocalName)
        {
            case "VideoSourceToken":
                VideoSourceToken = reader.ReadElementText();
                return true;
        }
        return false;
    }
}

/// <summary>Imaging service message GetImagingSettingsResponse (http://www.onvif.org/ver20/imaging/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/imaging/wsdl")]
public class GetImagingSettingsResponse : XmlContract
{
    public ImagingSettings20 ImagingSettings { get; set; }

    protected override string XmlTypeName => "GetImagingSettingsResponse";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/imaging/wsdl";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElement("http://www.onvif.org/ver20/imaging/wsdl", "ImagingSettings", ImagingSettings, "http://www.onvif.org/ver10/schema", "ImagingSettings20");
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if (reader.NamespaceUri != "http://www.onvif.org/ver20/imaging/wsdl")
            return false;
        switch (reader.LocalName)
        {
            case "ImagingSettings":
                ImagingSettings = reader.ReadElementObject(() => new ImagingSettings20());
                return true;
        }
        return false;
    }
}

/// <summary>Imaging service message SetImagingSettings (http://www.onvif.org/ver20/imaging/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/imaging/wsdl")]
public class SetImagingSettings : XmlContract
{
    public string VideoSourceToken { get; set; }

    public ImagingSettings20 ImagingSettings { get; set; }

    protected override string XmlTypeName => "SetImagingSettings";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/imaging/wsdl";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver20/imaging/wsdl", "VideoSourceToken", VideoSourceToken);
        writer.WriteElement("http://www.onvif.org/ver20/imaging/wsdl", "ImagingSettings", ImagingSettings, "http://www.onvif.org/ver10/schema", "ImagingSettings20");
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if (reader.NamespaceUri != "http://www.onvif.org/ver20/imaging/wsdl")
            return false;
        switch (reader.LocalName)
        {
            case "VideoSourceToken":
                VideoSourceToken = reader.ReadElementText();
                return true;
            case "ImagingSettings":
                ImagingSettings = reader.ReadElementObject(() => new ImagingSettings20());
                return true;
        }
        return false;
    }
}

/// <summary>Imaging service message SetImagingSettingsResponse (http://www.onvif.org/ver20/imaging/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/imaging/wsdl")]
public class SetImagingSettingsResponse : XmlContract
{
    protected override string XmlTypeName => "SetImagingSettingsResponse";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/imaging/wsdl";
}

/// <summary>Imaging service message GetMoveOptions (http://www.onvif.org/ver20/imaging/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/imaging/wsdl")]
public class GetMoveOptions : XmlContract
{
    public string VideoSourceToken { get; set; }

    protected override string XmlTypeName => "GetMoveOptions";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/imaging/wsdl";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver20/imaging/wsdl", "VideoSourceToken", VideoSourceToken);
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if (reader.NamespaceUri != "http://www.onvif.org/ver20/imaging/wsdl")
            return false;
        switch (reader.LocalName)
        {
            case "VideoSourceToken":
                VideoSourceToken = reader.ReadElementText();
                return true;
        }
        return false;
    }
}

/// <summary>Imaging service message GetMoveOptionsResponse (http://www.onvif.org/ver20/imaging/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/imaging/wsdl")]
public class GetMoveOptionsResponse : XmlContract
{
    public MoveOptions20 MoveOptions { get; set; }

    protected override string XmlTypeName => "GetMoveOptionsResponse";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/imaging/wsdl";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElement("http://www.onvif.org/ver20/imaging/wsdl", "MoveOptions", MoveOptions, "http://www.onvif.org/ver10/schema", "MoveOptions20");
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if (reader.NamespaceUri != "http://www.onvif.org/ver20/imaging/wsdl")
            return false;
        switch (reader.LocalName)
        {
            case "MoveOptions":
                MoveOptions = reader.ReadElementObject(() => new MoveOptions20());
                return true;
        }
        return false;
    }
}

/// <summary>Imaging service message Move (http://www.onvif.org/ver20/imaging/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/imaging/wsdl")]
public class Move : XmlContract
{
    public string VideoSourceToken { get; set; }

    public FocusMove Focus { get; set; }

    protected override string XmlTypeName => "Move";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/imaging/wsdl";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver20/imaging/wsdl", "VideoSourceToken", VideoSourceToken);
        writer.WriteElement("http://www.onvif.org/ver20/imaging/wsdl", "Focus", Focus, "http://www.onvif.org/ver10/schema", "FocusMove");
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if (reader.NamespaceUri != "http://www.onvif.org/ver20/imaging/wsdl")
            return false;
        switch (reader.LocalName)
        {
            case "VideoSourceToken":
                VideoSourceToken = reader.ReadElementText();
                return true;
            case "Focus":
                Focus = reader.ReadElementObject(() => new FocusMove());
                return true;
        }
        return false;
    }
}

/// <summary>Imaging service message MoveResponse (http://www.onvif.org/ver20/imaging/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/imaging/wsdl")]
public class MoveResponse : XmlContract
{
    protected override string XmlTypeName => "MoveResponse";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/imaging/wsdl";
}

/// <summary>Imaging service message Stop (http://www.onvif.org/ver20/imaging/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/imaging/wsdl")]
public class Stop : XmlContract
{
    public string VideoSourceToken { get; set; }

    protected override string XmlTypeName => "Stop";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/imaging/wsdl";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver20/imaging/wsdl", "VideoSourceToken", VideoSourceToken);
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if (reader.NamespaceUri != "http://www.onvif.org/ver20/imaging/wsdl")
            return false;
        switch (reader.LocalName)
        {
            case "VideoSourceToken":
                VideoSourceToken = reader.ReadElementText();
                return true;
        }
        return false;
    }
}

/// <summary>Imaging service message StopResponse (http://www.onvif.org/ver20/imaging/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/imaging/wsdl")]
public class StopResponse : XmlContract
{
    protected override string XmlTypeName => "StopResponse";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/imaging/wsdl";
}

using SharpOnvifCommon.Xml;

namespace SharpOnvifClient.Device;

/// <summary>Device service message GetDeviceInformation (http://www.onvif.org/ver10/device/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl")]
public class GetDeviceInformation : XmlContract
{
    protected override string XmlTypeName => "GetDeviceInformation";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/device/wsdl";
}

/// <summary>Device service message GetDeviceInformationResponse (http://www.onvif.org/ver10/device/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl")]
public class GetDeviceInformationResponse : XmlContract
{
    public string Manufacturer { get; set; }

    public string Model { get; set; }

    public string FirmwareVersion { get; set; }

    public string SerialNumber { get; set; }

    public string HardwareId { get; set; }

    protected override string XmlTypeName => "GetDeviceInformationResponse";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/device/wsdl";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/device/wsdl", "Manufacturer", Manufacturer);
        writer.WriteElementString("http://www.onvif.org/ver10/device/wsdl", "Model", Model);
        writer.WriteElementString("http://www.onvif.org/ver10/device/wsdl", "FirmwareVersion", FirmwareVersion);
        writer.WriteElementString("http://www.onvif.org/ver10/device/wsdl", "SerialNumber", SerialNumber);
        writer.WriteElementString("http://www.onvif.org/ver10/device/wsdl", "HardwareId", HardwareId);
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if (reader.NamespaceUri != "http://www.onvif.org/ver10/device/wsdl")
            return false;
        switch (reader.LocalName)
        {
            case "Manufacturer":
                Manufacturer = reader.ReadElementText();
                return true;
            case "Model":
                Model = reader.ReadElementText();
                return true;
            case "FirmwareVersion":
                FirmwareVersion = reader.ReadElementText();
                return true;
            case "SerialNumber":
                SerialNumber = reader.ReadElementText();
                return true;
            case "HardwareId":
                HardwareId = reader.ReadElementText();
                return true;
        }
        return false;
    }
}

/// <summary>Device service message GetServices (http://www.onvif.org/ver10/device/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl")]
public class GetServices : XmlContract
{
    public bool IncludeCapability { get; set; }

    protected override string XmlTypeName => "GetServices";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/device/wsdl";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/device/wsdl", "IncludeCapability", writer.ToXml(IncludeCapability));
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if (reader.NamespaceUri != "http://www.onvif.org/ver10/device/wsdl")
            return false;
        switch (reader.LocalName)
        {
            case "IncludeCapability":
                IncludeCapability = reader.ToBoolean(reader.ReadElementText());
                return true;
        }
        return false;
    }
}

/// <summary>Device service message GetServicesResponse (http://www.onvif.org/ver10/device/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl")]
public class GetServicesResponse : XmlContract
{
    public Service[] Service { get; set; }

    protected override string XmlTypeName => "GetServicesResponse";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/device/wsdl";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        foreach (var item in Service ?? System.Array.Empty<Service>())
            writer.WriteElement("http://www.onvif.org/ver10/device/wsdl", "Service", item, "http://www.onvif.org/ver10/device/wsdl", "Service");
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if (reader.NamespaceUri != "http://www.onvif.org/ver10/device/wsdl")
            return false;
        switch (reader.LocalName)
        {
            case "Service":
                var service = Service;
                reader.Append(ref service, reader.ReadElementObject(() => new Service()));
                Service = service;
                return true;
        }
        return false;
    }
}

/// <summary>Device service message Service (http://www.onvif.org/ver10/device/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl")]
public class Service : XmlContract
{
    public string Namespace { get; set; }

    public string XAddr { get; set; }

    protected override string XmlTypeName => "Service";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/device/wsdl";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/device/wsdl", "Namespace", Namespace);
        writer.WriteElementString("http://www.onvif.org/ver10/device/wsdl", "XAddr", XAddr);
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if (reader.NamespaceUri != "http://www.onvif.org/ver10/device/wsdl")
            return false;
        switch (reader.LocalName)
        {
            case "Namespace":
                Namespace = reader.ReadElementText();
                return true;
            case "XAddr":
                XAddr = reader.ReadElementText();
                return true;
        }
        return false;
    }
}

using SharpOnvifCommon.Xml;

namespace SharpOnvifClient.PTZ;

/// <summary>PTZ service message ContinuousMove (http://www.onvif.org/ver20/ptz/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl")]
public class ContinuousMove : XmlContract
{
    public string ProfileToken { get; set; }

    public PTZSpeed Velocity { get; set; }

    protected override string XmlTypeName => "ContinuousMove";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/ptz/wsdl";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver20/ptz/wsdl", "ProfileToken", ProfileToken);
        writer.WriteElement("http://www.onvif.org/ver20/ptz/wsdl", "Velocity", Velocity, "http://www.onvif.org/ver10/schema", "PTZSpeed");
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if (reader.NamespaceUri != "http://www.onvif.org/ver20/ptz/wsdl")
            return false;
        switch (reader.LocalName)
        {
            case "ProfileToken":
                ProfileToken = reader.ReadElementText();
                return true;
            case "Velocity":
                Velocity = reader.ReadElementObject(() => new PTZSpeed());
                return true;
        }
        return false;
    }
}

/// <summary>PTZ service message ContinuousMoveResponse (http://www.onvif.org/ver20/ptz/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl")]
public class ContinuousMoveResponse : XmlContract
{
    protected override string XmlTypeName => "ContinuousMoveResponse";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/ptz/wsdl";
}

/// <summary>PTZ service message RelativeMove (http://www.onvif.org/ver20/ptz/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl")]
public class RelativeMove : XmlContract
{
    public string ProfileToken { get; set; }

    public PTZVector Translation { get; set; }

    public PTZSpeed Speed { get; set; }

    protected override string XmlTypeName => "RelativeMove";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/ptz/wsdl";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver20/ptz/wsdl", "ProfileToken", ProfileToken);
        writer.WriteElement("http://www.onvif.org/ver20/ptz/wsdl", "Translation", Translation, "http://www.onvif.org/ver10/schema", "PTZVector");
        writer.WriteElement("http://www.onvif.org/ver20/ptz/wsdl", "Speed", Speed, "http://www.onvif.org/ver10/schema", "PTZSpeed");
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if (reader.NamespaceUri != "http://www.onvif.org/ver20/ptz/wsdl")
            return false;
        switch (reader.LocalName)
        {
            case "ProfileToken":
                ProfileToken = reader.ReadElementText();
                return true;
            case "Translation":
                Translation = reader.ReadElementObject(() => new PTZVector());
                return true;
            case "Speed":
                Speed = reader.ReadElementObject(() => new PTZSpeed());
                return true;
        }
        return false;
    }
}

/// <summary>PTZ service message RelativeMoveResponse (http://www.onvif.org/ver20/ptz/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl")]
public class RelativeMoveResponse : XmlContract
{
    protected override string XmlTypeName => "RelativeMoveResponse";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/ptz/wsdl";
}

/// <summary>PTZ service message AbsoluteMove (http://www.onvif.org/ver20/ptz/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl")]
public class AbsoluteMove : XmlContract
{
    public string ProfileToken { get; set; }

    public PTZVector Position { get; set; }

    public PTZSpeed Speed { get; set; }

    protected override string XmlTypeName => "AbsoluteMove";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/ptz/wsdl";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver20/ptz/wsdl", "ProfileToken", ProfileToken);
        writer.WriteElement("http://www.onvif.org/ver20/ptz/wsdl", "Position", Position, "http://www.onvif.org/ver10/schema", "PTZVector");
        writer.WriteElement("http://www.onvif.org/ver20/ptz/wsdl", "Speed", Speed, "http://www.onvif.org/ver10/schema", "PTZSpeed");
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if (reader.NamespaceUri != "http://www.onvif.org/ver20/ptz/wsdl")
            return false;
        switch (reader.LocalName)
        {
            case "ProfileToken":
                ProfileToken = reader.ReadElementText();
                return true;
            case "Position":
                Position = reader.ReadElementObject(() => new PTZVector());
                return true;
            case "Speed":
                Speed = reader.ReadElementObject(() => new PTZSpeed());
                return true;
        }
        return false;
    }
}

/// <summary>PTZ service message AbsoluteMoveResponse (http://www.onvif.org/ver20/ptz/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl")]
public class AbsoluteMoveResponse : XmlContract
{
    protected override string XmlTypeName => "AbsoluteMoveResponse";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/ptz/wsdl";
}

/// <summary>PTZ service message Stop (http://www.onvif.org/ver20/ptz/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl")]
public class Stop : XmlContract
{
    public string ProfileToken { get; set; }

    public bool PanTilt { get; set; }

    public bool Zoom { get; set; }

    protected override string XmlTypeName => "Stop";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/ptz/wsdl";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver20/ptz/wsdl", "ProfileToken", ProfileToken);
        writer.WriteElementString("http://www.onvif.org/ver20/ptz/wsdl", "PanTilt", writer.ToXml(PanTilt));
        writer.WriteElementString("http://www.onvif.org/ver20/ptz/wsdl", "Zoom", writer.ToXml(Zoom));
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if (reader.NamespaceUri != "http://www.onvif.org/ver20/ptz/wsdl")
            return false;
        switch (reader.LocalName)
        {
            case "ProfileToken":
                ProfileToken = reader.ReadElementText();
                return true;
            case "PanTilt":
                PanTilt = reader.ToBoolean(reader.ReadElementText());
                return true;
            case "Zoom":
                Zoom = reader.ToBoolean(reader.ReadElementText());
                return true;
        }
        return false;
    }
}

/// <summary>PTZ service message StopResponse (http://www.onvif.org/ver20/ptz/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl")]
public class StopResponse : XmlContract
{
    protected override string XmlTypeName => "StopResponse";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/ptz/wsdl";
}

/// <summary>PTZ service message GetPresets (http://www.onvif.org/ver20/ptz/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl")]
public class GetPresets : XmlContract
{
    public string ProfileToken { get; set; }

    protected override string XmlTypeName => "GetPresets";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/ptz/wsdl";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver20/ptz/wsdl", "ProfileToken", ProfileToken);
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if (reader.NamespaceUri != "http://www.onvif.org/ver20/ptz/wsdl")
            return false;
        switch (reader.LocalName)
        {
            case "ProfileToken":
                ProfileToken = reader.ReadElementText();
                return true;
        }
        return false;
    }
}

/// <summary>PTZ service message GetPresetsResponse (http://www.onvif.org/ver20/ptz/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl")]
public class GetPresetsResponse : XmlContract
{
    public PTZPreset[] Preset { get; set; }

    protected override string XmlTypeName => "GetPresetsResponse";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/ptz/wsdl";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        foreach (var item in Preset ?? System.Array.Empty<PTZPreset>())
            writer.WriteElement("http://www.onvif.org/ver20/ptz/wsdl", "Preset", item, "http://www.onvif.org/ver10/schema", "PTZPreset");
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if (reader.NamespaceUri != "http://www.onvif.org/ver20/ptz/wsdl")
            return false;
        switch (reader.LocalName)
        {
            case "Preset":
                var preset = Preset;
                reader.Append(ref preset, reader.ReadElementObject(() => new PTZPreset()));
                Preset = preset;
                return true;
        }
        return false;
    }
}

/// <summary>PTZ service message SetPreset (http://www.onvif.org/ver20/ptz/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl")]
public class SetPreset : XmlContract
{
    public string ProfileToken { get; set; }

    public string PresetName { get; set; }

    public string PresetToken { get; set; }

    protected override string XmlTypeName => "SetPreset";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/ptz/wsdl";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver20/ptz/wsdl", "ProfileToken", ProfileToken);
        writer.WriteElementString("http://www.onvif.org/ver20/ptz/wsdl", "PresetName", PresetName);
        writer.WriteElementString("http://www.onvif.org/ver20/ptz/wsdl", "PresetToken", PresetToken);
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if (reader.NamespaceUri != "http://www.onvif.org/ver20/ptz/wsdl")
            return false;
        switch (reader.LocalName)
        {
            case "ProfileToken":
                ProfileToken = reader.ReadElementText();
                return true;
            case "PresetName":
                PresetName = reader.ReadElementText();
                return true;
            case "PresetToken":
                PresetToken = reader.ReadElementText();
                return true;
        }
        return false;
    }
}

/// <summary>PTZ service message SetPresetResponse (http://www.onvif.org/ver20/ptz/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl")]
public class SetPresetResponse : XmlContract
{
    public string PresetToken { get; set; }

    protected override string XmlTypeName => "SetPresetResponse";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/ptz/wsdl";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver20/ptz/wsdl", "PresetToken", PresetToken);
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if (reader.NamespaceUri != "http://www.onvif.org/ver20/ptz/wsdl")
            return false;
        switch (reader.LocalName)
        {
            case "PresetToken":
                PresetToken = reader.ReadElementText();
                return true;
        }
        return false;
    }
}

/// <summary>PTZ service message GotoPreset (http://www.onvif.org/ver20/ptz/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl")]
public class GotoPreset : XmlContract
{
    public string ProfileToken { get; set; }

    public string PresetToken { get; set; }

    public PTZSpeed Speed { get; set; }

    protected override string XmlTypeName => "GotoPreset";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/ptz/wsdl";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver20/ptz/wsdl", "ProfileToken", ProfileToken);
        writer.WriteElementString("http://www.onvif.org/ver20/ptz/wsdl", "PresetToken", PresetToken);
        writer.WriteElement("http://www.onvif.org/ver20/ptz/wsdl", "Speed", Speed, "http://www.onvif.org/ver10/schema", "PTZSpeed");
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if (reader.NamespaceUri != "http://www.onvif.org/ver20/ptz/wsdl")
            return false;
        switch (reader.LocalName)
        {
            case "ProfileToken":
                ProfileToken = reader.ReadElementText();
                return true;
            case "PresetToken":
                PresetToken = reader.ReadElementText();
                return true;
            case "Speed":
                Speed = reader.ReadElementObject(() => new PTZSpeed());
                return true;
        }
        return false;
    }
}

/// <summary>PTZ service message GotoPresetResponse (http://www.onvif.org/ver20/ptz/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl")]
public class GotoPresetResponse : XmlContract
{
    protected override string XmlTypeName => "GotoPresetResponse";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/ptz/wsdl";
}

/// <summary>PTZ service message RemovePreset (http://www.onvif.org/ver20/ptz/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl")]
public class RemovePreset : XmlContract
{
    public string ProfileToken { get; set; }

    public string PresetToken { get; set; }

    protected override string XmlTypeName => "RemovePreset";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/ptz/wsdl";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver20/ptz/wsdl", "ProfileToken", ProfileToken);
        writer.WriteElementString("http://www.onvif.org/ver20/ptz/wsdl", "PresetToken", PresetToken);
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if (reader.NamespaceUri != "http://www.onvif.org/ver20/ptz/wsdl")
            return false;
        switch (reader.LocalName)
        {
            case "ProfileToken":
                ProfileToken = reader.ReadElementText();
                return true;
            case "PresetToken":
                PresetToken = reader.ReadElementText();
                return true;
        }
        return false;
    }
}

/// <summary>PTZ service message RemovePresetResponse (http://www.onvif.org/ver20/ptz/wsdl).</summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl")]
public class RemovePresetResponse : XmlContract
{
    protected override string XmlTypeName => "RemovePresetResponse";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/ptz/wsdl";
}

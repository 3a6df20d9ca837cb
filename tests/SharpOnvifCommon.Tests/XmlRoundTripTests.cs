using System.Xml;
using SharpOnvifCommon.Onvif;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Tests;

public class XmlRoundTripTests
{
    [Fact]
    public void ContractWrittenAsXmlReadsBackEqual()
    {
        var doc = new XmlDocument();
        var extra = doc.CreateElement("v", "Vendor", "urn:vendor");
        extra.InnerText = "42";
        var attribute = doc.CreateAttribute("v", "flag", "urn:vendor");
        attribute.Value = "on";
        var option = new AudioEncoderConfigurationOption
        {
            Encoding = AudioEncoding.AAC,
            BitrateList = new[] { 64, 128 },
            SampleRateList = new[] { 8, 16, 48 },
            Any = new[] { extra },
            AnyAttr = new[] { attribute },
        };

        var xml = option.ToXmlString("http://www.onvif.org/ver10/schema", "Options");
        var back = XmlContract.FromXmlString<AudioEncoderConfigurationOption>(xml);

        Assert.Equal(AudioEncoding.AAC, back.Encoding);
        Assert.Equal(new[] { 64, 128 }, back.BitrateList);
        Assert.Equal(new[] { 8, 16, 48 }, back.SampleRateList);
        Assert.Single(back.Any);
        Assert.Equal("urn:vendor", back.Any[0].NamespaceURI);
        Assert.Equal("Vendor", back.Any[0].LocalName);
        Assert.Equal("42", back.Any[0].InnerText);
        Assert.Single(back.AnyAttr);
        Assert.Equal("flag", back.AnyAttr[0].LocalName);
        Assert.Equal("on", back.AnyAttr[0].Value);
    }

    [Fact]
    public void DerivedContractUnderBaseElementCarriesXsiType()
    {
        // A derived value under an element declared with its base type goes out with xsi:type and
        // comes back as the derived type through the type factory.
        var xml = new System.Text.StringBuilder();
        using (var writer = XmlWriter.Create(xml, new XmlWriterSettings { OmitXmlDeclaration = true }))
        {
            writer.WriteStartElement("r", "Root", "urn:test");
            writer.WriteAttributeString("xmlns", "tt", null, "http://www.onvif.org/ver10/schema");
            new XmlContractWriter(writer).WriteElement("urn:test", "Item",
                new VideoSourceConfiguration { token = "vs1", Name = "src", SourceToken = "in1", UseCount = 2 },
                "http://www.onvif.org/ver10/schema", "ConfigurationEntity");
            writer.WriteEndElement();
        }
        Assert.Contains("type=\"tt:VideoSourceConfiguration\"", xml.ToString());

        using var reader = XmlReader.Create(new System.IO.StringReader(xml.ToString()), XmlContractReader.Settings);
        reader.MoveToContent();
        reader.ReadStartElement();
        var item = new XmlContractReader(reader, XmlTypeFactory.Create).ReadElementObject<ConfigurationEntity>(() => new ConfigurationEntity());
        var source = Assert.IsType<VideoSourceConfiguration>(item);
        Assert.Equal("vs1", source.token);
        Assert.Equal("in1", source.SourceToken);
        Assert.Equal(2, source.UseCount);
    }

    [Fact]
    public void MixedContentKeepsTextBesideItsElements()
    {
        var xml = "<wstop:documentation xmlns:wstop=\"http://docs.oasis-open.org/wsn/t-1\">Hello <b>x</b> world</wstop:documentation>";
        var back = XmlContract.FromXmlString<Documentation>(xml);
        Assert.Equal(new[] { "Hello ", "x", " world" }, back.Any.Select(n => n.InnerText));
    }
}

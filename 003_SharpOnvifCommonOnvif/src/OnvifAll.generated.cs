/*
 * Defines the XML data contracts for a set of ONVIF schema types, the WS-Addressing endpoint
 * reference and the SOAP 1.2 envelope, each deriving from XmlContract and supplying its own
 * element name, namespace and read/write logic. On output, WriteXmlAttributes emits the open-ended
 * attributes and WriteXmlContent writes the known child elements in schema order, followed by any
 * captured extra elements. On input, ReadXmlAttribute and ReadXmlElement are handed one attribute
 * or child at a time. Each is matched on local name plus namespace into a typed field; anything
 * unmatched is appended to an Any or AnyAttr array. EndXmlRead then passes every array grown by
 * Append to Trim.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
	// Generated wrappers

	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public class EFlipOptionsExtension : XmlContract {
		/// <summary>
		/// Holds every child element of this extension. The type has no fixed members, so the whole
		/// content round-trips through this array.
		/// </summary>
		private System.Xml.XmlElement[] anyField;
		[XmlAnyElement(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
		public System.Xml.XmlElement[] Any { get { return this.anyField; } set { this.anyField = value; } }
		/// <summary>
		/// These two overrides give the element name and namespace XmlContract uses for this type.
		/// Each class in the file pairs the name with the namespace from its XmlType attribute.
		/// </summary>
		protected override string XmlTypeName { get { return "EFlipOptionsExtension"; } }
		protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

		/// <summary>
		/// Writes only the captured elements, in the order they were read or assigned.
		/// </summary>
		protected override void WriteXmlContent(IXmlWriter writer) {
			{
				writer.WriteAny(this.anyField);
			};
		}

		/// <summary>
		/// Appends every child element, whatever its namespace, and returns true so the reader
		/// treats it as consumed. The Namespace on the XmlAnyElement attribute is not checked here.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader) {
			{
				reader.Append(ref this.anyField, reader.ReadAnyElement());
				return true;
			};
		}

		/// <summary>
		/// Runs after the last child is read, handing the array built by repeated Append calls to
		/// Trim.
		/// </summary>
		protected override void EndXmlRead(IXmlReader reader) {
			{
				reader.Trim(ref this.anyField);
			};
		}
	}

	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public class EQPreset : XmlContract {
		/// <summary>
		/// The token, name and schedule token are plain strings, written and read as element text
		/// with no conversion.
		/// </summary>
		private string tokenField;
		private string nameField;
		private bool isDefaultField;
		private string scheduleTokenField;
		private bool isFrequencyDecibelEditableField;
		/// <summary>
		/// FrequencyDecibelPair is a repeated element: each occurrence read adds one entry, so
		/// three pair elements give a three-entry array.
		/// </summary>
		private FrequencyDecibelPair[] frequencyDecibelPairField;
		private System.Xml.XmlElement[] anyField;
		[XmlElement(Order=0)]
		public string Token { get { return this.tokenField; } set { this.tokenField = value; } }
		[XmlElement(Order=1)]
		public string Name { get { return this.nameField; } set { this.nameField = value; } }
		[XmlElement(Order=2)]
		public bool isDefault { get { return this.isDefaultField; } set { this.isDefaultField = value; } }
		[XmlElement(Order=3)]
		public string ScheduleToken { get { return this.scheduleTokenField; } set { this.scheduleTokenField = value; } }
		[XmlElement(Order=4)]
		public bool isFrequencyDecibelEditable { get { return this.isFrequencyDecibelEditableField; } set { this.isFrequencyDecibelEditableField = value; } }
		[XmlElement("FrequencyDecibelPair", Order=5)]
		public FrequencyDecibelPair[] FrequencyDecibelPair { get { return this.frequencyDecibelPairField; } set { this.frequencyDecibelPairField = value; } }
		[XmlAnyElement(Order=6)]
		public System.Xml.XmlElement[] Any { get { return this.anyField; } set { this.anyField = value; } }
		protected override string XmlTypeName { get { return "EQPreset"; } }
		protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

		/// <summary>
		/// Children are written in the order of the Order values, 0 to 6. A reader that expects
		/// schema order depends on this sequence.
		/// </summary>
		protected override void WriteXmlContent(IXmlWriter writer) {
			{
				writer.WriteElementString("http://www.onvif.org/ver10/schema", "Token", this.tokenField);
				writer.WriteElementString("http://www.onvif.org/ver10/schema", "Name", this.nameField);
				// Booleans go through writer.ToXml on output and reader.ToBoolean on input, so
				// both directions share one text form for the flag.
				writer.WriteElementString("http://www.onvif.org/ver10/schema", "isDefault", writer.ToXml(this.isDefaultField));
				writer.WriteElementString("http://www.onvif.org/ver10/schema", "ScheduleToken", this.scheduleTokenField);
				writer.WriteElementString("http://www.onvif.org/ver10/schema", "isFrequencyDecibelEditable", writer.ToXml(this.isFrequencyDecibelEditableField));
				// A null pair array writes no FrequencyDecibelPair elements. An empty array has
				// the same result, because the loop runs zero times.
				if (this.frequencyDecibelPairField != null) {
					for (int i = 0; i < this.frequencyDecibelPairField.Length; ++i) {
						writer.WriteElement("http://www.onvif.org/ver10/schema", "FrequencyDecibelPair", this.frequencyDecibelPairField[i], "http://www.onvif.org/ver10/schema", "FrequencyDecibelPair");
					};
				};
				writer.WriteAny(this.anyField);
			};
		}

		/// <summary>
		/// Dispatches on the local name first and checks the namespace inside each case. An element
		/// with a known name but a different namespace breaks out of the switch and ends up in Any,
		/// not in the typed field.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader) {
			switch (reader.LocalName) {
				case "Token": {
					// The double negation equals NamespaceUri == the ONVIF schema namespace. It
					// accepts the element only in that exact namespace.
					if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
						this.tokenField = reader.ReadElementText();
						return true;
					};
					break;
				}
				case "Name": {
					if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
						this.nameField = reader.ReadElementText();
						return true;
					};
					break;
				}
				case "isDefault": {
					if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
						// A repeated isDefault element does not fail; each later occurrence
						// overwrites the field, so the last one read wins.
						this.isDefaultField = reader.ToBoolean(reader.ReadElementText());
						return true;
					};
					break;
				}
				case "ScheduleToken": {
					if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
						this.scheduleTokenField = reader.ReadElementText();
						return true;
					};
					break;
				}
				case "isFrequencyDecibelEditable": {
					if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
						this.isFrequencyDecibelEditableField = reader.ToBoolean(reader.ReadElementText());
						return true;
					};
					break;
				}
				case "FrequencyDecibelPair": {
					if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
						// The factory delegate supplies the empty instance that ReadElementObject
						// fills from the element. Append adds the result to the end of the array,
						// preserving document order.
						reader.Append(ref this.frequencyDecibelPairField, reader.ReadElementObject<FrequencyDecibelPair>(delegate() { return new FrequencyDecibelPair(); }));
						return true;
					};
					break;
				}
			};
			{
				// Fallback for every child not claimed above, including unknown names. Returning
				// true means no child of EQPreset is ever rejected.
				reader.Append(ref this.anyField, reader.ReadAnyElement());
				return true;
			};
		}

		/// <summary>
		/// Trims both arrays that reading can grow, the pairs and the extra elements.
		/// </summary>
		protected override void EndXmlRead(IXmlReader reader) {
			reader.Trim(ref this.frequencyDecibelPairField);
			reader.Trim(ref this.anyField);
		}
	}

	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public class EapMethodExtension : XmlContract {
		private System.Xml.XmlElement[] anyField;
		[XmlAnyElement(Order=0)]
		public System.Xml.XmlElement[] Any { get { return this.anyField; } set { this.anyField = value; } }
		protected override string XmlTypeName { get { return "EapMethodExtension"; } }
		protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

		protected override void WriteXmlContent(IXmlWriter writer) {
			{
				writer.WriteAny(this.anyField);
			};
		}

		protected override bool ReadXmlElement(IXmlReader reader) {
			{
				reader.Append(ref this.anyField, reader.ReadAnyElement());
				return true;
			};
		}

		protected override void EndXmlRead(IXmlReader reader) {
			{
				reader.Trim(ref this.anyField);
			};
		}
	}

	[XmlType(Namespace="http://www.w3.org/2005/08/addressing")]
	public class EndpointReferenceType : XmlContract {
		/// <summary>
		/// Address, ReferenceParameters and Metadata are WS-Addressing types, so both the element
		/// and its type name use the addressing namespace, not the ONVIF one.
		/// </summary>
		private AttributedURIType addressField;
		private ReferenceParametersType referenceParametersField;
		private MetadataType metadataField;
		private System.Xml.XmlElement[] anyField;
		/// <summary>
		/// Collects attributes on the endpoint reference element itself. Every attribute is kept
		/// here, since the type declares no named attributes.
		/// </summary>
		private System.Xml.XmlAttribute[] anyAttrField;
		[XmlElement(Order=0)]
		public AttributedURIType Address { get { return this.addressField; } set { this.addressField = value; } }
		[XmlElement(Order=1)]
		public ReferenceParametersType ReferenceParameters { get { return this.referenceParametersField; } set { this.referenceParametersField = value; } }
		[XmlElement(Order=2)]
		public MetadataType Metadata { get { return this.metadataField; } set { this.metadataField = value; } }
		[XmlAnyElement(Order=3)]
		public System.Xml.XmlElement[] Any { get { return this.anyField; } set { this.anyField = value; } }
		[XmlAnyAttribute]
		public System.Xml.XmlAttribute[] AnyAttr { get { return this.anyAttrField; } set { this.anyAttrField = value; } }
		protected override string XmlTypeName { get { return "EndpointReferenceType"; } }
		protected override string XmlTypeNamespace { get { return "http://www.w3.org/2005/08/addressing"; } }

		/// <summary>
		/// Attributes are written through a separate override so they can be emitted on the start
		/// tag, before WriteXmlContent adds children.
		/// </summary>
		protected override void WriteXmlAttributes(IXmlWriter writer) {
			writer.WriteAnyAttributes(this.anyAttrField);
		}

		protected override void WriteXmlContent(IXmlWriter writer) {
			{
				writer.WriteElement("http://www.w3.org/2005/08/addressing", "Address", this.addressField, "http://www.w3.org/2005/08/addressing", "AttributedURIType");
				writer.WriteElement("http://www.w3.org/2005/08/addressing", "ReferenceParameters", this.referenceParametersField, "http://www.w3.org/2005/08/addressing", "ReferenceParametersType");
				writer.WriteElement("http://www.w3.org/2005/08/addressing", "Metadata", this.metadataField, "http://www.w3.org/2005/08/addressing", "MetadataType");
				writer.WriteAny(this.anyField);
			};
		}

		/// <summary>
		/// Claims every attribute unconditionally, so none is left unhandled for this type.
		/// </summary>
		protected override bool ReadXmlAttribute(IXmlReader reader) {
			{
				reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
				return true;
			};
		}

		/// <summary>
		/// Address and ReferenceParameters compare with ==, and Metadata uses the negated != form.
		/// Both forms test the same condition.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader) {
			switch (reader.LocalName) {
				case "Address": {
					if (reader.NamespaceUri == "http://www.w3.org/2005/08/addressing") {
						this.addressField = reader.ReadElementObject<AttributedURIType>(delegate() { return new AttributedURIType(); });
						return true;
					};
					break;
				}
				case "ReferenceParameters": {
					if (reader.NamespaceUri == "http://www.w3.org/2005/08/addressing") {
						this.referenceParametersField = reader.ReadElementObject<ReferenceParametersType>(delegate() { return new ReferenceParametersType(); });
						return true;
					};
					break;
				}
				case "Metadata": {
					if (!(reader.NamespaceUri != "http://www.w3.org/2005/08/addressing")) {
						this.metadataField = reader.ReadElementObject<MetadataType>(delegate() { return new MetadataType(); });
						return true;
					};
					break;
				}
			};
			{
				// Any element not matched above, including one named Address in another namespace,
				// is kept as a raw XmlElement so it can be written back unchanged.
				reader.Append(ref this.anyField, reader.ReadAnyElement());
				return true;
			};
		}

		/// <summary>
		/// Both the element and attribute arrays are grown by Append during reading, so both are
		/// trimmed here.
		/// </summary>
		protected override void EndXmlRead(IXmlReader reader) {
			reader.Trim(ref this.anyField);
			reader.Trim(ref this.anyAttrField);
		}
	}

	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public class EngineConfiguration : XmlContract {
		/// <summary>
		/// Pairs an analytics configuration with the input description for an engine. Each is a
		/// single optional child read into one field.
		/// </summary>
		private VideoAnalyticsConfiguration videoAnalyticsConfigurationField;
		private AnalyticsEngineInputInfo analyticsEngineInputInfoField;
		private System.Xml.XmlElement[] anyField;
		private System.Xml.XmlAttribute[] anyAttrField;
		[XmlElement(Order=0)]
		public VideoAnalyticsConfiguration VideoAnalyticsConfiguration { get { return this.videoAnalyticsConfigurationField; } set { this.videoAnalyticsConfigurationField = value; } }
		[XmlElement(Order=1)]
		public AnalyticsEngineInputInfo AnalyticsEngineInputInfo { get { return this.analyticsEngineInputInfoField; } set { this.analyticsEngineInputInfoField = value; } }
		[XmlAnyElement(Order=2)]
		public System.Xml.XmlElement[] Any { get { return this.anyField; } set { this.anyField = value; } }
		[XmlAnyAttribute]
		public System.Xml.XmlAttribute[] AnyAttr { get { return this.anyAttrField; } set { this.anyAttrField = value; } }
		protected override string XmlTypeName { get { return "EngineConfiguration"; } }
		protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

		/// <summary>
		/// Same open-attribute handling as the endpoint reference: every attribute on the element
		/// goes to AnyAttr and is written back unchanged.
		/// </summary>
		protected override void WriteXmlAttributes(IXmlWriter writer) {
			writer.WriteAnyAttributes(this.anyAttrField);
		}

		protected override void WriteXmlContent(IXmlWriter writer) {
			{
				writer.WriteElement("http://www.onvif.org/ver10/schema", "VideoAnalyticsConfiguration", this.videoAnalyticsConfigurationField, "http://www.onvif.org/ver10/schema", "VideoAnalyticsConfiguration");
				writer.WriteElement("http://www.onvif.org/ver10/schema", "AnalyticsEngineInputInfo", this.analyticsEngineInputInfoField, "http://www.onvif.org/ver10/schema", "AnalyticsEngineInputInfo");
				writer.WriteAny(this.anyField);
			};
		}

		protected override bool ReadXmlAttribute(IXmlReader reader) {
			{
				reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
				return true;
			};
		}

		/// <summary>
		/// A second VideoAnalyticsConfiguration element replaces the first instead of being added
		/// to a list, because the field holds one object.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader) {
			switch (reader.LocalName) {
				case "VideoAnalyticsConfiguration": {
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
						this.videoAnalyticsConfigurationField = reader.ReadElementObject<VideoAnalyticsConfiguration>(delegate() { return new VideoAnalyticsConfiguration(); });
						return true;
					};
					break;
				}
				case "AnalyticsEngineInputInfo": {
					if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
						this.analyticsEngineInputInfoField = reader.ReadElementObject<AnalyticsEngineInputInfo>(delegate() { return new AnalyticsEngineInputInfo(); });
						return true;
					};
					break;
				}
			};
			{
				// Unmatched children are kept in Any, which WriteXmlContent writes after the two
				// typed elements.
				reader.Append(ref this.anyField, reader.ReadAnyElement());
				return true;
			};
		}

		protected override void EndXmlRead(IXmlReader reader) {
			reader.Trim(ref this.anyField);
			reader.Trim(ref this.anyAttrField);
		}
	}

	[XmlType(Namespace="http://www.w3.org/2003/05/soap-envelope")]
	public class Envelope : XmlContract {
		/// <summary>
		/// Header and Body are the only recognised children; the envelope keeps no array for extra
		/// elements.
		/// </summary>
		private Header headerField;
		private Body bodyField;
		/// <summary>
		/// Attributes on the envelope element, such as namespace declarations or encoding hints,
		/// are kept here so they survive a round trip.
		/// </summary>
		private System.Xml.XmlAttribute[] anyAttrField;
		[XmlElement(Order=0)]
		public Header Header { get { return this.headerField; } set { this.headerField = value; } }
		[XmlElement(Order=1)]
		public Body Body { get { return this.bodyField; } set { this.bodyField = value; } }
		[XmlAnyAttribute]
		public System.Xml.XmlAttribute[] AnyAttr { get { return this.anyAttrField; } set { this.anyAttrField = value; } }
		protected override string XmlTypeName { get { return "Envelope"; } }
		protected override string XmlTypeNamespace { get { return "http://www.w3.org/2003/05/soap-envelope"; } }

		protected override void WriteXmlAttributes(IXmlWriter writer) {
			writer.WriteAnyAttributes(this.anyAttrField);
		}

		/// <summary>
		/// Writes Header before Body, the order a SOAP 1.2 envelope uses.
		/// </summary>
		protected override void WriteXmlContent(IXmlWriter writer) {
			{
				writer.WriteElement("http://www.w3.org/2003/05/soap-envelope", "Header", this.headerField, "http://www.w3.org/2003/05/soap-envelope", "Header");
				writer.WriteElement("http://www.w3.org/2003/05/soap-envelope", "Body", this.bodyField, "http://www.w3.org/2003/05/soap-envelope", "Body");
			};
		}

		protected override bool ReadXmlAttribute(IXmlReader reader) {
			{
				reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
				return true;
			};
		}

		/// <summary>
		/// Unlike the other types here, the envelope claims only Header and Body in the SOAP 1.2
		/// namespace.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader) {
			switch (reader.LocalName) {
				case "Header": {
					if (reader.NamespaceUri == "http://www.w3.org/2003/05/soap-envelope") {
						this.headerField = reader.ReadElementObject<Header>(delegate() { return new Header(); });
						return true;
					};
					break;
				}
				case "Body": {
					if (!(reader.NamespaceUri != "http://www.w3.org/2003/05/soap-envelope")) {
						this.bodyField = reader.ReadElementObject<Body>(delegate() { return new Body(); });
						return true;
					};
					break;
				}
			};
			// Any other child, or Header/Body in a different namespace, returns false so
			// XmlContract decides what happens to it. It is not captured in this object.
			return false;
		}

		/// <summary>
		/// Only the attribute array can grow during reading, so it is the only one trimmed.
		/// </summary>
		protected override void EndXmlRead(IXmlReader reader) {
			reader.Trim(ref this.anyAttrField);
		}
	}

	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public class EventCapabilities : XmlContract {
		/// <summary>
		/// XAddr is mapped as anyURI but stored and read as a plain string, with no URI parsing in
		/// this code.
		/// </summary>
		private string xAddrField;
		private bool wSSubscriptionPolicySupportField;
		private bool wSPullPointSupportField;
		private bool wSPausableSubscriptionManagerInterfaceSupportField;
		private System.Xml.XmlElement[] anyField;
		private System.Xml.XmlAttribute[] anyAttrField;
		/// <summary>
		/// The three capability flags default to false when their elements are absent, because bool
		/// fields start as false and are set only when the element is read.
		/// </summary>
		[XmlElement(Order=0, DataType="anyURI")]
		public string XAddr { get { return this.xAddrField; } set { this.xAddrField = value; } }
		[XmlElement(Order=1)]
		public bool WSSubscriptionPolicySupport { get { return this.wSSubscriptionPolicySupportField; } set { this.wSSubscriptionPolicySupportField = value; } }
		[XmlElement(Order=2)]
		public bool WSPullPointSupport { get { return this.wSPullPointSupportField; } set { this.wSPullPointSupportField = value; } }
		[XmlElement(Order=3)]
		public bool WSPausableSubscriptionManagerInterfaceSupport { get { return this.wSPausableSubscriptionManagerInterfaceSupportField; } set { this.wSPausableSubscriptionManagerInterfaceSupportField = value; } }
		[XmlAnyElement(Order=4)]
		public System.Xml.XmlElement[] Any { get { return this.anyField; } set { this.anyField = value; } }
		[XmlAnyAttribute]
		public System.Xml.XmlAttribute[] AnyAttr { get { return this.anyAttrField; } set { this.anyAttrField = value; } }
		protected override string XmlTypeName { get { return "EventCapabilities"; } }
		protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

		protected override void WriteXmlAttributes(IXmlWriter writer) {
			writer.WriteAnyAttributes(this.anyAttrField);
		}

		/// <summary>
		/// All four named elements are written unconditionally, so a default object still produces
		/// the three flags as false.
		/// </summary>
		protected override void WriteXmlContent(IXmlWriter writer) {
			{
				writer.WriteElementString("http://www.onvif.org/ver10/schema", "XAddr", this.xAddrField);
				// Each flag is converted through writer.ToXml, matching the reader.ToBoolean
				// conversion used when reading.
				writer.WriteElementString("http://www.onvif.org/ver10/schema", "WSSubscriptionPolicySupport", writer.ToXml(this.wSSubscriptionPolicySupportField));
				writer.WriteElementString("http://www.onvif.org/ver10/schema", "WSPullPointSupport", writer.ToXml(this.wSPullPointSupportField));
				writer.WriteElementString("http://www.onvif.org/ver10/schema", "WSPausableSubscriptionManagerInterfaceSupport", writer.ToXml(this.wSPausableSubscriptionManagerInterfaceSupportField));
				writer.WriteAny(this.anyField);
			};
		}

		protected override bool ReadXmlAttribute(IXmlReader reader) {
			{
				reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
				return true;
			};
		}

		/// <summary>
		/// Each known element must be in the ONVIF schema namespace. A name match in any other
		/// namespace falls through to the Any array below.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader) {
			switch (reader.LocalName) {
				case "XAddr": {
					if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
						this.xAddrField = reader.ReadElementText();
						return true;
					};
					break;
				}
				case "WSSubscriptionPolicySupport": {
					if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
						// ToBoolean turns the element text into the flag; what it does with text
						// it cannot parse is left to the reader implementation.
						this.wSSubscriptionPolicySupportField = reader.ToBoolean(reader.ReadElementText());
						return true;
					};
					break;
				}
				case "WSPullPointSupport": {
					if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
						this.wSPullPointSupportField = reader.ToBoolean(reader.ReadElementText());
						return true;
					};
					break;
				}
				case "WSPausableSubscriptionManagerInterfaceSupport": {
					if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
						this.wSPausableSubscriptionManagerInterfaceSupportField = reader.ToBoolean(reader.ReadElementText());
						return true;
					};
					break;
				}
			};
			{
				reader.Append(ref this.anyField, reader.ReadAnyElement());
				return true;
			};
		}

		protected override void EndXmlRead(IXmlReader reader) {
			reader.Trim(ref this.anyField);
			reader.Trim(ref this.anyAttrField);
		}
	}

	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public class EventFilter : FilterType {
		/// <summary>
		/// Extends FilterType, adding only open-ended attributes; elements are handled entirely by
		/// the base class.
		/// </summary>
		private System.Xml.XmlAttribute[] anyAttrField;
		[XmlAnyAttribute]
		public System.Xml.XmlAttribute[] AnyAttr { get { return this.anyAttrField; } set { this.anyAttrField = value; } }
		protected override string XmlTypeName { get { return "EventFilter"; } }
		protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

		/// <summary>
		/// Calls the base first so FilterType writes its own attributes before the extra ones
		/// captured here.
		/// </summary>
		protected override void WriteXmlAttributes(IXmlWriter writer) {
			base.WriteXmlAttributes(writer);
			{
				writer.WriteAnyAttributes(this.anyAttrField);
			};
		}

		/// <summary>
		/// The base class gets the first chance at each attribute. Only attributes it does not
		/// claim, where it returns false, are appended to AnyAttr.
		/// </summary>
		protected override bool ReadXmlAttribute(IXmlReader reader) {
			if (base.ReadXmlAttribute(reader)) {
				return true;
			};
			{
				reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
				return true;
			};
		}

		/// <summary>
		/// Lets FilterType finish its own reading before this class trims the attribute array.
		/// </summary>
		protected override void EndXmlRead(IXmlReader reader) {
			base.EndXmlRead(reader);
			{
				reader.Trim(ref this.anyAttrField);
			};
		}
	}

	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public class EventStream : XmlContract {
		/// <summary>
		/// Items holds a mix of NotificationMessageHolderType, EventStreamExtension and raw
		/// XmlElement objects. Their document order is kept across all three kinds.
		/// </summary>
		private object[] itemsField;
		/// <summary>
		/// Runs parallel to Items: index i names the kind of element stored at Items[i]. For
		/// example, message, unknown, message gives NotificationMessage, Item, NotificationMessage.
		/// </summary>
		private ItemsChoiceType3[] itemsElementNameField;
		[XmlAnyElement(Order=0), XmlElement("Extension", typeof(EventStreamExtension), Order=0), XmlElement("NotificationMessage", typeof(NotificationMessageHolderType), Order=0), XmlChoiceIdentifier("ItemsElementName")]
		public object[] Items { get { return this.itemsField; } set { this.itemsField = value; } }
		[XmlElement("ItemsElementName", Order=1), XmlIgnore]
		public ItemsChoiceType3[] ItemsElementName { get { return this.itemsElementNameField; } set { this.itemsElementNameField = value; } }
		protected override string XmlTypeName { get { return "EventStream"; } }
		protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

		/// <summary>
		/// Writing chooses the element name from each item's runtime type, not from
		/// ItemsElementName, so the two arrays are not cross-checked here.
		/// </summary>
		protected override void WriteXmlContent(IXmlWriter writer) {
			{
				if (this.itemsField != null) {
					for (int i = 0; i < this.itemsField.Length; ++i) {
						// NotificationMessage is written in the WS-Notification namespace,
						// matching the namespace required when reading it. An item of any type not
						// tested here falls through all three branches and writes nothing.
						if (this.itemsField[i] is NotificationMessageHolderType) {
							writer.WriteElement("http://docs.oasis-open.org/wsn/b-2", "NotificationMessage", ((NotificationMessageHolderType)(this.itemsField[i])), "http://docs.oasis-open.org/wsn/b-2", "NotificationMessageHolderType");
							continue;
						}
						else if (this.itemsField[i] is EventStreamExtension) {
							// Extensions use the ONVIF schema namespace and the
							// EventStreamExtension type name.
							writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", ((EventStreamExtension)(this.itemsField[i])), "http://www.onvif.org/ver10/schema", "EventStreamExtension");
							continue;
						}
						else if (this.itemsField[i] is System.Xml.XmlElement) {
							((System.Xml.XmlElement)(this.itemsField[i])).WriteTo(writer.Xml);
							continue;
						};
					};
				};
			};
		}

		/// <summary>
		/// NotificationMessage must be in the WS-Notification namespace and Extension in the ONVIF
		/// schema namespace. Any other child becomes a raw element.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader) {
			switch (reader.LocalName) {
				case "NotificationMessage": {
					if (reader.NamespaceUri == "http://docs.oasis-open.org/wsn/b-2") {
						reader.Append(ref this.itemsField, reader.ReadElementObject<NotificationMessageHolderType>(delegate() { return new NotificationMessageHolderType(); }));
						// Each branch appends to both arrays in the same call sequence, which
						// keeps Items and ItemsElementName the same length and aligned by index.
						reader.Append(ref this.itemsElementNameField, ItemsChoiceType3.NotificationMessage);
						return true;
					};
					break;
				}
				case "Extension": {
					if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
						reader.Append(ref this.itemsField, reader.ReadElementObject<EventStreamExtension>(delegate() { return new EventStreamExtension(); }));
						reader.Append(ref this.itemsElementNameField, ItemsChoiceType3.Extension);
						return true;
					};
					break;
				}
			};
			{
				// Unmatched children are stored as XmlElement and tagged Item. On output, the
				// XmlElement branch writes them back directly through writer.Xml.
				reader.Append(ref this.itemsField, reader.ReadAnyElement());
				reader.Append(ref this.itemsElementNameField, ItemsChoiceType3.Item);
				return true;
			};
		}

		/// <summary>
		/// Both parallel arrays are trimmed together, so they still match in length after reading.
		/// </summary>
		protected override void EndXmlRead(IXmlReader reader) {
			reader.Trim(ref this.itemsField);
			reader.Trim(ref this.itemsElementNameField);
		}
	}

	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public class EventStreamExtension : XmlContract {
		/// <summary>
		/// Like the other extension types, this one has no named members and keeps every child
		/// element in this array.
		/// </summary>
		private System.Xml.XmlElement[] anyField;
		[XmlAnyElement(Order=0)]
		public System.Xml.XmlElement[] Any { get { return this.anyField; } set { this.anyField = value; } }
		protected override string XmlTypeName { get { return "EventStreamExtension"; } }
		protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

		protected override void WriteXmlContent(IXmlWriter writer) {
			{
				writer.WriteAny(this.anyField);
			};
		}

		/// <summary>
		/// Claims every child element regardless of name or namespace.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader) {
			{
				reader.Append(ref this.anyField, reader.ReadAnyElement());
				return true;
			};
		}

		/// <summary>
		/// Passes the collected element array to Trim once reading of the extension is complete.
		/// </summary>
		protected override void EndXmlRead(IXmlReader reader) {
			{
				reader.Trim(ref this.anyField);
			};
		}
	}

	// End generated wrappers
}

/*
 * Maps ONVIF schema pan-tilt-zoom types to and from XML by hand. Each class overrides hooks of its
 * base class (XmlContract, or ConfigurationEntity for PTZConfiguration): a schema name and
 * namespace, attribute and content writers, per-attribute and per-element readers, and an
 * end-of-read step. The readers switch on the node's local name and then require the ONVIF schema
 * namespace (or no namespace for plain attributes) before filling a field. Unmatched nodes are
 * either appended to open-ended Any/AnyAttr arrays, which EndXmlRead passes to reader.Trim, or
 * declined by returning false. Nested types are read through ReadElementObject with a factory and
 * written through WriteElement with their schema type name, so PTZConfiguration and
 * PTZConfigurationOptions pull in the extension and direction classes as children.
 */
using System;
using System.Linq;
using System.Xml;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif {

    /// <summary>
    /// Carries the EFlip and Reverse option sets plus an extension. It has no catch-all element
    /// array, so child elements it does not recognise are not kept by this class.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTControlDirectionOptions : XmlContract {

        private EFlipOptions eFlipField;
        
        private ReverseOptions reverseField;
        
        private PTControlDirectionOptionsExtension extensionField;
        
        /// <summary>
        /// Filled only by ReadXmlAttribute; every attribute on the element lands here because this
        /// class declares no named attributes.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
		[System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public EFlipOptions EFlip {
            get {
                return this.eFlipField;
            }
            set {
                this.eFlipField = value;
            }
        }
        
		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ReverseOptions Reverse {
            get {
                return this.reverseField;
            }
            set {
                this.reverseField = value;
            }
        }
        
		[System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public PTControlDirectionOptionsExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
		/// <para>
		/// Extensible through the use of the Element element within this XML Schema
		/// Document.
		/// </para>
		[System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

		/// <summary>
		/// Schema type name this contract reports. Containing types pass the same name to
		/// WriteElement, as PTZConfigurationOptions does with "PTControlDirectionOptions", so the
		/// two must stay in step.
		/// </summary>
		protected override string XmlTypeName
		{
			get { return "PTControlDirectionOptions"; }
		}

		protected override string XmlTypeNamespace
		{
			get { return "http://www.onvif.org/ver10/schema"; }
		}

		/// <summary>
		/// Only the captured extra attributes are written, since the class has no named attributes
		/// of its own.
		/// </summary>
		protected override void WriteXmlAttributes(IXmlWriter writer)
		{
			writer.WriteAnyAttributes(anyAttrField);
		}

		/// <summary>
		/// Writes the children in the order EFlip, Reverse, Extension, matching the Order values on
		/// the properties; the last two arguments give each child's schema type.
		/// </summary>
		protected override void WriteXmlContent(IXmlWriter writer)
		{
			writer.WriteElement("http://www.onvif.org/ver10/schema", "EFlip", eFlipField, "http://www.onvif.org/ver10/schema", "EFlipOptions");
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Reverse", reverseField, "http://www.onvif.org/ver10/schema", "ReverseOptions");
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "PTControlDirectionOptionsExtension");
		}

		/// <summary>
		/// Every attribute, whatever its name or namespace, is appended to anyAttrField and
		/// reported as handled.
		/// </summary>
		protected override bool ReadXmlAttribute(IXmlReader reader)
		{
			reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
			return true;
		}

		/// <summary>
		/// A known child is accepted only in the ONVIF schema namespace. A same-named element in
		/// another namespace breaks out of the switch and, like any unknown element, returns false,
		/// so it is not consumed here. A repeated child overwrites the value read earlier.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader)
		{
			switch (reader.LocalName)
			{
				case "EFlip":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						// ReadElementObject is handed a factory for the nested type to build.
						eFlipField = reader.ReadElementObject(delegate
						{
							return new EFlipOptions();
						});
						return true;
					}

					break;
				case "Reverse":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						reverseField = reader.ReadElementObject(delegate
						{
							return new ReverseOptions();
						});
						return true;
					}

					break;
				case "Extension":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						extensionField = reader.ReadElementObject(delegate
						{
							return new PTControlDirectionOptionsExtension();
						});
						return true;
					}

					break;
			}
			return false;
		}

		/// <summary>
		/// Runs after all attributes and elements are read, applying reader.Trim to the array that
		/// ReadXmlAttribute grew through Append.
		/// </summary>
		protected override void EndXmlRead(IXmlReader reader)
		{
			reader.Trim(ref anyAttrField);
		}
	}

	/// <summary>
	/// Pure extension point whose only content is a list of arbitrary child elements.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTControlDirectionOptionsExtension : XmlContract {
        
        private System.Xml.XmlElement[] anyField;
        
		[System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

		protected override string XmlTypeName
		{
			get { return "PTControlDirectionOptionsExtension"; }
		}

		protected override string XmlTypeNamespace
		{
			get { return "http://www.onvif.org/ver10/schema"; }
		}

		protected override void WriteXmlContent(IXmlWriter writer)
		{
			writer.WriteAny(anyField);
		}

		/// <summary>
		/// Every child element is appended to anyField and reported as handled; no name or
		/// namespace is checked here.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader)
		{
			reader.Append(ref anyField, reader.ReadAnyElement());
			return true;
		}

		/// <summary>
		/// Pairs with the Append calls in ReadXmlElement, finishing anyField once reading ends.
		/// </summary>
		protected override void EndXmlRead(IXmlReader reader)
		{
			reader.Trim(ref anyField);
		}
	}

	/// <summary>
	/// Holds the XAddr address of the PTZ service, plus any other child elements and attributes.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZCapabilities : XmlContract {
        
        private string xAddrField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
		/// <summary>
		/// anyURI in the schema but kept as a plain string; nothing is parsed or validated on read
		/// or write.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Order=0, DataType="anyURI")]
        public string XAddr {
            get {
                return this.xAddrField;
            }
            set {
                this.xAddrField = value;
            }
        }
        
		[System.Xml.Serialization.XmlAnyElementAttribute(Order=1)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
		/// <para>
		/// Extensible through the use of the Element element within this XML Schema
		/// Document.
		/// </para>
		[System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

		protected override string XmlTypeName
		{
			get { return "PTZCapabilities"; }
		}

		protected override string XmlTypeNamespace
		{
			get { return "http://www.onvif.org/ver10/schema"; }
		}

		protected override void WriteXmlAttributes(IXmlWriter writer)
		{
			writer.WriteAnyAttributes(anyAttrField);
		}

		/// <summary>
		/// XAddr is written before the collected extra elements, so after a round trip the extra
		/// elements follow it, wherever they appeared when read.
		/// </summary>
		protected override void WriteXmlContent(IXmlWriter writer)
		{
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "XAddr", xAddrField);
			writer.WriteAny(anyField);
		}

		protected override bool ReadXmlAttribute(IXmlReader reader)
		{
			reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
			return true;
		}

		/// <summary>
		/// Only an XAddr in the ONVIF schema namespace fills xAddrField. Everything else, including
		/// an XAddr element with some other namespace URI, falls through to anyField as an opaque
		/// element.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader)
		{
			switch (reader.LocalName)
			{
				case "XAddr":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						xAddrField = reader.ReadElementText();
						return true;
					}

					break;
			}
			// Reached for every element not taken above, so this method reports each element as
			// handled.
			reader.Append(ref anyField, reader.ReadAnyElement());
			return true;
		}

		/// <summary>
		/// Both open-ended arrays are trimmed, because both are grown with Append while reading.
		/// </summary>
		protected override void EndXmlRead(IXmlReader reader)
		{
			reader.Trim(ref anyField);
			reader.Trim(ref anyAttrField);
		}
	}

	/// <summary>
	/// Extends ConfigurationEntity with a node token, default coordinate spaces, default speed and
	/// timeout, limits, an extension and three optional ramp attributes. Each hook lets the base
	/// class work first or is tried after the base, as noted at each method.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZConfiguration : ConfigurationEntity {
        
        private string nodeTokenField;
        
        private string defaultAbsolutePantTiltPositionSpaceField;
        
        private string defaultAbsoluteZoomPositionSpaceField;
        
        private string defaultRelativePanTiltTranslationSpaceField;
        
        private string defaultRelativeZoomTranslationSpaceField;
        
        private string defaultContinuousPanTiltVelocitySpaceField;
        
        private string defaultContinuousZoomVelocitySpaceField;
        
        private PTZSpeed defaultPTZSpeedField;
        
        private string defaultPTZTimeoutField;
        
        private PanTiltLimits panTiltLimitsField;
        
        private ZoomLimits zoomLimitsField;
        
        private PTZConfigurationExtension extensionField;
        
        /// <summary>
        /// The ramps are value types, so each has a Specified flag recording whether the attribute
        /// exists; a value of 0 with its flag false means absent, not zero.
        /// </summary>
        private int moveRampField;
        
        private bool moveRampFieldSpecified;
        
        private int presetRampField;
        
        private bool presetRampFieldSpecified;
        
        private int presetTourRampField;
        
        private bool presetTourRampFieldSpecified;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
		[System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string NodeToken {
            get {
                return this.nodeTokenField;
            }
            set {
                this.nodeTokenField = value;
            }
        }
        
		/// <summary>
		/// All six Default*Space values are anyURI in the schema but held as strings, written with
		/// WriteElementString and read with ReadElementText without validation.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Order=1, DataType="anyURI")]
        public string DefaultAbsolutePantTiltPositionSpace {
            get {
                return this.defaultAbsolutePantTiltPositionSpaceField;
            }
            set {
                this.defaultAbsolutePantTiltPositionSpaceField = value;
            }
        }
        
		[System.Xml.Serialization.XmlElementAttribute(Order=2, DataType="anyURI")]
        public string DefaultAbsoluteZoomPositionSpace {
            get {
                return this.defaultAbsoluteZoomPositionSpaceField;
            }
            set {
                this.defaultAbsoluteZoomPositionSpaceField = value;
            }
        }
        
		[System.Xml.Serialization.XmlElementAttribute(Order=3, DataType="anyURI")]
        public string DefaultRelativePanTiltTranslationSpace {
            get {
                return this.defaultRelativePanTiltTranslationSpaceField;
            }
            set {
                this.defaultRelativePanTiltTranslationSpaceField = value;
            }
        }
        
		[System.Xml.Serialization.XmlElementAttribute(Order=4, DataType="anyURI")]
        public string DefaultRelativeZoomTranslationSpace {
            get {
                return this.defaultRelativeZoomTranslationSpaceField;
            }
            set {
                this.defaultRelativeZoomTranslationSpaceField = value;
            }
        }
        
		[System.Xml.Serialization.XmlElementAttribute(Order=5, DataType="anyURI")]
        public string DefaultContinuousPanTiltVelocitySpace {
            get {
                return this.defaultContinuousPanTiltVelocitySpaceField;
            }
            set {
                this.defaultContinuousPanTiltVelocitySpaceField = value;
            }
        }
        
		[System.Xml.Serialization.XmlElementAttribute(Order=6, DataType="anyURI")]
        public string DefaultContinuousZoomVelocitySpace {
            get {
                return this.defaultContinuousZoomVelocitySpaceField;
            }
            set {
                this.defaultContinuousZoomVelocitySpaceField = value;
            }
        }
        
		[System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public PTZSpeed DefaultPTZSpeed {
            get {
                return this.defaultPTZSpeedField;
            }
            set {
                this.defaultPTZSpeedField = value;
            }
        }
        
		/// <summary>
		/// Duration in the schema, held as the raw text; no conversion to a time value is done
		/// here.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Order=8, DataType="duration")]
        public string DefaultPTZTimeout {
            get {
                return this.defaultPTZTimeoutField;
            }
            set {
                this.defaultPTZTimeoutField = value;
            }
        }
        
		[System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public PanTiltLimits PanTiltLimits {
            get {
                return this.panTiltLimitsField;
            }
            set {
                this.panTiltLimitsField = value;
            }
        }
        
		[System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public ZoomLimits ZoomLimits {
            get {
                return this.zoomLimitsField;
            }
            set {
                this.zoomLimitsField = value;
            }
        }
        
		[System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public PTZConfigurationExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
		[System.Xml.Serialization.XmlAttributeAttribute()]
        public int MoveRamp {
            get {
                return this.moveRampField;
            }
            set {
                this.moveRampField = value;
            }
        }
        
		/// <summary>
		/// Not serialized itself. It only gates whether MoveRamp is written, and ReadXmlAttribute
		/// sets it to true when the attribute is seen.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MoveRampSpecified {
            get {
                return this.moveRampFieldSpecified;
            }
            set {
                this.moveRampFieldSpecified = value;
            }
        }
        
		[System.Xml.Serialization.XmlAttributeAttribute()]
        public int PresetRamp {
            get {
                return this.presetRampField;
            }
            set {
                this.presetRampField = value;
            }
        }
        
		[System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PresetRampSpecified {
            get {
                return this.presetRampFieldSpecified;
            }
            set {
                this.presetRampFieldSpecified = value;
            }
        }
        
		[System.Xml.Serialization.XmlAttributeAttribute()]
        public int PresetTourRamp {
            get {
                return this.presetTourRampField;
            }
            set {
                this.presetTourRampField = value;
            }
        }
        
		[System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PresetTourRampSpecified {
            get {
                return this.presetTourRampFieldSpecified;
            }
            set {
                this.presetTourRampFieldSpecified = value;
            }
        }
        
		/// <para>
		/// Extensible through the use of the Element element within this XML Schema
		/// Document.
		/// </para>
		[System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

		protected override string XmlTypeName
		{
			get { return "PTZConfiguration"; }
		}

		protected override string XmlTypeNamespace
		{
			get { return "http://www.onvif.org/ver10/schema"; }
		}

		/// <summary>
		/// Base attributes come first, then each ramp only when its Specified flag is set. With
		/// MoveRamp = 5 and MoveRampSpecified false nothing is written, while PresetRamp = 0 with
		/// PresetRampSpecified true writes a PresetRamp attribute for 0. The ramps are written
		/// without a namespace, and extra attributes go last.
		/// </summary>
		protected override void WriteXmlAttributes(IXmlWriter writer)
		{
			base.WriteXmlAttributes(writer);
			if (moveRampFieldSpecified)
			{
				writer.WriteAttributeString(null, "MoveRamp", writer.ToXml(moveRampField));
			}

			if (presetRampFieldSpecified)
			{
				writer.WriteAttributeString(null, "PresetRamp", writer.ToXml(presetRampField));
			}

			if (presetTourRampFieldSpecified)
			{
				writer.WriteAttributeString(null, "PresetTourRamp", writer.ToXml(presetTourRampField));
			}

			writer.WriteAnyAttributes(anyAttrField);
		}

		/// <summary>
		/// Base content is written first because, in an XSD extension, the derived type's elements
		/// follow the base type's elements. The rest then follow the Order values 0 to 11.
		/// </summary>
		protected override void WriteXmlContent(IXmlWriter writer)
		{
			base.WriteXmlContent(writer);
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "NodeToken", nodeTokenField);
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "DefaultAbsolutePantTiltPositionSpace", defaultAbsolutePantTiltPositionSpaceField);
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "DefaultAbsoluteZoomPositionSpace", defaultAbsoluteZoomPositionSpaceField);
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "DefaultRelativePanTiltTranslationSpace", defaultRelativePanTiltTranslationSpaceField);
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "DefaultRelativeZoomTranslationSpace", defaultRelativeZoomTranslationSpaceField);
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "DefaultContinuousPanTiltVelocitySpace", defaultContinuousPanTiltVelocitySpaceField);
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "DefaultContinuousZoomVelocitySpace", defaultContinuousZoomVelocitySpaceField);
			writer.WriteElement("http://www.onvif.org/ver10/schema", "DefaultPTZSpeed", defaultPTZSpeedField, "http://www.onvif.org/ver10/schema", "PTZSpeed");
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "DefaultPTZTimeout", defaultPTZTimeoutField);
			writer.WriteElement("http://www.onvif.org/ver10/schema", "PanTiltLimits", panTiltLimitsField, "http://www.onvif.org/ver10/schema", "PanTiltLimits");
			writer.WriteElement("http://www.onvif.org/ver10/schema", "ZoomLimits", zoomLimitsField, "http://www.onvif.org/ver10/schema", "ZoomLimits");
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "PTZConfigurationExtension");
		}

		/// <summary>
		/// A ramp attribute counts only when it is unqualified. Anything else is offered to the
		/// base class first and, if the base declines, is kept in anyAttrField. So a MoveRamp
		/// carrying a namespace ends up there unless the base claims it.
		/// </summary>
		protected override bool ReadXmlAttribute(IXmlReader reader)
		{
			switch (reader.LocalName)
			{
				case "MoveRamp":
					if (string.IsNullOrEmpty(reader.NamespaceUri))
					{
						// The flag is set only after reader.ToInt32 returns, so a later write
						// emits the attribute again.
						moveRampField = reader.ToInt32(reader.AttributeValue);
						moveRampFieldSpecified = true;
						return true;
					}

					break;
				case "PresetRamp":
					if (string.IsNullOrEmpty(reader.NamespaceUri))
					{
						presetRampField = reader.ToInt32(reader.AttributeValue);
						presetRampFieldSpecified = true;
						return true;
					}

					break;
				case "PresetTourRamp":
					if (string.IsNullOrEmpty(reader.NamespaceUri))
					{
						presetTourRampField = reader.ToInt32(reader.AttributeValue);
						presetTourRampFieldSpecified = true;
						return true;
					}

					break;
			}
			if (base.ReadXmlAttribute(reader))
			{
				return true;
			}

			reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
			return true;
		}

		/// <summary>
		/// Own children are matched first in the ONVIF schema namespace, then the base class gets
		/// the element. If neither takes it the method returns false, because this type keeps no
		/// catch-all element array. A repeated child replaces the earlier value.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader)
		{
			switch (reader.LocalName)
			{
				case "NodeToken":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						nodeTokenField = reader.ReadElementText();
						return true;
					}

					break;
				case "DefaultAbsolutePantTiltPositionSpace":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						defaultAbsolutePantTiltPositionSpaceField = reader.ReadElementText();
						return true;
					}

					break;
				case "DefaultAbsoluteZoomPositionSpace":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						defaultAbsoluteZoomPositionSpaceField = reader.ReadElementText();
						return true;
					}

					break;
				case "DefaultRelativePanTiltTranslationSpace":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						defaultRelativePanTiltTranslationSpaceField = reader.ReadElementText();
						return true;
					}

					break;
				case "DefaultRelativeZoomTranslationSpace":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						defaultRelativeZoomTranslationSpaceField = reader.ReadElementText();
						return true;
					}

					break;
				case "DefaultContinuousPanTiltVelocitySpace":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						defaultContinuousPanTiltVelocitySpaceField = reader.ReadElementText();
						return true;
					}

					break;
				case "DefaultContinuousZoomVelocitySpace":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						defaultContinuousZoomVelocitySpaceField = reader.ReadElementText();
						return true;
					}

					break;
				case "DefaultPTZSpeed":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						defaultPTZSpeedField = reader.ReadElementObject(delegate
						{
							return new PTZSpeed();
						});
						return true;
					}

					break;
				case "DefaultPTZTimeout":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						defaultPTZTimeoutField = reader.ReadElementText();
						return true;
					}

					break;
				case "PanTiltLimits":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						panTiltLimitsField = reader.ReadElementObject(delegate
						{
							return new PanTiltLimits();
						});
						return true;
					}

					break;
				case "ZoomLimits":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						zoomLimitsField = reader.ReadElementObject(delegate
						{
							return new ZoomLimits();
						});
						return true;
					}

					break;
				case "Extension":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						extensionField = reader.ReadElementObject(delegate
						{
							return new PTZConfigurationExtension();
						});
						return true;
					}

					break;
			}
			if (base.ReadXmlElement(reader))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Base finishing runs first; then only anyAttrField is trimmed, as it is the single array
		/// this class grows.
		/// </summary>
		protected override void EndXmlRead(IXmlReader reader)
		{
			base.EndXmlRead(reader);
			reader.Trim(ref anyAttrField);
		}
	}

	/// <summary>
	/// Holds the pan-tilt control direction and a further nested extension, with arbitrary elements
	/// ahead of them.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZConfigurationExtension : XmlContract {
        
        private System.Xml.XmlElement[] anyField;
        
        private PTControlDirection pTControlDirectionField;
        
        private PTZConfigurationExtension2 extensionField;
        
		[System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public PTControlDirection PTControlDirection {
            get {
                return this.pTControlDirectionField;
            }
            set {
                this.pTControlDirectionField = value;
            }
        }
        
		[System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public PTZConfigurationExtension2 Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

		protected override string XmlTypeName
		{
			get { return "PTZConfigurationExtension"; }
		}

		protected override string XmlTypeNamespace
		{
			get { return "http://www.onvif.org/ver10/schema"; }
		}

		/// <summary>
		/// The collected extra elements are written first, before PTControlDirection and Extension,
		/// following Order 0 of the Any property, whatever position they had when read.
		/// </summary>
		protected override void WriteXmlContent(IXmlWriter writer)
		{
			writer.WriteAny(anyField);
			writer.WriteElement("http://www.onvif.org/ver10/schema", "PTControlDirection", pTControlDirectionField, "http://www.onvif.org/ver10/schema", "PTControlDirection");
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "PTZConfigurationExtension2");
		}

		/// <summary>
		/// PTControlDirection and Extension are recognised only in the ONVIF schema namespace. Any
		/// other child, including those names in other namespaces, is appended to anyField, so this
		/// method returns true for every element.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader)
		{
			switch (reader.LocalName)
			{
				case "PTControlDirection":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						pTControlDirectionField = reader.ReadElementObject(delegate
						{
							return new PTControlDirection();
						});
						return true;
					}

					break;
				case "Extension":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						extensionField = reader.ReadElementObject(delegate
						{
							return new PTZConfigurationExtension2();
						});
						return true;
					}

					break;
			}
			reader.Append(ref anyField, reader.ReadAnyElement());
			return true;
		}

		protected override void EndXmlRead(IXmlReader reader)
		{
			reader.Trim(ref anyField);
		}
	}

	/// <summary>
	/// Last level of the configuration extension chain, carrying only arbitrary child elements.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZConfigurationExtension2 : XmlContract {
        
        private System.Xml.XmlElement[] anyField;
        
		[System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

		protected override string XmlTypeName
		{
			get { return "PTZConfigurationExtension2"; }
		}

		protected override string XmlTypeNamespace
		{
			get { return "http://www.onvif.org/ver10/schema"; }
		}

		protected override void WriteXmlContent(IXmlWriter writer)
		{
			writer.WriteAny(anyField);
		}

		/// <summary>
		/// Every child is appended and reported as handled, since there are no named children to
		/// match.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader)
		{
			reader.Append(ref anyField, reader.ReadAnyElement());
			return true;
		}

		protected override void EndXmlRead(IXmlReader reader)
		{
			reader.Trim(ref anyField);
		}
	}

	/// <summary>
	/// Lists the choices a device offers for PTZ configuration: coordinate spaces, a timeout range,
	/// direction control options, a ramp list attribute and an extension.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZConfigurationOptions : XmlContract {
        
        private PTZSpaces spacesField;
        
        private DurationRange pTZTimeoutField;
        
        private System.Xml.XmlElement[] anyField;
        
        private PTControlDirectionOptions pTControlDirectionField;
        
        private PTZConfigurationOptions2 extensionField;
        
        /// <summary>
        /// Several integers carried in one list-valued attribute rather than as child elements;
        /// null means the attribute is absent.
        /// </summary>
        private int[] pTZRampsField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
		[System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public PTZSpaces Spaces {
            get {
                return this.spacesField;
            }
            set {
                this.spacesField = value;
            }
        }
        
		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DurationRange PTZTimeout {
            get {
                return this.pTZTimeoutField;
            }
            set {
                this.pTZTimeoutField = value;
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
        
		[System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public PTControlDirectionOptions PTControlDirection {
            get {
                return this.pTControlDirectionField;
            }
            set {
                this.pTControlDirectionField = value;
            }
        }
        
		[System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public PTZConfigurationOptions2 Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
		/// <summary>
		/// An array exposed as a single attribute; WriteXmlAttributes and ReadXmlAttribute handle
		/// the list form by hand.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute()]
        public int[] PTZRamps {
            get {
                return this.pTZRampsField;
            }
            set {
                this.pTZRampsField = value;
            }
        }
        
		/// <para>
		/// Extensible through the use of the Element element within this XML Schema
		/// Document.
		/// </para>
		[System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

		protected override string XmlTypeName
		{
			get { return "PTZConfigurationOptions"; }
		}

		protected override string XmlTypeNamespace
		{
			get { return "http://www.onvif.org/ver10/schema"; }
		}

		/// <summary>
		/// PTZRamps is written only when the array is not null. Each value goes through
		/// writer.ToXml and the strings are joined by writer.JoinList, so { 1, 2, 4 } becomes one
		/// attribute holding the three converted numbers. An empty, non-null array still writes the
		/// attribute.
		/// </summary>
		protected override void WriteXmlAttributes(IXmlWriter writer)
		{
			if (pTZRampsField != null)
			{
				writer.WriteAttributeString(null, "PTZRamps", writer.JoinList(Array.ConvertAll(pTZRampsField, (int x) => writer.ToXml(x))));
			}

			writer.WriteAnyAttributes(anyAttrField);
		}

		protected override void WriteXmlContent(IXmlWriter writer)
		{
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Spaces", spacesField, "http://www.onvif.org/ver10/schema", "PTZSpaces");
			writer.WriteElement("http://www.onvif.org/ver10/schema", "PTZTimeout", pTZTimeoutField, "http://www.onvif.org/ver10/schema", "DurationRange");
			// Extra elements are placed between PTZTimeout and PTControlDirection, following the
			// Order values 1 to 3 on the properties.
			writer.WriteAny(anyField);
			writer.WriteElement("http://www.onvif.org/ver10/schema", "PTControlDirection", pTControlDirectionField, "http://www.onvif.org/ver10/schema", "PTControlDirectionOptions");
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "PTZConfigurationOptions2");
		}

		/// <summary>
		/// An unqualified PTZRamps attribute is split with reader.SplitList, and each piece is
		/// converted with reader.ToInt32, replacing any earlier array. Every other attribute is
		/// stored in anyAttrField.
		/// </summary>
		protected override bool ReadXmlAttribute(IXmlReader reader)
		{
			if (reader.LocalName == "PTZRamps" && string.IsNullOrEmpty(reader.NamespaceUri))
			{
				pTZRampsField = Array.ConvertAll(reader.SplitList(reader.AttributeValue), (string x) => reader.ToInt32(x));
				return true;
			}

			reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
			return true;
		}

		/// <summary>
		/// Known children need the ONVIF schema namespace. Anything else, including those names in
		/// another namespace, is appended to anyField.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader)
		{
			switch (reader.LocalName)
			{
				case "Spaces":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						spacesField = reader.ReadElementObject(delegate
						{
							return new PTZSpaces();
						});
						return true;
					}

					break;
				case "PTZTimeout":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						pTZTimeoutField = reader.ReadElementObject(delegate
						{
							return new DurationRange();
						});
						return true;
					}

					break;
				case "PTControlDirection":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						pTControlDirectionField = reader.ReadElementObject(delegate
						{
							return new PTControlDirectionOptions();
						});
						return true;
					}

					break;
				case "Extension":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						extensionField = reader.ReadElementObject(delegate
						{
							return new PTZConfigurationOptions2();
						});
						return true;
					}

					break;
			}
			reader.Append(ref anyField, reader.ReadAnyElement());
			return true;
		}

		/// <summary>
		/// Both open-ended arrays grown with Append are trimmed once reading ends.
		/// </summary>
		protected override void EndXmlRead(IXmlReader reader)
		{
			reader.Trim(ref anyField);
			reader.Trim(ref anyAttrField);
		}
	}
}

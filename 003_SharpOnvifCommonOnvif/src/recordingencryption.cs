namespace SharpOnvifCommon.Onvif {
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("WbCodeGen", "26.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class RecordingEncryption : XmlContract {

        private string kIDField;

        private byte[] keyField;

        private string[] trackField;

        private AsymmetricEncryption asymmetricEncryptionField;

        private System.Xml.XmlElement[] anyField;

        private string modeField;

        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string KID
        {
            get
            {
                return this.kIDField;
            }
            set
            {
                this.kIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1, DataType="hexBinary")]
        public byte[] Key
        {
            get
            {
                return this.keyField;
            }
            set
            {
                this.keyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Track", Order=2)]
        public string[] Track
        {
            get
            {
                return this.trackField;
            }
            set
            {
                this.trackField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public AsymmetricEncryption AsymmetricEncryption
        {
            get
            {
                return this.asymmetricEncryptionField;
            }
            set
            {
                this.asymmetricEncryptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=4)]
        public System.Xml.XmlElement[] Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Mode
        {
            get
            {
                return this.modeField;
            }
            set
            {
                this.modeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr
        {
            get
            {
                return this.anyAttrField;
            }
            set
            {
                this.anyAttrField = value;
            }
        }

        #region XmlContract implementation.

		protected override string XmlTypeName => "RecordingEncryption";
		protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

		protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
		{
			writer.WriteAttributeString(null, "Mode", this.modeField);
			writer.WriteAnyAttributes(this.anyAttrField);
		}

		protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
		{
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "KID", this.kIDField);
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "Key", writer.ToHexString(this.keyField));
			if (this.trackField != null)
			{
				for (int i = 0; i < this.trackField.Length; i++)
				{
					writer.WriteElementString("http://www.onvif.org/ver10/schema", "Track", this.trackField[i]);
				}
			}

			writer.WriteElement("http://www.onvif.org/ver10/schema", "AsymmetricEncryption", this.asymmetricEncryptionField, "http://www.onvif.org/ver10/schema", "AsymmetricEncryption");
			writer.WriteAny(this.anyField);
		}

		protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
		{
			if (reader.LocalName == "Mode" && string.IsNullOrEmpty(reader.NamespaceUri))
			{
				this.modeField = reader.AttributeValue;
				return true;
			}
			{
				reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
				return true;
			}
		}

		protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
		{
			switch (reader.LocalName)
			{
				case "KID":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						this.kIDField = reader.ReadElementText();
						return true;
					}
					break;

				case "Key":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						this.keyField = reader.FromHexString(reader.ReadElementText());
						return true;
					}
					break;

				case "Track":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						reader.Append(ref this.trackField, reader.ReadElementText());
						return true;
					}
					break;

				
				case "AsymmetricEncryption":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
this.asymmetricEncryptionField = reader.ReadElementObject(   () => new AsymmetricEncryption());
						return true;
					}


					break;

				default:
					break;
			}
			// Wildcard
			{
				reader.Append(ref this.anyField, reader.ReadAnyElement());
				return true;
			}
		}

		protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
		{
			reader.Trim(ref this.trackField);
			reader.Trim(ref this.anyField);
			reader.Trim(ref this.anyAttrField);
		}

		private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

		public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
			=> s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

		public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

		public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
		{
			return new RecordingEncryption();
		}

		private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
		{
			return new []
			{
				new SharpOnvifCommon.Xml.XmlMember("KID", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, elementName: "KID", elementNamespace: "http://www.onvif.org/ver10/schema", order: 0, required: true, getValue: o => ((RecordingEncryption)o).KID, setValue: (o, v) => ((RecordingEncryption)o).KID = (string)v, itemGetValue: null, itemSetValue: null, createContractValue: null, createItemContract: null, createArray: null, namespaceString: null, itemNamespaceString: null, listSeparator: null),

				new SharpOnvifCommon.Xml.XmlMember("Key", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(byte[]), typeof(byte[]), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, elementName: "Key", elementNamespace: "http://www.onvif.org/ver10/schema", order: 1, required: true, getValue: o => ((RecordingEncryption)o).Key, setValue: (o, v) => ((RecordingEncryption)o).Key = (byte[])v, itemGetValue: null, itemSetValue: null, createContractValue: null, createItemContract: null, createArray: null, namespaceString: null, itemNamespaceString: null, listSeparator: null),

				new SharpOnvifCommon.Xml.XmlMember("Track", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string[]), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, true, elementName: "Track", elementNamespace: "http://www.onvif.org/ver10/schema", order: 2, required: true, getValue: o => ((RecordingEncryption)o).Track, setValue: (o, v) => ((RecordingEncryption)o).Track = (string[])v, itemGetValue: null, itemSetValue: null, createContractValue: () => new string[0], createItemContract: null, createArray: n => new string[n], namespaceString: null, itemNamespaceString: null, listSeparator: null),

				new SharpOnvifCommon.Xml.XmlMember("AsymmetricEncryption", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(AsymmetricEncryption), typeof(AsymmetricEncryption), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, elementName: "AsymmetricEncryption", elementNamespace: "http://www.onvif.org/ver10/schema", order: 3, required: true, getValue: o => ((RecordingEncryption)o).AsymmetricEncryption, setValue: (o, v) => ((RecordingEncryption)o).AsymmetricEncryption = (AsymmetricEncryption)v, itemGetValue: null, itemSetValue: null, createContractValue: () => new AsymmetricEncryption(), createItemContract: () => new AsymmetricEncryption(), createArray: null, namespaceString: null, itemNamespaceString: null, listSeparator: null),

				new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, elementName: "", elementNamespace: null, order: 4, required: false, getValue: o => ((RecordingEncryption)o).Any, setValue: (o, v) => ((RecordingEncryption)o).Any = (System.Xml.XmlElement[])v, itemGetValue: null, itemSetValue: null, createContractValue: () => new System.Xml.XmlElement[0], createItemContract: null, createArray: n => new System.Xml.XmlElement[n], namespaceString: null, itemNamespaceString: null, listSeparator: null),

				new SharpOnvifCommon.Xml.XmlMember("Mode", SharpOnvifCommon.Xml.XmlMemberKind.Attribute, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, elementName: "Mode", elementNamespace: null, order: 0, required: false, getValue: o => ((RecordingEncryption)o).Mode, setValue: (o, v) => ((RecordingEncryption)o).Mode = (string)v, itemGetValue: null, itemSetValue: null, createContractValue: null, createItemContract: null, createArray: null, namespaceString: null, itemNamespaceString: null, listSeparator: null),

				new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, elementName: "", elementNamespace: null, order: 0, required: true, getValue: o => ((RecordingEncryption)o).AnyAttr, setValue: (o, v) => ((RecordingEncryption)o).AnyAttr = (System.Xml.XmlAttribute[])v, itemGetValue: null, itemSetValue: null, createContractValue: () => new System.Xml.XmlAttribute[0], createItemContract: null, createArray: n => new System.Xml.XmlAttribute[n], namespaceString: null, itemNamespaceString: null, listSeparator: null)
			};
		}

		#endregion
    }
}

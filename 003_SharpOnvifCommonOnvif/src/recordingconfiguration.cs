namespace SharpOnvifCommon.Onvif {
    using System.Xml.Serialization;
    using System.Xml;

    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("WbCodeGen", "26.0.0.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class RecordingConfiguration : SharpOnvifCommon.Xml.XmlContract {
        
        private RecordingSourceInformation sourceField;
        
        private string contentField;
        
        private string maximumRetentionTimeField;
        
        private RecordingTargetConfiguration targetField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public RecordingSourceInformation Source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2, DataType="duration")]
        public string MaximumRetentionTime {
            get {
                return this.maximumRetentionTimeField;
            }
            set {
                this.maximumRetentionTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public RecordingTargetConfiguration Target {
            get {
                return this.targetField;
            }
            set {
                this.targetField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=4)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

		#region XmlContract implementation.

		protected override string XmlTypeName => "RecordingConfiguration";
		protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

		protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
		{
			writer.WriteAnyAttributes(this.anyAttrField);
		}

		protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
		{
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Source", this.sourceField, "http://www.onvif.org/ver10/schema", "RecordingSourceInformation");
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "Content", this.contentField);
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "MaximumRetentionTime", this.maximumRetentionTimeField);
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Target", this.targetField, "http://www.onvif.org/ver10/schema", "RecordingTargetConfiguration");
			writer.WriteAny(this.anyField);
		}

		protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
		{
			{
				reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
				return true;
			}
		}

		protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
		{
			switch (reader.LocalName)
			{
				case "Source":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						this.sourceField = reader.ReadElementObject(() => new RecordingSourceInformation());
						return true;
					}
					break;

				case "Content":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						this.contentField = reader.ReadElementText();
						return true;
					}
					break;

				case "MaximumRetentionTime":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						this.maximumRetentionTimeField = reader.ReadElementText();
						return true;
					}
					break;

				
				case "Target":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
this.targetField = reader.ReadElementObject(   () => new RecordingTargetConfiguration());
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
			reader.Trim(ref this.anyField);
			reader.Trim(ref this.anyAttrField);
		}

		private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

		public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
			=> s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

		public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

		public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
		{
			return new RecordingConfiguration();
		}

		private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
		{
			return new []
			{
				new SharpOnvifCommon.Xml.XmlMember("Source", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(RecordingSourceInformation), typeof(RecordingSourceInformation), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, elementName: "Source", elementNamespace: "http://www.onvif.org/ver10/schema", order: 0, required: false, getValue: o => ((RecordingConfiguration)o).Source, setValue: (o, v) => ((RecordingConfiguration)o).Source = (RecordingSourceInformation)v, itemGetValue: null, itemSetValue: null, createContractValue: () => new RecordingSourceInformation(), createItemContract: () => new RecordingSourceInformation(), createArray: null, namespaceString: null, itemNamespaceString: null, listSeparator: null),

				new SharpOnvifCommon.Xml.XmlMember("Content", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, elementName: "Content", elementNamespace: "http://www.onvif.org/ver10/schema", order: 1, required: false, getValue: o => ((RecordingConfiguration)o).Content, setValue: (o, v) => ((RecordingConfiguration)o).Content = (string)v, itemGetValue: null, itemSetValue: null, createContractValue: null, createItemContract: null, createArray: null, namespaceString: null, itemNamespaceString: null, listSeparator: null),

				new SharpOnvifCommon.Xml.XmlMember("MaximumRetentionTime", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, elementName: "MaximumRetentionTime", elementNamespace: "http://www.onvif.org/ver10/schema", order: 2, required: false, getValue: o => ((RecordingConfiguration)o).MaximumRetentionTime, setValue: (o, v) => ((RecordingConfiguration)o).MaximumRetentionTime = (string)v, itemGetValue: null, itemSetValue: null, createContractValue: null, createItemContract: null, createArray: null, namespaceString: null, itemNamespaceString: null, listSeparator: null),

				new SharpOnvifCommon.Xml.XmlMember("Target", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(RecordingTargetConfiguration), typeof(RecordingTargetConfiguration), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, elementName: "Target", elementNamespace: "http://www.onvif.org/ver10/schema", order: 3, required: true, getValue: o => ((RecordingConfiguration)o).Target, setValue: (o, v) => ((RecordingConfiguration)o).Target = (RecordingTargetConfiguration)v, itemGetValue: null, itemSetValue: null, createContractValue: () => new RecordingTargetConfiguration(), createItemContract: () => new RecordingTargetConfiguration(), createArray: null, namespaceString: null, itemNamespaceString: null, listSeparator: null),

				new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, elementName: "", elementNamespace: null, order: 4, required: false, getValue: o => ((RecordingConfiguration)o).Any, setValue: (o, v) => ((RecordingConfiguration)o).Any = (System.Xml.XmlElement[])v, itemGetValue: null, itemSetValue: null, createContractValue: () => new System.Xml.XmlElement[0], createItemContract: null, createArray: n => new System.Xml.XmlElement[n], namespaceString: null, itemNamespaceString: null, listSeparator: null),

				new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, elementName: "", elementNamespace: null, order: 0, required: true, getValue: o => ((RecordingConfiguration)o).AnyAttr, setValue: (o, v) => ((RecordingConfiguration)o).AnyAttr = (System.Xml.XmlAttribute[])v, itemGetValue: null, itemSetValue: null, createContractValue: () => new System.Xml.XmlAttribute[0], createItemContract: null, createArray: n => new System.Xml.XmlAttribute[n], namespaceString: null, itemNamespaceString: null, listSeparator: null)
			};
		}

		#endregion
    }
}

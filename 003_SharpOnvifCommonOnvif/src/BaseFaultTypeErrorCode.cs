/*
 * Maps an element whose content is plain text, plus an optional unqualified dialect attribute,
 * onto a small contract object. Writing emits the attribute first and then the text pieces.
 * Reading stores each text chunk as it arrives and hands the array to reader.Trim in EndXmlRead,
 * so Text is only final after that hook runs.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
	public class BaseFaultTypeErrorCode : XmlContract
	{
		private string[] textField;

		private string dialectField;

		private static XmlMember[] s_xmlMembers;

		[global::System.Xml.Serialization.XmlTextAttribute()]
		public string[] Text
		{
			get
			{
				return this.textField;
			}
			set
			{
				this.textField = value;
			}
		}

		[global::System.Xml.Serialization.XmlAttribute(DataType = "anyURI")]
		public string dialect
		{
			get
			{
				return this.dialectField;
			}
			set
			{
				this.dialectField = value;
			}
		}

		/// <summary>
		/// dialect is written with a null namespace, which matches the read side: it accepts the
		/// attribute only when it has no namespace.
		/// </summary>
		protected override void WriteXmlAttributes(IXmlWriter writer)
		{
			writer.WriteAttributeString(null, "dialect", this.dialectField);
		}

		protected override void WriteXmlContent(IXmlWriter writer)
		{
			// A null array writes no content. Otherwise each entry goes out in order with nothing
			// added between entries, so {"a", "b"} produces the text "ab".
			string[] texts = this.textField;
			if (texts != null)
			{
				for (int i = 0; i < texts.Length; i++)
				{
					writer.WriteText(texts[i]);
				}
			}
		}

		protected override bool ReadXmlAttribute(IXmlReader reader)
		{
			// Returning false leaves any other attribute unhandled by this type, including a
			// dialect attribute in some namespace.
			if (reader.LocalName == "dialect" && string.IsNullOrEmpty(reader.NamespaceUri))
			{
				this.dialectField = reader.AttributeValue;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Each text chunk is appended as its own entry through reader.Append. EndXmlRead then
		/// finishes the array once the element is done.
		/// </summary>
		protected override void ReadXmlText(IXmlReader reader, string text)
		{
			reader.Append(ref this.textField, text);
		}

		protected override void EndXmlRead(IXmlReader reader)
		{
			reader.Trim(ref this.textField);
		}

		public static global::System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
		{
			// The ??= skips the LazyInitializer call once the array is set. If threads race on the
			// first call, EnsureInitialized publishes a single array, though BuildXmlMembers may
			// run more than once.
			return s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
		}

		public override global::System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

		public override XmlContract CreateXmlInstance()
		{
			return new BaseFaultTypeErrorCode();
		}

		private static XmlMember[] BuildXmlMembers()
		{
			return
			[
				new XmlMember(
					"Text",
					XmlMemberKind.Text,
					typeof(string[]),
					typeof(string),
					XmlValueKind.Primitive,
					true,
					"",
					null,
					0,
					false,
					static o => ((BaseFaultTypeErrorCode)o).Text,
					static (o, v) => ((BaseFaultTypeErrorCode)o).Text = (string[])v!,
					null,
					null,
					static () => new string[0],
					null,
					static n => new string[n],
					null,
					null,
					null),
				new XmlMember(
					"dialect",
					XmlMemberKind.Attribute,
					typeof(string),
					typeof(string),
					XmlValueKind.Primitive,
					false,
					"dialect",
					null,
					0,
					false,
					static o => ((BaseFaultTypeErrorCode)o).dialect,
					static (o, v) => ((BaseFaultTypeErrorCode)o).dialect = (string)v!,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null),
			];
		}
	}
}

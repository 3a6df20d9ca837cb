/*
 * Models IOCapabilitiesExtension2 as a pure extension point with no named members. Every child
 * element read is appended to Any and then passed to Trim when reading ends, and writing emits Any
 * unchanged. It declares no attribute handling, and its one-entry XmlMember table is built lazily
 * and shared.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{

	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public class IOCapabilitiesExtension2 : XmlContract
	{

		private XmlElement[] anyField;

		[XmlAnyElement(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
		public XmlElement[] Any {
			get {
				return this.anyField;
			}
			set {
				this.anyField = value;
			}
		}

		protected override string XmlTypeName => "IOCapabilitiesExtension2";

		protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

		protected override void WriteXmlContent(IXmlWriter writer) {
			writer.WriteAny(this.anyField);
		}

		/// <summary>
		/// Takes each child regardless of its name or namespace and always returns true, so nothing
		/// is reported as unconsumed.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader) {
			reader.Append(ref this.anyField, reader.ReadAnyElement());
			return true;
		}

		protected override void EndXmlRead(IXmlReader reader) {
			reader.Trim(ref this.anyField);
		}

		private static XmlMember[] s_xmlMembers;

		public static IReadOnlyList<XmlMember> GetXmlMembers() {
			return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
		}

		public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

		public override XmlContract CreateXmlInstance() {
			return new IOCapabilitiesExtension2();
		}

		/// <summary>
		/// The single Any entry, at order index 0, supplies zero-length and length-n XmlElement
		/// array factories.
		/// </summary>
		private static XmlMember[] BuildXmlMembers() {
			return new XmlMember[]{new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, (XmlContract o) => ((IOCapabilitiesExtension2)o).Any, (XmlContract o, object v) => ((IOCapabilitiesExtension2)o).Any = (XmlElement[])v, default, default, () => new XmlElement[0], default, (int n) => new XmlElement[n], default, default, default)};
		}
	}
}

/*
 * Represents one page of event search output: the search state and a sequence of FindEventResult
 * entries. Writing passes the state and then one Result element per array entry. Reading parses
 * the state through EnumXml, appends each Result as it arrives and trims the array once reading
 * ends. Unlike its sibling result types, it keeps no open content, so unknown elements are not
 * captured here.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using SharpOnvifCommon.Xml;
using System.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class FindEventResultList : XmlContract {
        [XmlElement(Order=0)]
        public SearchState SearchState {
            get { return this.searchStateField; }
            set { this.searchStateField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("Result", Order=1)]
        public FindEventResult[] Result {
            get { return this.resultField; }
            set { this.resultField = value; }
        }

        protected override string XmlTypeName => "FindEventResultList";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// A null resultField produces no Result calls at all, and an empty array does the same.
        /// SearchState is always handed to the writer after conversion by EnumXml.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SearchState", EnumXml.ToXml(this.searchStateField));
            if (this.resultField != null) {
                var __array = this.resultField;
                for (int __i = 0; __i < __array.Length; __i++) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Result", __array[__i], "http://www.onvif.org/ver10/schema", "FindEventResult");
                }
            }
        }
        /// <summary>
        /// Only SearchState and Result in the ONVIF schema namespace are taken. Anything else,
        /// including those names in another namespace, returns false, because this class has no Any
        /// member to hold it.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "SearchState":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        searchStateField = EnumXml.ParseSearchState(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "Result":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // Result may repeat, so each one is read into a new FindEventResult and
                        // passed to Append instead of replacing the field.
                        reader.Append(ref this.resultField, reader.ReadElementObject(() => new FindEventResult()));
                        return true;
                    }
                    break;
            }
            return false;
        }
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.resultField);
        }
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        public override XmlContract CreateXmlInstance() {
            return new FindEventResultList();
        }
        /// <summary>
        /// The SearchState default factories return SearchState.Queued, and its value list comes
        /// from EnumXml.ValuesOfSearchState. Result supplies an empty-array factory, a factory for
        /// one FindEventResult and one for an array of length n.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            return new XmlMember[] {
                new XmlMember(nameof(FindEventResultList.SearchState), XmlMemberKind.Element, typeof(SearchState), typeof(SearchState), XmlValueKind.Enum, false, "SearchState", "http://www.onvif.org/ver10/schema", 0, false, (o) => ((FindEventResultList)o).SearchState, (o, v) => ((FindEventResultList)o).SearchState = (SearchState)v, null, null, () => SearchState.Queued, () => SearchState.Queued, null, () => EnumXml.ValuesOfSearchState(), null, null),
                new XmlMember(nameof(FindEventResultList.Result), XmlMemberKind.Element, typeof(FindEventResult[]), typeof(FindEventResult), XmlValueKind.Contract, true, "Result", "http://www.onvif.org/ver10/schema", 1, true, (o) => ((FindEventResultList)o).Result, (o, v) => ((FindEventResultList)o).Result = (FindEventResult[])v, null, null, () => new FindEventResult[0], () => new FindEventResult(), (n) => new FindEventResult[n], null, null, null)
            };
        }

        private SearchState searchStateField;
        private FindEventResult[] resultField;
        private static XmlMember[] s_xmlMembers;
    }
}

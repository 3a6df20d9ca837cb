/*
 * Wraps the results of a PTZ position search for XML in the ONVIF schema namespace: one
 * SearchState element, then zero or more Result elements, each a FindPTZPositionResult.
 * WriteXmlContent emits them in that order. ReadXmlElement accepts them in any order and
 * accumulates results, and EndXmlRead finishes the result array once all children have been seen.
 * Unlike FindPTZPositionResult itself, this type keeps no extension content, so unrecognised
 * children are declined with a false return.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FindPTZPositionResultList : XmlContract
    {
        /// <summary>
        /// Overwritten by each SearchState element read, so the last one wins.
        /// </summary>
        private SearchState searchStateField;

        /// <summary>
        /// Null until a Result is read, then built up one entry at a time through Append.
        /// </summary>
        private FindPTZPositionResult[] resultField;

        /// <summary>
        /// Type-wide metadata cache, set once by GetXmlMembers.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public SearchState SearchState
        {
            get
            {
                return this.searchStateField;
            }
            set
            {
                this.searchStateField = value;
            }
        }

        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute("Result", Order = 1)]
        public FindPTZPositionResult[] Result
        {
            get
            {
                return this.resultField;
            }
            set
            {
                this.resultField = value;
            }
        }

        protected override string XmlTypeName
        {
            get
            {
                return "FindPTZPositionResultList";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // SearchState goes first and is always emitted, converted to text by EnumXml.ToXml.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SearchState", global::SharpOnvifCommon.Onvif.EnumXml.ToXml(this.searchStateField));
            // No Result element is written for a null or empty array; two entries give two Result
            // siblings in array order.
            if ((this.resultField != null))
            {
                for (int i = 0; (i < this.resultField.Length); i = (i + 1))
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Result", this.resultField[i], "http://www.onvif.org/ver10/schema", "FindPTZPositionResult");
                }
            }
        }

        /// <summary>
        /// Returns false for unknown names and for known names outside the schema namespace; the
        /// break statements lead to that same false.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "SearchState":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                    {
                        break;
                    }
                    this.searchStateField = global::SharpOnvifCommon.Onvif.EnumXml.ParseSearchState(reader.ReadElementText());
                    return true;
                case "Result":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                    {
                        break;
                    }
                    // Each Result is read into a fresh FindPTZPositionResult, which itself
                    // captures unknown children and attributes, then appended through the ref
                    // field.
                    reader.Append(ref this.resultField, reader.ReadElementObject(() => { return new global::SharpOnvifCommon.Onvif.FindPTZPositionResult(); }));
                    return true;
            }
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Called after the last child; Trim receives the array by ref and may assign a
            // different one.
            reader.Trim(ref this.resultField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // Publishes one metadata array. Concurrent first calls may each build one, but only
            // the stored one is returned.
            return LazyInitializer.EnsureInitialized(
                ref s_xmlMembers,
                BuildXmlMembers
            );
        }

        public override IReadOnlyList<XmlMember> XmlMembers
        {
            get { return GetXmlMembers(); }
        }

        public override XmlContract CreateXmlInstance()
        {
            return new FindPTZPositionResultList();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // Two entries, ordered 0 and 1 as on the wire. SearchState uses Queued from its
            // factories and EnumXml.ValuesOfSearchState for its values. Result supplies factories
            // for an empty array, a new item and an array of n items.
            return new XmlMember[] {
                new XmlMember("SearchState", XmlMemberKind.Element, typeof(global::SharpOnvifCommon.Onvif.SearchState), typeof(global::SharpOnvifCommon.Onvif.SearchState), XmlValueKind.Enum, false, "SearchState", "http://www.onvif.org/ver10/schema", 0, false, o => ((FindPTZPositionResultList)o).SearchState, (o, v) => ((FindPTZPositionResultList)o).SearchState = (global::SharpOnvifCommon.Onvif.SearchState)v, null, null, () => global::SharpOnvifCommon.Onvif.SearchState.Queued, () => global::SharpOnvifCommon.Onvif.SearchState.Queued, null, () => EnumXml.ValuesOfSearchState(), null, null),
                new XmlMember("Result", XmlMemberKind.Element, typeof(global::SharpOnvifCommon.Onvif.FindPTZPositionResult[]), typeof(global::SharpOnvifCommon.Onvif.FindPTZPositionResult), XmlValueKind.Contract, true, "Result", "http://www.onvif.org/ver10/schema", 1, true, o => ((FindPTZPositionResultList)o).Result, (o, v) => ((FindPTZPositionResultList)o).Result = (global::SharpOnvifCommon.Onvif.FindPTZPositionResult[])v, null, null, () => new global::SharpOnvifCommon.Onvif.FindPTZPositionResult[0], () => new global::SharpOnvifCommon.Onvif.FindPTZPositionResult(), n => new global::SharpOnvifCommon.Onvif.FindPTZPositionResult[n], null, null, null)
            };
        }
    }
}

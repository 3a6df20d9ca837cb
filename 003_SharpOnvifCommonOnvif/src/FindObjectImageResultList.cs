/*
 * Maps a search-result list between objects and XML in the ONVIF schema namespace: one SearchState
 * element followed by any number of Result elements, each holding a FindObjectImageResult. Writing
 * emits SearchState first and then one Result per array entry. Reading routes each child element
 * by local name and namespace, appends results one at a time, and calls EndXmlRead once at the
 * end. A lazily built, type-wide table of XmlMember entries describes the same two members for
 * metadata-driven code.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FindObjectImageResultList : XmlContract
    {
        /// <summary>
        /// Assigned on each SearchState element read, so if the element appears twice the later
        /// value wins.
        /// </summary>
        private SearchState searchStateField;

        /// <summary>
        /// Stays null until the first Result element is read; ReadXmlElement grows it through the
        /// reader's Append, and EndXmlRead passes it to Trim.
        /// </summary>
        private FindObjectImageResult[] resultField;

        /// <summary>
        /// Shared by all instances and filled once by GetXmlMembers.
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
        public FindObjectImageResult[] Result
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
                return "FindObjectImageResultList";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// SearchState is written unconditionally and before any Result, matching Order 0 and 1.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SearchState", global::SharpOnvifCommon.Onvif.EnumXml.ToXml(this.searchStateField));
            // A null array and an empty array both produce no Result elements; three entries
            // produce three sibling Result elements in array order.
            if ((this.resultField != null))
            {
                for (int i = 0; (i < this.resultField.Length); i = (i + 1))
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Result", this.resultField[i], "http://www.onvif.org/ver10/schema", "FindObjectImageResult");
                }
            }
        }

        /// <summary>
        /// Returns true only for a recognised element in the ONVIF schema namespace. A Result or
        /// SearchState element in another namespace leaves the switch through break and gets false,
        /// as any unknown name does.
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
                    // The factory gives ReadElementObject a fresh FindObjectImageResult to fill,
                    // and passing the field by ref lets Append assign a different array to it.
                    reader.Append(ref this.resultField, reader.ReadElementObject(() => { return new global::SharpOnvifCommon.Onvif.FindObjectImageResult(); }));
                    return true;
            }
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs after all children are read, on the array that Append built; it is passed by
            // ref so Trim can assign a different array.
            reader.Trim(ref this.resultField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // EnsureInitialized stores one array in s_xmlMembers. If threads race, BuildXmlMembers
            // may run more than once, but every caller gets the stored instance.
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
            return new FindObjectImageResultList();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // Entries follow element order 0 and 1. SearchState supplies Queued through its
            // factory lambdas and its value list through EnumXml. Result carries factories for an
            // empty array, a new item and an array of n items.
            return new XmlMember[] {
                new XmlMember("SearchState", XmlMemberKind.Element, typeof(global::SharpOnvifCommon.Onvif.SearchState), typeof(global::SharpOnvifCommon.Onvif.SearchState), XmlValueKind.Enum, false, "SearchState", "http://www.onvif.org/ver10/schema", 0, false, o => ((FindObjectImageResultList)o).SearchState, (o, v) => ((FindObjectImageResultList)o).SearchState = (global::SharpOnvifCommon.Onvif.SearchState)v, null, null, () => global::SharpOnvifCommon.Onvif.SearchState.Queued, () => global::SharpOnvifCommon.Onvif.SearchState.Queued, null, () => EnumXml.ValuesOfSearchState(), null, null),
                new XmlMember("Result", XmlMemberKind.Element, typeof(global::SharpOnvifCommon.Onvif.FindObjectImageResult[]), typeof(global::SharpOnvifCommon.Onvif.FindObjectImageResult), XmlValueKind.Contract, true, "Result", "http://www.onvif.org/ver10/schema", 1, true, o => ((FindObjectImageResultList)o).Result, (o, v) => ((FindObjectImageResultList)o).Result = (global::SharpOnvifCommon.Onvif.FindObjectImageResult[])v, null, null, () => new global::SharpOnvifCommon.Onvif.FindObjectImageResult[0], () => new global::SharpOnvifCommon.Onvif.FindObjectImageResult(), n => new global::SharpOnvifCommon.Onvif.FindObjectImageResult[n], null, null, null)
            };
        }
    }
}

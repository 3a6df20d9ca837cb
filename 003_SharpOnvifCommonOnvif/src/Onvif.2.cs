/*
 * Defines three XML contracts in the ONVIF schema namespace: two search result lists and one image
 * search result type that shares its fields with the list item type. Each class writes its fields
 * as child elements in a fixed order in WriteXmlContent. ReadXmlElement reads the children back
 * one at a time, choosing the field by local name and then checking the namespace. Each class also
 * exposes a static XmlMember table, built once, that describes every field with getter, setter and
 * factory delegates. The list classes pair a SearchState with any number of repeated Result
 * elements, and only they need an EndXmlRead step after reading.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Security.Cryptography;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;
    
    /// <summary>
    /// Pairs the state of a metadata search with the results returned so far. On the wire it is one
    /// SearchState element followed by zero or more Result elements, each carrying a
    /// FindMetadataResult.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FindMetadataResultList : global::SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Starts as the enum's default value, so a SearchState element missing from the input
        /// leaves that value in place.
        /// </summary>
        private SearchState searchStateField;
        
        /// <summary>
        /// Holds the repeated Result children. It stays null until a Result is read or assigned,
        /// and a null array is written as no Result elements at all.
        /// </summary>
        private FindMetadataResult[] resultField;
        
        /// <summary>
        /// Order 0 matches the position of this member in BuildXmlMembers and the position in which
        /// WriteXmlContent writes it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public SearchState SearchState {
            get {
                return this.searchStateField;
            }
            set {
                this.searchStateField = value;
            }
        }
        
        /// <summary>
        /// The explicit name "Result" makes each array item its own sibling element, with no
        /// wrapping element around the collection.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Result", Order=1)]
        public FindMetadataResult[] Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }

        /// <summary>
        /// These two overrides give the XmlContract base the schema type name and namespace of this
        /// contract. They must stay in step with the type name that the list writers pass when they
        /// embed this type.
        /// </summary>
        protected override string XmlTypeName {
            get { return "FindMetadataResultList"; }
        }

        protected override string XmlTypeNamespace {
            get { return "http://www.onvif.org/ver10/schema"; }
        }

        /// <summary>
        /// Writes children in schema order: SearchState first, then one Result per array item.
        /// Changing this order changes the element sequence that readers see.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            // SearchState is written unconditionally, even when it was never set, because an enum
            // field cannot be null. EnumXml.ToXml turns the value into its XML text.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SearchState", global::SharpOnvifCommon.Onvif.EnumXml.ToXml(this.searchStateField));
            // A null array writes no Result elements, and so does an empty one. Because both give
            // the same output, a reader cannot tell them apart.
            if ((this.resultField != null)) {
                for (int i = 0; (i < this.resultField.Length); i = (i + 1)) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Result", this.resultField[i], "http://www.onvif.org/ver10/schema", "FindMetadataResult");
                }
            }
        }

        /// <summary>
        /// Handles one child element. It returns true once the child has been consumed into a
        /// field. It returns false for an unknown name, or a known name in the wrong namespace, and
        /// then leaves every field unchanged so the caller can decide what to do with that element.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "SearchState":
                    // The namespace is checked only after the name matches. For example, a
                    // SearchState element from another namespace returns false and the earlier
                    // value is kept.
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        return false;
                    }
                    // EnumXml.ParseSearchState turns the element text back into the enum, the
                    // reverse of the EnumXml.ToXml call on the write path.
                    this.searchStateField = EnumXml.ParseSearchState(reader.ReadElementText());
                    return true;
                case "Result":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        return false;
                    }
                    // Each Result element is parsed into a new FindMetadataResult from the factory
                    // and passed to reader.Append together with a reference to resultField.
                    // Repeated Result elements therefore all go through the same field, in the
                    // order they arrive.
                    reader.Append(ref resultField, reader.ReadElementObject<FindMetadataResult>(() => new SharpOnvifCommon.Onvif.FindMetadataResult()));
                    return true;
                // Any other child name is left to the caller.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Runs after all child elements have been read. It hands resultField back to the reader
        /// once more through Trim, so the array read by Append is only final after this call.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref resultField);
        }

        /// <summary>
        /// Stays null until GetXmlMembers first runs. After that it holds the one member table that
        /// every instance shares.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        /// <summary>
        /// LazyInitializer.EnsureInitialized calls BuildXmlMembers only while the field is null. If
        /// two threads race, both may build a table, but only one is stored and returned to all
        /// callers.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers {
            get { return GetXmlMembers(); }
        }

        /// <summary>
        /// Returns a new, empty instance of the same contract type: SearchState at its default and
        /// Result null. Code that works from the member table can create objects through this
        /// without knowing the concrete class.
        /// </summary>
        public override XmlContract CreateXmlInstance() {
            return new FindMetadataResultList();
        }

        /// <summary>
        /// Lists one descriptor per serialized property, in the same order as the Order attributes
        /// and WriteXmlContent. The SearchState entry supplies Queued from both of its value
        /// factories and lists the allowed values through EnumXml.ValuesOfSearchState. The Result
        /// entry marks the member as repeated and supplies three factories: one for an empty array,
        /// one for a new item, and one for an array of length n. For example, n = 3 gives an array
        /// with three null slots.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            return new[] {
                new XmlMember("SearchState", XmlMemberKind.Element, typeof(SearchState), typeof(SearchState), XmlValueKind.Enum, false, "SearchState", "http://www.onvif.org/ver10/schema", 0, false,
                    o => ((FindMetadataResultList)o).SearchState,
                    (o, v) => ((FindMetadataResultList)o).SearchState = (SearchState)v,
                    null,
                    null,
                    () => SearchState.Queued,
                    () => SearchState.Queued,
                    null,
                    () => EnumXml.ValuesOfSearchState(),
                    null,
                    null),
                new XmlMember("Result", XmlMemberKind.Element, typeof(FindMetadataResult[]), typeof(FindMetadataResult), XmlValueKind.Contract, true, "Result", "http://www.onvif.org/ver10/schema", 1, true,
                    o => ((FindMetadataResultList)o).Result,
                    (o, v) => ((FindMetadataResultList)o).Result = (FindMetadataResult[])v,
                    null,
                    null,
                    () => new FindMetadataResult[0],
                    () => new FindMetadataResult(),
                    n => new FindMetadataResult[n],
                    null,
                    null,
                    null),
            };
        }
    }
    
    /// <summary>
    /// Describes one hit from a search. The fields are an object identifier, a target image
    /// reference, a timestamp, a similarity score and a recording token, written in that order as
    /// child elements.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FindNLSearchResult : global::SharpOnvifCommon.Xml.XmlContract {
        
        private string objectUUIDField;
        
        private string targetImageURIField;
        
        /// <summary>
        /// A DateTime field is never null. If no Time element is read, the field keeps
        /// default(DateTime), which is DateTime.MinValue.
        /// </summary>
        private System.DateTime timeField;
        
        /// <summary>
        /// If no Similarity element is read, the field stays 0. Its text form is set by
        /// writer.ToXml on output and by reader.ToSingle on input.
        /// </summary>
        private float similarityField;
        
        private string recordingTokenField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ObjectUUID {
            get {
                return this.objectUUIDField;
            }
            set {
                this.objectUUIDField = value;
            }
        }
        
        /// <summary>
        /// The anyURI data type affects only XmlSerializer metadata. This class keeps the value as
        /// a plain string, and neither WriteXmlContent nor ReadXmlElement parses or checks it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1, DataType="anyURI")]
        public string TargetImageURI {
            get {
                return this.targetImageURIField;
            }
            set {
                this.targetImageURIField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public System.DateTime Time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public float Similarity {
            get {
                return this.similarityField;
            }
            set {
                this.similarityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string RecordingToken {
            get {
                return this.recordingTokenField;
            }
            set {
                this.recordingTokenField = value;
            }
        }

        /// <summary>
        /// The type name "FindNLSearchResult" is also the type name that FindNLSearchResultList
        /// passes when it writes each Result item.
        /// </summary>
        protected override string XmlTypeName {
            get { return "FindNLSearchResult"; }
        }

        protected override string XmlTypeNamespace {
            get { return "http://www.onvif.org/ver10/schema"; }
        }

        /// <summary>
        /// Writes all five children with no condition, in the same order as the Order values 0 to
        /// 4. The three string fields are passed through as they are, while Time and Similarity are
        /// first converted to text by the writer.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "ObjectUUID", this.objectUUIDField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "TargetImageURI", this.targetImageURIField);
            // The writer's ToXml overloads for DateTime and float decide the lexical format.
            // ReadXmlElement uses the matching reader conversions, so both sides must be changed
            // together.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Time", writer.ToXml(this.timeField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Similarity", writer.ToXml(this.similarityField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RecordingToken", this.recordingTokenField);
        }

        /// <summary>
        /// Works the same way as the list classes: a matching local name and namespace fills one
        /// field and returns true. Because this class has no repeated members, it needs no
        /// EndXmlRead step.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "ObjectUUID":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        return false;
                    }
                    this.objectUUIDField = reader.ReadElementText();
                    return true;
                case "TargetImageURI":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        return false;
                    }
                    this.targetImageURIField = reader.ReadElementText();
                    return true;
                case "Time":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        return false;
                    }
                    // reader.ToDateTime parses the element text. Whatever it does with an
                    // unparsable string is what happens to this field.
                    this.timeField = reader.ToDateTime(reader.ReadElementText());
                    return true;
                case "Similarity":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        return false;
                    }
                    // The element text is turned into a float by reader.ToSingle. This is the
                    // counterpart of writer.ToXml(float) on the write path.
                    this.similarityField = reader.ToSingle(reader.ReadElementText());
                    return true;
                case "RecordingToken":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        return false;
                    }
                    this.recordingTokenField = reader.ReadElementText();
                    return true;
                // Unknown children return false and leave the five fields as they were.
                default:
                    return false;
            }
        }

        /// <summary>
        /// This table is separate from the one in FindObjectImageResult. Each generic static call
        /// works on its own class's field.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers {
            get { return GetXmlMembers(); }
        }

        /// <summary>
        /// Returns a new instance with null strings, a DateTime.MinValue Time and a Similarity of
        /// 0.
        /// </summary>
        public override XmlContract CreateXmlInstance() {
            return new FindNLSearchResult();
        }

        /// <summary>
        /// The string members give null for every factory, so they have no default value. Time and
        /// Similarity both give their type's zero value, default(DateTime) and 0f, from the two
        /// value factories. No member is marked as repeated, so the array factory slots are null.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            return new[] {
                new XmlMember("ObjectUUID", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "ObjectUUID", "http://www.onvif.org/ver10/schema", 0, false,
                    o => ((FindNLSearchResult)o).ObjectUUID,
                    (o, v) => ((FindNLSearchResult)o).ObjectUUID = (string)v,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null),
                new XmlMember("TargetImageURI", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "TargetImageURI", "http://www.onvif.org/ver10/schema", 1, false,
                    o => ((FindNLSearchResult)o).TargetImageURI,
                    (o, v) => ((FindNLSearchResult)o).TargetImageURI = (string)v,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null),
                new XmlMember("Time", XmlMemberKind.Element, typeof(global::System.DateTime), typeof(global::System.DateTime), XmlValueKind.Primitive, false, "Time", "http://www.onvif.org/ver10/schema", 2, false,
                    o => ((FindNLSearchResult)o).Time,
                    (o, v) => ((FindNLSearchResult)o).Time = (global::System.DateTime)v,
                    null,
                    null,
                    () => default(global::System.DateTime),
                    () => default(global::System.DateTime),
                    null,
                    null,
                    null,
                    null),
                new XmlMember("Similarity", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "Similarity", "http://www.onvif.org/ver10/schema", 3, false,
                    o => ((FindNLSearchResult)o).Similarity,
                    (o, v) => ((FindNLSearchResult)o).Similarity = (float)v,
                    null,
                    null,
                    () => 0f,
                    () => 0f,
                    null,
                    null,
                    null,
                    null),
                new XmlMember("RecordingToken", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "RecordingToken", "http://www.onvif.org/ver10/schema", 4, false,
                    o => ((FindNLSearchResult)o).RecordingToken,
                    (o, v) => ((FindNLSearchResult)o).RecordingToken = (string)v,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null),
            };
        }
    }
    
    /// <summary>
    /// Has the same layout as FindMetadataResultList: one SearchState, then repeated Result
    /// elements, but here each item is a FindNLSearchResult.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FindNLSearchResultList : global::SharpOnvifCommon.Xml.XmlContract {
        
        private SearchState searchStateField;
        
        /// <summary>
        /// Like the other list, this field is null until a Result is read or assigned, and a null
        /// array writes no Result elements.
        /// </summary>
        private FindNLSearchResult[] resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public SearchState SearchState {
            get {
                return this.searchStateField;
            }
            set {
                this.searchStateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Result", Order=1)]
        public FindNLSearchResult[] Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }

        protected override string XmlTypeName {
            get { return "FindNLSearchResultList"; }
        }

        protected override string XmlTypeNamespace {
            get { return "http://www.onvif.org/ver10/schema"; }
        }

        /// <summary>
        /// Writes SearchState unconditionally, then one Result element per item, tagging each with
        /// the type name FindNLSearchResult.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SearchState", global::SharpOnvifCommon.Onvif.EnumXml.ToXml(this.searchStateField));
            if ((this.resultField != null)) {
                for (int i = 0; (i < this.resultField.Length); i = (i + 1)) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Result", this.resultField[i], "http://www.onvif.org/ver10/schema", "FindNLSearchResult");
                }
            }
        }

        /// <summary>
        /// The checks are the same as in the other list: name first, then namespace, and false for
        /// anything that does not match.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "SearchState":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        return false;
                    }
                    this.searchStateField = EnumXml.ParseSearchState(reader.ReadElementText());
                    return true;
                case "Result":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        return false;
                    }
                    // Each Result is parsed into a new FindNLSearchResult from the factory and
                    // collected into resultField through reader.Append, in document order.
                    reader.Append(ref resultField, reader.ReadElementObject<FindNLSearchResult>(() => new SharpOnvifCommon.Onvif.FindNLSearchResult()));
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The final Trim over resultField has to run after the last Append, so it belongs in
        /// EndXmlRead and not in ReadXmlElement.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref resultField);
        }

        /// <summary>
        /// Built once per process by GetXmlMembers through LazyInitializer, then shared by all
        /// instances of this list.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers {
            get { return GetXmlMembers(); }
        }

        public override XmlContract CreateXmlInstance() {
            return new FindNLSearchResultList();
        }

        /// <summary>
        /// Mirrors the metadata list table: SearchState defaults to Queued, and the Result
        /// factories produce an empty array, a new FindNLSearchResult, or an array of n slots.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            return new[] {
                new XmlMember("SearchState", XmlMemberKind.Element, typeof(SearchState), typeof(SearchState), XmlValueKind.Enum, false, "SearchState", "http://www.onvif.org/ver10/schema", 0, false,
                    o => ((FindNLSearchResultList)o).SearchState,
                    (o, v) => ((FindNLSearchResultList)o).SearchState = (SearchState)v,
                    null,
                    null,
                    () => SearchState.Queued,
                    () => SearchState.Queued,
                    null,
                    () => EnumXml.ValuesOfSearchState(),
                    null,
                    null),
                new XmlMember("Result", XmlMemberKind.Element, typeof(FindNLSearchResult[]), typeof(FindNLSearchResult), XmlValueKind.Contract, true, "Result", "http://www.onvif.org/ver10/schema", 1, true,
                    o => ((FindNLSearchResultList)o).Result,
                    (o, v) => ((FindNLSearchResultList)o).Result = (FindNLSearchResult[])v,
                    null,
                    null,
                    () => new FindNLSearchResult[0],
                    () => new FindNLSearchResult(),
                    n => new FindNLSearchResult[n],
                    null,
                    null,
                    null),
            };
        }
    }
    
    /// <summary>
    /// Has the same five fields, order, read and write logic, and member table as
    /// FindNLSearchResult. Only the class and its XML type name differ.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FindObjectImageResult : global::SharpOnvifCommon.Xml.XmlContract {
        
        private string objectUUIDField;
        
        private string targetImageURIField;
        
        private System.DateTime timeField;
        
        /// <summary>
        /// Has the same zero default and the same text conversions as the Similarity field of
        /// FindNLSearchResult.
        /// </summary>
        private float similarityField;
        
        private string recordingTokenField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ObjectUUID {
            get {
                return this.objectUUIDField;
            }
            set {
                this.objectUUIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1, DataType="anyURI")]
        public string TargetImageURI {
            get {
                return this.targetImageURIField;
            }
            set {
                this.targetImageURIField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public System.DateTime Time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public float Similarity {
            get {
                return this.similarityField;
            }
            set {
                this.similarityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string RecordingToken {
            get {
                return this.recordingTokenField;
            }
            set {
                this.recordingTokenField = value;
            }
        }

        /// <summary>
        /// This is the type name this contract reports to the base class. Other code that embeds
        /// this type must use the same name to match it.
        /// </summary>
        protected override string XmlTypeName {
            get { return "FindObjectImageResult"; }
        }

        protected override string XmlTypeNamespace {
            get { return "http://www.onvif.org/ver10/schema"; }
        }

        /// <summary>
        /// Writes ObjectUUID, TargetImageURI, Time, Similarity and RecordingToken in that fixed
        /// order, converting only the date and the float to text first.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "ObjectUUID", this.objectUUIDField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "TargetImageURI", this.targetImageURIField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Time", writer.ToXml(this.timeField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Similarity", writer.ToXml(this.similarityField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RecordingToken", this.recordingTokenField);
        }

        /// <summary>
        /// A child in the wrong namespace is rejected even when its name matches. This keeps
        /// elements with the same local name from another schema out of these fields.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "ObjectUUID":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        return false;
                    }
                    this.objectUUIDField = reader.ReadElementText();
                    return true;
                case "TargetImageURI":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        return false;
                    }
                    this.targetImageURIField = reader.ReadElementText();
                    return true;
                case "Time":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        return false;
                    }
                    this.timeField = reader.ToDateTime(reader.ReadElementText());
                    return true;
                case "Similarity":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        return false;
                    }
                    // Parsing goes through the reader, so the accepted number format is the one
                    // set by reader.ToSingle.
                    this.similarityField = reader.ToSingle(reader.ReadElementText());
                    return true;
                case "RecordingToken":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        return false;
                    }
                    this.recordingTokenField = reader.ReadElementText();
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Stays null until the first GetXmlMembers call, and after that holds the cached member
        /// table of this class.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers {
            get { return GetXmlMembers(); }
        }

        /// <summary>
        /// Returns a new instance with all fields at their defaults. It is the factory counterpart
        /// to the descriptors built below.
        /// </summary>
        public override XmlContract CreateXmlInstance() {
            return new FindObjectImageResult();
        }

        /// <summary>
        /// Each descriptor repeats its property's name, CLR type, schema namespace and order index
        /// 0 to 4, and supplies delegates that cast the object to FindObjectImageResult. Renaming
        /// or reordering a property means changing its entry here as well.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            return new[] {
                new XmlMember("ObjectUUID", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "ObjectUUID", "http://www.onvif.org/ver10/schema", 0, false,
                    o => ((FindObjectImageResult)o).ObjectUUID,
                    (o, v) => ((FindObjectImageResult)o).ObjectUUID = (string)v,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null),
                new XmlMember("TargetImageURI", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "TargetImageURI", "http://www.onvif.org/ver10/schema", 1, false,
                    o => ((FindObjectImageResult)o).TargetImageURI,
                    (o, v) => ((FindObjectImageResult)o).TargetImageURI = (string)v,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null),
                new XmlMember("Time", XmlMemberKind.Element, typeof(global::System.DateTime), typeof(global::System.DateTime), XmlValueKind.Primitive, false, "Time", "http://www.onvif.org/ver10/schema", 2, false,
                    o => ((FindObjectImageResult)o).Time,
                    (o, v) => ((FindObjectImageResult)o).Time = (global::System.DateTime)v,
                    null,
                    null,
                    () => default(global::System.DateTime),
                    () => default(global::System.DateTime),
                    null,
                    null,
                    null,
                    null),
                new XmlMember("Similarity", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "Similarity", "http://www.onvif.org/ver10/schema", 3, false,
                    o => ((FindObjectImageResult)o).Similarity,
                    (o, v) => ((FindObjectImageResult)o).Similarity = (float)v,
                    null,
                    null,
                    () => 0f,
                    () => 0f,
                    null,
                    null,
                    null,
                    null),
                new XmlMember("RecordingToken", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "RecordingToken", "http://www.onvif.org/ver10/schema", 4, false,
                    o => ((FindObjectImageResult)o).RecordingToken,
                    (o, v) => ((FindObjectImageResult)o).RecordingToken = (string)v,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null),
            };
        }
    }
}

/*
 * Defines two XML contracts from the ONVIF schema namespace, RecordingSourceInformation and
 * RecordingSummary, each deriving from XmlContract and serializing itself by hand instead of
 * through reflection. Each class works in three layers: private fields with plain properties,
 * override methods that write and read its elements and attributes directly on those fields, and a
 * static XmlMember table describing the same members through getter and setter delegates. The
 * write methods emit named elements in a fixed order with the Any array last. The read methods
 * accept elements in any order, and anything they do not recognise goes into the Any or AnyAttr
 * arrays. Each class builds its member table on first request and shares it across all its
 * instances.
 */
#pragma warning disable

namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using SharpOnvifCommon;
    using SharpOnvifCommon.Xml;

    /// <summary>
    /// Holds the descriptive data of one recording source as six string elements, followed by any
    /// extension elements and attributes. The XML methods below read and write the private fields
    /// directly and bypass the properties, so logic added to a setter would not run during parsing.
    /// </summary>
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RecordingSourceInformation : SharpOnvifCommon.Xml.XmlContract
    {

        private string sourceIdField;

        private string nameField;

        private string locationField;

        private string descriptionField;

        private string addressField;

        private string videoSourceTokenField;

        /// <summary>
        /// Collects every child element that ReadXmlElement does not map to a named field,
        /// including known local names that carry a different namespace.
        /// </summary>
        private global::System.Xml.XmlElement[] anyField;

        /// <summary>
        /// The anyURI DataType only annotates the schema type; WriteXmlContent and ReadXmlElement
        /// treat the value as an ordinary string and never check its form.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Order = 0, DataType = "anyURI")]
        public string SourceId
        {
            get
            {
                return this.sourceIdField;
            }
            set
            {
                this.sourceIdField = value;
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string Location
        {
            get
            {
                return this.locationField;
            }
            set
            {
                this.locationField = value;
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(Order = 4, DataType = "anyURI")]
        public string Address
        {
            get
            {
                return this.addressField;
            }
            set
            {
                this.addressField = value;
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public string VideoSourceToken
        {
            get
            {
                return this.videoSourceTokenField;
            }
            set
            {
                this.videoSourceTokenField = value;
            }
        }

        /// <summary>
        /// Order 6 places the extension elements after all six named elements, and WriteXmlContent
        /// follows the same position.
        /// </summary>
        [global::System.Xml.Serialization.XmlAnyElementAttribute(Order = 6)]
        public global::System.Xml.XmlElement[] Any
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

        /// <summary>
        /// Receives every attribute seen on the element, because the class declares no named
        /// attributes and ReadXmlAttribute sends all of them here.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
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

        /// <summary>
        /// Name and namespace match the XmlTypeAttribute on the class, so the hand-written path and
        /// the attribute metadata describe the same schema type.
        /// </summary>
        protected override string XmlTypeName => "RecordingSourceInformation";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Writes the named elements in the sequence given by their Order values 0 to 5 and appends
        /// Any last. It does no null check of its own, so what an unset string produces is left to
        /// WriteElementString.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SourceId", this.sourceIdField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Name", this.nameField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Location", this.locationField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Description", this.descriptionField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Address", this.addressField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "VideoSourceToken", this.videoSourceTokenField);
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Every attribute is accepted and appended, so this method never returns false and no
        /// attribute is ever reported as unhandled.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Matches on local name first and then on namespace. Order is not enforced and repeats are
        /// not rejected: a second SourceId overwrites the first, so the last one wins.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "SourceId":
                    // A matching local name alone is not enough. For example, a Name element in
                    // another namespace fails this test, breaks out of the switch and is appended
                    // to Any, leaving nameField unchanged.
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.sourceIdField = reader.ReadElementText();
                        return true;
                    }

                    break;
                case "Name":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.nameField = reader.ReadElementText();
                        return true;
                    }

                    break;
                case "Location":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.locationField = reader.ReadElementText();
                        return true;
                    }

                    break;
                case "Description":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.descriptionField = reader.ReadElementText();
                        return true;
                    }

                    break;
                case "Address":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.addressField = reader.ReadElementText();
                        return true;
                    }

                    break;
                case "VideoSourceToken":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.videoSourceTokenField = reader.ReadElementText();
                        return true;
                    }

                    break;
            }

            // Fallback for unknown names and foreign namespaces. The array is passed by ref
            // because Append may replace it with a new, longer instance. Returning true marks the
            // element as consumed.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Hands both open-ended arrays to the reader once more after parsing. They are passed by
        /// ref so the reader can swap in a different array instance.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
        reader.Trim(ref anyField);
        reader.Trim(ref anyAttrField);
        }
        /// <summary>
        /// Cached member table for this class only. Each class has its own static field, so
        /// RecordingSummary never sees these entries.
        /// </summary>
        static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        /// <summary>
        /// The null-coalescing check skips the initializer once the table exists. Under a race,
        /// EnsureInitialized may run BuildXmlMembers more than once but stores a single array, so
        /// every caller ends up with the same instance.
        /// </summary>
        public static IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            return s_xmlMembers ?? LazyInitializer.EnsureInitialized(
                ref s_xmlMembers,
                BuildXmlMembers);
        }

        /// <summary>
        /// Routes the instance-level member list to the static table, so all instances share one
        /// list instead of rebuilding it.
        /// </summary>
        public override IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns a fresh, empty object of the concrete type, so code holding only an XmlContract
        /// reference can create another of the same kind.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            return new RecordingSourceInformation();
        }
        /// <summary>
        /// Builds seven entries, one per property. The order argument repeats each
        /// XmlElementAttribute Order value. Array members pass true as the sixth argument, together
        /// with an XmlElement or XmlAttribute value kind, an empty name and a null namespace.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            // The tenth constructor argument is true only for the VideoSourceToken and AnyAttr
            // entries and false for the others. Keep it in step with the schema if members are
            // added.
            return
            [
                new SharpOnvifCommon.Xml.XmlMember("SourceId", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "SourceId", "http://www.onvif.org/ver10/schema", 0, false, obj => 
                {
                    // Getters and setters cast the untyped object back to this class, so passing
                    // an instance of another contract throws InvalidCastException.
                    return ((RecordingSourceInformation)obj).SourceId;
                }, (obj, val) => 
                {
                    ((RecordingSourceInformation)obj).SourceId = (string)val;
                }),
                new SharpOnvifCommon.Xml.XmlMember("Name", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Name", "http://www.onvif.org/ver10/schema", 1, false, obj => 
                {
                    return ((RecordingSourceInformation)obj).Name;
                }, (obj, val) => 
                {
                    ((RecordingSourceInformation)obj).Name = (string)val;
                }),
                new SharpOnvifCommon.Xml.XmlMember("Location", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Location", "http://www.onvif.org/ver10/schema", 2, false, obj => 
                {
                    return ((RecordingSourceInformation)obj).Location;
                }, (obj, val) => 
                {
                    ((RecordingSourceInformation)obj).Location = (string)val;
                }),
                new SharpOnvifCommon.Xml.XmlMember("Description", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Description", "http://www.onvif.org/ver10/schema", 3, false, obj => 
                {
                    return ((RecordingSourceInformation)obj).Description;
                }, (obj, val) => 
                {
                    ((RecordingSourceInformation)obj).Description = (string)val;
                }),
                new SharpOnvifCommon.Xml.XmlMember("Address", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Address", "http://www.onvif.org/ver10/schema", 4, false, obj => 
                {
                    return ((RecordingSourceInformation)obj).Address;
                }, (obj, val) => 
                {
                    ((RecordingSourceInformation)obj).Address = (string)val;
                }),
                new SharpOnvifCommon.Xml.XmlMember("VideoSourceToken", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "VideoSourceToken", "http://www.onvif.org/ver10/schema", 5, true, obj => 
                {
                    return ((RecordingSourceInformation)obj).VideoSourceToken;
                }, (obj, val) => 
                {
                    ((RecordingSourceInformation)obj).VideoSourceToken = (string)val;
                }),
                new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(global::System.Xml.XmlElement[]), typeof(global::System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 6, false, obj => 
                {
                    return ((RecordingSourceInformation)obj).Any;
                }, (obj, val) => 
                {
                    ((RecordingSourceInformation)obj).Any = (global::System.Xml.XmlElement[])val;
                }, defaultValue: () => 
                {
                    // The default for the Any member is an empty array rather than null.
                    return new global::System.Xml.XmlElement[0];
                }, createArray: (count) => 
                {
                    // Allocates an array of the requested length for the Any member, for example a
                    // length of 3 gives three null slots that the caller fills.
                    return new global::System.Xml.XmlElement[count];
                }),
                new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, obj => 
                {
                    return ((RecordingSourceInformation)obj).AnyAttr;
                }, (obj, val) => 
                {
                    ((RecordingSourceInformation)obj).AnyAttr = (System.Xml.XmlAttribute[])val;
                }, defaultValue: () => 
                {
                    // AnyAttr also defaults to an empty array. Its order argument is 0 because the
                    // element Order sequence does not apply to attributes.
                    return new System.Xml.XmlAttribute[0];
                }, createArray: (count) => 
                {
                    return new System.Xml.XmlAttribute[count];
                })
            ];
        }
    }

    /// <summary>
    /// Summarises a set of recordings as a start time, an end time and a count, followed by
    /// extension content. Unlike the string fields above, these values must be converted to and
    /// from text during reading and writing.
    /// </summary>
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RecordingSummary : SharpOnvifCommon.Xml.XmlContract
    {

        /// <summary>
        /// Holds default(DateTime) until it is read or assigned, and that value is still written
        /// out because WriteXmlContent has no way to detect that the field was never set.
        /// </summary>
        private System.DateTime dataFromField;

        private System.DateTime dataUntilField;

        /// <summary>
        /// Starts at 0, and 0 is always written, so an unset count and a real count of zero look
        /// the same in the output.
        /// </summary>
        private int numberRecordingsField;

        private global::System.Xml.XmlElement[] anyField;

        [global::System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public System.DateTime DataFrom
        {
            get
            {
                return this.dataFromField;
            }
            set
            {
                this.dataFromField = value;
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public System.DateTime DataUntil
        {
            get
            {
                return this.dataUntilField;
            }
            set
            {
                this.dataUntilField = value;
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public int NumberRecordings
        {
            get
            {
                return this.numberRecordingsField;
            }
            set
            {
                this.numberRecordingsField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAnyElementAttribute(Order = 3)]
        public global::System.Xml.XmlElement[] Any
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

        private System.Xml.XmlAttribute[] anyAttrField;

        [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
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

        protected override string XmlTypeName => "RecordingSummary";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Converts each value to text with writer.ToXml before writing, and always emits all three
        /// named elements even when they hold defaults. Any comes last, matching Order 3.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "DataFrom", writer.ToXml(this.dataFromField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "DataUntil", writer.ToXml(this.dataUntilField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "NumberRecordings", writer.ToXml(this.numberRecordingsField));
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Uses the same match rule as the class above: local name, then namespace, with unknown or
        /// foreign elements falling through to Any.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "DataFrom":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // The text is converted by reader.ToDateTime. How malformed text is
                        // handled is up to that method, and a failure there ends this call before
                        // the field is assigned.
                        this.dataFromField = reader.ToDateTime(reader.ReadElementText());
                        return true;
                    }

                    break;
                case "DataUntil":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.dataUntilField = reader.ToDateTime(reader.ReadElementText());
                        return true;
                    }

                    break;
                case "NumberRecordings":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // Parses the count with reader.ToInt32. Text outside the Int32 range or
                        // not numeric is handled entirely by that conversion.
                        this.numberRecordingsField = reader.ToInt32(reader.ReadElementText());
                        return true;
                    }

                    break;
            }

            // Any element not consumed above, including a second copy of a known element in
            // another namespace, ends up in the extension array.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Finishes the read by passing both extension arrays to the reader by ref, so they may be
        /// replaced with different instances.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
        reader.Trim(ref anyField);
        reader.Trim(ref anyAttrField);
        }
        /// <summary>
        /// Separate cache for RecordingSummary, filled by the same lazy pattern as in
        /// RecordingSourceInformation.
        /// </summary>
        static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        public static IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            return s_xmlMembers ?? LazyInitializer.EnsureInitialized(
                ref s_xmlMembers,
                BuildXmlMembers);
        }

        public override IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            return new RecordingSummary();
        }
        /// <summary>
        /// Builds five entries. The value-type members also supply defaultValue and zeroValue
        /// delegates, while the array members supply defaultValue and createArray.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            return
            [
                new SharpOnvifCommon.Xml.XmlMember("DataFrom", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(System.DateTime), typeof(System.DateTime), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "DataFrom", "http://www.onvif.org/ver10/schema", 0, false, obj => 
                {
                    return ((RecordingSummary)obj).DataFrom;
                }, (obj, val) => 
                {
                    ((RecordingSummary)obj).DataFrom = (System.DateTime)val;
                }, defaultValue: () => 
                {
                    // Both defaultValue and zeroValue return default(DateTime) here, so the two
                    // cannot be told apart for this member.
                    return default(System.DateTime);
                }, zeroValue: () => 
                {
                    return default(System.DateTime);
                }),
                new SharpOnvifCommon.Xml.XmlMember("DataUntil", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(System.DateTime), typeof(System.DateTime), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "DataUntil", "http://www.onvif.org/ver10/schema", 1, false, obj => 
                {
                    return ((RecordingSummary)obj).DataUntil;
                }, (obj, val) => 
                {
                    ((RecordingSummary)obj).DataUntil = (System.DateTime)val;
                }, defaultValue: () => 
                {
                    return default(System.DateTime);
                }, zeroValue: () => 
                {
                    return default(System.DateTime);
                }),
                new SharpOnvifCommon.Xml.XmlMember("NumberRecordings", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(int), typeof(int), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "NumberRecordings", "http://www.onvif.org/ver10/schema", 2, false, obj => 
                {
                    return ((RecordingSummary)obj).NumberRecordings;
                }, (obj, val) => 
                {
                    ((RecordingSummary)obj).NumberRecordings = (int)val;
                }, defaultValue: () => 
                {
                    // For NumberRecordings, defaultValue and zeroValue are both 0.
                    return (int)0;
                }, zeroValue: () => 
                {
                    return (int)0;
                }),
                new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(global::System.Xml.XmlElement[]), typeof(global::System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 3, false, obj => 
                {
                    return ((RecordingSummary)obj).Any;
                }, (obj, val) => 
                {
                    ((RecordingSummary)obj).Any = (global::System.Xml.XmlElement[])val;
                }, defaultValue: () => 
                {
                    // The Any member defaults to an empty XmlElement array, as in the class above.
                    return new global::System.Xml.XmlElement[0];
                }, createArray: (count) => 
                {
                    return new global::System.Xml.XmlElement[count];
                }),
                new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, obj => 
                {
                    return ((RecordingSummary)obj).AnyAttr;
                }, (obj, val) => 
                {
                    ((RecordingSummary)obj).AnyAttr = (System.Xml.XmlAttribute[])val;
                }, defaultValue: () => 
                {
                    return new System.Xml.XmlAttribute[0];
                }, createArray: (count) => 
                {
                    return new System.Xml.XmlAttribute[count];
                })
            ];
        }
    }
}

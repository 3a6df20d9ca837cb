/*
 * Maps the ONVIF FrameExtension element, which holds an optional MotionInCells child, a nested
 * FrameExtension2 under the element name Extension, and wildcard elements. Reading matches the two
 * named children only in the ONVIF schema namespace and appends every other child to anyField,
 * which EndXmlRead then passes to Trim. Writing puts the wildcard elements first, then
 * MotionInCells, then Extension, following the order values in the static member table. The table
 * is built lazily once and shared by all instances, and the class writes no attributes of its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// The namespace matches XmlTypeNamespace, and the serialization attributes here describe the
    /// same three members as the hand-written methods.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class FrameExtension : XmlContract
    {
        #region Generated XML data members

        /// <summary>
        /// Shared by all FrameExtension instances and set once, on the first GetXmlMembers call.
        /// </summary>
        private static XmlMember[]? s_xmlMembers;

        /// <summary>
        /// The fast path returns the stored table; otherwise EnsureInitialized runs
        /// BuildXmlMembers, and under a race only one built table is kept and returned to all
        /// callers.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return s_xmlMembers
                ?? System.Threading.LazyInitializer.EnsureInitialized(
                    ref s_xmlMembers,
                    BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new FrameExtension();

        /// <summary>
        /// Three entries in sequence order. The wildcard Any comes first at order 0, with an empty
        /// local name, a null namespace, no item factory and an empty XmlElement array as its
        /// default. MotionInCells follows at 1 and the nested FrameExtension2 at 2, each with
        /// factories that build a new instance.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[]
            {
                new XmlMember(
                    name: "Any",
                    kind: XmlMemberKind.AnyElement,
                    propertyType: typeof(global::System.Xml.XmlElement[]),
                    itemType: typeof(global::System.Xml.XmlElement),
                    valueKind: XmlValueKind.XmlElement,
                    isArray: true,
                    localName: "",
                    @namespace: null,
                    order: 0,
                    nillable: false,
                    getter: o => ((global::SharpOnvifCommon.Onvif.FrameExtension)o).Any,
                    setter: (o, v) => ((global::SharpOnvifCommon.Onvif.FrameExtension)o).Any = (global::System.Xml.XmlElement[])v!,
                    getValue: null,
                    setValue: null,
                    defaultFactory: () => new global::System.Xml.XmlElement[0],
                    createItem: null,
                    createArray: n => new global::System.Xml.XmlElement[n],
                    setValues: null,
                    find: null,
                    null),
                new XmlMember(
                    name: "MotionInCells",
                    kind: XmlMemberKind.Element,
                    propertyType: typeof(global::SharpOnvifCommon.Onvif.MotionInCells),
                    itemType: typeof(global::SharpOnvifCommon.Onvif.MotionInCells),
                    valueKind: XmlValueKind.Contract,
                    isArray: false,
                    localName: "MotionInCells",
                    @namespace: "http://www.onvif.org/ver10/schema",
                    order: 1,
                    nillable: true,
                    getter: o => ((global::SharpOnvifCommon.Onvif.FrameExtension)o).MotionInCells,
                    setter: (o, v) => ((global::SharpOnvifCommon.Onvif.FrameExtension)o).MotionInCells = (global::SharpOnvifCommon.Onvif.MotionInCells)v!,
                    getValue: null,
                    setValue: null,
                    defaultFactory: () => new global::SharpOnvifCommon.Onvif.MotionInCells(),
                    createItem: () => new global::SharpOnvifCommon.Onvif.MotionInCells(),
                    createArray: null,
                    setValues: null,
                    find: null,
                    null),
                new XmlMember(
                    name: "Extension",
                    kind: XmlMemberKind.Element,
                    propertyType: typeof(global::SharpOnvifCommon.Onvif.FrameExtension2),
                    itemType: typeof(global::SharpOnvifCommon.Onvif.FrameExtension2),
                    valueKind: XmlValueKind.Contract,
                    isArray: false,
                    localName: "Extension",
                    @namespace: "http://www.onvif.org/ver10/schema",
                    order: 2,
                    nillable: true,
                    getter: o => ((global::SharpOnvifCommon.Onvif.FrameExtension)o).Extension,
                    setter: (o, v) => ((global::SharpOnvifCommon.Onvif.FrameExtension)o).Extension = (global::SharpOnvifCommon.Onvif.FrameExtension2)v!,
                    getValue: null,
                    setValue: null,
                    defaultFactory: () => new global::SharpOnvifCommon.Onvif.FrameExtension2(),
                    createItem: () => new global::SharpOnvifCommon.Onvif.FrameExtension2(),
                    createArray: null,
                    setValues: null,
                    find: null,
                    null),
            };
        }

        #endregion

        /// <summary>
        /// Collects every child element not claimed by name and namespace, wherever it appeared
        /// among its siblings.
        /// </summary>
        private System.Xml.XmlElement [] anyField;

        private MotionInCells motionInCellsField;

        /// <summary>
        /// Holds the nested extension read from an element named Extension; its type is
        /// FrameExtension2, not this class.
        /// </summary>
        private FrameExtension2 extensionField;

        [System.Xml.Serialization.XmlAnyElementAttribute(Order = 0)]
        public System.Xml.XmlElement [] Any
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

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public MotionInCells MotionInCells
        {
            get
            {
                return this.motionInCellsField;
            }
            set
            {
                this.motionInCellsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public FrameExtension2 Extension
        {
            get
            {
                return this.extensionField;
            }
            set
            {
                this.extensionField = value;
            }
        }

        protected override string XmlTypeName => "FrameExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Wildcard elements are written first, ahead of the named children, matching Order 0 on
        /// Any.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "MotionInCells", this.motionInCellsField, "http://www.onvif.org/ver10/schema", "MotionInCells");
            // Element name Extension with type name FrameExtension2, the same string that
            // FrameExtension2 reports as its XmlTypeName.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "FrameExtension2");
        }

        /// <summary>
        /// Always returns true, so every child element is taken. MotionInCells and Extension are
        /// recognised only in the ONVIF schema namespace, and a repeat of either overwrites the
        /// earlier value.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "MotionInCells":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.motionInCellsField = reader.ReadElementObject(valueFactory: () => new global::SharpOnvifCommon.Onvif.MotionInCells());
                        return true;
                    }
                    break;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.extensionField = reader.ReadElementObject(valueFactory: () => new global::SharpOnvifCommon.Onvif.FrameExtension2());
                        return true;
                    }
                    break;
            }

            // Unmatched names, and matched names in another namespace, are appended to anyField.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// anyField is the only array that Append grows here, so it is the only one passed to Trim.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
        }
    }
}

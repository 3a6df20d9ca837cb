/*
 * Maps two ONVIF schema types, a pan/tilt/zoom speed and a pan/tilt/zoom status, to and from XML
 * through the XmlContract base class. Each class writes its child elements in a fixed order and
 * reads them back by matching both local name and namespace. Each also exposes a lazily built,
 * shared table of XmlMember descriptors holding a getter, setter and factories per property.
 * PTZSpeed turns down elements it does not know by returning false. PTZStatus keeps every
 * unmatched element and attribute in its Any and AnyAttr arrays and trims them once reading ends.
 */
using SharpOnvifCommon.Xml;

using XmlIXmlWriter = global::SharpOnvifCommon.Xml.IXmlWriter;

using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
   using System;
   using System.Xml.Serialization;

   [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
   public class PTZSpeed : XmlContract
   {
      /// <summary>
      /// Either field stays null when its element is absent from the input or was never set.
      /// </summary>
      private Vector2D panTiltField;
      private Vector1D zoomField;

      [System.Xml.Serialization.XmlElementAttribute(Order=0)]
      public Vector2D PanTilt {
         get {
            return this.panTiltField;
         }
         set {
            this.panTiltField = value;
         }
      }

      [System.Xml.Serialization.XmlElementAttribute(Order=1)]
      public Vector1D Zoom {
         get {
            return this.zoomField;
         }
         set {
            this.zoomField = value;
         }
      }


      protected override string XmlTypeName { get { return "PTZSpeed"; } }

      protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }


      /// <summary>
      /// Writes PanTilt before Zoom, matching the Order values 0 and 1 on the properties and in the
      /// member table. The type name and namespace passed last are those of the child contract.
      /// </summary>
      protected override void WriteXmlContent(XmlIXmlWriter writer)
      {
         writer.WriteElement("http://www.onvif.org/ver10/schema", "PanTilt", this.panTiltField, "http://www.onvif.org/ver10/schema", "Vector2D");
         writer.WriteElement("http://www.onvif.org/ver10/schema", "Zoom", this.zoomField, "http://www.onvif.org/ver10/schema", "Vector1D");
      }


      /// <summary>
      /// Called once per child element. It returns true only when the element was consumed here, so
      /// the caller can tell a known child from one this type does not handle.
      /// </summary>
      protected override bool ReadXmlElement(IXmlReader reader)
      {
         switch (reader.LocalName)
         {
         case "PanTilt":
         // A PanTilt element in another namespace breaks out of the switch and ends in the false
         // return, the same as an unknown name.
         if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
         {
            // The factory supplies the empty Vector2D that ReadElementObject fills from the
            // element's content.
            this.panTiltField = reader.ReadElementObject(() => new Vector2D());
            return true;
         }
         break;
         case "Zoom":
         if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
         {
            this.zoomField = reader.ReadElementObject(() => new Vector1D());
            return true;
         }
         break;
         }
         // Unknown elements are not stored anywhere in this type, unlike PTZStatus, which keeps
         // them in Any.
         return false;
      }


      /// <summary>
      /// Shared by every PTZSpeed instance and null until the first call to GetXmlMembers.
      /// </summary>
      private static XmlMember[] s_xmlMembers;
      public static global::System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
      {
         // If two threads race here, BuildXmlMembers may run more than once, but EnsureInitialized
         // stores only one array and every caller receives that same one.
         return global::System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
      }

      /// <summary>
      /// The instance view returns the static table, so no per-object copy of the descriptors is
      /// made.
      /// </summary>
      public override global::System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

      /// <summary>
      /// Gives generic code a fresh, empty instance of this exact type without reflection.
      /// </summary>
      public override XmlContract CreateXmlInstance() { return new PTZSpeed(); }

      /// <summary>
      /// One descriptor per property, in the same order and with the same order numbers that
      /// WriteXmlContent uses. The setters cast the boxed value, so a value of any other type
      /// throws InvalidCastException.
      /// </summary>
      private static XmlMember[] BuildXmlMembers()
      {
         return new XmlMember[] {
            new XmlMember(
               "PanTilt",
               global::SharpOnvifCommon.Xml.XmlMemberKind.Element,
               typeof(Vector2D),
               typeof(Vector2D),
               global::SharpOnvifCommon.Xml.XmlValueKind.Contract,
               false,
               "PanTilt",
               "http://www.onvif.org/ver10/schema",
               0, true,
               new Func<XmlContract, object?>(obj => ((PTZSpeed)obj).PanTilt),
               new Action<XmlContract, object?>((obj, value) => { ((PTZSpeed)obj).PanTilt = (Vector2D)value!; }),
               null, null,
               () => new Vector2D(),
               () => new Vector2D()
            ),
            new XmlMember(
               "Zoom",
               global::SharpOnvifCommon.Xml.XmlMemberKind.Element,
               typeof(Vector1D),
               typeof(Vector1D),
               global::SharpOnvifCommon.Xml.XmlValueKind.Contract,
               false,
               "Zoom",
               "http://www.onvif.org/ver10/schema",
               1, true,
               new Func<XmlContract, object?>(obj => ((PTZSpeed)obj).Zoom),
               new Action<XmlContract, object?>((obj, value) => { ((PTZSpeed)obj).Zoom = (Vector1D)value!; }),
               null, null,
               () => new Vector1D(),
               () => new Vector1D()
            )
         };
      }
   }

   [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
   public class PTZStatus : XmlContract
   {
      private PTZVector positionField;

      private PTZMoveStatus moveStatusField;

      private string errorField;

      private System.DateTime utcTimeField;

      private FieldOfView fieldOfViewField;

      /// <summary>
      /// Collects child elements that did not match any named case in ReadXmlElement.
      /// </summary>
      private System.Xml.XmlElement[] anyField;

      /// <summary>
      /// Collects every attribute found on the element, because ReadXmlAttribute accepts all of
      /// them.
      /// </summary>
      private System.Xml.XmlAttribute[] anyAttrField;

      [System.Xml.Serialization.XmlElementAttribute(Order=0)]
      public PTZVector Position {
         get {
            return this.positionField;
         }
         set {
            this.positionField = value;
         }
      }

      [System.Xml.Serialization.XmlElementAttribute(Order=1)]
      public PTZMoveStatus MoveStatus {
         get {
            return this.moveStatusField;
         }
         set {
            this.moveStatusField = value;
         }
      }

      [System.Xml.Serialization.XmlElementAttribute(Order=2)]
      public string Error {
         get {
            return this.errorField;
         }
         set {
            this.errorField = value;
         }
      }

      [System.Xml.Serialization.XmlElementAttribute(Order=3)]
      public System.DateTime UtcTime {
         get {
            return this.utcTimeField;
         }
         set {
            this.utcTimeField = value;
         }
      }

      [System.Xml.Serialization.XmlElementAttribute(Order=4)]
      public FieldOfView FieldOfView {
         get {
            return this.fieldOfViewField;
         }
         set {
            this.fieldOfViewField = value;
         }
      }

      /// <summary>
      /// Order 5 places the extension elements after FieldOfView, and WriteXmlContent writes them
      /// last.
      /// </summary>
      [System.Xml.Serialization.XmlAnyElementAttribute(Order=5)]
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


      protected override string XmlTypeName { get { return "PTZStatus"; } }

      protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }


      /// <summary>
      /// Writes only the collected extension attributes, since this type declares no named
      /// attributes.
      /// </summary>
      protected override void WriteXmlAttributes(XmlIXmlWriter writer)
      {
         writer.WriteAnyAttributes(this.anyAttrField);
      }

      /// <summary>
      /// Writes the elements in Order 0 through 5. Any comes last so that extension content follows
      /// the schema-defined children.
      /// </summary>
      protected override void WriteXmlContent(XmlIXmlWriter writer)
      {
         writer.WriteElement("http://www.onvif.org/ver10/schema", "Position", this.positionField, "http://www.onvif.org/ver10/schema", "PTZVector");
         writer.WriteElement("http://www.onvif.org/ver10/schema", "MoveStatus", this.moveStatusField, "http://www.onvif.org/ver10/schema", "PTZMoveStatus");
         writer.WriteElementString("http://www.onvif.org/ver10/schema", "Error", this.errorField);
         // UtcTime is a value type with no null state, so it is always written. An unset value is
         // written as default(DateTime) after conversion by ToXml.
         writer.WriteElementString("http://www.onvif.org/ver10/schema", "UtcTime", writer.ToXml(this.utcTimeField));
         writer.WriteElement("http://www.onvif.org/ver10/schema", "FieldOfView", this.fieldOfViewField, "http://www.onvif.org/ver10/schema", "FieldOfView");
         writer.WriteAny(this.anyField);
      }

      /// <summary>
      /// Every attribute goes into AnyAttr and true is always returned, so no attribute is left
      /// unhandled for the caller.
      /// </summary>
      protected override bool ReadXmlAttribute(IXmlReader reader)
      {
         // Append receives the array by reference, so it can replace the array while adding the
         // attribute.
         reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
         return true;
      }

      /// <summary>
      /// Unlike PTZSpeed, this always returns true. Elements that match no case, including known
      /// names in the wrong namespace, fall through to the Append at the end.
      /// </summary>
      protected override bool ReadXmlElement(IXmlReader reader)
      {
         switch (reader.LocalName)
         {
         case "Position":
         if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
         {
            this.positionField = reader.ReadElementObject(() => new PTZVector());
            return true;
         }
         break;
         case "MoveStatus":
         if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
         {
            this.moveStatusField = reader.ReadElementObject(() => new PTZMoveStatus());
            return true;
         }
         break;
         case "Error":
         if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
         {
            // The element's text is kept as it is, with no parsing or validation.
            this.errorField = reader.ReadElementText();
            return true;
         }
         break;
         case "UtcTime":
         if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
         {
            // The text is converted by the reader's ToDateTime. Input it cannot convert is handled
            // only inside that call.
            this.utcTimeField = reader.ToDateTime(reader.ReadElementText());
            return true;
         }
         break;
         case "FieldOfView":
         if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
         {
            this.fieldOfViewField = reader.ReadElementObject(() => new FieldOfView());
            return true;
         }
         // A break from any case skips the named assignments and reaches the catch-all below.
         break;
         }
         // This keeps unknown content instead of dropping it, so it can be written back out
         // through WriteAny.
         reader.Append(ref this.anyField, reader.ReadAnyElement());
         return true;
      }

      /// <summary>
      /// Runs after all attributes and children have been read. It trims both collection arrays
      /// once, rather than after each append.
      /// </summary>
      protected override void EndXmlRead(IXmlReader reader)
      {
         reader.Trim(ref this.anyField);
         reader.Trim(ref this.anyAttrField);
      }


      /// <summary>
      /// Built once per type and shared, as in PTZSpeed.
      /// </summary>
      private static XmlMember[] s_xmlMembers;
      public static global::System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
      {
         return global::System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
      }

      public override global::System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

      public override XmlContract CreateXmlInstance() { return new PTZStatus(); }

      /// <summary>
      /// Holds seven descriptors. The five named elements carry the order numbers 0 to 4, the Any
      /// element 5, and the AnyAttr attribute 0. Unboxing a null value in the UtcTime setter
      /// throws, because DateTime cannot hold null. The two array members add a factory that builds
      /// an array of length n, and their element type differs from the member type.
      /// </summary>
      private static XmlMember[] BuildXmlMembers()
      {
         return new XmlMember[] {
            new XmlMember(
               "Position",
               global::SharpOnvifCommon.Xml.XmlMemberKind.Element,
               typeof(PTZVector),
               typeof(PTZVector),
               global::SharpOnvifCommon.Xml.XmlValueKind.Contract,
               false,
               "Position",
               "http://www.onvif.org/ver10/schema",
               0, true,
               new Func<XmlContract, object?>(obj => ((PTZStatus)obj).Position),
               new Action<XmlContract, object?>((obj, value) => { ((PTZStatus)obj).Position = (PTZVector)value!; }),
               null, null,
               () => new PTZVector(),
               () => new PTZVector()
            ),
            new XmlMember(
               "MoveStatus",
               global::SharpOnvifCommon.Xml.XmlMemberKind.Element,
               typeof(PTZMoveStatus),
               typeof(PTZMoveStatus),
               global::SharpOnvifCommon.Xml.XmlValueKind.Contract,
               false,
               "MoveStatus",
               "http://www.onvif.org/ver10/schema",
               1, true,
               new Func<XmlContract, object?>(obj => ((PTZStatus)obj).MoveStatus),
               new Action<XmlContract, object?>((obj, value) => { ((PTZStatus)obj).MoveStatus = (PTZMoveStatus)value!; }),
               null, null,
               () => new PTZMoveStatus(),
               () => new PTZMoveStatus()
            ),
            new XmlMember(
               "Error",
               global::SharpOnvifCommon.Xml.XmlMemberKind.Element,
               typeof(string),
               typeof(string),
               global::SharpOnvifCommon.Xml.XmlValueKind.Primitive,
               false,
               "Error",
               "http://www.onvif.org/ver10/schema",
               2, true,
               new Func<XmlContract, object?>(obj => ((PTZStatus)obj).Error),
               new Action<XmlContract, object?>((obj, value) => { ((PTZStatus)obj).Error = (string)value!; })
            ),
            new XmlMember(
               "UtcTime",
               global::SharpOnvifCommon.Xml.XmlMemberKind.Element,
               typeof(System.DateTime),
               typeof(System.DateTime),
               global::SharpOnvifCommon.Xml.XmlValueKind.Primitive,
               false,
               "UtcTime",
               "http://www.onvif.org/ver10/schema",
               3, false,
               new Func<XmlContract, object?>(obj => ((PTZStatus)obj).UtcTime),
               new Action<XmlContract, object?>((obj, value) => { ((PTZStatus)obj).UtcTime = (System.DateTime)value!; }),
               null, null,
               () => default(System.DateTime),
               () => default(System.DateTime)
            ),
            new XmlMember(
               "FieldOfView",
               global::SharpOnvifCommon.Xml.XmlMemberKind.Element,
               typeof(FieldOfView),
               typeof(FieldOfView),
               global::SharpOnvifCommon.Xml.XmlValueKind.Contract,
               false,
               "FieldOfView",
               "http://www.onvif.org/ver10/schema",
               4, true,
               new Func<XmlContract, object?>(obj => ((PTZStatus)obj).FieldOfView),
               new Action<XmlContract, object?>((obj, value) => { ((PTZStatus)obj).FieldOfView = (FieldOfView)value!; }),
               null, null,
               () => new FieldOfView(),
               () => new FieldOfView()
            ),
            new XmlMember(
               "Any",
               global::SharpOnvifCommon.Xml.XmlMemberKind.AnyElement,
               typeof(System.Xml.XmlElement[]),
               typeof(System.Xml.XmlElement),
               global::SharpOnvifCommon.Xml.XmlValueKind.XmlElement,
               true,
               "",
               null,
               5, false,
               new Func<XmlContract, object?>(obj => ((PTZStatus)obj).Any),
               new Action<XmlContract, object?>((obj, value) => { ((PTZStatus)obj).Any = (System.Xml.XmlElement[])value!; }),
               null, null,
               () => new System.Xml.XmlElement[0],
               null,
               new Func<int, System.Array>((int n) => new System.Xml.XmlElement[n])
            ),
            new XmlMember(
               "AnyAttr",
               global::SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute,
               typeof(System.Xml.XmlAttribute[]),
               typeof(System.Xml.XmlAttribute),
               global::SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute,
               true,
               "",
               null,
               0, true,
               new Func<XmlContract, object?>(obj => ((PTZStatus)obj).AnyAttr),
               new Action<XmlContract, object?>((obj, value) => { ((PTZStatus)obj).AnyAttr = (System.Xml.XmlAttribute[])value!; }),
               null, null,
               () => new System.Xml.XmlAttribute[0],
               null,
               new Func<int, System.Array>((int n) => new System.Xml.XmlAttribute[n])
            )
         };
      }
   }
}

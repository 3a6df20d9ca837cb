/*
 * Defines six WS-BaseNotification fault types in the b-2 namespace, each deriving from
 * BaseFaultType and relying on its XML hooks. Four of them add no members: they change only the
 * type name reported through XmlTypeName, and their member table equals the base table. The two
 * termination-time faults add a required MinimumTime and an optional MaximumTime. These are
 * written after the base content and read before the reader falls back to the base. Each class
 * hides BaseFaultType.GetXmlMembers with its own lazily cached table, built by combining the base
 * table with the class's own additions.
 */
namespace SharpOnvifCommon.Onvif {
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class UnableToCreatePullPointFaultType : BaseFaultType {

        /// <summary>
        /// Only this name and the namespace below differ from BaseFaultType; no content hooks are
        /// overridden, so the serialized content is the base fault's.
        /// </summary>
        protected override string XmlTypeName {
            get {
                return "UnableToCreatePullPointFaultType";
            }
        }
        
        protected override string XmlTypeNamespace {
            get {
                return "http://docs.oasis-open.org/wsn/b-2";
            }
        }

        /// <summary>
        /// This cache is separate from BaseFaultType's because static fields belong to their
        /// declaring class; it is null until first requested.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        /// <summary>
        /// The new modifier hides the base static method, so BaseFaultType.GetXmlMembers still
        /// returns the base table while this method returns the combined table.
        /// </summary>
        public static new System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        /// <summary>
        /// Callers reach this class's table even through a BaseFaultType reference, because this
        /// property is an override while GetXmlMembers is static.
        /// </summary>
        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns an instance of this exact subtype, so metadata-driven creation does not fall
        /// back to BaseFaultType.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
            return new UnableToCreatePullPointFaultType();
        }

        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            // Declares no members of its own, so the combined table holds only what
            // BaseFaultType.GetXmlMembers returns.
            var additional = new SharpOnvifCommon.Xml.XmlMember[0];
            return SharpOnvifCommon.Xml.XmlMember.Combine(BaseFaultType.GetXmlMembers(), additional);
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class UnableToDestroyPullPointFaultType : BaseFaultType {

        /// <summary>
        /// Type name reported for this fault; beyond it and the namespace, the class adds nothing
        /// to BaseFaultType.
        /// </summary>
        protected override string XmlTypeName {
            get {
                return "UnableToDestroyPullPointFaultType";
            }
        }
        
        protected override string XmlTypeNamespace {
            get {
                return "http://docs.oasis-open.org/wsn/b-2";
            }
        }

        /// <summary>
        /// This class's own cache, independent of both the base and the sibling fault types.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        /// <summary>
        /// Built once through LazyInitializer; a racing first call may run BuildXmlMembers twice,
        /// but only one array is kept.
        /// </summary>
        public static new System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns a fresh UnableToDestroyPullPointFaultType with the base fault fields unset.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
            return new UnableToDestroyPullPointFaultType();
        }

        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            // The empty additions mean the combined table equals the base members.
            var additional = new SharpOnvifCommon.Xml.XmlMember[0];
            return SharpOnvifCommon.Xml.XmlMember.Combine(BaseFaultType.GetXmlMembers(), additional);
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class UnableToDestroySubscriptionFaultType : BaseFaultType {

        /// <summary>
        /// Type name reported for this fault; the content handling is inherited unchanged.
        /// </summary>
        protected override string XmlTypeName {
            get {
                return "UnableToDestroySubscriptionFaultType";
            }
        }
        
        protected override string XmlTypeNamespace {
            get {
                return "http://docs.oasis-open.org/wsn/b-2";
            }
        }

        /// <summary>
        /// Cache that is null until first use and held only by this class.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        /// <summary>
        /// Hides the base getter; a call made through the BaseFaultType name returns the base table
        /// instead.
        /// </summary>
        public static new System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns a new UnableToDestroySubscriptionFaultType.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
            return new UnableToDestroySubscriptionFaultType();
        }

        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            // Adds nothing, so Combine receives the base table and an empty array.
            var additional = new SharpOnvifCommon.Xml.XmlMember[0];
            return SharpOnvifCommon.Xml.XmlMember.Combine(BaseFaultType.GetXmlMembers(), additional);
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class UnableToGetMessagesFaultType : BaseFaultType {

        /// <summary>
        /// Type name reported for this fault; no elements are added to the base fault.
        /// </summary>
        protected override string XmlTypeName {
            get {
                return "UnableToGetMessagesFaultType";
            }
        }
        
        protected override string XmlTypeNamespace {
            get {
                return "http://docs.oasis-open.org/wsn/b-2";
            }
        }

        /// <summary>
        /// Cache that is null until first requested through GetXmlMembers.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        /// <summary>
        /// The ?? returns the cached array without entering LazyInitializer after the first build.
        /// </summary>
        public static new System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns a new UnableToGetMessagesFaultType.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
            return new UnableToGetMessagesFaultType();
        }

        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            // The empty additions leave the table identical in content to BaseFaultType's.
            var additional = new SharpOnvifCommon.Xml.XmlMember[0];
            return SharpOnvifCommon.Xml.XmlMember.Combine(BaseFaultType.GetXmlMembers(), additional);
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class UnacceptableInitialTerminationTimeFaultType : BaseFaultType {
        
        /// <summary>
        /// Required lower bound with no presence flag, so it is always written: as
        /// default(DateTime) if it was never assigned.
        /// </summary>
        private System.DateTime minimumTimeField;
        
        /// <summary>
        /// Optional upper bound that is written only when maximumTimeFieldSpecified is set.
        /// </summary>
        private System.DateTime maximumTimeField;
        
        /// <summary>
        /// Presence flag for MaximumTime; ReadXmlElement sets it when the element appears, and
        /// callers set it through MaximumTimeSpecified.
        /// </summary>
        private bool maximumTimeFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public System.DateTime MinimumTime {
            get {
                return this.minimumTimeField;
            }
            set {
                this.minimumTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public System.DateTime MaximumTime {
            get {
                return this.maximumTimeField;
            }
            set {
                this.maximumTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaximumTimeSpecified {
            get {
                return this.maximumTimeFieldSpecified;
            }
            set {
                this.maximumTimeFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Type name reported for this fault; unlike the four types above, this class also
        /// overrides the content hooks.
        /// </summary>
        protected override string XmlTypeName {
            get {
                return "UnacceptableInitialTerminationTimeFaultType";
            }
        }
        
        protected override string XmlTypeNamespace {
            get {
                return "http://docs.oasis-open.org/wsn/b-2";
            }
        }
        
        /// <summary>
        /// base.WriteXmlContent runs first, so the base fault elements come before MinimumTime and
        /// MaximumTime.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            base.WriteXmlContent(writer);
            // Written unconditionally, with the DateTime converted to text by writer.ToXml.
            writer.WriteElementString("http://docs.oasis-open.org/wsn/b-2", "MinimumTime", writer.ToXml(this.minimumTimeField));
            // MaximumTime is skipped unless MaximumTimeSpecified is true, even if MaximumTime was
            // assigned.
            if ((this.maximumTimeFieldSpecified == true)) {
                writer.WriteElementString("http://docs.oasis-open.org/wsn/b-2", "MaximumTime", writer.ToXml(this.maximumTimeField));
            }
        }
        
        /// <summary>
        /// Claims MinimumTime and MaximumTime only in the b-2 namespace. A foreign namespace breaks
        /// out to the base reader, and an element the base also rejects returns false instead of
        /// being stored, unlike Umbrella, which keeps extras in Any.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "MinimumTime":
                    if ((reader.NamespaceUri != "http://docs.oasis-open.org/wsn/b-2")) {
                        break;
                    }
                    // No flag is set because MinimumTime has none; if the element is missing, the
                    // default value stays in place.
                    this.minimumTimeField = reader.ToDateTime(reader.ReadElementText());
return true;
                case "MaximumTime":
                    if ((reader.NamespaceUri != "http://docs.oasis-open.org/wsn/b-2")) {
                        break;
                    }
                    this.maximumTimeField = reader.ToDateTime(reader.ReadElementText());
                    // Marks the value as present so WriteXmlContent writes it back.
                    this.maximumTimeFieldSpecified = true;
return true;
            }
            // Base handling comes after this class's own names, so a b-2 MinimumTime is never
            // offered to the base reader.
            if (base.ReadXmlElement(reader)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Cache for the base members plus the two time members; it is null until first use.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        public static new System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns a new instance with both times at default(DateTime) and MaximumTimeSpecified
        /// false.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
            return new UnacceptableInitialTerminationTimeFaultType();
        }

        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            // Two additions: MinimumTime without Specified accessors, and MaximumTime with
            // delegates wired to MaximumTimeSpecified; both default to default(DateTime).
            var additional = new SharpOnvifCommon.Xml.XmlMember[] {
                new SharpOnvifCommon.Xml.XmlMember(
                    "MinimumTime",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(System.DateTime),
                    typeof(System.DateTime),
                    SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    false,
                    "MinimumTime",
                    "http://docs.oasis-open.org/wsn/b-2",
                    0,
                    false,
                    o => (object)((UnacceptableInitialTerminationTimeFaultType)o).MinimumTime,
                    (o, v) => ((UnacceptableInitialTerminationTimeFaultType)o).MinimumTime = (System.DateTime)v,
                    null,
                    null,
                    () => (object)(default(System.DateTime)),
                    () => (object)(default(System.DateTime)),
                    null,
                    null,
                    null,
                    null),
                new SharpOnvifCommon.Xml.XmlMember(
                    "MaximumTime",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(System.DateTime),
                    typeof(System.DateTime),
                    SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    false,
                    "MaximumTime",
                    "http://docs.oasis-open.org/wsn/b-2",
                    1,
                    true,
                    o => (object)((UnacceptableInitialTerminationTimeFaultType)o).MaximumTime,
                    (o, v) => ((UnacceptableInitialTerminationTimeFaultType)o).MaximumTime = (System.DateTime)v,
                    o => ((UnacceptableInitialTerminationTimeFaultType)o).MaximumTimeSpecified,
                    (o, v) => ((UnacceptableInitialTerminationTimeFaultType)o).MaximumTimeSpecified = v,
                    () => (object)(default(System.DateTime)),
                    () => (object)(default(System.DateTime)),
                    null,
                    null,
                    null,
                    null)
            };
            // Joins BaseFaultType's table, fetched through its own cached getter, with these two
            // entries.
            return SharpOnvifCommon.Xml.XmlMember.Combine(BaseFaultType.GetXmlMembers(), additional);
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class UnacceptableTerminationTimeFaultType : BaseFaultType {
        
        /// <summary>
        /// Required lower bound with no presence flag, so it is always written, even when left at
        /// default(DateTime).
        /// </summary>
        private System.DateTime minimumTimeField;
        
        /// <summary>
        /// Optional upper bound, written only together with maximumTimeFieldSpecified.
        /// </summary>
        private System.DateTime maximumTimeField;
        
        /// <summary>
        /// Set by ReadXmlElement when MaximumTime is parsed, or by callers through
        /// MaximumTimeSpecified.
        /// </summary>
        private bool maximumTimeFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public System.DateTime MinimumTime {
            get {
                return this.minimumTimeField;
            }
            set {
                this.minimumTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public System.DateTime MaximumTime {
            get {
                return this.maximumTimeField;
            }
            set {
                this.maximumTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaximumTimeSpecified {
            get {
                return this.maximumTimeFieldSpecified;
            }
            set {
                this.maximumTimeFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Type name reported for this fault; its members and hooks mirror
        /// UnacceptableInitialTerminationTimeFaultType.
        /// </summary>
        protected override string XmlTypeName {
            get {
                return "UnacceptableTerminationTimeFaultType";
            }
        }
        
        protected override string XmlTypeNamespace {
            get {
                return "http://docs.oasis-open.org/wsn/b-2";
            }
        }
        
        /// <summary>
        /// The base content is written first, then MinimumTime, then MaximumTime if it is flagged.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            base.WriteXmlContent(writer);
            writer.WriteElementString("http://docs.oasis-open.org/wsn/b-2", "MinimumTime", writer.ToXml(this.minimumTimeField));
            // Skips MaximumTime unless the flag is true, regardless of the stored value.
            if ((this.maximumTimeFieldSpecified == true)) {
                writer.WriteElementString("http://docs.oasis-open.org/wsn/b-2", "MaximumTime", writer.ToXml(this.maximumTimeField));
            }
        }
        
        /// <summary>
        /// Handles the two time elements in the b-2 namespace. Everything else goes to
        /// base.ReadXmlElement, and false is returned when the base declines.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "MinimumTime":
                    if ((reader.NamespaceUri != "http://docs.oasis-open.org/wsn/b-2")) {
                        break;
                    }
                    // MinimumTime has no flag to set; an absent element leaves default(DateTime).
                    this.minimumTimeField = reader.ToDateTime(reader.ReadElementText());
return true;
                case "MaximumTime":
                    if ((reader.NamespaceUri != "http://docs.oasis-open.org/wsn/b-2")) {
                        break;
                    }
                    this.maximumTimeField = reader.ToDateTime(reader.ReadElementText());
                    // Flags MaximumTime as present so a round trip writes it again.
                    this.maximumTimeFieldSpecified = true;
return true;
            }
            // Consulted only after this class's names fail to match, so the base never sees a b-2
            // MinimumTime or MaximumTime.
            if (base.ReadXmlElement(reader)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This class's own cache of the base members plus the two time members.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        public static new System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
            // Hides BaseFaultType.GetXmlMembers and builds the combined table lazily, once per
            // class.
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
            // Returns a new UnacceptableTerminationTimeFaultType with both times at
            // default(DateTime).
            return new UnacceptableTerminationTimeFaultType();
        }

        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            // Only the MaximumTime entry carries Specified accessors; the MinimumTime entry leaves
            // them null.
            var additional = new SharpOnvifCommon.Xml.XmlMember[] {
                new SharpOnvifCommon.Xml.XmlMember(
                    "MinimumTime",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(System.DateTime),
                    typeof(System.DateTime),
                    SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    false,
                    "MinimumTime",
                    "http://docs.oasis-open.org/wsn/b-2",
                    0,
                    false,
                    o => (object)((UnacceptableTerminationTimeFaultType)o).MinimumTime,
                    (o, v) => ((UnacceptableTerminationTimeFaultType)o).MinimumTime = (System.DateTime)v,
                    null,
                    null,
                    () => (object)(default(System.DateTime)),
                    () => (object)(default(System.DateTime)),
                    null,
                    null,
                    null,
                    null),
                new SharpOnvifCommon.Xml.XmlMember(
                    "MaximumTime",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(System.DateTime),
                    typeof(System.DateTime),
                    SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    false,
                    "MaximumTime",
                    "http://docs.oasis-open.org/wsn/b-2",
                    1,
                    true,
                    o => (object)((UnacceptableTerminationTimeFaultType)o).MaximumTime,
                    (o, v) => ((UnacceptableTerminationTimeFaultType)o).MaximumTime = (System.DateTime)v,
                    o => ((UnacceptableTerminationTimeFaultType)o).MaximumTimeSpecified,
                    (o, v) => ((UnacceptableTerminationTimeFaultType)o).MaximumTimeSpecified = v,
                    () => (object)(default(System.DateTime)),
                    () => (object)(default(System.DateTime)),
                    null,
                    null,
                    null,
                    null)
            };
            // Combines the base table with the two time entries to form this class's full member
            // list.
            return SharpOnvifCommon.Xml.XmlMember.Combine(BaseFaultType.GetXmlMembers(), additional);
        }
    }
}

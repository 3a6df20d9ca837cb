/*
 * Converts a set of enum types to and from the exact text their XML form uses, and lists each
 * type's members together with that text. Every enum has up to three members that follow the same
 * shape: a ToXml switch, a Parse switch and a ValuesOf list. Each ValuesOf method builds its list
 * once, on first call, and caches it in a static field that later calls read directly. The three
 * pieces must name the same members with the same text, so adding or renaming a member means
 * editing all of them together.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary> 
    ///  Provides string conversion of ONVIF enum types defined inline within the Schema 
    /// </summary>
    public static partial class EnumXml
    {
        /// <summary>
        /// Returns every NoseEnd member paired with its XML text, in a fixed order, built on the
        /// first call and shared by all later calls. The second constructor argument repeats the
        /// member name and the third is the text written to XML; here the two are identical.
        /// </summary>
        public static IReadOnlyList<Xml.XmlEnumValue> ValuesOfNoseEnd()
        {
            // The null-coalescing assignment returns the cached list without any synchronization
            // once the field is set. LazyInitializer.EnsureInitialized handles the first call: if
            // two threads race, each may run the factory, but only one list is stored in the
            // field, and both callers receive that stored list. The same pattern is repeated in
            // every ValuesOf method below.
            return s_valuesOfNoseEnd ??= LazyInitializer.EnsureInitialized(ref s_valuesOfNoseEnd, () =>
            {
                // Collection expression targeting IReadOnlyList, so callers get a read-only view;
                // the trailing comma before the closing bracket is legal and adds no element.
                return [
                    new Xml.XmlEnumValue(NoseEnd.Snub, "Snub",
                        @"Snub"),
                    new Xml.XmlEnumValue(NoseEnd.Turnedup, "Turnedup",
                        @"Turnedup"),
                    new Xml.XmlEnumValue(NoseEnd.Flat, "Flat",
                        @"Flat"),
                    new Xml.XmlEnumValue(NoseEnd.Hooked, "Hooked",
                        @"Hooked"),
                    new Xml.XmlEnumValue(NoseEnd.Other, "Other",
                        @"Other"),

                ];
            });
        }

        /// <summary>
        /// Maps a NoseLength to its XML text by exact member match; any other value, such as an
        /// integer cast to the enum outside its named members, produces null instead of throwing,
        /// so callers writing XML must handle a null result.
        /// </summary>
        public static string ToXml(NoseLength value)
        {
            switch (value)
            {
                case NoseLength.Short: return @"Short";
                case NoseLength.Long: return @"Long";
                // Reached only by values that are not named members, because both named members
                // return above.
                default: return null;
            }
        }

        /// <summary>
        /// Turns XML text back into a NoseLength using exact, case-sensitive string comparison.
        /// Null, empty or unmatched text does not throw: it falls to the default branch. For
        /// example, "Long" returns Long, but "long" or "LONG" returns Short.
        /// </summary>
        public static NoseLength ParseNoseLength(string text)
        {
            switch (text)
            {
                case @"Short": return NoseLength.Short;
                case @"Long": return NoseLength.Long;
                // The fallback is the first member, which is also the first entry in
                // ValuesOfNoseLength; a caller cannot tell an explicit "Short" from bad input by
                // the result alone.
                default: return NoseLength.Short;
            }
        }

        /// <summary>
        /// Two-entry list for NoseLength, in the same order as the switch cases above, cached in
        /// its own static field using the same lazy pattern.
        /// </summary>
        public static IReadOnlyList<Xml.XmlEnumValue> ValuesOfNoseLength()
        {
            return s_valuesOfNoseLength ??= LazyInitializer.EnsureInitialized(ref s_valuesOfNoseLength, () =>
            {
                return [
                    new Xml.XmlEnumValue(NoseLength.Short, "Short",
                        @"Short"),
                    new Xml.XmlEnumValue(NoseLength.Long, "Long",
                        @"Long"),

                ];
            });
        }

        /// <summary>
        /// Returns "Narrow" or "Broad" for the two named NoseWing members and null for any other
        /// numeric value.
        /// </summary>
        public static string ToXml(NoseWing value)
        {
            switch (value)
            {
                case NoseWing.Narrow: return @"Narrow";
                case NoseWing.Broad: return @"Broad";
                default: return null;
            }
        }

        /// <summary>
        /// Exact-match parse; anything other than the two literal strings, including null, yields
        /// Narrow, so "broad" in lower case becomes Narrow.
        /// </summary>
        public static NoseWing ParseNoseWing(string text)
        {
            switch (text)
            {
                case @"Narrow": return NoseWing.Narrow;
                case @"Broad": return NoseWing.Broad;
                default: return NoseWing.Narrow;
            }
        }

        /// <summary>
        /// Lists the two NoseWing members with their XML text, built once and reused; index 0 is
        /// the same member the parser falls back to.
        /// </summary>
        public static IReadOnlyList<Xml.XmlEnumValue> ValuesOfNoseWing()
        {
            return s_valuesOfNoseWing ??= LazyInitializer.EnsureInitialized(ref s_valuesOfNoseWing, () =>
            {
                return [
                    new Xml.XmlEnumValue(NoseWing.Narrow, "Narrow",
                        @"Narrow"),
                    new Xml.XmlEnumValue(NoseWing.Broad, "Broad",
                        @"Broad"),

                ];
            });
        }

        /// <summary>
        /// Writes OSDType as one of three strings; an unnamed numeric value gives null rather than
        /// an exception.
        /// </summary>
        public static string ToXml(OSDType value)
        {
            switch (value)
            {
                case OSDType.Text: return @"Text";
                case OSDType.Image: return @"Image";
                case OSDType.Extended: return @"Extended";
                default: return null;
            }
        }

        /// <summary>
        /// Parses OSDType text with ordinal, case-sensitive matching. Unrecognized text maps to
        /// Text, not to Extended, so a value the switch does not know is reported as the plain text
        /// kind.
        /// </summary>
        public static OSDType ParseOSDType(string text)
        {
            switch (text)
            {
                case @"Text": return OSDType.Text;
                case @"Image": return OSDType.Image;
                case @"Extended": return OSDType.Extended;
                // Fallback: null or unmatched input, for example "Video", returns Text.
                default: return OSDType.Text;
            }
        }

        /// <summary>
        /// Three OSDType entries in the order Text, Image, Extended, matching the case order in the
        /// two switches above.
        /// </summary>
        public static IReadOnlyList<Xml.XmlEnumValue> ValuesOfOSDType()
        {
            return s_valuesOfOSDType ??= LazyInitializer.EnsureInitialized(ref s_valuesOfOSDType, () =>
            {
                return [
                    new Xml.XmlEnumValue(OSDType.Text, "Text",
                        @"Text"),
                    new Xml.XmlEnumValue(OSDType.Image, "Image",
                        @"Image"),
                    new Xml.XmlEnumValue(OSDType.Extended, "Extended",
                        @"Extended"),

                ];
            });
        }

        /// <summary>
        /// Maps each of the ten ObjectType members to its own name as XML text; the lookup is a
        /// direct switch, so cost does not depend on where the member sits in the list, and unnamed
        /// values return null.
        /// </summary>
        public static string ToXml(ObjectType value)
        {
            switch (value)
            {
                case ObjectType.Animal: return @"Animal";
                case ObjectType.HumanFace: return @"HumanFace";
                case ObjectType.Human: return @"Human";
                case ObjectType.Bicycle: return @"Bicycle";
                case ObjectType.Vehicle: return @"Vehicle";
                case ObjectType.LicensePlate: return @"LicensePlate";
                case ObjectType.Bike: return @"Bike";
                case ObjectType.Barcode: return @"Barcode";
                case ObjectType.Fire: return @"Fire";
                case ObjectType.Smoke: return @"Smoke";
                default: return null;
            }
        }

        /// <summary>
        /// Reverse of ToXml for ObjectType. Matching is exact, so "Human" and "HumanFace" are
        /// distinct cases and neither is a prefix match of the other; "human" in lower case matches
        /// nothing and returns Animal.
        /// </summary>
        public static ObjectType ParseObjectType(string text)
        {
            switch (text)
            {
                case @"Animal": return ObjectType.Animal;
                case @"HumanFace": return ObjectType.HumanFace;
                case @"Human": return ObjectType.Human;
                case @"Bicycle": return ObjectType.Bicycle;
                case @"Vehicle": return ObjectType.Vehicle;
                case @"LicensePlate": return ObjectType.LicensePlate;
                case @"Bike": return ObjectType.Bike;
                case @"Barcode": return ObjectType.Barcode;
                case @"Fire": return ObjectType.Fire;
                case @"Smoke": return ObjectType.Smoke;
                // Null and any unmatched string return Animal, the first member, so an
                // unrecognized object class in input is silently read as Animal.
                default: return ObjectType.Animal;
            }
        }

        /// <summary>
        /// Ten ObjectType entries, in the same order as the switches; a new member has to be added
        /// here as well as in both switches, or Parse and ToXml would handle it while this list
        /// omits it.
        /// </summary>
        public static IReadOnlyList<Xml.XmlEnumValue> ValuesOfObjectType()
        {
            return s_valuesOfObjectType ??= LazyInitializer.EnsureInitialized(ref s_valuesOfObjectType, () =>
            {
                return [
                    new Xml.XmlEnumValue(ObjectType.Animal, "Animal",
                        @"Animal"),
                    new Xml.XmlEnumValue(ObjectType.HumanFace, "HumanFace",
                        @"HumanFace"),
                    new Xml.XmlEnumValue(ObjectType.Human, "Human",
                        @"Human"),
                    new Xml.XmlEnumValue(ObjectType.Bicycle, "Bicycle",
                        @"Bicycle"),
                    new Xml.XmlEnumValue(ObjectType.Vehicle, "Vehicle",
                        @"Vehicle"),
                    new Xml.XmlEnumValue(ObjectType.LicensePlate, "LicensePlate",
                        @"LicensePlate"),
                    new Xml.XmlEnumValue(ObjectType.Bike, "Bike",
                        @"Bike"),
                    new Xml.XmlEnumValue(ObjectType.Barcode, "Barcode",
                        @"Barcode"),
                    new Xml.XmlEnumValue(ObjectType.Fire, "Fire",
                        @"Fire"),
                    new Xml.XmlEnumValue(ObjectType.Smoke, "Smoke",
                        @"Smoke"),

                ];
            });
        }

        /// <summary>
        /// Serializes PTZPresetTourDirection to "Forward", "Backward" or "Extended"; any other
        /// numeric value gives null.
        /// </summary>
        public static string ToXml(PTZPresetTourDirection value)
        {
            switch (value)
            {
                case PTZPresetTourDirection.Forward: return @"Forward";
                case PTZPresetTourDirection.Backward: return @"Backward";
                case PTZPresetTourDirection.Extended: return @"Extended";
                default: return null;
            }
        }

        /// <summary>
        /// Exact-match parse. Unknown directions default to Forward, so for example "Reverse"
        /// becomes Forward rather than Extended.
        /// </summary>
        public static PTZPresetTourDirection ParsePTZPresetTourDirection(string text)
        {
            switch (text)
            {
                case @"Forward": return PTZPresetTourDirection.Forward;
                case @"Backward": return PTZPresetTourDirection.Backward;
                case @"Extended": return PTZPresetTourDirection.Extended;
                default: return PTZPresetTourDirection.Forward;
            }
        }

        /// <summary>
        /// Three direction entries, built once per process and shared; each entry's XML text equals
        /// what ToXml returns for that member.
        /// </summary>
        public static IReadOnlyList<Xml.XmlEnumValue> ValuesOfPTZPresetTourDirection()
        {
            return s_valuesOfPTZPresetTourDirection ??= LazyInitializer.EnsureInitialized(ref s_valuesOfPTZPresetTourDirection, () =>
            {
                return [
                    new Xml.XmlEnumValue(PTZPresetTourDirection.Forward, "Forward",
                        @"Forward"),
                    new Xml.XmlEnumValue(PTZPresetTourDirection.Backward, "Backward",
                        @"Backward"),
                    new Xml.XmlEnumValue(PTZPresetTourDirection.Extended, "Extended",
                        @"Extended"),

                ];
            });
        }

        /// <summary>
        /// Serializes the four PTZPresetTourOperation members by name; null for anything else.
        /// </summary>
        public static string ToXml(PTZPresetTourOperation value)
        {
            switch (value)
            {
                case PTZPresetTourOperation.Start: return @"Start";
                case PTZPresetTourOperation.Stop: return @"Stop";
                case PTZPresetTourOperation.Pause: return @"Pause";
                case PTZPresetTourOperation.Extended: return @"Extended";
                default: return null;
            }
        }

        /// <summary>
        /// Case-sensitive parse; null or unmatched text such as "Resume" yields Start. Code that
        /// acts on the parsed operation should keep in mind that bad input becomes Start rather
        /// than being rejected.
        /// </summary>
        public static PTZPresetTourOperation ParsePTZPresetTourOperation(string text)
        {
            switch (text)
            {
                case @"Start": return PTZPresetTourOperation.Start;
                case @"Stop": return PTZPresetTourOperation.Stop;
                case @"Pause": return PTZPresetTourOperation.Pause;
                case @"Extended": return PTZPresetTourOperation.Extended;
                default: return PTZPresetTourOperation.Start;
            }
        }

        /// <summary>
        /// Four operation entries in the order Start, Stop, Pause, Extended, cached lazily like the
        /// others.
        /// </summary>
        public static IReadOnlyList<Xml.XmlEnumValue> ValuesOfPTZPresetTourOperation()
        {
            return s_valuesOfPTZPresetTourOperation ??= LazyInitializer.EnsureInitialized(ref s_valuesOfPTZPresetTourOperation, () =>
            {
                return [
                    new Xml.XmlEnumValue(PTZPresetTourOperation.Start, "Start",
                        @"Start"),
                    new Xml.XmlEnumValue(PTZPresetTourOperation.Stop, "Stop",
                        @"Stop"),
                    new Xml.XmlEnumValue(PTZPresetTourOperation.Pause, "Pause",
                        @"Pause"),
                    new Xml.XmlEnumValue(PTZPresetTourOperation.Extended, "Extended",
                        @"Extended"),

                ];
            });
        }

        /// <summary>
        /// Returns the XML text of a PTZPresetTourState; unnamed numeric values map to null.
        /// </summary>
        public static string ToXml(PTZPresetTourState value)
        {
            switch (value)
            {
                case PTZPresetTourState.Idle: return @"Idle";
                case PTZPresetTourState.Touring: return @"Touring";
                case PTZPresetTourState.Paused: return @"Paused";
                case PTZPresetTourState.Extended: return @"Extended";
                default: return null;
            }
        }

        /// <summary>
        /// Parses tour state text with exact matching; anything unmatched, including null, maps to
        /// Idle, the first member, and not to Extended.
        /// </summary>
        public static PTZPresetTourState ParsePTZPresetTourState(string text)
        {
            switch (text)
            {
                case @"Idle": return PTZPresetTourState.Idle;
                case @"Touring": return PTZPresetTourState.Touring;
                case @"Paused": return PTZPresetTourState.Paused;
                case @"Extended": return PTZPresetTourState.Extended;
                default: return PTZPresetTourState.Idle;
            }
        }

        /// <summary>
        /// Four tour state entries, in the same order as the switch cases, built on first use.
        /// </summary>
        public static IReadOnlyList<Xml.XmlEnumValue> ValuesOfPTZPresetTourState()
        {
            return s_valuesOfPTZPresetTourState ??= LazyInitializer.EnsureInitialized(ref s_valuesOfPTZPresetTourState, () =>
            {
                return [
                    new Xml.XmlEnumValue(PTZPresetTourState.Idle, "Idle",
                        @"Idle"),
                    new Xml.XmlEnumValue(PTZPresetTourState.Touring, "Touring",
                        @"Touring"),
                    new Xml.XmlEnumValue(PTZPresetTourState.Paused, "Paused",
                        @"Paused"),
                    new Xml.XmlEnumValue(PTZPresetTourState.Extended, "Extended",
                        @"Extended"),

                ];
            });
        }

        /// <summary>
        /// Serializes PlateType to one of four strings; other numeric values produce null.
        /// </summary>
        public static string ToXml(PlateType value)
        {
            switch (value)
            {
                case PlateType.Normal: return @"Normal";
                case PlateType.Police: return @"Police";
                case PlateType.Diplomat: return @"Diplomat";
                case PlateType.Temporary: return @"Temporary";
                default: return null;
            }
        }

        /// <summary>
        /// Exact-match parse of plate type text; "police" in lower case or an unlisted type returns
        /// Normal.
        /// </summary>
        public static PlateType ParsePlateType(string text)
        {
            switch (text)
            {
                case @"Normal": return PlateType.Normal;
                case @"Police": return PlateType.Police;
                case @"Diplomat": return PlateType.Diplomat;
                case @"Temporary": return PlateType.Temporary;
                default: return PlateType.Normal;
            }
        }

        /// <summary>
        /// Four PlateType entries; the first, Normal, is the value the parser returns for unmatched
        /// input.
        /// </summary>
        public static IReadOnlyList<Xml.XmlEnumValue> ValuesOfPlateType()
        {
            return s_valuesOfPlateType ??= LazyInitializer.EnsureInitialized(ref s_valuesOfPlateType, () =>
            {
                return [
                    new Xml.XmlEnumValue(PlateType.Normal, "Normal",
                        @"Normal"),
                    new Xml.XmlEnumValue(PlateType.Police, "Police",
                        @"Police"),
                    new Xml.XmlEnumValue(PlateType.Diplomat, "Diplomat",
                        @"Diplomat"),
                    new Xml.XmlEnumValue(PlateType.Temporary, "Temporary",
                        @"Temporary"),

                ];
            });
        }

        /// <summary>
        /// Serializes PropertyOperation as "Initialized", "Deleted" or "Changed"; other numeric
        /// values give null.
        /// </summary>
        public static string ToXml(PropertyOperation value)
        {
            switch (value)
            {
                case PropertyOperation.Initialized: return @"Initialized";
                case PropertyOperation.Deleted: return @"Deleted";
                case PropertyOperation.Changed: return @"Changed";
                default: return null;
            }
        }

        /// <summary>
        /// Parses PropertyOperation with case-sensitive matching. An empty or misspelled operation,
        /// for example "Change", is read as Initialized, not Changed.
        /// </summary>
        public static PropertyOperation ParsePropertyOperation(string text)
        {
            switch (text)
            {
                case @"Initialized": return PropertyOperation.Initialized;
                case @"Deleted": return PropertyOperation.Deleted;
                case @"Changed": return PropertyOperation.Changed;
                default: return PropertyOperation.Initialized;
            }
        }

        /// <summary>
        /// Three PropertyOperation entries, created once and shared by every caller.
        /// </summary>
        public static IReadOnlyList<Xml.XmlEnumValue> ValuesOfPropertyOperation()
        {
            return s_valuesOfPropertyOperation ??= LazyInitializer.EnsureInitialized(ref s_valuesOfPropertyOperation, () =>
            {
                return [
                    new Xml.XmlEnumValue(PropertyOperation.Initialized, "Initialized",
                        @"Initialized"),
                    new Xml.XmlEnumValue(PropertyOperation.Deleted, "Deleted",
                        @"Deleted"),
                    new Xml.XmlEnumValue(PropertyOperation.Changed, "Changed",
                        @"Changed"),

                ];
            });
        }

        /// <summary>
        /// Maps the four ReceiverMode members, Unknown included, to their names; only values
        /// outside the named members return null.
        /// </summary>
        public static string ToXml(ReceiverMode value)
        {
            switch (value)
            {
                case ReceiverMode.AutoConnect: return @"AutoConnect";
                case ReceiverMode.AlwaysConnect: return @"AlwaysConnect";
                case ReceiverMode.NeverConnect: return @"NeverConnect";
                case ReceiverMode.Unknown: return @"Unknown";
                default: return null;
            }
        }

        /// <summary>
        /// Parses ReceiverMode text. Although the enum has an Unknown member, unmatched input does
        /// not map to it: only the literal "Unknown" does.
        /// </summary>
        public static ReceiverMode ParseReceiverMode(string text)
        {
            switch (text)
            {
                case @"AutoConnect": return ReceiverMode.AutoConnect;
                case @"AlwaysConnect": return ReceiverMode.AlwaysConnect;
                case @"NeverConnect": return ReceiverMode.NeverConnect;
                case @"Unknown": return ReceiverMode.Unknown;
                // Null or unrecognized text returns AutoConnect; for example "Auto" gives
                // AutoConnect, and so does "NeverConnected".
                default: return ReceiverMode.AutoConnect;
            }
        }

        /// <summary>
        /// Four receiver mode entries in the same order as the switches, lazily built and cached.
        /// </summary>
        public static IReadOnlyList<Xml.XmlEnumValue> ValuesOfReceiverMode()
        {
            return s_valuesOfReceiverMode ??= LazyInitializer.EnsureInitialized(ref s_valuesOfReceiverMode, () =>
            {
                return [
                    new Xml.XmlEnumValue(ReceiverMode.AutoConnect, "AutoConnect",
                        @"AutoConnect"),
                    new Xml.XmlEnumValue(ReceiverMode.AlwaysConnect, "AlwaysConnect",
                        @"AlwaysConnect"),
                    new Xml.XmlEnumValue(ReceiverMode.NeverConnect, "NeverConnect",
                        @"NeverConnect"),
                    new Xml.XmlEnumValue(ReceiverMode.Unknown, "Unknown",
                        @"Unknown"),

                ];
            });
        }

        /// <summary>
        /// Serializes ReceiverState by member name, including Unknown; null is returned only for
        /// unnamed numeric values.
        /// </summary>
        public static string ToXml(ReceiverState value)
        {
            switch (value)
            {
                case ReceiverState.NotConnected: return @"NotConnected";
                case ReceiverState.Connecting: return @"Connecting";
                case ReceiverState.Connected: return @"Connected";
                case ReceiverState.Unknown: return @"Unknown";
                default: return null;
            }
        }

        /// <summary>
        /// Exact-match parse of receiver state text. The literal "Unknown" returns Unknown, while
        /// any other unmatched string falls through to the default below.
        /// </summary>
        public static ReceiverState ParseReceiverState(string text)
        {
            switch (text)
            {
                case @"NotConnected": return ReceiverState.NotConnected;
                case @"Connecting": return ReceiverState.Connecting;
                case @"Connected": return ReceiverState.Connected;
                case @"Unknown": return ReceiverState.Unknown;
                // Fallback is NotConnected, so "connected" in lower case reads as NotConnected,
                // the opposite of what the text says.
                default: return ReceiverState.NotConnected;
            }
        }

        /// <summary>
        /// Four receiver state entries, built once; index 0 matches the parser's fallback.
        /// </summary>
        public static IReadOnlyList<Xml.XmlEnumValue> ValuesOfReceiverState()
        {
            return s_valuesOfReceiverState ??= LazyInitializer.EnsureInitialized(ref s_valuesOfReceiverState, () =>
            {
                return [
                    new Xml.XmlEnumValue(ReceiverState.NotConnected, "NotConnected",
                        @"NotConnected"),
                    new Xml.XmlEnumValue(ReceiverState.Connecting, "Connecting",
                        @"Connecting"),
                    new Xml.XmlEnumValue(ReceiverState.Connected, "Connected",
                        @"Connected"),
                    new Xml.XmlEnumValue(ReceiverState.Unknown, "Unknown",
                        @"Unknown"),

                ];
            });
        }

        /// <summary>
        /// Unlike the other enums here, the XML text is not the member name: each member drops the
        /// colon that its prefixed XML text carries, so ptCard is written as "pt:Card".
        /// </summary>
        public static string ToXml(RecognitionType value)
        {
            switch (value)
            {
                // The "pt:" prefix is emitted as plain text in the returned string; this method
                // does not resolve or declare any namespace for it.
                case RecognitionType.ptCard: return @"pt:Card";
                case RecognitionType.ptPIN: return @"pt:PIN";
                case RecognitionType.ptFingerprint: return @"pt:Fingerprint";
                case RecognitionType.ptFace: return @"pt:Face";
                case RecognitionType.ptIris: return @"pt:Iris";
                case RecognitionType.ptVein: return @"pt:Vein";
                case RecognitionType.ptPalm: return @"pt:Palm";
                case RecognitionType.ptRetina: return @"pt:Retina";
                case RecognitionType.ptLicensePlate: return @"pt:LicensePlate";
                case RecognitionType.ptREX: return @"pt:REX";
                default: return null;
            }
        }

        /// <summary>
        /// Matches the full prefixed string exactly. "pt:Face" returns ptFace, but "Face" without
        /// the prefix, "ptFace" in the member's spelling, or the same name with another prefix all
        /// fall to the default.
        /// </summary>
        public static RecognitionType ParseRecognitionType(string text)
        {
            switch (text)
            {
                case @"pt:Card": return RecognitionType.ptCard;
                case @"pt:PIN": return RecognitionType.ptPIN;
                case @"pt:Fingerprint": return RecognitionType.ptFingerprint;
                case @"pt:Face": return RecognitionType.ptFace;
                case @"pt:Iris": return RecognitionType.ptIris;
                case @"pt:Vein": return RecognitionType.ptVein;
                case @"pt:Palm": return RecognitionType.ptPalm;
                case @"pt:Retina": return RecognitionType.ptRetina;
                case @"pt:LicensePlate": return RecognitionType.ptLicensePlate;
                case @"pt:REX": return RecognitionType.ptREX;
                // Null and unmatched input return ptCard, the first member.
                default: return RecognitionType.ptCard;
            }
        }

        /// <summary>
        /// Ten RecognitionType entries. Here the second argument, the member name, differs from the
        /// third, the XML text: for example "ptFingerprint" versus "pt:Fingerprint". Code looking
        /// entries up must compare against the third value to match XML.
        /// </summary>
        public static IReadOnlyList<Xml.XmlEnumValue> ValuesOfRecognitionType()
        {
            return s_valuesOfRecognitionType ??= LazyInitializer.EnsureInitialized(ref s_valuesOfRecognitionType, () =>
            {
                return [
                    new Xml.XmlEnumValue(RecognitionType.ptCard, "ptCard",
                        @"pt:Card"),
                    new Xml.XmlEnumValue(RecognitionType.ptPIN, "ptPIN",
                        @"pt:PIN"),
                    new Xml.XmlEnumValue(RecognitionType.ptFingerprint, "ptFingerprint",
                        @"pt:Fingerprint"),
                    new Xml.XmlEnumValue(RecognitionType.ptFace, "ptFace",
                        @"pt:Face"),
                    new Xml.XmlEnumValue(RecognitionType.ptIris, "ptIris",
                        @"pt:Iris"),
                    new Xml.XmlEnumValue(RecognitionType.ptVein, "ptVein",
                        @"pt:Vein"),
                    new Xml.XmlEnumValue(RecognitionType.ptPalm, "ptPalm",
                        @"pt:Palm"),
                    new Xml.XmlEnumValue(RecognitionType.ptRetina, "ptRetina",
                        @"pt:Retina"),
                    new Xml.XmlEnumValue(RecognitionType.ptLicensePlate, "ptLicensePlate",
                        @"pt:LicensePlate"),
                    new Xml.XmlEnumValue(RecognitionType.ptREX, "ptREX",
                        @"pt:REX"),

                ];
            });
        }

        /// <summary>
        /// Serializes the six RecordingStatus members by name, Unknown included; other numeric
        /// values give null.
        /// </summary>
        public static string ToXml(RecordingStatus value)
        {
            switch (value)
            {
                case RecordingStatus.Initiated: return @"Initiated";
                case RecordingStatus.Recording: return @"Recording";
                case RecordingStatus.Stopped: return @"Stopped";
                case RecordingStatus.Removing: return @"Removing";
                case RecordingStatus.Removed: return @"Removed";
                case RecordingStatus.Unknown: return @"Unknown";
                default: return null;
            }
        }

        /// <summary>
        /// Case-sensitive parse of recording status. Only the literal "Unknown" produces Unknown;
        /// any other unmatched text is treated as below.
        /// </summary>
        public static RecordingStatus ParseRecordingStatus(string text)
        {
            switch (text)
            {
                case @"Initiated": return RecordingStatus.Initiated;
                case @"Recording": return RecordingStatus.Recording;
                case @"Stopped": return RecordingStatus.Stopped;
                case @"Removing": return RecordingStatus.Removing;
                case @"Removed": return RecordingStatus.Removed;
                case @"Unknown": return RecordingStatus.Unknown;
                // Fallback is Initiated, so null or a value such as "Paused" is read as a
                // recording that has just been initiated.
                default: return RecordingStatus.Initiated;
            }
        }

        /// <summary>
        /// Six recording status entries, in the same order as both switches, built lazily and
        /// cached in their own field.
        /// </summary>
        public static IReadOnlyList<Xml.XmlEnumValue> ValuesOfRecordingStatus()
        {
            return s_valuesOfRecordingStatus ??= LazyInitializer.EnsureInitialized(ref s_valuesOfRecordingStatus, () =>
            {
                return [
                    new Xml.XmlEnumValue(RecordingStatus.Initiated, "Initiated",
                        @"Initiated"),
                    new Xml.XmlEnumValue(RecordingStatus.Recording, "Recording",
                        @"Recording"),
                    new Xml.XmlEnumValue(RecordingStatus.Stopped, "Stopped",
                        @"Stopped"),
                    new Xml.XmlEnumValue(RecordingStatus.Removing, "Removing",
                        @"Removing"),
                    new Xml.XmlEnumValue(RecordingStatus.Removed, "Removed",
                        @"Removed"),
                    new Xml.XmlEnumValue(RecordingStatus.Unknown, "Unknown",
                        @"Unknown"),

                ];
            });
        }

        /// <summary>
        /// RelationshipType has a single named member, whose XML text is a full URI; any other
        /// numeric value returns null.
        /// </summary>
        public static string ToXml(RelationshipType value)
        {
            switch (value)
            {
                case RelationshipType.httpwwww3org200508addressingreply: return @"http://www.w3.org/2005/08/addressing/reply";
                default: return null;
            }
        }

        /// <summary>
        /// Both the matching case and the default return the same member, so every input, including
        /// null or an arbitrary URI, parses to it; the result carries no information about the
        /// input text.
        /// </summary>
        public static RelationshipType ParseRelationshipType(string text)
        {
            switch (text)
            {
                case @"http://www.w3.org/2005/08/addressing/reply": return RelationshipType.httpwwww3org200508addressingreply;
                default: return RelationshipType.httpwwww3org200508addressingreply;
            }
        }

        /// <summary>
        /// One-entry list whose member name is the URI with its punctuation removed, while the XML
        /// text keeps the URI as written.
        /// </summary>
        public static IReadOnlyList<Xml.XmlEnumValue> ValuesOfRelationshipType()
        {
            return s_valuesOfRelationshipType ??= LazyInitializer.EnsureInitialized(ref s_valuesOfRelationshipType, () =>
            {
                return [
                    new Xml.XmlEnumValue(RelationshipType.httpwwww3org200508addressingreply, "httpwwww3org200508addressingreply",
                        @"http://www.w3.org/2005/08/addressing/reply"),

                ];
            });
        }

        /// <summary>
        /// RelayIdleState uses lower-case names, and ToXml writes them unchanged as "closed" or
        /// "open"; unnamed values give null.
        /// </summary>
        public static string ToXml(RelayIdleState value)
        {
            switch (value)
            {
                case RelayIdleState.closed: return @"closed";
                case RelayIdleState.open: return @"open";
                default: return null;
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so "Open" with a capital O does not match "open"
        /// and is read as closed.
        /// </summary>
        public static RelayIdleState ParseRelayIdleState(string text)
        {
            switch (text)
            {
                case @"closed": return RelayIdleState.closed;
                case @"open": return RelayIdleState.open;
                // Null or unmatched text returns closed, the first member.
                default: return RelayIdleState.closed;
            }
        }

        /// <summary>
        /// Two idle state entries, in the same order as the switches, with the lower-case spelling
        /// kept in both the name and the XML text.
        /// </summary>
        public static IReadOnlyList<Xml.XmlEnumValue> ValuesOfRelayIdleState()
        {
            return s_valuesOfRelayIdleState ??= LazyInitializer.EnsureInitialized(ref s_valuesOfRelayIdleState, () =>
            {
                return [
                    new Xml.XmlEnumValue(RelayIdleState.closed, "closed",
                        @"closed"),
                    new Xml.XmlEnumValue(RelayIdleState.open, "open",
                        @"open"),

                ];
            });
        }

        /// <summary>
        /// Writes RelayLogicalState as lower-case "active" or "inactive"; null for anything else.
        /// </summary>
        public static string ToXml(RelayLogicalState value)
        {
            switch (value)
            {
                case RelayLogicalState.active: return @"active";
                case RelayLogicalState.inactive: return @"inactive";
                default: return null;
            }
        }

        /// <summary>
        /// Exact parse of logical state. Unmatched text, including "Inactive" with a capital I,
        /// returns active, the opposite of what that text says.
        /// </summary>
        public static RelayLogicalState ParseRelayLogicalState(string text)
        {
            switch (text)
            {
                case @"active": return RelayLogicalState.active;
                case @"inactive": return RelayLogicalState.inactive;
                default: return RelayLogicalState.active;
            }
        }

        /// <summary>
        /// Two logical state entries built once and shared; index 0, active, is the parser
        /// fallback.
        /// </summary>
        public static IReadOnlyList<Xml.XmlEnumValue> ValuesOfRelayLogicalState()
        {
            return s_valuesOfRelayLogicalState ??= LazyInitializer.EnsureInitialized(ref s_valuesOfRelayLogicalState, () =>
            {
                return [
                    new Xml.XmlEnumValue(RelayLogicalState.active, "active",
                        @"active"),
                    new Xml.XmlEnumValue(RelayLogicalState.inactive, "inactive",
                        @"inactive"),

                ];
            });
        }

        /// <summary>
        /// Serializes RelayMode as "Monostable" or "Bistable"; any unnamed numeric value gives
        /// null.
        /// </summary>
        public static string ToXml(RelayMode value)
        {
            switch (value)
            {
                case RelayMode.Monostable: return @"Monostable";
                case RelayMode.Bistable: return @"Bistable";
                default: return null;
            }
        }

        /// <summary>
        /// Case-sensitive parse of relay mode; null or unmatched text such as "bistable" in lower
        /// case returns Monostable.
        /// </summary>
        public static RelayMode ParseRelayMode(string text)
        {
            switch (text)
            {
                case @"Monostable": return RelayMode.Monostable;
                case @"Bistable": return RelayMode.Bistable;
                default: return RelayMode.Monostable;
            }
        }

    }
}

using System.Collections.Generic;
using System.Threading;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif

{
    public static partial class EnumXml
    {
        #region BarcodeType values

        /// <summary>
        /// Gets the values of the BarcodeType.
        /// </summary>
        /// <returns>List of available values.</returns>
        public static IReadOnlyList<XmlEnumValue> ValuesOfBarcodeType()
        {
            // In this list the XML text (third argument) differs from the member name (second
            // argument) for most entries. For example, Code25Interleaved is written as
            // "Code-25-Interleaved" and UPCA as "UPC-A". Conversions built on this list must use
            // the third argument. Reading the cached field first skips the delegate call once the
            // array exists. EnsureInitialized may run the factory on several threads at the same
            // time, but it publishes only the first array, so every caller receives the same
            // instance.
            return s_valuesOfBarcodeType
                ?? LazyInitializer.EnsureInitialized(ref s_valuesOfBarcodeType, () => new[]
                {
                    new XmlEnumValue(BarcodeType.Code39 /* Code39 */, "Code39", "Code-39"),
                    new XmlEnumValue(BarcodeType.Code49 /* Code49 */, "Code49", "Code-49"),
                    new XmlEnumValue(BarcodeType.Code93 /* Code93 */, "Code93", "Code-93"),
                    new XmlEnumValue(BarcodeType.Code128 /* Code128 */, "Code128", "Code-128"),
                    new XmlEnumValue(BarcodeType.Code11 /* Code11 */, "Code11", "Code-11"),
                    new XmlEnumValue(BarcodeType.Code25Interleaved /* Code25Interleaved */, "Code25Interleaved", "Code-25-Interleaved"),
                    new XmlEnumValue(BarcodeType.Code25NonInterleaved /* Code25NonInterleaved */, "Code25NonInterleaved", "Code-25-NonInterleaved"),
                    new XmlEnumValue(BarcodeType.DataMatrix /* DataMatrix */, "DataMatrix", "DataMatrix"),
                    new XmlEnumValue(BarcodeType.Maxicode /* Maxicode */, "Maxicode", "Maxicode"),
                    new XmlEnumValue(BarcodeType.Postnet /* Postnet */, "Postnet", "Postnet"),
                    new XmlEnumValue(BarcodeType.RM4SCC /* RM4SCC */, "RM4SCC", "RM4SCC"),
                    new XmlEnumValue(BarcodeType.ISBN13 /* ISBN13 */, "ISBN13", "ISBN-13"),
                    new XmlEnumValue(BarcodeType.ISBN13Dual /* ISBN13Dual */, "ISBN13Dual", "ISBN-13-Dual"),
                    new XmlEnumValue(BarcodeType.ISBN10 /* ISBN10 */, "ISBN10", "ISBN-10"),
                    new XmlEnumValue(BarcodeType.ITF14 /* ITF14 */, "ITF14", "ITF-14"),
                    new XmlEnumValue(BarcodeType.EAN2 /* EAN2 */, "EAN2", "EAN-2"),
                    new XmlEnumValue(BarcodeType.EAN8 /* EAN8 */, "EAN8", "EAN-8"),
                    new XmlEnumValue(BarcodeType.EAN13 /* EAN13 */, "EAN13", "EAN-13"),
                    new XmlEnumValue(BarcodeType.EAN14 /* EAN14 */, "EAN14", "EAN-14"),
                    new XmlEnumValue(BarcodeType.EAN18 /* EAN18 */, "EAN18", "EAN-18"),
                    new XmlEnumValue(BarcodeType.EAN99 /* EAN99 */, "EAN99", "EAN-99"),
                    new XmlEnumValue(BarcodeType.EAN128 /* EAN128 */, "EAN128", "EAN-128"),
                    new XmlEnumValue(BarcodeType.SCC14 /* SCC14 */, "SCC14", "SCC-14"),
                    new XmlEnumValue(BarcodeType.SSCC18 /* SSCC18 */, "SSCC18", "SSCC-18"),
                    new XmlEnumValue(BarcodeType.UPCA /* UPCA */, "UPCA", "UPC-A"),
                    new XmlEnumValue(BarcodeType.UPCE /* UPCE */, "UPCE", "UPC-E"),
                    new XmlEnumValue(BarcodeType.PDF417 /* PDF417 */, "PDF417", "PDF417"),
                    new XmlEnumValue(BarcodeType.QRCode /* QRCode */, "QRCode", "QRCode"),
                });
        }

        #endregion

        #region BodyShape values

        /// <summary>
        /// Converts the value of a BodyShape instance to its XML representation.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        public static string ToXml(BodyShape value)
        {
            switch (value)
            {
                case BodyShape.Fat:
                    return "Fat";
                case BodyShape.Thin:
                    return "Thin";
                case BodyShape.Other:
                    return "Other";
                default:
                    // Returns null for any value outside the three named members, such as
                    // (BodyShape)99. Writers must handle null rather than emit it as text.
                    return null; // Cannot convert BodyShape to XML.
            }
        }

        /// <summary>
        /// Constructs an instance of BodyShape from its XML representation.
        /// </summary>
        /// <param name="text">The text to parse.</param>
        /// <returns>The constructed value.</returns>
        public static BodyShape ParseBodyShape(string text)
        {
            // A switch on a string compares ordinally and case-sensitively. A null text matches no
            // case and reaches default without throwing.
            switch (text)
            {
                case "Fat":
                    return BodyShape.Fat;
                case "Thin":
                    return BodyShape.Thin;
                case "Other":
                    return BodyShape.Other;
                default:
                    // Any text not listed, including null and the empty string, returns Fat. That
                    // is also the result for "Fat", so the return value cannot show whether the
                    // input was valid. For example, ToXml(ParseBodyShape("Huge")) yields "Fat".
                    return BodyShape.Fat; // Default value BodyShape.Fat for an invalid XML value.
            }
        }

        /// <summary>
        /// Gets the values of the BodyShape.
        /// </summary>
        /// <returns>List of available values.</returns>
        public static IReadOnlyList<XmlEnumValue> ValuesOfBodyShape()
        {
            // The first entry, Fat, is also the fallback in ParseBodyShape. Adding a member needs
            // a matching case in ToXml, a case in ParseBodyShape and an entry here, or the three
            // will disagree.
            return s_valuesOfBodyShape
                ?? LazyInitializer.EnsureInitialized(ref s_valuesOfBodyShape, () => new[]
                {
                    new XmlEnumValue(BodyShape.Fat /* Fat */, "Fat", "Fat"),
                    new XmlEnumValue(BodyShape.Thin /* Thin */, "Thin", "Thin"),
                    new XmlEnumValue(BodyShape.Other /* Other */, "Other", "Other"),
                });
        }

        #endregion

        #region BottomsCategory values

        /// <summary>
        /// Converts the value of a BottomsCategory instance to its XML representation.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        public static string ToXml(BottomsCategory value)
        {
            switch (value)
            {
                case BottomsCategory.Trousers:
                    return "Trousers";
                case BottomsCategory.Shorts:
                    return "Shorts";
                case BottomsCategory.Skirt:
                    return "Skirt";
                case BottomsCategory.Other:
                    return "Other";
                default:
                    // Returns null for values outside the four named members.
                    return null; // Cannot convert BottomsCategory to XML.
            }
        }

        /// <summary>
        /// Constructs an instance of BottomsCategory from its XML representation.
        /// </summary>
        /// <param name="text">The text to parse.</param>
        /// <returns>The constructed value.</returns>
        public static BottomsCategory ParseBottomsCategory(string text)
        {
            switch (text)
            {
                case "Trousers":
                    return BottomsCategory.Trousers;
                case "Shorts":
                    return BottomsCategory.Shorts;
                case "Skirt":
                    return BottomsCategory.Skirt;
                case "Other":
                    return BottomsCategory.Other;
                default:
                    // Unknown, null or empty text yields Trousers, the same result as a real
                    // "Trousers".
                    return BottomsCategory.Trousers; // Default value BottomsCategory.Trousers for an invalid XML value.
            }
        }

        /// <summary>
        /// Gets the values of the BottomsCategory.
        /// </summary>
        /// <returns>List of available values.</returns>
        public static IReadOnlyList<XmlEnumValue> ValuesOfBottomsCategory()
        {
            // The first entry, Trousers, is the parse fallback. Keep this list, ToXml and
            // ParseBottomsCategory naming the same four members.
            return s_valuesOfBottomsCategory
                ?? LazyInitializer.EnsureInitialized(ref s_valuesOfBottomsCategory, () => new[]
                {
                    new XmlEnumValue(BottomsCategory.Trousers /* Trousers */, "Trousers", "Trousers"),
                    new XmlEnumValue(BottomsCategory.Shorts /* Shorts */, "Shorts", "Shorts"),
                    new XmlEnumValue(BottomsCategory.Skirt /* Skirt */, "Skirt", "Skirt"),
                    new XmlEnumValue(BottomsCategory.Other /* Other */, "Other", "Other"),
                });
        }

        #endregion

        #region BottomsStyle values

        /// <summary>
        /// Converts the value of a BottomsStyle instance to its XML representation.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        public static string ToXml(BottomsStyle value)
        {
            switch (value)
            {
                case BottomsStyle.FormalPants:
                    return "FormalPants";
                case BottomsStyle.Jeans:
                    return "Jeans";
                case BottomsStyle.Other:
                    return "Other";
                default:
                    // Returns null for values outside the three named members.
                    return null; // Cannot convert BottomsStyle to XML.
            }
        }

        /// <summary>
        /// Constructs an instance of BottomsStyle from its XML representation.
        /// </summary>
        /// <param name="text">The text to parse.</param>
        /// <returns>The constructed value.</returns>
        public static BottomsStyle ParseBottomsStyle(string text)
        {
            switch (text)
            {
                case "FormalPants":
                    return BottomsStyle.FormalPants;
                case "Jeans":
                    return BottomsStyle.Jeans;
                case "Other":
                    return BottomsStyle.Other;
                default:
                    // Unknown, null or empty text yields FormalPants, the same result as a real
                    // "FormalPants".
                    return BottomsStyle.FormalPants; // Default value BottomsStyle.FormalPants for an invalid XML value.
            }
        }

        /// <summary>
        /// Gets the values of the BottomsStyle.
        /// </summary>
        /// <returns>List of available values.</returns>
        public static IReadOnlyList<XmlEnumValue> ValuesOfBottomsStyle()
        {
            // The first entry, FormalPants, is the parse fallback. Keep this list, ToXml and
            // ParseBottomsStyle naming the same three members.
            return s_valuesOfBottomsStyle
                ?? LazyInitializer.EnsureInitialized(ref s_valuesOfBottomsStyle, () => new[]
                {
                    new XmlEnumValue(BottomsStyle.FormalPants /* FormalPants */, "FormalPants", "FormalPants"),
                    new XmlEnumValue(BottomsStyle.Jeans /* Jeans */, "Jeans", "Jeans"),
                    new XmlEnumValue(BottomsStyle.Other /* Other */, "Other", "Other"),
                });
        }

        #endregion

        #region CapabilityCategory values

        /// <summary>
        /// Converts the value of a CapabilityCategory instance to its XML representation.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        public static string ToXml(CapabilityCategory value)
        {
            switch (value)
            {
                case CapabilityCategory.All:
                    return "All";
                case CapabilityCategory.Analytics:
                    return "Analytics";
                case CapabilityCategory.Device:
                    return "Device";
                case CapabilityCategory.Events:
                    return "Events";
                case CapabilityCategory.Imaging:
                    return "Imaging";
                case CapabilityCategory.Media:
                    return "Media";
                case CapabilityCategory.PTZ:
                    return "PTZ";
                default:
                    // Returns null for values outside the seven named members.
                    return null; // Cannot convert CapabilityCategory to XML.
            }
        }

        /// <summary>
        /// Constructs an instance of CapabilityCategory from its XML representation.
        /// </summary>
        /// <param name="text">The text to parse.</param>
        /// <returns>The constructed value.</returns>
        public static CapabilityCategory ParseCapabilityCategory(string text)
        {
            // Matching is exact, so "PTZ" parses but "Ptz" or "ptz" falls to All.
            switch (text)
            {
                case "All":
                    return CapabilityCategory.All;
                case "Analytics":
                    return CapabilityCategory.Analytics;
                case "Device":
                    return CapabilityCategory.Device;
                case "Events":
                    return CapabilityCategory.Events;
                case "Imaging":
                    return CapabilityCategory.Imaging;
                case "Media":
                    return CapabilityCategory.Media;
                case "PTZ":
                    return CapabilityCategory.PTZ;
                default:
                    // Unknown, null or empty text yields All, the same result as a real "All".
                    return CapabilityCategory.All; // Default value CapabilityCategory.All for an invalid XML value.
            }
        }

        /// <summary>
        /// Gets the values of the CapabilityCategory.
        /// </summary>
        /// <returns>List of available values.</returns>
        public static IReadOnlyList<XmlEnumValue> ValuesOfCapabilityCategory()
        {
            // The first entry, All, is the parse fallback. Keep this list, ToXml and
            // ParseCapabilityCategory naming the same seven members.
            return s_valuesOfCapabilityCategory
                ?? LazyInitializer.EnsureInitialized(ref s_valuesOfCapabilityCategory, () => new[]
                {
                    new XmlEnumValue(CapabilityCategory.All /* All */, "All", "All"),
                    new XmlEnumValue(CapabilityCategory.Analytics /* Analytics */, "Analytics", "Analytics"),
                    new XmlEnumValue(CapabilityCategory.Device /* Device */, "Device", "Device"),
                    new XmlEnumValue(CapabilityCategory.Events /* Events */, "Events", "Events"),
                    new XmlEnumValue(CapabilityCategory.Imaging /* Imaging */, "Imaging", "Imaging"),
                    new XmlEnumValue(CapabilityCategory.Media /* Media */, "Media", "Media"),
                    new XmlEnumValue(CapabilityCategory.PTZ /* PTZ */, "PTZ", "PTZ"),
                });
        }

        #endregion

        #region CartCategory values

        /// <summary>
        /// Converts the value of a CartCategory instance to its XML representation.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        public static string ToXml(CartCategory value)
        {
            switch (value)
            {
                case CartCategory.BabyCarriage:
                    return "BabyCarriage";
                case CartCategory.TwoWheelVehicle:
                    return "TwoWheelVehicle";
                // "Tricyle" is the exact text written and read. It must stay identical here, in
                // ParseCartCategory and in ValuesOfCartCategory, or a written value will not parse
                // back to the same member.
                case CartCategory.Tricyle:
                    return "Tricyle";
                case CartCategory.Other:
                    return "Other";
                default:
                    // Returns null for values outside the four named members.
                    return null; // Cannot convert CartCategory to XML.
            }
        }

        /// <summary>
        /// Constructs an instance of CartCategory from its XML representation.
        /// </summary>
        /// <param name="text">The text to parse.</param>
        /// <returns>The constructed value.</returns>
        public static CartCategory ParseCartCategory(string text)
        {
            switch (text)
            {
                case "BabyCarriage":
                    return CartCategory.BabyCarriage;
                case "TwoWheelVehicle":
                    return CartCategory.TwoWheelVehicle;
                // Only this exact spelling maps to Tricyle. Any other spelling of the word falls
                // to BabyCarriage.
                case "Tricyle":
                    return CartCategory.Tricyle;
                case "Other":
                    return CartCategory.Other;
                default:
                    // Unknown, null or empty text yields BabyCarriage, the same result as a real
                    // "BabyCarriage".
                    return CartCategory.BabyCarriage; // Default value CartCategory.BabyCarriage for an invalid XML value.
            }
        }

        /// <summary>
        /// Gets the values of the CartCategory.
        /// </summary>
        /// <returns>List of available values.</returns>
        public static IReadOnlyList<XmlEnumValue> ValuesOfCartCategory()
        {
            // The first entry, BabyCarriage, is the parse fallback. The "Tricyle" text here must
            // stay equal to ToXml and ParseCartCategory.
            return s_valuesOfCartCategory
                ?? LazyInitializer.EnsureInitialized(ref s_valuesOfCartCategory, () => new[]
                {
                    new XmlEnumValue(CartCategory.BabyCarriage /* BabyCarriage */, "BabyCarriage", "BabyCarriage"),
                    new XmlEnumValue(CartCategory.TwoWheelVehicle /* TwoWheelVehicle */, "TwoWheelVehicle", "TwoWheelVehicle"),
                    new XmlEnumValue(CartCategory.Tricyle /* Tricyle */, "Tricyle", "Tricyle"),
                    new XmlEnumValue(CartCategory.Other /* Other */, "Other", "Other"),
                });
        }

        #endregion

        #region Chin values

        /// <summary>
        /// Converts the value of a Chin instance to its XML representation.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        public static string ToXml(Chin value)
        {
            switch (value)
            {
                case Chin.Double:
                    return "Double";
                case Chin.Pointed:
                    return "Pointed";
                case Chin.Round:
                    return "Round";
                default:
                    // Returns null for values outside the three named members.
                    return null; // Cannot convert Chin to XML.
            }
        }

        /// <summary>
        /// Constructs an instance of Chin from its XML representation.
        /// </summary>
        /// <param name="text">The text to parse.</param>
        /// <returns>The constructed value.</returns>
        public static Chin ParseChin(string text)
        {
            switch (text)
            {
                case "Double":
                    return Chin.Double;
                case "Pointed":
                    return Chin.Pointed;
                case "Round":
                    return Chin.Round;
                default:
                    // Unknown, null or empty text yields Double, the same result as a real
                    // "Double".
                    return Chin.Double; // Default value Chin.Double for an invalid XML value.
            }
        }

        /// <summary>
        /// Gets the values of the Chin.
        /// </summary>
        /// <returns>List of available values.</returns>
        public static IReadOnlyList<XmlEnumValue> ValuesOfChin()
        {
            // The first entry, Double, is the parse fallback. Keep this list, ToXml and ParseChin
            // naming the same three members.
            return s_valuesOfChin
                ?? LazyInitializer.EnsureInitialized(ref s_valuesOfChin, () => new[]
                {
                    new XmlEnumValue(Chin.Double /* Double */, "Double", "Double"),
                    new XmlEnumValue(Chin.Pointed /* Pointed */, "Pointed", "Pointed"),
                    new XmlEnumValue(Chin.Round /* Round */, "Round", "Round"),
                });
        }

        #endregion

        #region ClassType values

        /// <summary>
        /// Converts the value of a ClassType instance to its XML representation.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        public static string ToXml(ClassType value)
        {
            switch (value)
            {
                case ClassType.Animal:
                    return "Animal";
                case ClassType.Face:
                    return "Face";
                case ClassType.Human:
                    return "Human";
                // "Vehical" is the exact text written and read. It must match the case in
                // ParseClassType and the entry in ValuesOfClassType character for character.
                case ClassType.Vehical:
                    return "Vehical";
                case ClassType.Other:
                    return "Other";
                default:
                    // Returns null for values outside the five named members.
                    return null; // Cannot convert ClassType to XML.
            }
        }

        /// <summary>
        /// Constructs an instance of ClassType from its XML representation.
        /// </summary>
        /// <param name="text">The text to parse.</param>
        /// <returns>The constructed value.</returns>
        public static ClassType ParseClassType(string text)
        {
            switch (text)
            {
                case "Animal":
                    return ClassType.Animal;
                case "Face":
                    return ClassType.Face;
                case "Human":
                    return ClassType.Human;
                // Only this exact spelling maps to Vehical. Other spellings of the word parse as
                // Animal.
                case "Vehical":
                    return ClassType.Vehical;
                case "Other":
                    return ClassType.Other;
                default:
                    // Unknown, null or empty text yields Animal, the same result as a real
                    // "Animal".
                    return ClassType.Animal; // Default value ClassType.Animal for an invalid XML value.
            }
        }

        /// <summary>
        /// Gets the values of the ClassType.
        /// </summary>
        /// <returns>List of available values.</returns>
        public static IReadOnlyList<XmlEnumValue> ValuesOfClassType()
        {
            // The first entry, Animal, is the parse fallback. The "Vehical" text here must stay
            // equal to ToXml and ParseClassType.
            return s_valuesOfClassType
                ?? LazyInitializer.EnsureInitialized(ref s_valuesOfClassType, () => new[]
                {
                    new XmlEnumValue(ClassType.Animal /* Animal */, "Animal", "Animal"),
                    new XmlEnumValue(ClassType.Face /* Face */, "Face", "Face"),
                    new XmlEnumValue(ClassType.Human /* Human */, "Human", "Human"),
                    new XmlEnumValue(ClassType.Vehical /* Vehical */, "Vehical", "Vehical"),
                    new XmlEnumValue(ClassType.Other /* Other */, "Other", "Other"),
                });
        }

        #endregion

        #region Complexion values

        /// <summary>
        /// Converts the value of a Complexion instance to its XML representation.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        public static string ToXml(Complexion value)
        {
            switch (value)
            {
                case Complexion.White:
                    return "White";
                case Complexion.Black:
                    return "Black";
                case Complexion.Asian:
                    return "Asian";
                case Complexion.Other:
                    return "Other";
                default:
                    // Returns null for values outside the four named members.
                    return null; // Cannot convert Complexion to XML.
            }
        }

        /// <summary>
        /// Constructs an instance of Complexion from its XML representation.
        /// </summary>
        /// <param name="text">The text to parse.</param>
        /// <returns>The constructed value.</returns>
        public static Complexion ParseComplexion(string text)
        {
            switch (text)
            {
                case "White":
                    return Complexion.White;
                case "Black":
                    return Complexion.Black;
                case "Asian":
                    return Complexion.Asian;
                case "Other":
                    return Complexion.Other;
                default:
                    // Unknown, null or empty text yields White, the same result as a real "White".
                    return Complexion.White; // Default value Complexion.White for an invalid XML value.
            }
        }

        /// <summary>
        /// Gets the values of the Complexion.
        /// </summary>
        /// <returns>List of available values.</returns>
        public static IReadOnlyList<XmlEnumValue> ValuesOfComplexion()
        {
            // The first entry, White, is the parse fallback. Keep this list, ToXml and
            // ParseComplexion naming the same four members.
            return s_valuesOfComplexion
                ?? LazyInitializer.EnsureInitialized(ref s_valuesOfComplexion, () => new[]
                {
                    new XmlEnumValue(Complexion.White /* White */, "White", "White"),
                    new XmlEnumValue(Complexion.Black /* Black */, "Black", "Black"),
                    new XmlEnumValue(Complexion.Asian /* Asian */, "Asian", "Asian"),
                    new XmlEnumValue(Complexion.Other /* Other */, "Other", "Other"),
                });
        }

        #endregion

        #region DefoggingMode values

        /// <summary>
        /// Converts the value of a DefoggingMode instance to its XML representation.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        public static string ToXml(DefoggingMode value)
        {
            switch (value)
            {
                // The DefoggingMode literals are upper case and matching is exact, so "Off", "on"
                // or "Auto" from a document all parse as OFF.
                case DefoggingMode.OFF:
                    return "OFF";
                case DefoggingMode.ON:
                    return "ON";
                case DefoggingMode.AUTO:
                    return "AUTO";
                default:
                    // Returns null for values outside the three named members.
                    return null; // Cannot convert DefoggingMode to XML.
            }
        }

        /// <summary>
        /// Constructs an instance of DefoggingMode from its XML representation.
        /// </summary>
        /// <param name="text">The text to parse.</param>
        /// <returns>The constructed value.</returns>
        public static DefoggingMode ParseDefoggingMode(string text)
        {
            switch (text)
            {
                case "OFF":
                    return DefoggingMode.OFF;
                case "ON":
                    return DefoggingMode.ON;
                case "AUTO":
                    return DefoggingMode.AUTO;
                default:
                    // Besides unknown text, null or empty input also yields OFF, so a missing
                    // value reads as off.
                    return DefoggingMode.OFF; // Default value DefoggingMode.OFF for an invalid XML value.
            }
        }

        /// <summary>
        /// Gets the values of the DefoggingMode.
        /// </summary>
        /// <returns>List of available values.</returns>
        public static IReadOnlyList<XmlEnumValue> ValuesOfDefoggingMode()
        {
            // The first entry, OFF, is the parse fallback. The upper-case text here must match
            // ToXml and ParseDefoggingMode exactly.
            return s_valuesOfDefoggingMode
                ?? LazyInitializer.EnsureInitialized(ref s_valuesOfDefoggingMode, () => new[]
                {
                    new XmlEnumValue(DefoggingMode.OFF /* OFF */, "OFF", "OFF"),
                    new XmlEnumValue(DefoggingMode.ON /* ON */, "ON", "ON"),
                    new XmlEnumValue(DefoggingMode.AUTO /* AUTO */, "AUTO", "AUTO"),
                });
        }

        #endregion

        #region DigitalIdleState values

        /// <summary>
        /// Converts the value of a DigitalIdleState instance to its XML representation.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        public static string ToXml(DigitalIdleState value)
        {
            switch (value)
            {
                // The DigitalIdleState texts are lower case. "Open" or "OPEN" does not match and
                // parses as closed.
                case DigitalIdleState.closed:
                    return "closed";
                case DigitalIdleState.open:
                    return "open";
                default:
                    // Returns null for values outside the two named members.
                    return null; // Cannot convert DigitalIdleState to XML.
            }
        }

        /// <summary>
        /// Constructs an instance of DigitalIdleState from its XML representation.
        /// </summary>
        /// <param name="text">The text to parse.</param>
        /// <returns>The constructed value.</returns>
        public static DigitalIdleState ParseDigitalIdleState(string text)
        {
            switch (text)
            {
                case "closed":
                    return DigitalIdleState.closed;
                case "open":
                    return DigitalIdleState.open;
                default:
                    // Unknown, null or empty text yields closed, which cannot be told apart from a
                    // real "closed".
                    return DigitalIdleState.closed; // Default value DigitalIdleState.closed for an invalid XML value.
            }
        }

        /// <summary>
        /// Gets the values of the DigitalIdleState.
        /// </summary>
        /// <returns>List of available values.</returns>
        public static IReadOnlyList<XmlEnumValue> ValuesOfDigitalIdleState()
        {
            // The first entry, closed, is the parse fallback. The lower-case text here must match
            // ToXml and ParseDigitalIdleState exactly.
            return s_valuesOfDigitalIdleState
                ?? LazyInitializer.EnsureInitialized(ref s_valuesOfDigitalIdleState, () => new[]
                {
                    new XmlEnumValue(DigitalIdleState.closed /* closed */, "closed", "closed"),
                    new XmlEnumValue(DigitalIdleState.open /* open */, "open", "open"),
                });
        }

        #endregion

        #region DiscoveryMode values

        /// <summary>
        /// Converts the value of a DiscoveryMode instance to its XML representation.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        public static string ToXml(DiscoveryMode value)
        {
            switch (value)
            {
                case DiscoveryMode.Discoverable:
                    return "Discoverable";
                case DiscoveryMode.NonDiscoverable:
                    return "NonDiscoverable";
                default:
                    // Returns null for values outside the two named members.
                    return null; // Cannot convert DiscoveryMode to XML.
            }
        }

        /// <summary>
        /// Constructs an instance of DiscoveryMode from its XML representation.
        /// </summary>
        /// <param name="text">The text to parse.</param>
        /// <returns>The constructed value.</returns>
        public static DiscoveryMode ParseDiscoveryMode(string text)
        {
            switch (text)
            {
                case "Discoverable":
                    return DiscoveryMode.Discoverable;
                case "NonDiscoverable":
                    return DiscoveryMode.NonDiscoverable;
                default:
                    // Unknown, null or empty text yields Discoverable, the same result as a real
                    // "Discoverable".
                    return DiscoveryMode.Discoverable; // Default value DiscoveryMode.Discoverable for an invalid XML value.
            }
        }

        /// <summary>
        /// Gets the values of the DiscoveryMode.
        /// </summary>
        /// <returns>List of available values.</returns>
        public static IReadOnlyList<XmlEnumValue> ValuesOfDiscoveryMode()
        {
            // The first entry, Discoverable, is the parse fallback. The member names and XML texts
            // are identical for both entries.
            return s_valuesOfDiscoveryMode
                ?? LazyInitializer.EnsureInitialized(ref s_valuesOfDiscoveryMode, () => new[]
                {
                    new XmlEnumValue(DiscoveryMode.Discoverable /* Discoverable */, "Discoverable", "Discoverable"),
                    new XmlEnumValue(DiscoveryMode.NonDiscoverable /* NonDiscoverable */, "NonDiscoverable", "NonDiscoverable"),
                });
        }

        #endregion

        #region Dot11AuthAndMangementSuite values

        /// <summary>
        /// Converts the value of a Dot11AuthAndMangementSuite instance to its XML representation.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        public static string ToXml(Dot11AuthAndMangementSuite value)
        {
            switch (value)
            {
                case Dot11AuthAndMangementSuite.None:
                    return "None";
                case Dot11AuthAndMangementSuite.Dot1X:
                    return "Dot1X";
                case Dot11AuthAndMangementSuite.PSK:
                    return "PSK";
                case Dot11AuthAndMangementSuite.Extended:
                    return "Extended";
                default:
                    // Returns null for values outside the four named members.
                    return null; // Cannot convert Dot11AuthAndMangementSuite to XML.
            }
        }

        /// <summary>
        /// Constructs an instance of Dot11AuthAndMangementSuite from its XML representation.
        /// </summary>
        /// <param name="text">The text to parse.</param>
        /// <returns>The constructed value.</returns>
        public static Dot11AuthAndMangementSuite ParseDot11AuthAndMangementSuite(string text)
        {
            switch (text)
            {
                case "None":
                    return Dot11AuthAndMangementSuite.None;
                case "Dot1X":
                    return Dot11AuthAndMangementSuite.Dot1X;
                case "PSK":
                    return Dot11AuthAndMangementSuite.PSK;
                case "Extended":
                    return Dot11AuthAndMangementSuite.Extended;
                default:
                    // Unknown, null or empty text yields None, the same result as a real "None".
                    return Dot11AuthAndMangementSuite.None; // Default value Dot11AuthAndMangementSuite.None for an invalid XML value.
            }
        }

        /// <summary>
        /// Gets the values of the Dot11AuthAndMangementSuite.
        /// </summary>
        /// <returns>List of available values.</returns>
        public static IReadOnlyList<XmlEnumValue> ValuesOfDot11AuthAndMangementSuite()
        {
            // The first entry, None, is the parse fallback. The three lists for
            // Dot11AuthAndMangementSuite have to name the same members with the same text.
            return s_valuesOfDot11AuthAndMangementSuite
                ?? LazyInitializer.EnsureInitialized(ref s_valuesOfDot11AuthAndMangementSuite, () => new[]
                {
                    new XmlEnumValue(Dot11AuthAndMangementSuite.None /* None */, "None", "None"),
                    new XmlEnumValue(Dot11AuthAndMangementSuite.Dot1X /* Dot1X */, "Dot1X", "Dot1X"),
                    new XmlEnumValue(Dot11AuthAndMangementSuite.PSK /* PSK */, "PSK", "PSK"),
                    new XmlEnumValue(Dot11AuthAndMangementSuite.Extended /* Extended */, "Extended", "Extended"),
                });
        }

        #endregion

        #region Dot11Cipher values

        /// <summary>
        /// Converts the value of a Dot11Cipher instance to its XML representation.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        public static string ToXml(Dot11Cipher value)
        {
            switch (value)
            {
                case Dot11Cipher.CCMP:
                    return "CCMP";
                case Dot11Cipher.TKIP:
                    return "TKIP";
                case Dot11Cipher.Any:
                    return "Any";
                case Dot11Cipher.Extended:
                    return "Extended";
                default:
                    // Returns null for values outside the four named members.
                    return null; // Cannot convert Dot11Cipher to XML.
            }
        }

        /// <summary>
        /// Constructs an instance of Dot11Cipher from its XML representation.
        /// </summary>
        /// <param name="text">The text to parse.</param>
        /// <returns>The constructed value.</returns>
        public static Dot11Cipher ParseDot11Cipher(string text)
        {
            switch (text)
            {
                case "CCMP":
                    return Dot11Cipher.CCMP;
                case "TKIP":
                    return Dot11Cipher.TKIP;
                case "Any":
                    return Dot11Cipher.Any;
                case "Extended":
                    return Dot11Cipher.Extended;
                default:
                    // Unknown, null or empty text yields CCMP, the same result as a real "CCMP".
                    return Dot11Cipher.CCMP; // Default value Dot11Cipher.CCMP for an invalid XML value.
            }
        }

        /// <summary>
        /// Gets the values of the Dot11Cipher.
        /// </summary>
        /// <returns>List of available values.</returns>
        public static IReadOnlyList<XmlEnumValue> ValuesOfDot11Cipher()
        {
            // The first entry, CCMP, is the parse fallback. The three lists for Dot11Cipher have
            // to name the same members with the same text.
            return s_valuesOfDot11Cipher
                ?? LazyInitializer.EnsureInitialized(ref s_valuesOfDot11Cipher, () => new[]
                {
                    new XmlEnumValue(Dot11Cipher.CCMP /* CCMP */, "CCMP", "CCMP"),
                    new XmlEnumValue(Dot11Cipher.TKIP /* TKIP */, "TKIP", "TKIP"),
                    new XmlEnumValue(Dot11Cipher.Any /* Any */, "Any", "Any"),
                    new XmlEnumValue(Dot11Cipher.Extended /* Extended */, "Extended", "Extended"),
                });
        }

        #endregion

        #region Dot11SecurityMode values

        /// <summary>
        /// Converts the value of a Dot11SecurityMode instance to its XML representation.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        public static string ToXml(Dot11SecurityMode value)
        {
            switch (value)
            {
                case Dot11SecurityMode.None:
                    return "None";
                case Dot11SecurityMode.WEP:
                    return "WEP";
                case Dot11SecurityMode.PSK:
                    return "PSK";
                case Dot11SecurityMode.Dot1X:
                    return "Dot1X";
                case Dot11SecurityMode.Extended:
                    return "Extended";
                default:
                    // Returns null for values outside the five named members.
                    return null; // Cannot convert Dot11SecurityMode to XML.
            }
        }

        /// <summary>
        /// Constructs an instance of Dot11SecurityMode from its XML representation.
        /// </summary>
        /// <param name="text">The text to parse.</param>
        /// <returns>The constructed value.</returns>
        public static Dot11SecurityMode ParseDot11SecurityMode(string text)
        {
            switch (text)
            {
                case "None":
                    return Dot11SecurityMode.None;
                case "WEP":
                    return Dot11SecurityMode.WEP;
                case "PSK":
                    return Dot11SecurityMode.PSK;
                case "Dot1X":
                    return Dot11SecurityMode.Dot1X;
                case "Extended":
                    return Dot11SecurityMode.Extended;
                default:
                    // Unknown, null or empty text yields None. A mode this parser does not list is
                    // therefore read as None, not reported as an error.
                    return Dot11SecurityMode.None; // Default value Dot11SecurityMode.None for an invalid XML value.
            }
        }

        /// <summary>
        /// Gets the values of the Dot11SecurityMode.
        /// </summary>
        /// <returns>List of available values.</returns>
        public static IReadOnlyList<XmlEnumValue> ValuesOfDot11SecurityMode()
        {
            // The first entry, None, is the parse fallback. New members need a case in ToXml, a
            // case in ParseDot11SecurityMode and an entry here.
            return s_valuesOfDot11SecurityMode
                ?? LazyInitializer.EnsureInitialized(ref s_valuesOfDot11SecurityMode, () => new[]
                {
                    new XmlEnumValue(Dot11SecurityMode.None /* None */, "None", "None"),
                    new XmlEnumValue(Dot11SecurityMode.WEP /* WEP */, "WEP", "WEP"),
                    new XmlEnumValue(Dot11SecurityMode.PSK /* PSK */, "PSK", "PSK"),
                    new XmlEnumValue(Dot11SecurityMode.Dot1X /* Dot1X */, "Dot1X", "Dot1X"),
                    new XmlEnumValue(Dot11SecurityMode.Extended /* Extended */, "Extended", "Extended"),
                });
        }

        #endregion

        #region Dot11SignalStrength values

        /// <summary>
        /// Converts the value of a Dot11SignalStrength instance to its XML representation.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        public static string ToXml(Dot11SignalStrength value)
        {
            switch (value)
            {
                case Dot11SignalStrength.None:
                    return "None";
                case Dot11SignalStrength.VeryBad:
                    // The XML text contains a space that the member name lacks.
                    // ParseDot11SignalStrength accepts only "Very Bad" with the space, so a
                    // document holding "VeryBad" falls through to None.
                    return "Very Bad";
                case Dot11SignalStrength.Bad:
                    return "Bad";
                case Dot11SignalStrength.Good:
                    return "Good";
                case Dot11SignalStrength.VeryGood:
                    // Same rule as Very Bad: the space is part of the text on the wire, and this
                    // literal has to stay identical to the case in ParseDot11SignalStrength and
                    // the third argument in ValuesOfDot11SignalStrength.
                    return "Very Good";
                case Dot11SignalStrength.Extended:
                    return "Extended";
                default:
                    // Returns null for values outside the six named members. Callers writing XML
                    // must handle null.
                    return null; // Cannot convert Dot11SignalStrength to XML.
            }
        }

        /// <summary>
        /// Constructs an instance of Dot11SignalStrength from its XML representation.
        /// </summary>
        /// <param name="text">The text to parse.</param>
        /// <returns>The constructed value.</returns>
        public static Dot11SignalStrength ParseDot11SignalStrength(string text)
        {
            switch (text)
            {
                case "None":
                    return Dot11SignalStrength.None;
                // Matching is ordinal and case-sensitive. "Very Bad" parses, but "VeryBad", "very
                // bad" or "Very  Bad" with two spaces all come back as None, the same as any
                // unknown text.
                case "Very Bad":
                    return Dot11SignalStrength.VeryBad;
                case "Bad":
                    return Dot11SignalStrength.Bad;
                case "Good":
                    return Dot11SignalStrength.Good;
                case "Very Good":
                    return Dot11SignalStrength.VeryGood;
                case "Extended":
                    return Dot11SignalStrength.Extended;
                default:
                    // Unknown, null or empty text yields None. That includes the spacing variants
                    // of "Very Bad" and "Very Good".
                    return Dot11SignalStrength.None; // Default value Dot11SignalStrength.None for an invalid XML value.
            }
        }

        /// <summary>
        /// Gets the values of the Dot11SignalStrength.
        /// </summary>
        /// <returns>List of available values.</returns>
        public static IReadOnlyList<XmlEnumValue> ValuesOfDot11SignalStrength()
        {
            // The second argument is the member name and the third is the XML text. For VeryBad
            // and VeryGood these differ ("VeryBad" against "Very Bad"), so code that matches
            // document text against this list has to compare with the third argument, or those two
            // values will never be found.
            return s_valuesOfDot11SignalStrength
                ?? LazyInitializer.EnsureInitialized(ref s_valuesOfDot11SignalStrength, () => new[]
                {
                    new XmlEnumValue(Dot11SignalStrength.None /* None */, "None", "None"),
                    new XmlEnumValue(Dot11SignalStrength.VeryBad /* VeryBad */, "VeryBad", "Very Bad"),
                    new XmlEnumValue(Dot11SignalStrength.Bad /* Bad */, "Bad", "Bad"),
                    new XmlEnumValue(Dot11SignalStrength.Good /* Good */, "Good", "Good"),
                    new XmlEnumValue(Dot11SignalStrength.VeryGood /* VeryGood */, "VeryGood", "Very Good"),
                    new XmlEnumValue(Dot11SignalStrength.Extended /* Extended */, "Extended", "Extended"),
                });
        }

        #endregion
    }
}

/*
 * Converts ONVIF enumeration members to and from the text used for them in XML, and exposes a
 * cached table of each enumeration's members. For each enumeration, ToXml turns a member into its
 * wire string through a switch, and the matching Parse method turns a wire string back into a
 * member. The ValuesOf methods build an array of XmlEnumValue entries on first call, store it in a
 * static field and return that same array afterwards. Those fields are the only shared state. No
 * call order is required, because each table builds itself the first time it is asked for.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    public static partial class EnumXml
    {
        /// <summary>
        /// Fields like this start as null. A ValuesOf method fills its field on first call by
        /// passing it by reference to LazyInitializer.EnsureInitialized, as ValuesOfAFModes does
        /// with this one. After that, the field keeps the published array and every later call
        /// returns it.
        /// </summary>
        static XmlEnumValue[] s_valuesOfAFModes;
        static XmlEnumValue[] s_valuesOfAudioClassType;
        static XmlEnumValue[] s_valuesOfAudioClassification;
        static XmlEnumValue[] s_valuesOfAudioEncoding;
        static XmlEnumValue[] s_valuesOfAudioEncodingMimeNames;
        static XmlEnumValue[] s_valuesOfAutoFocusMode;
        static XmlEnumValue[] s_valuesOfBacklightCompensationMode;
        static XmlEnumValue[] s_valuesOfBagCategory;
        static XmlEnumValue[] s_valuesOfBarcodeType;
        static XmlEnumValue[] s_valuesOfBodyShape;
        static XmlEnumValue[] s_valuesOfBottomsCategory;
        static XmlEnumValue[] s_valuesOfBottomsStyle;
        static XmlEnumValue[] s_valuesOfCapabilityCategory;
        static XmlEnumValue[] s_valuesOfCartCategory;
        static XmlEnumValue[] s_valuesOfChin;
        static XmlEnumValue[] s_valuesOfClassType;
        static XmlEnumValue[] s_valuesOfComplexion;
        static XmlEnumValue[] s_valuesOfDefoggingMode;
        static XmlEnumValue[] s_valuesOfDigitalIdleState;
        static XmlEnumValue[] s_valuesOfDiscoveryMode;
        static XmlEnumValue[] s_valuesOfDot11AuthAndMangementSuite;
        static XmlEnumValue[] s_valuesOfDot11Cipher;
        static XmlEnumValue[] s_valuesOfDot11SecurityMode;
        static XmlEnumValue[] s_valuesOfDot11SignalStrength;
        static XmlEnumValue[] s_valuesOfDot11StationMode;
        static XmlEnumValue[] s_valuesOfDuplex;
        static XmlEnumValue[] s_valuesOfDynamicDNSType;
        static XmlEnumValue[] s_valuesOfEFlipMode;
        static XmlEnumValue[] s_valuesOfEarShape;
        static XmlEnumValue[] s_valuesOfEnabled;
        static XmlEnumValue[] s_valuesOfEncryptionMode;
        static XmlEnumValue[] s_valuesOfEntity;
        static XmlEnumValue[] s_valuesOfExposureMode;
        static XmlEnumValue[] s_valuesOfExposurePriority;
        static XmlEnumValue[] s_valuesOfExpression;
        static XmlEnumValue[] s_valuesOfExtendedDirection;
        static XmlEnumValue[] s_valuesOfEyeShape;
        static XmlEnumValue[] s_valuesOfEyeball;
        static XmlEnumValue[] s_valuesOfEyebrowSpace;
        static XmlEnumValue[] s_valuesOfEyebrowWidth;
        static XmlEnumValue[] s_valuesOfEyelid;
        static XmlEnumValue[] s_valuesOfFacialShape;
        static XmlEnumValue[] s_valuesOfFactoryDefaultType;
        static XmlEnumValue[] s_valuesOfFaultCodesType;
        static XmlEnumValue[] s_valuesOfFrecklesType;
        static XmlEnumValue[] s_valuesOfGender;
        static XmlEnumValue[] s_valuesOfGrain;
        static XmlEnumValue[] s_valuesOfH264Profile;
        static XmlEnumValue[] s_valuesOfHairStyle;
        static XmlEnumValue[] s_valuesOfHatType;
        static XmlEnumValue[] s_valuesOfHelmetType;
        static XmlEnumValue[] s_valuesOfHumanActivity;
        static XmlEnumValue[] s_valuesOfIPAddressFilterType;
        static XmlEnumValue[] s_valuesOfIPType;
        static XmlEnumValue[] s_valuesOfIPv6DHCPConfiguration;
        static XmlEnumValue[] s_valuesOfImageSendingType;
        static XmlEnumValue[] s_valuesOfImageStabilizationMode;
        static XmlEnumValue[] s_valuesOfIrCutFilterAutoBoundaryType;
        static XmlEnumValue[] s_valuesOfIrCutFilterMode;
        static XmlEnumValue[] s_valuesOfItemsChoiceType;
        static XmlEnumValue[] s_valuesOfItemsChoiceType1;
        static XmlEnumValue[] s_valuesOfItemsChoiceType2;
        static XmlEnumValue[] s_valuesOfItemsChoiceType3;
        static XmlEnumValue[] s_valuesOfLabelAuthority;
        static XmlEnumValue[] s_valuesOfLength;
        static XmlEnumValue[] s_valuesOfLip;
        static XmlEnumValue[] s_valuesOfMetadataCompressionType;
        static XmlEnumValue[] s_valuesOfModeOfOperation;
        static XmlEnumValue[] s_valuesOfMoveAndTrackMethod;
        static XmlEnumValue[] s_valuesOfMoveStatus;
        static XmlEnumValue[] s_valuesOfMpeg4Profile;
        static XmlEnumValue[] s_valuesOfNetworkHostType;
        static XmlEnumValue[] s_valuesOfNetworkProtocolType;
        static XmlEnumValue[] s_valuesOfNoseBridge;
        static XmlEnumValue[] s_valuesOfNoseEnd;
        static XmlEnumValue[] s_valuesOfNoseLength;
        static XmlEnumValue[] s_valuesOfNoseWing;
        static XmlEnumValue[] s_valuesOfOSDType;
        static XmlEnumValue[] s_valuesOfObjectType;
        static XmlEnumValue[] s_valuesOfPTZPresetTourDirection;
        static XmlEnumValue[] s_valuesOfPTZPresetTourOperation;
        static XmlEnumValue[] s_valuesOfPTZPresetTourState;
        static XmlEnumValue[] s_valuesOfPlateType;
        static XmlEnumValue[] s_valuesOfPropertyOperation;
        static XmlEnumValue[] s_valuesOfReceiverMode;
        static XmlEnumValue[] s_valuesOfReceiverState;
        static XmlEnumValue[] s_valuesOfRecognitionType;
        static XmlEnumValue[] s_valuesOfRecordingStatus;
        static XmlEnumValue[] s_valuesOfRelationshipType;
        static XmlEnumValue[] s_valuesOfRelayIdleState;
        static XmlEnumValue[] s_valuesOfRelayLogicalState;
        static XmlEnumValue[] s_valuesOfRelayMode;
        static XmlEnumValue[] s_valuesOfReverseMode;
        static XmlEnumValue[] s_valuesOfRotateMode;
        static XmlEnumValue[] s_valuesOfSceneOrientationMode;
        static XmlEnumValue[] s_valuesOfSceneOrientationOption;
        static XmlEnumValue[] s_valuesOfScopeDefinition;
        static XmlEnumValue[] s_valuesOfSearchState;
        static XmlEnumValue[] s_valuesOfSetDateTimeType;
        static XmlEnumValue[] s_valuesOfShoesCategory;
        static XmlEnumValue[] s_valuesOfSmoking;
        static XmlEnumValue[] s_valuesOfSrtpSecurityAlgorithms;
        static XmlEnumValue[] s_valuesOfStorageStrategy;
        static XmlEnumValue[] s_valuesOfStreamType;
        static XmlEnumValue[] s_valuesOfSystemLogType;
        static XmlEnumValue[] s_valuesOfTargetFormat;
        static XmlEnumValue[] s_valuesOfToneCompensationMode;
        static XmlEnumValue[] s_valuesOfTopsCategory;
        static XmlEnumValue[] s_valuesOfTopsStyle;
        static XmlEnumValue[] s_valuesOfTrackType;
        static XmlEnumValue[] s_valuesOfTransportProtocol;
        static XmlEnumValue[] s_valuesOfUserLevel;
        static XmlEnumValue[] s_valuesOfUsingMobile;
        static XmlEnumValue[] s_valuesOfVehicleType;
        static XmlEnumValue[] s_valuesOfVideoEncoding;
        static XmlEnumValue[] s_valuesOfVideoEncodingMimeNames;
        static XmlEnumValue[] s_valuesOfVideoEncodingProfiles;
        static XmlEnumValue[] s_valuesOfViewModes;
        static XmlEnumValue[] s_valuesOfWeaponCategory;
        static XmlEnumValue[] s_valuesOfWeaponPose;
        static XmlEnumValue[] s_valuesOfWhiteBalanceMode;
        static XmlEnumValue[] s_valuesOfWideDynamicMode;
        static XmlEnumValue[] s_valuesOffaultcodeEnum;

        /// <summary>
        /// The switch covers the single member of AFModes. Any other integer cast to AFModes
        /// reaches the default branch and yields null, so callers writing XML must handle a null
        /// result rather than expect a string.
        /// </summary>
        public static String ToXml(AFModes value)
        {
            switch (value)
            {
                case AFModes.OnceAfterMove: return "OnceAfterMove";
                // Null, not an exception, marks an unmapped value. A caller that writes the result
                // straight into an attribute or element can end up with missing text.
                default: return null;
            }
        }

        /// <summary>
        /// Every input returns OnceAfterMove, whether it matches, is misspelled, empty or null. A
        /// C# string switch sends null to the default branch without throwing, so this method
        /// cannot report a parse failure.
        /// </summary>
        public static AFModes ParseAFModes(String text)
        {
            switch (text)
            {
                case "OnceAfterMove": return AFModes.OnceAfterMove;
                default: return AFModes.OnceAfterMove;
            }
        }

        /// <summary>
        /// Each XmlEnumValue takes the member, its identifier text and its wire text, which are
        /// identical here. If several threads call this at once, the factory lambda may run more
        /// than once, but EnsureInitialized publishes only one array and all callers receive it.
        /// </summary>
        public static IReadOnlyList<XmlEnumValue> ValuesOfAFModes()
        {
            return LazyInitializer.EnsureInitialized(
                ref s_valuesOfAFModes,
                () => new XmlEnumValue[]
                {
                    new XmlEnumValue(AFModes.OnceAfterMove, "OnceAfterMove", "OnceAfterMove"),
                });
        }

        /// <summary>
        /// The wire names keep the underscores of the member names, so the mapping is one-to-one
        /// text. An integer outside the four cases returns null.
        /// </summary>
        public static String ToXml(AudioClassType value)
        {
            switch (value)
            {
                case AudioClassType.gun_shot: return "gun_shot";
                case AudioClassType.scream: return "scream";
                case AudioClassType.glass_breaking: return "glass_breaking";
                case AudioClassType.tire_screech: return "tire_screech";
                default: return null;
            }
        }

        /// <summary>
        /// String matching is case-sensitive and ordinal. For example, "Gun_Shot" or "explosion"
        /// misses every case and falls to the default, which gives gun_shot. A result of gun_shot
        /// therefore does not prove the input said "gun_shot".
        /// </summary>
        public static AudioClassType ParseAudioClassType(String text)
        {
            switch (text)
            {
                case "gun_shot": return AudioClassType.gun_shot;
                case "scream": return AudioClassType.scream;
                case "glass_breaking": return AudioClassType.glass_breaking;
                case "tire_screech": return AudioClassType.tire_screech;
                default: return AudioClassType.gun_shot;
            }
        }

        /// <summary>
        /// The entries are listed in the same order as the switch cases. The first entry, gun_shot,
        /// is also the value Parse falls back to.
        /// </summary>
        public static IReadOnlyList<XmlEnumValue> ValuesOfAudioClassType()
        {
            return LazyInitializer.EnsureInitialized(
                ref s_valuesOfAudioClassType,
                () => new XmlEnumValue[]
                {
                    new XmlEnumValue(AudioClassType.gun_shot, "gun_shot", "gun_shot"),
                    new XmlEnumValue(AudioClassType.scream, "scream", "scream"),
                    new XmlEnumValue(AudioClassType.glass_breaking, "glass_breaking", "glass_breaking"),
                    new XmlEnumValue(AudioClassType.tire_screech, "tire_screech", "tire_screech"),
                });
        }

        /// <summary>
        /// This enumeration uses PascalCase wire names and has five members, including Alarm, which
        /// AudioClassType lacks. Values are not interchangeable between the two enumerations even
        /// where the meaning matches.
        /// </summary>
        public static String ToXml(AudioClassification value)
        {
            switch (value)
            {
                case AudioClassification.GunShot: return "GunShot";
                case AudioClassification.Scream: return "Scream";
                case AudioClassification.GlassBreaking: return "GlassBreaking";
                case AudioClassification.TireScreech: return "TireScreech";
                case AudioClassification.Alarm: return "Alarm";
                default: return null;
            }
        }

        /// <summary>
        /// For example, "gun_shot" (the AudioClassType spelling) matches no case here and returns
        /// GunShot only through the default branch. Likewise "Alarm " with a trailing space falls
        /// back to GunShot.
        /// </summary>
        public static AudioClassification ParseAudioClassification(String text)
        {
            switch (text)
            {
                case "GunShot": return AudioClassification.GunShot;
                case "Scream": return AudioClassification.Scream;
                case "GlassBreaking": return AudioClassification.GlassBreaking;
                case "TireScreech": return AudioClassification.TireScreech;
                case "Alarm": return AudioClassification.Alarm;
                default: return AudioClassification.GunShot;
            }
        }

        /// <summary>
        /// The table is cached separately from the AudioClassType table, in its own field. Each
        /// call after the first returns the same five-entry array.
        /// </summary>
        public static IReadOnlyList<XmlEnumValue> ValuesOfAudioClassification()
        {
            return LazyInitializer.EnsureInitialized(
                ref s_valuesOfAudioClassification,
                () => new XmlEnumValue[]
                {
                    new XmlEnumValue(AudioClassification.GunShot, "GunShot", "GunShot"),
                    new XmlEnumValue(AudioClassification.Scream, "Scream", "Scream"),
                    new XmlEnumValue(AudioClassification.GlassBreaking, "GlassBreaking", "GlassBreaking"),
                    new XmlEnumValue(AudioClassification.TireScreech, "TireScreech", "TireScreech"),
                    new XmlEnumValue(AudioClassification.Alarm, "Alarm", "Alarm"),
                });
        }

        /// <summary>
        /// The wire text equals the member name for all four codecs. For example,
        /// AudioEncoding.OPUS becomes "OPUS".
        /// </summary>
        public static String ToXml(AudioEncoding value)
        {
            switch (value)
            {
                case AudioEncoding.G711: return "G711";
                case AudioEncoding.G726: return "G726";
                case AudioEncoding.AAC: return "AAC";
                case AudioEncoding.OPUS: return "OPUS";
                default: return null;
            }
        }

        /// <summary>
        /// Matching is exact, so "opus" in lower case misses the OPUS case and yields G711 from the
        /// default. So does any codec name not listed here.
        /// </summary>
        public static AudioEncoding ParseAudioEncoding(String text)
        {
            switch (text)
            {
                case "G711": return AudioEncoding.G711;
                case "G726": return AudioEncoding.G726;
                case "AAC": return AudioEncoding.AAC;
                case "OPUS": return AudioEncoding.OPUS;
                default: return AudioEncoding.G711;
            }
        }

        public static IReadOnlyList<XmlEnumValue> ValuesOfAudioEncoding()
        {
            return LazyInitializer.EnsureInitialized(
                ref s_valuesOfAudioEncoding,
                () => new XmlEnumValue[]
                {
                    new XmlEnumValue(AudioEncoding.G711, "G711", "G711"),
                    new XmlEnumValue(AudioEncoding.G726, "G726", "G726"),
                    new XmlEnumValue(AudioEncoding.AAC, "AAC", "AAC"),
                    new XmlEnumValue(AudioEncoding.OPUS, "OPUS", "OPUS"),
                });
        }

        /// <summary>
        /// Two members differ from their wire text, because hyphens cannot appear in C#
        /// identifiers. MP4ALATM is written as "MP4A-LATM" and mpeg4generic as "mpeg4-generic". The
        /// switch is where the hyphen is restored.
        /// </summary>
        public static String ToXml(AudioEncodingMimeNames value)
        {
            switch (value)
            {
                case AudioEncodingMimeNames.PCMU: return "PCMU";
                case AudioEncodingMimeNames.G726: return "G726";
                case AudioEncodingMimeNames.MP4ALATM: return "MP4A-LATM";
                case AudioEncodingMimeNames.mpeg4generic: return "mpeg4-generic";
                default: return null;
            }
        }

        /// <summary>
        /// Only the hyphenated spellings map back to their members. For example, "MP4ALATM" without
        /// the hyphen misses every case and returns PCMU through the default.
        /// </summary>
        public static AudioEncodingMimeNames ParseAudioEncodingMimeNames(String text)
        {
            switch (text)
            {
                case "PCMU": return AudioEncodingMimeNames.PCMU;
                case "G726": return AudioEncodingMimeNames.G726;
                case "MP4A-LATM": return AudioEncodingMimeNames.MP4ALATM;
                case "mpeg4-generic": return AudioEncodingMimeNames.mpeg4generic;
                default: return AudioEncodingMimeNames.PCMU;
            }
        }

        /// <summary>
        /// The second and third constructor arguments differ here, which shows their roles. The
        /// second is the identifier text, "MP4ALATM", and the third is the wire text, "MP4A-LATM".
        /// </summary>
        public static IReadOnlyList<XmlEnumValue> ValuesOfAudioEncodingMimeNames()
        {
            return LazyInitializer.EnsureInitialized(
                ref s_valuesOfAudioEncodingMimeNames,
                () => new XmlEnumValue[]
                {
                    new XmlEnumValue(AudioEncodingMimeNames.PCMU, "PCMU", "PCMU"),
                    new XmlEnumValue(AudioEncodingMimeNames.G726, "G726", "G726"),
                    new XmlEnumValue(AudioEncodingMimeNames.MP4ALATM, "MP4ALATM", "MP4A-LATM"),
                    new XmlEnumValue(AudioEncodingMimeNames.mpeg4generic, "mpeg4generic", "mpeg4-generic"),
                });
        }

        /// <summary>
        /// Both wire strings are upper case, matching the member names exactly.
        /// </summary>
        public static String ToXml(AutoFocusMode value)
        {
            switch (value)
            {
                case AutoFocusMode.AUTO: return "AUTO";
                case AutoFocusMode.MANUAL: return "MANUAL";
                default: return null;
            }
        }

        /// <summary>
        /// Lower-case input such as "manual" does not match "MANUAL" and silently becomes AUTO. So
        /// an unrecognised focus mode reads as automatic focus.
        /// </summary>
        public static AutoFocusMode ParseAutoFocusMode(String text)
        {
            switch (text)
            {
                case "AUTO": return AutoFocusMode.AUTO;
                case "MANUAL": return AutoFocusMode.MANUAL;
                // AUTO is both the first case and the fallback, so it absorbs every unknown or
                // null input.
                default: return AutoFocusMode.AUTO;
            }
        }

        /// <summary>
        /// The table contains two entries, in the same order as the switch.
        /// </summary>
        public static IReadOnlyList<XmlEnumValue> ValuesOfAutoFocusMode()
        {
            return LazyInitializer.EnsureInitialized(
                ref s_valuesOfAutoFocusMode,
                () => new XmlEnumValue[]
                {
                    new XmlEnumValue(AutoFocusMode.AUTO, "AUTO", "AUTO"),
                    new XmlEnumValue(AutoFocusMode.MANUAL, "MANUAL", "MANUAL"),
                });
        }

        /// <summary>
        /// OFF and ON map to themselves. Any other cast integer returns null.
        /// </summary>
        public static String ToXml(BacklightCompensationMode value)
        {
            switch (value)
            {
                case BacklightCompensationMode.OFF: return "OFF";
                case BacklightCompensationMode.ON: return "ON";
                default: return null;
            }
        }

        /// <summary>
        /// Text other than the exact "OFF" or "ON", such as "On" or an empty string, returns OFF.
        /// Unknown input therefore reads as compensation switched off.
        /// </summary>
        public static BacklightCompensationMode ParseBacklightCompensationMode(String text)
        {
            switch (text)
            {
                case "OFF": return BacklightCompensationMode.OFF;
                case "ON": return BacklightCompensationMode.ON;
                default: return BacklightCompensationMode.OFF;
            }
        }

        /// <summary>
        /// The cached two-entry table lists OFF first, matching the Parse fallback.
        /// </summary>
        public static IReadOnlyList<XmlEnumValue> ValuesOfBacklightCompensationMode()
        {
            return LazyInitializer.EnsureInitialized(
                ref s_valuesOfBacklightCompensationMode,
                () => new XmlEnumValue[]
                {
                    new XmlEnumValue(BacklightCompensationMode.OFF, "OFF", "OFF"),
                    new XmlEnumValue(BacklightCompensationMode.ON, "ON", "ON"),
                });
        }

        /// <summary>
        /// This enumeration has seven members, including Other. The wire text equals each member
        /// name.
        /// </summary>
        public static String ToXml(BagCategory value)
        {
            switch (value)
            {
                case BagCategory.ShoulderBag: return "ShoulderBag";
                case BagCategory.Backpack: return "Backpack";
                case BagCategory.ToteBag: return "ToteBag";
                case BagCategory.Briefcase: return "Briefcase";
                case BagCategory.Suitcase: return "Suitcase";
                case BagCategory.SingleShoulderBag: return "SingleShoulderBag";
                case BagCategory.Other: return "Other";
                default: return null;
            }
        }

        /// <summary>
        /// Unrecognised text maps to ShoulderBag, the first case, not to Other. For example,
        /// "Handbag" yields ShoulderBag even though Other exists as a member.
        /// </summary>
        public static BagCategory ParseBagCategory(String text)
        {
            switch (text)
            {
                case "ShoulderBag": return BagCategory.ShoulderBag;
                case "Backpack": return BagCategory.Backpack;
                case "ToteBag": return BagCategory.ToteBag;
                case "Briefcase": return BagCategory.Briefcase;
                case "Suitcase": return BagCategory.Suitcase;
                case "SingleShoulderBag": return BagCategory.SingleShoulderBag;
                case "Other": return BagCategory.Other;
                // The fallback is ShoulderBag rather than Other, in keeping with every other Parse
                // method here, which returns its first listed member.
                default: return BagCategory.ShoulderBag;
            }
        }

        /// <summary>
        /// The seven entries follow the switch order, with Other last.
        /// </summary>
        public static IReadOnlyList<XmlEnumValue> ValuesOfBagCategory()
        {
            return LazyInitializer.EnsureInitialized(
                ref s_valuesOfBagCategory,
                () => new XmlEnumValue[]
                {
                    new XmlEnumValue(BagCategory.ShoulderBag, "ShoulderBag", "ShoulderBag"),
                    new XmlEnumValue(BagCategory.Backpack, "Backpack", "Backpack"),
                    new XmlEnumValue(BagCategory.ToteBag, "ToteBag", "ToteBag"),
                    new XmlEnumValue(BagCategory.Briefcase, "Briefcase", "Briefcase"),
                    new XmlEnumValue(BagCategory.Suitcase, "Suitcase", "Suitcase"),
                    new XmlEnumValue(BagCategory.SingleShoulderBag, "SingleShoulderBag", "SingleShoulderBag"),
                    new XmlEnumValue(BagCategory.Other, "Other", "Other"),
                });
        }

        /// <summary>
        /// The switch has 28 cases. Most wire names add hyphens the identifiers cannot hold: for
        /// example, Code25Interleaved becomes "Code-25-Interleaved" and UPCA becomes "UPC-A".
        /// DataMatrix, Maxicode, Postnet, RM4SCC, PDF417 and QRCode keep their names unchanged.
        /// </summary>
        public static String ToXml(BarcodeType value)
        {
            switch (value)
            {
                // The hyphen sits between the family name and the number, as in "Code-39".
                // Code128, ISBN13 and EAN128 follow the same pattern.
                case BarcodeType.Code39: return "Code-39";
                case BarcodeType.Code49: return "Code-49";
                case BarcodeType.Code93: return "Code-93";
                case BarcodeType.Code128: return "Code-128";
                case BarcodeType.Code11: return "Code-11";
                case BarcodeType.Code25Interleaved: return "Code-25-Interleaved";
                case BarcodeType.Code25NonInterleaved: return "Code-25-NonInterleaved";
                case BarcodeType.DataMatrix: return "DataMatrix";
                case BarcodeType.Maxicode: return "Maxicode";
                case BarcodeType.Postnet: return "Postnet";
                case BarcodeType.RM4SCC: return "RM4SCC";
                case BarcodeType.ISBN13: return "ISBN-13";
                case BarcodeType.ISBN13Dual: return "ISBN-13-Dual";
                case BarcodeType.ISBN10: return "ISBN-10";
                case BarcodeType.ITF14: return "ITF-14";
                case BarcodeType.EAN2: return "EAN-2";
                case BarcodeType.EAN8: return "EAN-8";
                case BarcodeType.EAN13: return "EAN-13";
                case BarcodeType.EAN14: return "EAN-14";
                case BarcodeType.EAN18: return "EAN-18";
                case BarcodeType.EAN99: return "EAN-99";
                case BarcodeType.EAN128: return "EAN-128";
                case BarcodeType.SCC14: return "SCC-14";
                case BarcodeType.SSCC18: return "SSCC-18";
                case BarcodeType.UPCA: return "UPC-A";
                case BarcodeType.UPCE: return "UPC-E";
                case BarcodeType.PDF417: return "PDF417";
                case BarcodeType.QRCode: return "QRCode";
                default: return null;
            }
        }

        /// <summary>
        /// Only the hyphenated wire forms match. For example, "EAN13" without its hyphen misses the
        /// "EAN-13" case and returns Code39 from the default. "Code39" also returns Code39, but
        /// only through the fallback.
        /// </summary>
        public static BarcodeType ParseBarcodeType(String text)
        {
            switch (text)
            {
                case "Code-39": return BarcodeType.Code39;
                case "Code-49": return BarcodeType.Code49;
                case "Code-93": return BarcodeType.Code93;
                case "Code-128": return BarcodeType.Code128;
                case "Code-11": return BarcodeType.Code11;
                case "Code-25-Interleaved": return BarcodeType.Code25Interleaved;
                case "Code-25-NonInterleaved": return BarcodeType.Code25NonInterleaved;
                case "DataMatrix": return BarcodeType.DataMatrix;
                case "Maxicode": return BarcodeType.Maxicode;
                case "Postnet": return BarcodeType.Postnet;
                case "RM4SCC": return BarcodeType.RM4SCC;
                case "ISBN-13": return BarcodeType.ISBN13;
                case "ISBN-13-Dual": return BarcodeType.ISBN13Dual;
                case "ISBN-10": return BarcodeType.ISBN10;
                case "ITF-14": return BarcodeType.ITF14;
                case "EAN-2": return BarcodeType.EAN2;
                case "EAN-8": return BarcodeType.EAN8;
                case "EAN-13": return BarcodeType.EAN13;
                case "EAN-14": return BarcodeType.EAN14;
                case "EAN-18": return BarcodeType.EAN18;
                case "EAN-99": return BarcodeType.EAN99;
                case "EAN-128": return BarcodeType.EAN128;
                case "SCC-14": return BarcodeType.SCC14;
                case "SSCC-18": return BarcodeType.SSCC18;
                case "UPC-A": return BarcodeType.UPCA;
                case "UPC-E": return BarcodeType.UPCE;
                case "PDF417": return BarcodeType.PDF417;
                case "QRCode": return BarcodeType.QRCode;
                // Code39 is the fallback for every unmatched, empty or null input. So a Code39
                // result may stand for any barcode name this switch does not recognise.
                default: return BarcodeType.Code39;
            }
        }
    }
}

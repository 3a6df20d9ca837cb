/*
 * Declares the enumerations that XmlSerializer reads and writes inside ONVIF, SOAP and
 * WS-Addressing messages, plus the internal Ns table of namespace URIs. Each enum is marked
 * Serializable, and all but the ItemsChoiceType group carry an XmlType namespace that places them
 * in their schema. XmlSerializer writes a member as its name, or as its XmlEnum text where one is
 * given, and never as its number. Renaming a member that has no XmlEnum therefore changes the XML
 * it produces and accepts. Text that matches no member, compared case-sensitively, makes
 * deserialization throw. Member order only sets the numbers code sees: default(IrCutFilterMode) is
 * ON, its first member.
 */
using System;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
	public enum Expression
	{
		
		/// <remarks/>
		Natural,
		
		/// <remarks/>
		Smile,
		
		/// <remarks/>
		RaisedEyebrows,
		
		/// <remarks/>
		Squint,
		
		/// <remarks/>
		Frown,
		
		/// <remarks/>
		Other,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum ExtendedDirection
	{
		
		/// <remarks/>
		Left,
		
		/// <remarks/>
		Right,
		
		/// <remarks/>
		Any,
		
		/// <remarks/>
		Entering,
		
		/// <remarks/>
		Exiting,
		
		/// <remarks/>
		Approaching,
		
		/// <remarks/>
		Departing,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
	public enum EyeShape
	{
		
		/// <remarks/>
		Almond,
		
		/// <remarks/>
		Round,
		
		/// <remarks/>
		Other,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
	public enum Eyeball
	{
		
		/// <remarks/>
		Black,
		
		/// <remarks/>
		Blue,
		
		/// <remarks/>
		Brown,
		
		/// <remarks/>
		Gray,
		
		/// <remarks/>
		Green,
		
		/// <remarks/>
		Pink,
		
		/// <remarks/>
		Other,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
	public enum EyebrowSpace
	{
		
		/// <remarks/>
		Joint,
		
		/// <remarks/>
		Separate,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
	public enum EyebrowWidth
	{
		
		/// <remarks/>
		Long,
		
		/// <remarks/>
		Short,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
	public enum Eyelid
	{
		
		/// <remarks/>
		Single,
		
		/// <remarks/>
		Double,
		
		/// <remarks/>
		Other,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
	public enum FacialShape
	{
		
		/// <remarks/>
		Long,
		
		/// <remarks/>
		Round,
		
		/// <remarks/>
		Square,
		
		/// <remarks/>
		Oval,
		
		/// <remarks/>
		Other,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum FactoryDefaultType
	{
		
		/// <remarks/>
		Hard,
		
		/// <remarks/>
		Soft,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.w3.org/2005/08/addressing")]
	public enum FaultCodesType
	{
		
		/// <remarks/>
		[XmlEnum("tns:InvalidAddressingHeader")]
		tnsInvalidAddressingHeader,
		
		/// <remarks/>
		[XmlEnum("tns:InvalidAddress")]
		tnsInvalidAddress,
		
		/// <remarks/>
		[XmlEnum("tns:InvalidEPR")]
		tnsInvalidEPR,
		
		/// <remarks/>
		[XmlEnum("tns:InvalidCardinality")]
		tnsInvalidCardinality,
		
		/// <remarks/>
		[XmlEnum("tns:MissingAddressInEPR")]
		tnsMissingAddressInEPR,
		
		/// <remarks/>
		[XmlEnum("tns:DuplicateMessageID")]
		tnsDuplicateMessageID,
		
		/// <remarks/>
		[XmlEnum("tns:ActionMismatch")]
		tnsActionMismatch,
		
		/// <remarks/>
		[XmlEnum("tns:MessageAddressingHeaderRequired")]
		tnsMessageAddressingHeaderRequired,
		
		/// <remarks/>
		[XmlEnum("tns:DestinationUnreachable")]
		tnsDestinationUnreachable,
		
		/// <remarks/>
		[XmlEnum("tns:ActionNotSupported")]
		tnsActionNotSupported,
		
		/// <remarks/>
		[XmlEnum("tns:EndpointUnavailable")]
		tnsEndpointUnavailable,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
	public enum FrecklesType
	{
		
		/// <remarks/>
		AroundCheek,
		
		/// <remarks/>
		Nose,
		
		/// <remarks/>
		forehead,
		
		/// <remarks/>
		Other,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
	public enum Gender
	{
		
		/// <remarks/>
		Male,
		
		/// <remarks/>
		Female,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
	public enum Grain
	{
		
		/// <remarks/>
		Stria,
		
		/// <remarks/>
		Plaid,
		
		/// <remarks/>
		PureColour,
		
		/// <remarks/>
		Decal,
		
		/// <remarks/>
		Other,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum H264Profile
	{
		
		/// <remarks/>
		Baseline,
		
		/// <remarks/>
		Main,
		
		/// <remarks/>
		Extended,
		
		/// <remarks/>
		High,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
	public enum HairStyle
	{
		
		/// <remarks/>
		Straight,
		
		/// <remarks/>
		Wave,
		
		/// <remarks/>
		Curly,
		
		/// <remarks/>
		CrewCut,
		
		/// <remarks/>
		Bald,
		
		/// <remarks/>
		Ponytail,
		
		/// <remarks/>
		Pigtail,
		
		/// <remarks/>
		Other,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
	public enum HatType
	{
		
		/// <remarks/>
		Cap,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
	public enum HelmetType
	{
		
		/// <remarks/>
		ConstructionCap,
		
		/// <remarks/>
		CycleCap,
		
		/// <remarks/>
		RidingHat,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
	public enum HumanActivity
	{
		
		/// <remarks/>
		Walking,
		
		/// <remarks/>
		Running,
		
		/// <remarks/>
		Fallen,
		
		/// <remarks/>
		Squatting,
		
		/// <remarks/>
		Sitting,
		
		/// <remarks/>
		Standing,
		
		/// <remarks/>
		Driving,
		
		/// <remarks/>
		Other,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum IPAddressFilterType
	{
		
		/// <remarks/>
		Allow,
		
		/// <remarks/>
		Deny,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum IPType
	{
		
		/// <remarks/>
		IPv4,
		
		/// <remarks/>
		IPv6,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum IPv6DHCPConfiguration
	{
		
		/// <remarks/>
		Auto,
		
		/// <remarks/>
		Stateful,
		
		/// <remarks/>
		Stateless,
		
		/// <remarks/>
		Off,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum ImageSendingType
	{
		
		/// <remarks/>
		Embedded,
		
		/// <remarks/>
		LocalStorage,
		
		/// <remarks/>
		RemoteStorage,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum ImageStabilizationMode
	{
		
		/// <remarks/>
		OFF,
		
		/// <remarks/>
		ON,
		
		/// <remarks/>
		AUTO,
		
		/// <remarks/>
		Extended,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum IrCutFilterAutoBoundaryType
	{
		
		/// <remarks/>
		Common,
		
		/// <remarks/>
		ToOn,
		
		/// <remarks/>
		ToOff,
		
		/// <remarks/>
		Extended,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum IrCutFilterMode
	{
		
		/// <remarks/>
		ON,
		
		/// <remarks/>
		OFF,
		
		/// <remarks/>
		AUTO,
	}
	
	/// <remarks/>
	[Serializable]
	public enum ItemsChoiceType
	{
		
		/// <remarks/>
		VideoAnalytics,
		
		/// <remarks/>
		PTZ,
		
		/// <remarks/>
		Event,
		
		/// <remarks/>
		Extension,
		
		/// <remarks/>
		SensorData,
		
		/// <remarks/>
		[XmlEnum("##any:")]
		Item,
	}
	
	/// <remarks/>
	[Serializable]
	public enum ItemsChoiceType1
	{
		
		/// <remarks/>
		Frame,
		
		/// <remarks/>
		Extension,
		
		/// <remarks/>
		[XmlEnum("##any:")]
		Item,
	}
	
	/// <remarks/>
	[Serializable]
	public enum ItemsChoiceType2
	{
		
		/// <remarks/>
		PTZStatus,
		
		/// <remarks/>
		Extension,
		
		/// <remarks/>
		[XmlEnum("##any:")]
		Item,
	}
	
	/// <remarks/>
	[Serializable]
	public enum ItemsChoiceType3
	{
		
		/// <remarks/>
		NotificationMessage,
		
		/// <remarks/>
		Extension,
		
		/// <remarks/>
		[XmlEnum("##any:")]
		Item,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum LabelAuthority
	{
		
		/// <remarks/>
		ISO_3864,
		
		/// <remarks/>
		ISO_7010,
		
		/// <remarks/>
		UNECE_ADR,
		
		/// <remarks/>
		UNECE_GHS,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
	public enum Length
	{
		
		/// <remarks/>
		Long,
		
		/// <remarks/>
		Medium,
		
		/// <remarks/>
		Short,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
	public enum Lip
	{
		
		/// <remarks/>
		Full,
		
		/// <remarks/>
		Medium,
		
		/// <remarks/>
		Thin,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum MetadataCompressionType
	{
		
		/// <remarks/>
		None,
		
		/// <remarks/>
		GZIP,
		
		/// <remarks/>
		EXI,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum ModeOfOperation
	{
		
		/// <remarks/>
		Idle,
		
		/// <remarks/>
		Active,
		
		/// <remarks/>
		Unknown,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum MoveAndTrackMethod
	{
		
		/// <remarks/>
		PresetToken,
		
		/// <remarks/>
		GeoLocation,
		
		/// <remarks/>
		PTZVector,
		
		/// <remarks/>
		ObjectID,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum MoveStatus
	{
		
		/// <remarks/>
		IDLE,
		
		/// <remarks/>
		MOVING,
		
		/// <remarks/>
		UNKNOWN,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum Mpeg4Profile
	{
		
		/// <remarks/>
		SP,
		
		/// <remarks/>
		ASP,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum NetworkHostType
	{
		
		/// <remarks/>
		IPv4,
		
		/// <remarks/>
		IPv6,
		
		/// <remarks/>
		DNS,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum NetworkProtocolType
	{
		
		/// <remarks/>
		HTTP,
		
		/// <remarks/>
		HTTPS,
		
		/// <remarks/>
		RTSP,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
	public enum NoseBridge
	{
		
		/// <remarks/>
		Straight,
		
		/// <remarks/>
		Arch,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
	public enum NoseEnd
	{
		
		/// <remarks/>
		Snub,
		
		/// <remarks/>
		Turnedup,
		
		/// <remarks/>
		Flat,
		
		/// <remarks/>
		Hooked,
		
		/// <remarks/>
		Other,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
	public enum NoseLength
	{
		
		/// <remarks/>
		Short,
		
		/// <remarks/>
		Long,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
	public enum NoseWing
	{
		
		/// <remarks/>
		Narrow,
		
		/// <remarks/>
		Broad,
	}
	
	/// <summary>
	/// Holds namespace URIs as compile-time string constants visible only inside this assembly. The
	/// XmlType attributes in this file spell their URIs out as literals instead of reading these
	/// constants. Editing a value here therefore moves no enum to another namespace, and editing an
	/// attribute leaves the matching constant as it was. Because the fields are const, every use is
	/// compiled with the value copied in at that point, so a change takes effect only when the
	/// using code is rebuilt.
	/// </summary>
	internal static class Ns
	{
		/// <summary>
		/// Namespace of the human-body attribute enums above, such as Grain, HumanActivity,
		/// TopsStyle and WeaponPose. The string is identical, character for character, to the one
		/// in their XmlType attributes, and XmlSerializer matches namespaces only by exact string
		/// comparison.
		/// </summary>
		public const string AnalyticsHumanbody = "http://www.onvif.org/ver20/analytics/humanbody";
		/// <summary>
		/// Namespace shared by the face-attribute enums, for example Expression, Eyeball, HairStyle
		/// and NoseWing. Gender and Length are declared in it too. Because HairStyle and others
		/// each hold an Other member, the same member name appears in several enums here; each is
		/// scoped by its own type and namespace, so they do not clash.
		/// </summary>
		public const string AnalyticsHumanface = "http://www.onvif.org/ver20/analytics/humanface";
		/// <summary>
		/// OASIS WS-BaseNotification namespace (wsn b-2), the base that ONVIF event subscription
		/// and notification messages are built on. None of the enums in this file are declared in
		/// it.
		/// </summary>
		public const string B2 = "http://docs.oasis-open.org/wsn/b-2";
		/// <summary>
		/// OASIS WS-BaseFaults namespace (wsrf bf-2), which defines the base fault structure that
		/// WS-Notification and WS-Resource faults extend with their own fault types.
		/// </summary>
		public const string Bf2 = "http://docs.oasis-open.org/wsrf/bf-2";
		/// <summary>
		/// ONVIF common schema namespace, used by most enums here, such as VideoEncoding,
		/// IrCutFilterMode and UserLevel. ViewModes, also in this namespace, writes a literal "tt:"
		/// prefix into each member's text. For example, ttFisheye becomes "tt:Fisheye" and
		/// tt360Panorama becomes "tt:360Panorama", so the member names drop the colon that the XML
		/// text keeps.
		/// </summary>
		public const string OnvifVer10 = "http://www.onvif.org/ver10/schema";
		/// <summary>
		/// OASIS WS-Resource namespace (wsrf r-2), the resource part of the WS-Resource Framework
		/// whose faults build on the base faults above.
		/// </summary>
		public const string R2 = "http://docs.oasis-open.org/wsrf/r-2";
		/// <summary>
		/// SOAP 1.2 envelope namespace, where faultcodeEnum is declared. Its members write literal
		/// text such as "tns:Sender" and "tns:Receiver". XmlSerializer treats that text as a plain
		/// string, so the prefix is part of what it writes and compares, and it is not resolved
		/// against the namespace declarations in scope.
		/// </summary>
		public const string SoapEnvelope = "http://www.w3.org/2003/05/soap-envelope";
		/// <summary>
		/// OASIS WS-Topics namespace (wsn t-1), which defines topic sets and the topic expression
		/// dialects used to pick which notifications a subscriber receives.
		/// </summary>
		public const string T1 = "http://docs.oasis-open.org/wsn/t-1";
		/// <summary>
		/// ONVIF physical access control namespace, where RecognitionType is declared. Its members
		/// also carry a literal prefix in their XML text, so ptCard is written as "pt:Card" and
		/// ptREX as "pt:REX". Only that exact text is read back into the member.
		/// </summary>
		public const string Ver10Pacs = "http://www.onvif.org/ver10/pacs";
		/// <summary>
		/// XOP include namespace. Its Include element stands in for inline binary content and
		/// points to a separate MIME part when a message is sent as MTOM.
		/// </summary>
		public const string XopInclude = "http://www.w3.org/2004/08/xop/include";
		/// <summary>
		/// XML Schema wildcard token for an element in any namespace. Each ItemsChoiceType enum
		/// gives its Item member the XmlEnum text "##any:", which is this token plus a colon and an
		/// empty local name. That is the form XmlSerializer uses to name the case where a choice
		/// holds an arbitrary element rather than one of the named ones.
		/// </summary>
		public const string any = "##any";
		/// <summary>
		/// W3C xmlmime namespace, which supplies the contentType and expectedContentTypes
		/// attributes that label base64Binary content with a media type.
		/// </summary>
		public const string i05Xmlmime = "http://www.w3.org/2005/05/xmlmime";
		/// <summary>
		/// WS-Addressing 1.0 namespace, where FaultCodesType and RelationshipType are declared.
		/// FaultCodesType members write "tns:"-prefixed text such as "tns:InvalidAddress".
		/// RelationshipType has one member, and it writes the full reply URI as its text instead of
		/// its long generated name.
		/// </summary>
		public const string i08Addressing = "http://www.w3.org/2005/08/addressing";
		/// <summary>
		/// Namespace permanently bound to the xml prefix. Attributes such as xml:lang and xml:space
		/// belong to it without any namespace declaration in the document.
		/// </summary>
		public const string i1998Namespace = "http://www.w3.org/XML/1998/namespace";
	}

	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum OSDType
	{
		
		/// <remarks/>
		Text,
		
		/// <remarks/>
		Image,
		
		/// <remarks/>
		Extended,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum ObjectType
	{
		
		/// <remarks/>
		Animal,
		
		/// <remarks/>
		HumanFace,
		
		/// <remarks/>
		Human,
		
		/// <remarks/>
		Bicycle,
		
		/// <remarks/>
		Vehicle,
		
		/// <remarks/>
		LicensePlate,
		
		/// <remarks/>
		Bike,
		
		/// <remarks/>
		Barcode,
		
		/// <remarks/>
		Fire,
		
		/// <remarks/>
		Smoke,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum PTZPresetTourDirection
	{
		
		/// <remarks/>
		Forward,
		
		/// <remarks/>
		Backward,
		
		/// <remarks/>
		Extended,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum PTZPresetTourOperation
	{
		
		/// <remarks/>
		Start,
		
		/// <remarks/>
		Stop,
		
		/// <remarks/>
		Pause,
		
		/// <remarks/>
		Extended,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum PTZPresetTourState
	{
		
		/// <remarks/>
		Idle,
		
		/// <remarks/>
		Touring,
		
		/// <remarks/>
		Paused,
		
		/// <remarks/>
		Extended,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum PlateType
	{
		
		/// <remarks/>
		Normal,
		
		/// <remarks/>
		Police,
		
		/// <remarks/>
		Diplomat,
		
		/// <remarks/>
		Temporary,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum PropertyOperation
	{
		
		/// <remarks/>
		Initialized,
		
		/// <remarks/>
		Deleted,
		
		/// <remarks/>
		Changed,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum ReceiverMode
	{
		
		/// <remarks/>
		AutoConnect,
		
		/// <remarks/>
		AlwaysConnect,
		
		/// <remarks/>
		NeverConnect,
		
		/// <remarks/>
		Unknown,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum ReceiverState
	{
		
		/// <remarks/>
		NotConnected,
		
		/// <remarks/>
		Connecting,
		
		/// <remarks/>
		Connected,
		
		/// <remarks/>
		Unknown,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/pacs")]
	public enum RecognitionType
	{
		
		/// <remarks/>
		[XmlEnum("pt:Card")]
		ptCard,
		
		/// <remarks/>
		[XmlEnum("pt:PIN")]
		ptPIN,
		
		/// <remarks/>
		[XmlEnum("pt:Fingerprint")]
		ptFingerprint,
		
		/// <remarks/>
		[XmlEnum("pt:Face")]
		ptFace,
		
		/// <remarks/>
		[XmlEnum("pt:Iris")]
		ptIris,
		
		/// <remarks/>
		[XmlEnum("pt:Vein")]
		ptVein,
		
		/// <remarks/>
		[XmlEnum("pt:Palm")]
		ptPalm,
		
		/// <remarks/>
		[XmlEnum("pt:Retina")]
		ptRetina,
		
		/// <remarks/>
		[XmlEnum("pt:LicensePlate")]
		ptLicensePlate,
		
		/// <remarks/>
		[XmlEnum("pt:REX")]
		ptREX,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum RecordingStatus
	{
		
		/// <remarks/>
		Initiated,
		
		/// <remarks/>
		Recording,
		
		/// <remarks/>
		Stopped,
		
		/// <remarks/>
		Removing,
		
		/// <remarks/>
		Removed,
		
		/// <remarks/>
		Unknown,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.w3.org/2005/08/addressing")]
	public enum RelationshipType
	{
		
		/// <remarks/>
		[XmlEnum("http://www.w3.org/2005/08/addressing/reply")]
		httpwwww3org200508addressingreply,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum RelayIdleState
	{
		
		/// <remarks/>
		closed,
		
		/// <remarks/>
		open,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum RelayLogicalState
	{
		
		/// <remarks/>
		active,
		
		/// <remarks/>
		inactive,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum RelayMode
	{
		
		/// <remarks/>
		Monostable,
		
		/// <remarks/>
		Bistable,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum ReverseMode
	{
		
		/// <remarks/>
		OFF,
		
		/// <remarks/>
		ON,
		
		/// <remarks/>
		AUTO,
		
		/// <remarks/>
		Extended,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum RotateMode
	{
		
		/// <remarks/>
		OFF,
		
		/// <remarks/>
		ON,
		
		/// <remarks/>
		AUTO,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum SceneOrientationMode
	{
		
		/// <remarks/>
		MANUAL,
		
		/// <remarks/>
		AUTO,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum SceneOrientationOption
	{
		
		/// <remarks/>
		Below,
		
		/// <remarks/>
		Horizon,
		
		/// <remarks/>
		Above,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum ScopeDefinition
	{
		
		/// <remarks/>
		Fixed,
		
		/// <remarks/>
		Configurable,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum SearchState
	{
		
		/// <remarks/>
		Queued,
		
		/// <remarks/>
		Searching,
		
		/// <remarks/>
		Completed,
		
		/// <remarks/>
		Unknown,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum SetDateTimeType
	{
		
		/// <remarks/>
		Manual,
		
		/// <remarks/>
		NTP,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
	public enum ShoesCategory
	{
		
		/// <remarks/>
		Boots,
		
		/// <remarks/>
		LeatherShoes,
		
		/// <remarks/>
		Sneakers,
		
		/// <remarks/>
		Sandal,
		
		/// <remarks/>
		Slipper,
		
		/// <remarks/>
		Other,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
	public enum Smoking
	{
		
		/// <remarks/>
		NoSmoking,
		
		/// <remarks/>
		Cigar,
		
		/// <remarks/>
		ElectronicCigarettes,
		
		/// <remarks/>
		Other,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum SrtpSecurityAlgorithms
	{
		
		/// <remarks/>
		NONE,
		
		/// <remarks/>
		AES_CM_128_HMAC_SHA1_80,
		
		/// <remarks/>
		AEAD_AES_128_GCM,
		
		/// <remarks/>
		AEAD_AES_256_GCM,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum StorageStrategy
	{
		
		/// <remarks/>
		External,
		
		/// <remarks/>
		Local,
		
		/// <remarks/>
		Both,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum StreamType
	{
		
		/// <remarks/>
		[XmlEnum("RTP-Unicast")]
		RTPUnicast,
		
		/// <remarks/>
		[XmlEnum("RTP-Multicast")]
		RTPMulticast,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum SystemLogType
	{
		
		/// <remarks/>
		System,
		
		/// <remarks/>
		Access,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum TargetFormat
	{
		
		/// <remarks/>
		MP4,
		
		/// <remarks/>
		CMAF,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum ToneCompensationMode
	{
		
		/// <remarks/>
		OFF,
		
		/// <remarks/>
		ON,
		
		/// <remarks/>
		AUTO,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
	public enum TopsCategory
	{
		
		/// <remarks/>
		LongSleeve,
		
		/// <remarks/>
		ShortSleeve,
		
		/// <remarks/>
		Sleeveless,
		
		/// <remarks/>
		Other,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
	public enum TopsStyle
	{
		
		/// <remarks/>
		Tailor,
		
		/// <remarks/>
		Jacket,
		
		/// <remarks/>
		Shirt,
		
		/// <remarks/>
		Sweater,
		
		/// <remarks/>
		Overcoat,
		
		/// <remarks/>
		Dress,
		
		/// <remarks/>
		Vest,
		
		/// <remarks/>
		SafetyVest,
		
		/// <remarks/>
		Other,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum TrackType
	{
		
		/// <remarks/>
		Video,
		
		/// <remarks/>
		Audio,
		
		/// <remarks/>
		Metadata,
		
		/// <remarks/>
		Extended,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum TransportProtocol
	{
		
		/// <remarks/>
		UDP,
		
		/// <remarks/>
		TCP,
		
		/// <remarks/>
		RTSP,
		
		/// <remarks/>
		HTTP,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum UserLevel
	{
		
		/// <remarks/>
		Administrator,
		
		/// <remarks/>
		Operator,
		
		/// <remarks/>
		User,
		
		/// <remarks/>
		Anonymous,
		
		/// <remarks/>
		Extended,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
	public enum UsingMobile
	{
		
		/// <remarks/>
		ByLeftHand,
		
		/// <remarks/>
		ByRightHand,
		
		/// <remarks/>
		Other,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum VehicleType
	{
		
		/// <remarks/>
		Bus,
		
		/// <remarks/>
		Car,
		
		/// <remarks/>
		Truck,
		
		/// <remarks/>
		Bicycle,
		
		/// <remarks/>
		Motorcycle,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum VideoEncoding
	{
		
		/// <remarks/>
		JPEG,
		
		/// <remarks/>
		MPEG4,
		
		/// <remarks/>
		H264,
		
		/// <remarks/>
		H265,
		
		/// <remarks/>
		AV1,
		
		/// <remarks/>
		H266,
		
		/// <remarks/>
		AV2,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum VideoEncodingMimeNames
	{
		
		/// <remarks/>
		JPEG,
		
		/// <remarks/>
		[XmlEnum("MPV4-ES")]
		MPV4ES,
		
		/// <remarks/>
		H264,
		
		/// <remarks/>
		H265,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum VideoEncodingProfiles
	{
		
		/// <remarks/>
		Simple,
		
		/// <remarks/>
		AdvancedSimple,
		
		/// <remarks/>
		Baseline,
		
		/// <remarks/>
		Main,
		
		/// <remarks/>
		Main10,
		
		/// <remarks/>
		Extended,
		
		/// <remarks/>
		High,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum ViewModes
	{
		
		/// <remarks/>
		[XmlEnum("tt:Fisheye")]
		ttFisheye,
		
		/// <remarks/>
		[XmlEnum("tt:360Panorama")]
		tt360Panorama,
		
		/// <remarks/>
		[XmlEnum("tt:180Panorama")]
		tt180Panorama,
		
		/// <remarks/>
		[XmlEnum("tt:Quad")]
		ttQuad,
		
		/// <remarks/>
		[XmlEnum("tt:Original")]
		ttOriginal,
		
		/// <remarks/>
		[XmlEnum("tt:LeftHalf")]
		ttLeftHalf,
		
		/// <remarks/>
		[XmlEnum("tt:RightHalf")]
		ttRightHalf,
		
		/// <remarks/>
		[XmlEnum("tt:Dewarp")]
		ttDewarp,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
	public enum WeaponCategory
	{
		
		/// <remarks/>
		Knife,
		
		/// <remarks/>
		Rifle,
		
		/// <remarks/>
		Pistol,
		
		/// <remarks/>
		Revolver,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
	public enum WeaponPose
	{
		
		/// <remarks/>
		InHolster,
		
		/// <remarks/>
		InHand,
		
		/// <remarks/>
		Aiming,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum WhiteBalanceMode
	{
		
		/// <remarks/>
		AUTO,
		
		/// <remarks/>
		MANUAL,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public enum WideDynamicMode
	{
		
		/// <remarks/>
		OFF,
		
		/// <remarks/>
		ON,
	}
	
	/// <remarks/>
	[Serializable]
	[XmlType(Namespace="http://www.w3.org/2003/05/soap-envelope")]
	public enum faultcodeEnum
	{
		
		/// <remarks/>
		[XmlEnum("tns:DataEncodingUnknown")]
		tnsDataEncodingUnknown,
		
		/// <remarks/>
		[XmlEnum("tns:MustUnderstand")]
		tnsMustUnderstand,
		
		/// <remarks/>
		[XmlEnum("tns:Receiver")]
		tnsReceiver,
		
		/// <remarks/>
		[XmlEnum("tns:Sender")]
		tnsSender,
		
		/// <remarks/>
		[XmlEnum("tns:VersionMismatch")]
		tnsVersionMismatch,
	}
}

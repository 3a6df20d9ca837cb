namespace EvvaZa.Core;

/// <summary>
/// Selectable Onvif Library which can be used for the backend or accessing Onvif.
/// </summary>
public enum OnvifLibraryType
{
	/// <summary>
	/// Numeric values are explicit so stored selections keep mapping to the same library.
	/// </summary>
	SharpOnvif = 0,
	OnvifCore = 1,
	MictlanixOnvif = 2,
	SolriRexOnvif = 3,
	XiaoFengOnvif = 4,
	Unknown = -1,
}

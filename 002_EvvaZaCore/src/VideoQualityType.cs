/*
 * Video quality tiers numbered from 0 for UltraHigh down to 4 for VeryLow, with Custom at 5.
 */
using Newtonsoft.Json;

namespace EvvaZa.Core
{
	public enum VideoQualityType
	{
		[JsonProperty("UltraHigh")]
		UltraHigh = 0,

		[JsonProperty("High")]
		High = 1,

		[JsonProperty("Medium")]
		Medium = 2,

		[JsonProperty("Low")]
		Low = 3,

		[JsonProperty("VeryLow")]
		VeryLow = 4,

		[JsonProperty("Custom")]
		Custom = 5,
	}
}

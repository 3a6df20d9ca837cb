namespace EvvaZa.Core;

/// <summary>
/// User-selectable performance tier that determines how aggressively object-model
/// workloads (detection, tracking, classification) run. Faster tiers use smaller,
/// quantized models and skip downstream work to keep device CPU/GPU free.
/// </summary>
public enum ObjectModelPerformance
{
	/// <summary>
	/// Smallest model, aggressive tracking gating. Prefers NPU/INT8 backends and
	/// falls through to EdgeTPU or CPU INT8 when the preferred backend is unavailable.
	/// </summary>
	Fast = 0,

	/// <summary>
	/// Default. Smaller model, only runs downstream tracking/classification when a
	/// detection has actually fired, for any included class.
	/// </summary>
	Balanced = 1,

	/// <summary>
	/// Larger models, gating restricted to <c>processInvalidImages: false</c>.
	/// </summary>
	Accurate = 2,
}

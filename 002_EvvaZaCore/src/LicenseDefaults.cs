namespace EvvaZa.Core
{
	/// <summary>
	/// Free-tier license defaults. The free license is a *logical* license (single slot, non-trial,
	/// non-expiring) — there is no signed blob and no fetch from the license server. It is
	/// recognized via this shared key + empty hash and therefore never expires.
	/// </summary>
	public static class LicenseDefaults
	{
		/// <summary>Number of device slots the free tier can claim.</summary>
		public const int FreeSlotCount = 1;

		/// <summary>The reserved key that identifies the logical free license.</summary>
		public const string FreeLicenseKey = "FREE";

		/// <summary>Empty so the synthesized free license has no stale signature.</summary>
		public const string FreeLicenseHash = "";
	}
}

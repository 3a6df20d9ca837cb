using System;
using System.Collections.Generic;

namespace LordeVo.Shared.Player;

/// <summary>
/// Represents the available recording dates for the selected filters.
/// </summary>
public sealed record RecordingDateAvailabilityDto(IReadOnlyList<DateOnly> Dates);

/*
 * Immutable record carrying a Start and End DateTime, compared by value.
 */
using System;

namespace LordeVo.Client.Components;

public sealed record RecordingExportRangeSelection(DateTime Start, DateTime End);

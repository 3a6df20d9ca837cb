/*
 * Lets the user edit an export range as separate date and time fields, seeded from Start and End.
 * Confirming recombines each pair, shows a localized error for missing or non-increasing values,
 * and closes the dialog with the range.
 */
using LordeVo.Client.Properties;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace LordeVo.Client.Components;

public partial class RecordingExportRangeDialog : ComponentBase
{
	/// <summary>
	/// Each bound is split into date and time pickers; any field becomes null when cleared.
	/// </summary>
	private DateTime? _startDate;
	private TimeSpan? _startTime;
	private DateTime? _endDate;
	private TimeSpan? _endTime;
	private string? _errorMessage;

	[CascadingParameter]
	public IMudDialogInstance? MudDialog { get; set; }

	[Parameter]
	public DateTime Start { get; set; }

	[Parameter]
	public DateTime End { get; set; }

	[Inject]
	private IStringLocalizer<Resources> Loc { get; set; } = null!;

	protected override void OnInitialized()
	{
		_startDate = Start.Date;
		_startTime = Start.TimeOfDay;
		_endDate = End.Date;
		_endTime = End.TimeOfDay;
	}

	private void ConfirmSelection()
	{
		if (_startDate is null || _startTime is null || _endDate is null || _endTime is null)
		{
			_errorMessage = Loc["Export_Range_Invalid"];
			return;
		}

		// Kind is set to Unspecified, so both bounds are returned as plain wall-clock values.
		var s = DateTime.SpecifyKind(_startDate.Value.Date + _startTime.Value, DateTimeKind.Unspecified);
		var e = DateTime.SpecifyKind(_endDate.Value.Date + _endTime.Value, DateTimeKind.Unspecified);

		// Equal bounds also fail, so the range is never empty.
		if (e <= s)
		{
			_errorMessage = Loc["Export_Range_Invalid"];
			return;
		}

		MudDialog?.Close(DialogResult.Ok(new RecordingExportRangeSelection(s, e)));
	}
}

/*
 * Code-behind for a dialog that imports a configuration file. OnFileSelected reads the chosen file
 * fully into memory and keeps it as a Base64 string, and ImportAsync sends that string with an
 * optional password to PlayerApiClient.ImportConfigurationAsync. Each new selection first clears
 * the previous one, so a cancelled pick leaves nothing to import. ImportAsync does nothing until a
 * payload exists or while an import is already running. On success the dialog closes and returns
 * the import result, and on failure it stays open, records the exception message and shows a
 * snackbar.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using LordeVo.Client.Services;
using LordeVo.Shared.Player;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace LordeVo.Client.Components
{
    public partial class ImportConfigDialog : ComponentBase
    {
        /// <summary>
        /// This is the maxAllowedSize for OpenReadStream, and long.MaxValue sets no practical cap,
        /// so the whole file is buffered in memory.
        /// </summary>
        private const long MaxUploadBytes = long.MaxValue;

        [CascadingParameter]
        public IMudDialogInstance? MudDialog { get; set; }

        [Inject]
        private IStringLocalizer<LordeVo.Client.Properties.Resources>? Loc { get; set; }
        [Inject]
        private ISnackbar? Snackbar { get; set; }
        [Inject]
        private PlayerApiClient? Api { get; set; }

        private string? _selectedFileName;
        private long _selectedFileSize;
        private string? _base64Payload;
        private string? _password;
        private readonly List<string> _errors = new();
        private bool _isImporting;

        private bool CanImport => !string.IsNullOrEmpty(_base64Payload);

        private async Task OnFileSelected(InputFileChangeEventArgs args)
        {
            // The old state is cleared before the null check, so a selection with no file disables
            // the import.
            _errors.Clear();
            _base64Payload = null;
            _selectedFileName = null;
            _selectedFileSize = 0;

            IBrowserFile? file = args.File;
            if (file is null)
                return;

            await using Stream stream = file.OpenReadStream(maxAllowedSize: MaxUploadBytes);
            using MemoryStream memory = new();
            await stream.CopyToAsync(memory);

            // The name, size and payload are set only after the copy has finished.
            _selectedFileName = file.Name;
            _selectedFileSize = file.Size;
            _base64Payload = Convert.ToBase64String(memory.ToArray());
        }

        private async Task ImportAsync()
        {
            // This check stops a second request from starting while one is pending, for example
            // after a double click.
            if (!CanImport || _isImporting)
                return;

            _isImporting = true;
            _errors.Clear();

            try
            {
                ConfigImportRequestDto request = new(
                    FileName: _selectedFileName ?? "EvvaZa.config",
                    Base64Payload: _base64Payload!,
                    Password: string.IsNullOrWhiteSpace(_password) ? null : _password);

                ConfigImportResultDto result = await Api!.ImportConfigurationAsync(request);
                // When no dialog instance is cascaded, the import still runs but no result is
                // returned.
                MudDialog?.Close(DialogResult.Ok(result));
            }
            catch (Exception ex)
            {
                _errors.Add(ex.Message);
                Snackbar!.Add(Loc!["ImportDialog_Failed"], Severity.Error);
            }
            finally
            {
                // The flag is reset on both success and failure, so a failed import can be
                // retried.
                _isImporting = false;
            }
        }

        /// <summary>
        /// Uses the largest binary unit the value reaches, with two decimals. For example, 1536
        /// gives "1.50 KiB" and 1048576 gives "1.00 MiB", while values below 1024 print whole
        /// bytes.
        /// </summary>
        private static string FormatSize(long bytes)
        {
            if (bytes >= 1024L * 1024 * 1024)
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.00} GiB", bytes / (1024.0 * 1024 * 1024));
            if (bytes >= 1024 * 1024)
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.00} MiB", bytes / (1024.0 * 1024));
            if (bytes >= 1024)
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.00} KiB", bytes / 1024.0);
            return $"{bytes} B";
        }
    }
}

/*
 * Renders the settings page as a hand-built Blazor render tree over state and handlers inherited
 * from SettingsVM, which this class reads but never changes except through input callbacks.
 * BuildRenderTree picks exactly one view: loading, login, invalid configuration, locked
 * configuration, or the full settings with a general section and a maintenance section. Static
 * helpers emit MudBlazor components starting from a base sequence number and add fixed offsets to
 * it, so each caller spaces its bases widely enough that no two frames in one fragment share a
 * number. Every input and button routes through EventCallback.Factory with this component as
 * receiver, so the page re-renders after each handler.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Logging;
using MudBlazor;
using System.Globalization;
using System.IO.Compression;
using System.Net.Http.Json;
using LordeVo.Client.Components;
using LordeVo.Shared.Player;

namespace LordeVo.Client.Pages;

/// <summary>
/// Makes the component routable at /settings; fields such as _isAuthenticated and handlers such as
/// LoginAsync are not declared here and so come from the SettingsVM base.
/// </summary>
[Route("/settings")]
public class Settings : SettingsVM
{
    /// <summary>
    /// SVG path markup handed to the password field as its end adornment icon on the login view.
    /// </summary>
    private const string LockIconPath = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M18 8h-1V6c0-2.76-2.24-5-5-5S7 3.24 7 6v2H6c-1.1 0-2 .9-2 2v10c0 1.1.9 2 2 2h12c1.1 0 2-.9 2-2V10c0-1.1-.9-2-2-2zm-6 9c-1.1 0-2-.9-2-2s.9-2 2-2 2 .9 2 2-.9 2-2 2zm3.1-9H8.9V6c0-1.71 1.39-3.1 3.1-3.1 1.71 0 3.1 1.39 3.1 3.1v2z\"/>";

    /// <summary>
    /// The checks run in a fixed order and each returns early, so at most one view is built.
    /// Because &amp;&amp; binds tighter than ||, the first test reads "auth not resolved, or
    /// authenticated and still loading". An unauthenticated user whose _isLoading is true therefore
    /// sees the login view, not the spinner. Invalid configuration outranks locked when both are
    /// set. The page title is emitted before any branch, so it shows in every state.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, S("Settings_Title"))));
        builder.CloseComponent();

        // Each branch passes a different base (10, 20, 30, 40) to RenderCenteredPaper, which uses
        // base through base+7, so the frames of different branches never share sequence numbers.
        if (!_authStateResolved || _isAuthenticated && _isLoading)
        {
            RenderCenteredPaper(builder, 10, 2, "max-width:400px;width:100%", null, RenderLoading);
            return;
        }

        if (!_isAuthenticated)
        {
            RenderCenteredPaper(builder, 20, 3, "max-width:420px;width:100%", null, RenderLogin);
            return;
        }

        if (_isConfigurationInvalid)
        {
            RenderCenteredPaper(builder, 30, 3, "max-width:420px;width:100%", S("Settings_InvalidDescription"), RenderInvalidConfiguration);
            return;
        }

        if (_isConfigurationLocked)
        {
            RenderCenteredPaper(builder, 40, 3, "max-width:420px;width:100%", null, RenderLockedConfiguration);
            return;
        }

        RenderSettings(builder);
    }

    /// <summary>
    /// Wraps a fragment in a centred div holding a MudPaper and uses sequence through sequence+7.
    /// For example, base 30 takes 30 to 37. When title is null, sequence+6 is skipped and no title
    /// attribute is set. Diffing is unaffected because sequence numbers only need to increase
    /// within the fragment.
    /// </summary>
    private static void RenderCenteredPaper(RenderTreeBuilder builder, int sequence, int elevation, string style, string? title, RenderFragment content)
    {
        builder.OpenElement(sequence, "div");
        builder.AddAttribute(sequence + 1, "class", "login-center");
        builder.OpenComponent<MudPaper>(sequence + 2);
        builder.AddComponentParameter(sequence + 3, "Elevation", elevation);
        builder.AddComponentParameter(sequence + 4, "Class", "pa-6 rounded-lg");
        builder.AddComponentParameter(sequence + 5, "Style", style);
        if (title is not null)
        {
            builder.AddComponentParameter(sequence + 6, "title", title);
        }
        builder.AddAttribute(sequence + 7, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Shows a spinner and the same loading text beneath it. Numbering restarts at 0 inside the
    /// ChildContent lambda because each RenderFragment keeps its own sequence space.
    /// </summary>
    private void RenderLoading(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudStack>(0);
        builder.AddComponentParameter(1, "Justify", Justify.Center);
        builder.AddComponentParameter(2, "AlignItems", AlignItems.Center);
        builder.AddComponentParameter(3, "Spacing", 2);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(stack =>
        {
            stack.OpenComponent<MudProgressCircular>(0);
            stack.AddComponentParameter(1, "Indeterminate", true);
            stack.AddComponentParameter(2, "Color", Color.Primary);
            stack.AddComponentParameter(3, "Style", "width:56px;height:56px");
            stack.AddComponentParameter(4, "title", S("Player_LoadingMessage"));
            stack.CloseComponent();
            // Base 10 leaves room for AddText's four slots (10 to 13) after the progress frames at
            // 0 to 4.
            AddText(stack, 10, Typo.subtitle1, S("Player_LoadingMessage"));
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds the login card. The password field appears only in password mode, and the action
    /// button's label and tooltip come from AuthenticationActionText in either mode.
    /// </summary>
    private void RenderLogin(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudStack>(0);
        builder.AddComponentParameter(1, "Spacing", 3);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(stack =>
        {
            stack.OpenElement(0, "div");
            AddText(stack, 1, Typo.h5, S("Auth_LoginTitle"));
            // The bases 1 and 5 each reserve four slots for AddText (1 to 4 and 5 to 8) inside the
            // heading div.
            AddText(stack, 5, Typo.body2, AuthenticationSubtitle);
            stack.CloseElement();

            if (!string.IsNullOrWhiteSpace(_loginError))
            {
                AddErrorAlert(stack, 10, _loginError, null);
            }

            if (IsPasswordAuthenticationMode)
            {
                stack.OpenComponent<MudTextField<string>>(20);
                stack.AddComponentParameter(21, "Label", S("Auth_PasswordLabel"));
                stack.AddComponentParameter(22, "title", S("Auth_PasswordLabel"));
                stack.AddComponentParameter(23, "InputType", InputType.Password);
                stack.AddComponentParameter(24, "Margin", Margin.Dense);
                // Immediate makes ValueChanged fire on each keystroke rather than on blur. That
                // keeps _loginPassword current, so the button's Disabled state below updates while
                // the user types.
                stack.AddComponentParameter(25, "Immediate", true);
                stack.AddComponentParameter(26, "Disabled", _isLoggingIn);
                stack.AddComponentParameter(27, "Adornment", Adornment.End);
                stack.AddComponentParameter(28, "AdornmentIcon", LockIconPath);
                stack.AddComponentParameter(29, "Value", _loginPassword);
                // The lambda only stores the value; re-rendering comes from the EventCallback
                // being bound to this component.
                stack.AddComponentParameter(30, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _loginPassword = value));
                stack.CloseComponent();
            }

            stack.OpenComponent<MudButton>(40);
            stack.AddComponentParameter(41, "Variant", Variant.Filled);
            stack.AddComponentParameter(42, "Color", Color.Primary);
            stack.AddComponentParameter(43, "title", AuthenticationActionText);
            // In password mode the button stays disabled while a login is running or the password
            // is empty or whitespace. In other modes only the running login blocks it.
            stack.AddComponentParameter(44, "Disabled", IsPasswordAuthenticationMode
                ? _isLoggingIn || string.IsNullOrWhiteSpace(_loginPassword)
                : _isLoggingIn);
            stack.AddComponentParameter(45, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, LoginAsync));
            stack.AddAttribute(46, "ChildContent", (RenderFragment)(content => content.AddContent(47, AuthenticationActionText)));
            stack.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// The invalid-configuration description string appears three times on this view: as the alert
    /// text, as the alert's title, and as the enclosing paper's title passed from BuildRenderTree.
    /// </summary>
    private void RenderInvalidConfiguration(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudStack>(0);
        builder.AddComponentParameter(1, "Spacing", 2);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(stack =>
        {
            AddText(stack, 0, Typo.h5, S("Settings_InvalidTitle"));
            AddErrorAlert(stack, 10, S("Settings_InvalidDescription"), S("Settings_InvalidDescription"));
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds the unlock form for a locked configuration. Every control is disabled while
    /// _isUnlockingConfiguration is true.
    /// </summary>
    private void RenderLockedConfiguration(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudStack>(0);
        builder.AddComponentParameter(1, "Spacing", 2);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(stack =>
        {
            AddText(stack, 0, Typo.h5, S("Settings_LockedTitle"));
            AddText(stack, 5, Typo.body2, S("Settings_LockedDescription"));

            if (!string.IsNullOrWhiteSpace(_unlockError))
            {
                AddErrorAlert(stack, 10, _unlockError, null);
            }

            stack.OpenComponent<MudTextField<string>>(20);
            stack.AddComponentParameter(21, "Label", S("Auth_PasswordLabel"));
            stack.AddComponentParameter(22, "title", S("Auth_PasswordLabel"));
            stack.AddComponentParameter(23, "InputType", InputType.Password);
            // While unlocking, the field is disabled so the password cannot change under the
            // running call.
            stack.AddComponentParameter(24, "Disabled", _isUnlockingConfiguration);
            stack.AddComponentParameter(25, "Value", _unlockPassword);
            stack.AddComponentParameter(26, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _unlockPassword = value));
            stack.AddComponentParameter(27, "Immediate", true);
            stack.CloseComponent();

            // This is the same remember-password switch and handler used in the general settings.
            // Here it is greyed out during unlocking instead of during saving.
            AddSwitch(stack, 30, _rememberPasswordInSession, OnRememberPasswordChangedAsync, S("Label_RememberPassword"), S("Label_RememberPassword"), _isUnlockingConfiguration);

            stack.OpenComponent<MudButton>(40);
            stack.AddComponentParameter(41, "Variant", Variant.Filled);
            stack.AddComponentParameter(42, "Color", Color.Primary);
            stack.AddComponentParameter(43, "title", S("Action_Resume"));
            // Resume stays disabled until a non-blank password is entered and no unlock is in
            // progress.
            stack.AddComponentParameter(44, "Disabled", _isUnlockingConfiguration || string.IsNullOrWhiteSpace(_unlockPassword));
            stack.AddComponentParameter(45, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, UnlockConfigurationAsync));
            stack.AddAttribute(46, "ChildContent", (RenderFragment)(content =>
                content.AddContent(47, _isUnlockingConfiguration ? S("Auth_LoginInProgress") : S("Action_Resume"))));
            stack.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds the main settings layout. The outer div applies PlayerScaleStyle, then the section
    /// tabs follow, then a padded div with the general section and the maintenance section.
    /// </summary>
    private void RenderSettings(RenderTreeBuilder builder)
    {
        builder.OpenElement(100, "div");
        builder.AddAttribute(101, "style", PlayerScaleStyle);
        builder.AddAttribute(102, "class", "pa-0 pa-sm-0 mt-0");
        builder.OpenComponent<PlayerSectionTabs>(103);
        // Index 2 marks this page as the active entry in the shared section tabs.
        builder.AddComponentParameter(104, "ActiveIndex", 2);
        builder.CloseComponent();
        builder.OpenElement(105, "div");
        builder.AddAttribute(106, "class", "pa-2 pa-sm-3");
        // Bases 110 and 120 are ten apart because RenderSectionPaper uses sequence through
        // sequence+3.
        RenderSectionPaper(builder, 110, "pa-4 rounded-lg mb-4", RenderGeneralSettings);
        RenderSectionPaper(builder, 120, "pa-4 rounded-lg", RenderMaintenanceSettings);
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Wraps a section in an elevated paper with an inner MudStack at spacing 2. The caller's
    /// fragment becomes the stack's content, so sections lay out their controls as vertical stack
    /// children.
    /// </summary>
    private static void RenderSectionPaper(RenderTreeBuilder builder, int sequence, string cssClass, RenderFragment content)
    {
        builder.OpenComponent<MudPaper>(sequence);
        builder.AddComponentParameter(sequence + 1, "Elevation", 1);
        builder.AddComponentParameter(sequence + 2, "Class", cssClass);
        builder.AddAttribute(sequence + 3, "ChildContent", (RenderFragment)(paper =>
        {
            paper.OpenComponent<MudStack>(0);
            paper.AddComponentParameter(1, "Spacing", 2);
            paper.AddAttribute(2, "ChildContent", content);
            paper.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Every control in this section is disabled while _isSavingSettings is true, and a saving
    /// caption is appended at the end. Bases step by 10 so each helper's offsets fit: AddSwitch
    /// takes 7 slots and the slider and numeric fields take up to 9.
    /// </summary>
    private void RenderGeneralSettings(RenderTreeBuilder builder)
    {
        AddText(builder, 0, Typo.caption, S("Settings_Subtitle_20260405"));

        AddSwitch(builder, 10, _debugMode, OnDebugModeChangedAsync, S("Settings_DebugMode_Label"), S("Settings_DebugMode_Tooltip_20260305"), _isSavingSettings);
        AddSwitch(builder, 20, _extendedLogging, OnExtendedLoggingChangedAsync, S("Settings_ExtendedLogging_Label_20260305"), S("Settings_ExtendedLogging_Tooltip_20260305"), _isSavingSettings);

        // The scale slider runs from 0.5 to 2.5 in steps of 0.05, which is (2.5 − 0.5) / 0.05 = 40
        // steps, or 41 selectable values. The current value is shown as a label.
        builder.OpenComponent<MudSlider<double>>(30);
        builder.AddComponentParameter(31, "Min", 0.5);
        builder.AddComponentParameter(32, "Max", 2.5);
        builder.AddComponentParameter(33, "Step", 0.05);
        builder.AddComponentParameter(34, "Value", _globalUiScale);
        builder.AddComponentParameter(35, "ValueChanged", EventCallback.Factory.Create<double>(this, OnGlobalUiScaleChangedAsync));
        builder.AddComponentParameter(36, "title", S("Settings_UiScale"));
        builder.AddComponentParameter(37, "ValueLabel", true);
        builder.AddComponentParameter(38, "Disabled", _isSavingSettings);
        builder.CloseComponent();

        // Temp size is entered in whole GiB with a floor of 1. Min and Step are passed as 1d so
        // their type matches the double the field is generic over.
        builder.OpenComponent<MudNumericField<double>>(40);
        builder.AddComponentParameter(41, "Value", _maximumTempSizeGiB);
        builder.AddComponentParameter(42, "ValueChanged", EventCallback.Factory.Create<double>(this, OnMaximumTempSizeChangedAsync));
        builder.AddComponentParameter(43, "Label", S("Label_MaxTempSizeGiB"));
        builder.AddComponentParameter(44, "title", S("Label_MaxTempSizeGiB"));
        builder.AddComponentParameter(45, "Min", 1d);
        builder.AddComponentParameter(46, "Step", 1d);
        builder.AddComponentParameter(47, "Variant", Variant.Outlined);
        builder.AddComponentParameter(48, "Disabled", _isSavingSettings);
        builder.CloseComponent();

        // The extra div only carries a CSS class for this field. The inner numeric field is an int
        // with a floor of 1 minute, stepping by 1.
        builder.OpenElement(50, "div");
        builder.AddAttribute(51, "class", "cc-storage-auto-refresh-interval-field");
        builder.OpenComponent<MudNumericField<int>>(52);
        builder.AddComponentParameter(53, "Value", _storageAutoRefreshIntervalMinutes);
        builder.AddComponentParameter(54, "ValueChanged", EventCallback.Factory.Create<int>(this, OnStorageAutoRefreshIntervalChangedAsync));
        builder.AddComponentParameter(55, "Label", S("Settings_StorageAutoRefreshIntervalMinutes_Label_20260315"));
        builder.AddComponentParameter(56, "title", S("Settings_StorageAutoRefreshIntervalMinutes_Tooltip_20260315"));
        builder.AddComponentParameter(57, "Min", 1);
        builder.AddComponentParameter(58, "Step", 1);
        builder.AddComponentParameter(59, "Variant", Variant.Outlined);
        builder.AddComponentParameter(60, "Disabled", _isSavingSettings);
        builder.CloseComponent();
        builder.CloseElement();

        // The same remember-password handler as on the locked view, greyed out here while settings
        // are saving.
        AddSwitch(builder, 70, _rememberPasswordInSession, OnRememberPasswordChangedAsync, S("Label_RememberPassword"), S("Label_RememberPassword"), _isSavingSettings);

        if (_isSavingSettings)
        {
            AddText(builder, 80, Typo.caption, S("Settings_DebugMode_Saving"));
        }
    }

    /// <summary>
    /// Builds the maintenance section in four groups separated by dividers: configuration
    /// encryption, temporary storage, backups, and support.
    /// </summary>
    private void RenderMaintenanceSettings(RenderTreeBuilder builder)
    {
        AddText(builder, 0, Typo.subtitle2, S("Label_ConfigSecurity"));

        // The chip reads the encrypted status in Warning colour when the configuration is
        // encrypted and the unencrypted status in Success colour otherwise.
        var encryptionStatus = _isConfigurationEncrypted ? S("Status_Encrypted") : S("Status_Unencrypted");
        builder.OpenComponent<MudChip<string>>(10);
        builder.AddComponentParameter(11, "Color", _isConfigurationEncrypted ? Color.Warning : Color.Success);
        builder.AddComponentParameter(12, "Variant", Variant.Outlined);
        builder.AddComponentParameter(13, "title", encryptionStatus);
        builder.AddAttribute(14, "ChildContent", (RenderFragment)(content => content.AddContent(15, encryptionStatus)));
        builder.CloseComponent();

        // All three encryption buttons are rendered enabled regardless of the current encryption
        // state. The dialogs they open are handled in the base class.
        RenderButtonRow(builder, 20, row =>
        {
            AddOutlinedButton(row, 0, Color.Default, S("Action_EncryptConfig"), false, ShowEncryptConfigurationDialogAsync);
            AddOutlinedButton(row, 10, Color.Default, S("Action_ChangePassword"), false, ShowChangeConfigurationPasswordDialogAsync);
            AddOutlinedButton(row, 20, Color.Warning, S("Action_RemoveEncryption"), false, ShowRemoveEncryptionDialogAsync);
        });

        builder.OpenComponent<MudDivider>(30);
        builder.CloseComponent();

        AddText(builder, 40, Typo.subtitle2, S("Label_TemporaryStorage"));
        // Numbers are formatted with the invariant culture, so the decimal separator is always a
        // dot. For example, usage 1.234 gives "1.23"; a maximum of 10.0 gives "10" and 10.5 gives
        // "10.5"; a percentage of 12.6 gives "13".
        AddText(builder, 50, Typo.caption, SF("Settings_TempUsage", new object[]
        {
            _tempUsageGiB.ToString("0.00", CultureInfo.InvariantCulture),
            _maximumTempSizeGiB.ToString("0.##", CultureInfo.InvariantCulture),
            _tempUsagePercent.ToString("0", CultureInfo.InvariantCulture)
        }));
        AddText(builder, 60, Typo.caption, SF("Settings_TempPath", new object[] { _tempDirectoryPath }));
        AddOutlinedButton(builder, 70, Color.Default, S("Action_ClearTemp"), false, ClearTempDirectoryAsync);

        builder.OpenComponent<MudDivider>(80);
        builder.CloseComponent();

        AddText(builder, 90, Typo.subtitle2, S("Settings_BackupsTitle"));

        // The selection is bound by file name, while each option displays the backup's
        // DisplayName.
        builder.OpenComponent<MudSelect<string>>(100);
        builder.AddComponentParameter(101, "Value", _selectedBackupFileName);
        builder.AddComponentParameter(102, "ValueChanged", EventCallback.Factory.Create<string>(this, OnSelectedBackupChangedAsync));
        builder.AddComponentParameter(103, "Label", S("Settings_BackupsSelection"));
        builder.AddComponentParameter(104, "title", S("Settings_BackupsSelection"));
        builder.AddComponentParameter(105, "Dense", true);
        builder.AddAttribute(106, "ChildContent", (RenderFragment)(items =>
        {
            // Every iteration reuses sequence 0 to 7 with no key. Blazor therefore matches the
            // option items by position when the backup list changes.
            foreach (PlayerBackupInfoDto backup in _availableBackups)
            {
                items.OpenComponent<MudSelectItem<string>>(0);
                items.AddComponentParameter(1, "Value", backup.FileName);
                items.AddAttribute(2, "ChildContent", (RenderFragment)(item =>
                {
                    item.AddContent(3, backup.DisplayName);
                    // Encrypted backups get a bracketed encrypted label after their name, inside a
                    // span.
                    if (backup.IsEncrypted)
                    {
                        item.OpenElement(4, "span");
                        item.AddContent(5, "(");
                        item.AddContent(6, S("Status_Encrypted"));
                        item.AddContent(7, ")");
                        item.CloseElement();
                    }
                }));
                items.CloseComponent();
            }
        }));
        builder.CloseComponent();

        // The password field appears only when the selected backup is marked encrypted. Its value
        // is kept in _backupPassword until loading.
        if (_selectedBackupIsEncrypted)
        {
            builder.OpenComponent<MudTextField<string>>(110);
            builder.AddComponentParameter(111, "Label", S("ImportDialog_PasswordLabel"));
            builder.AddComponentParameter(112, "title", S("ImportDialog_PasswordLabel"));
            builder.AddComponentParameter(113, "InputType", InputType.Password);
            builder.AddComponentParameter(114, "Variant", Variant.Outlined);
            builder.AddComponentParameter(115, "Value", _backupPassword);
            builder.AddComponentParameter(116, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _backupPassword = value));
            builder.CloseComponent();
        }

        // Loading is disabled until a non-blank backup file name is selected. It is not blocked by
        // an empty password.
        AddOutlinedButton(builder, 120, Color.Default, S("Settings_LoadBackup"), string.IsNullOrWhiteSpace(_selectedBackupFileName), LoadSelectedBackupAsync);

        builder.OpenComponent<MudDivider>(130);
        builder.CloseComponent();

        AddText(builder, 140, Typo.subtitle2, S("Settings_SupportTitle"));

        // All three support actions are always enabled. Each handler is awaited through its
        // EventCallback.
        RenderButtonRow(builder, 150, row =>
        {
            AddOutlinedButton(row, 0, Color.Default, S("Settings_Documentation"), false, OpenDocumentationAsync);
            AddOutlinedButton(row, 10, Color.Default, S("Settings_CopySupportInfo"), false, CopySupportInfoAsync);
            AddOutlinedButton(row, 20, Color.Default, S("Settings_SaveSupportLogZip_20260305"), false, SaveSupportLogZipAsync);
        });

        // The read-only, four-line support info box appears only after _supportInfoText holds
        // non-blank text.
        if (!string.IsNullOrWhiteSpace(_supportInfoText))
        {
            builder.OpenComponent<MudTextField<string>>(160);
            builder.AddComponentParameter(161, "Value", _supportInfoText);
            builder.AddComponentParameter(162, "Label", S("Settings_SupportInfo"));
            builder.AddComponentParameter(163, "title", S("Settings_SupportInfo"));
            builder.AddComponentParameter(164, "Variant", Variant.Outlined);
            builder.AddComponentParameter(165, "Lines", 4);
            builder.AddComponentParameter(166, "ReadOnly", true);
            builder.AddComponentParameter(167, "FullWidth", true);
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Lays out buttons in a wrapping horizontal stack and uses sequence through sequence+4. Inside
    /// the buttons fragment numbering restarts, so the row's buttons use bases 0, 10 and 20.
    /// </summary>
    private static void RenderButtonRow(RenderTreeBuilder builder, int sequence, RenderFragment buttons)
    {
        builder.OpenComponent<MudStack>(sequence);
        builder.AddComponentParameter(sequence + 1, "Row", true);
        builder.AddComponentParameter(sequence + 2, "Wrap", Wrap.Wrap);
        builder.AddComponentParameter(sequence + 3, "Spacing", 1);
        builder.AddAttribute(sequence + 4, "ChildContent", buttons);
        builder.CloseComponent();
    }

    /// <summary>
    /// Uses sequence through sequence+3. The text is added in a nested fragment at sequence+3, so
    /// base 50 occupies 50 to 53 across both levels. Null text renders nothing inside the MudText.
    /// </summary>
    private static void AddText(RenderTreeBuilder builder, int sequence, Typo typo, string? text)
    {
        builder.OpenComponent<MudText>(sequence);
        builder.AddComponentParameter(sequence + 1, "Typo", typo);
        builder.AddAttribute(sequence + 2, "ChildContent", (RenderFragment)(content => content.AddContent(sequence + 3, text)));
        builder.CloseComponent();
    }

    /// <summary>
    /// Always shows error severity and uses up to sequence+4. When title is null, sequence+2 is
    /// skipped, as in the login and unlock alerts.
    /// </summary>
    private static void AddErrorAlert(RenderTreeBuilder builder, int sequence, string? text, string? title)
    {
        builder.OpenComponent<MudAlert>(sequence);
        builder.AddComponentParameter(sequence + 1, "Severity", Severity.Error);
        if (title is not null)
        {
            builder.AddComponentParameter(sequence + 2, "title", title);
        }
        builder.AddAttribute(sequence + 3, "ChildContent", (RenderFragment)(content => content.AddContent(sequence + 4, text)));
        builder.CloseComponent();
    }

    /// <summary>
    /// Binds a bool switch to a value and an async handler. The switch shows the new state only
    /// after the handler has updated the field that the next render passes back in as value. Uses
    /// sequence through sequence+6.
    /// </summary>
    private void AddSwitch(RenderTreeBuilder builder, int sequence, bool value, Func<bool, Task> onChanged, string label, string title, bool disabled)
    {
        builder.OpenComponent<MudSwitch<bool>>(sequence);
        builder.AddComponentParameter(sequence + 1, "Value", value);
        builder.AddComponentParameter(sequence + 2, "ValueChanged", EventCallback.Factory.Create<bool>(this, onChanged));
        builder.AddComponentParameter(sequence + 3, "Label", label);
        builder.AddComponentParameter(sequence + 4, "title", title);
        builder.AddComponentParameter(sequence + 5, "Color", Color.Primary);
        builder.AddComponentParameter(sequence + 6, "Disabled", disabled);
        builder.CloseComponent();
    }

    /// <summary>
    /// Small outlined button whose text also serves as its tooltip. It uses sequence through
    /// sequence+8, which is why callers space bases by 10. The Func&lt;Task&gt; handler is adapted
    /// to OnClick, so the mouse event arguments are discarded.
    /// </summary>
    private void AddOutlinedButton(RenderTreeBuilder builder, int sequence, Color color, string text, bool disabled, Func<Task> onClick)
    {
        builder.OpenComponent<MudButton>(sequence);
        builder.AddComponentParameter(sequence + 1, "Variant", Variant.Outlined);
        builder.AddComponentParameter(sequence + 2, "Size", Size.Small);
        builder.AddComponentParameter(sequence + 3, "Color", color);
        builder.AddComponentParameter(sequence + 4, "title", text);
        builder.AddComponentParameter(sequence + 5, "Disabled", disabled);
        builder.AddComponentParameter(sequence + 6, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        builder.AddAttribute(sequence + 7, "ChildContent", (RenderFragment)(content => content.AddContent(sequence + 8, text)));
        builder.CloseComponent();
    }
}

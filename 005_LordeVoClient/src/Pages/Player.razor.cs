/*
 * Renders the player page entirely in code, building a Blazor render tree of MudBlazor components
 * from state held by the PlayerVM base class. BuildRenderTree first emits the page title. It then
 * checks, in order, for loading, signed out, invalid configuration and locked configuration, shows
 * the first view that applies, and otherwise shows the full player. The player view stacks three
 * panels: a refresh panel, a playback panel whose details and controls appear only when a
 * recording is selected, and a recordings panel with filters, a table and paging. Small helpers
 * emit recurring MudBlazor pieces from a base sequence number, and event callbacks route user
 * input back into base-class fields and async handlers, whose state changes drive the next render.
 */
using LordeVo.Client.Components;
using LordeVo.Shared.Player;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System;
using System.Threading.Tasks;

namespace LordeVo.Client.Pages;

/// <summary>
/// Both routes resolve to this component. Nearly all state read here (the underscore fields, the
/// Can* flags, CurrentPage) and every async handler wired to a control comes from PlayerVM; this
/// class turns that state into UI and connects events back to it.
/// </summary>
[Route("/")]
[Route("/player")]
public class Player : PlayerVM
{
    /// <summary>
    /// Inline SVG markup passed as strings to MudBlazor icon parameters (AdornmentIcon, StartIcon,
    /// Icon), which accept SVG content in this form.
    /// </summary>
    private const string LockIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M18 8h-1V6c0-2.76-2.24-5-5-5S7 3.24 7 6v2H6c-1.1 0-2 .9-2 2v10c0 1.1.9 2 2 2h12c1.1 0 2-.9 2-2V10c0-1.1-.9-2-2-2zm-6 9c-1.1 0-2-.9-2-2s.9-2 2-2 2 .9 2 2-.9 2-2 2zm3.1-9H8.9V6c0-1.71 1.39-3.1 3.1-3.1 1.71 0 3.1 1.39 3.1 3.1v2z\"/>";
    private const string RefreshIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17.65 6.35C16.2 4.9 14.21 4 12 4c-4.42 0-7.99 3.58-7.99 8s3.57 8 7.99 8c3.73 0 6.84-2.55 7.73-6h-2.08c-.82 2.33-3.04 4-5.65 4-3.31 0-6-2.69-6-6s2.69-6 6-6c1.66 0 3.14.69 4.22 1.78L13 11h7V4l-2.35 2.35z\"/>";
    private const string DownloadIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 9h-4V3H9v6H5l7 7 7-7zM5 18v2h14v-2H5z\"/>";
    private const string VideoPlaceholderIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M10 8v8l5-4-5-4zm9-5H5c-1.1 0-2 .9-2 2v14c0 1.1.9 2 2 2h14c1.1 0 2-.9 2-2V5c0-1.1-.9-2-2-2zm0 16H5V5h14v14z\"/>";
    private const string SeekBackwardIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><g><path d=\"M11.99,5V1l-5,5l5,5V7c3.31,0,6,2.69,6,6s-2.69,6-6,6s-6-2.69-6-6h-2c0,4.42,3.58,8,8,8s8-3.58,8-8S16.41,5,11.99,5z\"/><g><path d=\"M10.89,16h-0.85v-3.26l-1.01,0.31v-0.69l1.77-0.63h0.09V16z\"/><path d=\"M15.17,14.24c0,0.32-0.03,0.6-0.1,0.82s-0.17,0.42-0.29,0.57s-0.28,0.26-0.45,0.33s-0.37,0.1-0.59,0.1 s-0.41-0.03-0.59-0.1s-0.33-0.18-0.46-0.33s-0.23-0.34-0.3-0.57s-0.11-0.5-0.11-0.82V13.5c0-0.32,0.03-0.6,0.1-0.82 s0.17-0.42,0.29-0.57s0.28-0.26,0.45-0.33s0.37-0.1,0.59-0.1s0.41,0.03,0.59,0.1c0.18,0.07,0.33,0.18,0.46,0.33 s0.23,0.34,0.3,0.57s0.11,0.5,0.11,0.82V14.24z M14.32,13.38c0-0.19-0.01-0.35-0.04-0.48s-0.07-0.23-0.12-0.31 s-0.11-0.14-0.19-0.17s-0.16-0.05-0.25-0.05s-0.18,0.02-0.25,0.05s-0.14,0.09-0.19,0.17s-0.09,0.18-0.12,0.31 s-0.04,0.29-0.04,0.48v0.97c0,0.19,0.01,0.35,0.04,0.48s0.07,0.24,0.12,0.32s0.11,0.14,0.19,0.17s0.16,0.05,0.25,0.05 s0.18-0.02,0.25-0.05s0.14-0.09,0.19-0.17s0.09-0.19,0.11-0.32s0.04-0.29,0.04-0.48V13.38z\"/></g></g></g>";
    private const string SeekForwardIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><g><path d=\"M18,13c0,3.31-2.69,6-6,6s-6-2.69-6-6s2.69-6,6-6v4l5-5l-5-5v4c-4.42,0-8,3.58-8,8c0,4.42,3.58,8,8,8s8-3.58,8-8H18z\"/><polygon points=\"10.86,15.94 10.86,11.67 10.77,11.67 9,12.3 9,12.99 10.01,12.68 10.01,15.94\"/><path d=\"M12.25,13.44v0.74c0,1.9,1.31,1.82,1.44,1.82c0.14,0,1.44,0.09,1.44-1.82v-0.74c0-1.9-1.31-1.82-1.44-1.82 C13.55,11.62,12.25,11.53,12.25,13.44z M14.29,13.32v0.97c0,0.77-0.21,1.03-0.59,1.03c-0.38,0-0.6-0.26-0.6-1.03v-0.97 c0-0.75,0.22-1.01,0.59-1.01C14.07,12.3,14.29,12.57,14.29,13.32z\"/></g></g>";
    private const string SearchIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>";

    /// <summary>
    /// Blazor compares successive trees by sequence number, so every call site uses a fixed
    /// literal. Helper calls share their numbers through a base plus fixed offsets.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The title is emitted before any branching, so every view, including loading and login,
        // sets the document title.
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", Content(S("Player_PageTitle")));
        builder.CloseComponent();

        // && binds tighter than ||, so this reads: auth state not yet known, or signed in and
        // still loading. A resolved, signed-out user skips the spinner even if _isLoading is true
        // and goes straight to the login panel.
        if (!_authStateResolved || _isAuthenticated && _isLoading)
        {
            // The second argument is the paper's elevation, not a sequence number: 2 for the
            // spinner card, 3 for the other gate panels.
            AddCenteredPanel(builder, 2, "max-width:400px;width:100%", null, RenderLoadingContent);
            return;
        }

        // Order matters here. The configuration checks below are reached only by signed-in users,
        // and the invalid check wins over the locked check when both flags are set.
        if (!_isAuthenticated)
        {
            AddCenteredPanel(builder, 3, "max-width:420px;width:100%", null, RenderLoginContent);
            return;
        }

        if (_isConfigurationInvalid)
        {
            // Only this panel passes a title, which AddCenteredPanel forwards as the paper's title
            // parameter; the same text also appears in the alert inside.
            AddCenteredPanel(builder, 3, "max-width:420px;width:100%", S("Settings_InvalidDescription"), RenderInvalidConfigurationContent);
            return;
        }

        if (_isConfigurationLocked)
        {
            AddCenteredPanel(builder, 3, "max-width:420px;width:100%", null, RenderLockedConfigurationContent);
            return;
        }

        // Reached only when auth is resolved, the user is signed in, loading has finished and the
        // configuration is neither invalid nor locked.
        RenderPlayer(builder);
    }

    /// <summary>
    /// Wraps plain text as a RenderFragment so it can be passed wherever a MudBlazor component
    /// expects ChildContent.
    /// </summary>
    private static RenderFragment Content(string? text) => builder => builder.AddContent(0, text);

    /// <summary>
    /// Shared card for the gate views: a div with the login-center class around a MudPaper.
    /// Sequence numbers 10 to 17 are fixed because only one gate panel renders per pass. The title
    /// parameter is emitted only when non-null, so callers without a title leave the component
    /// default untouched.
    /// </summary>
    private static void AddCenteredPanel(RenderTreeBuilder builder, int elevation, string style, string? title, RenderFragment content)
    {
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "login-center");
        builder.OpenComponent<MudPaper>(12);
        builder.AddComponentParameter(13, "Elevation", elevation);
        builder.AddComponentParameter(14, "Class", "pa-6 rounded-lg");
        builder.AddComponentParameter(15, "Style", style);
        if (title != null)
        {
            builder.AddComponentParameter(16, "title", title);
        }
        builder.AddAttribute(17, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Occupies four consecutive sequence numbers, sequence through sequence+3, and skips +2 when
    /// no style is given. Callers therefore space consecutive calls by at least four, as in
    /// RenderLoginContent's 1 then 5.
    /// </summary>
    private static void AddText(RenderTreeBuilder builder, int sequence, Typo typo, string? text, string? style = null)
    {
        builder.OpenComponent<MudText>(sequence);
        builder.AddComponentParameter(sequence + 1, "Typo", typo);
        if (style != null)
        {
            builder.AddComponentParameter(sequence + 2, "Style", style);
        }
        builder.AddAttribute(sequence + 3, "ChildContent", Content(text));
        builder.CloseComponent();
    }

    /// <summary>
    /// Always uses Severity.Error. Like AddText it occupies sequence through sequence+3, and the
    /// title slot is left out when title is null.
    /// </summary>
    private static void AddAlert(RenderTreeBuilder builder, int sequence, string? text, string? title = null)
    {
        builder.OpenComponent<MudAlert>(sequence);
        builder.AddComponentParameter(sequence + 1, "Severity", Severity.Error);
        if (title != null)
        {
            builder.AddComponentParameter(sequence + 2, "title", title);
        }
        builder.AddAttribute(sequence + 3, "ChildContent", Content(text));
        builder.CloseComponent();
    }

    /// <summary>
    /// Uses two sequence numbers: one for the divider and one for its my-2 spacing class.
    /// </summary>
    private static void AddDivider(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenComponent<MudDivider>(sequence);
        builder.AddComponentParameter(sequence + 1, "Class", "my-2");
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders a caption over a value inside a div. The two AddText calls take sequence+1 to +4 and
    /// sequence+5 to +8, so callers step by ten, as with 0, 10, 20 and 30 in
    /// RenderRecordingDetails.
    /// </summary>
    private static void AddDetail(RenderTreeBuilder builder, int sequence, string label, string? value)
    {
        builder.OpenElement(sequence, "div");
        AddText(builder, sequence + 1, Typo.caption, label);
        AddText(builder, sequence + 5, Typo.subtitle2, value);
        builder.CloseElement();
    }

    /// <summary>
    /// Generic so the same helper serves the Guid?, RecordingMediaType? and double selects. The
    /// value may be null, which the filters use for their "all" entry.
    /// </summary>
    private static void AddSelectItem<T>(RenderTreeBuilder builder, int sequence, T value, string? text)
    {
        builder.OpenComponent<MudSelectItem<T>>(sequence);
        builder.AddComponentParameter(sequence + 1, "Value", value);
        builder.AddAttribute(sequence + 2, "ChildContent", Content(text));
        builder.CloseComponent();
    }

    /// <summary>
    /// The optional style goes in slot +1 and the content in +2. The size and duration columns pass
    /// right alignment so their headers line up with their cells.
    /// </summary>
    private static void AddHeaderCell(RenderTreeBuilder builder, int sequence, string text, string? style = null)
    {
        builder.OpenComponent<MudTh>(sequence);
        if (style != null)
        {
            builder.AddComponentParameter(sequence + 1, "Style", style);
        }
        builder.AddAttribute(sequence + 2, "ChildContent", Content(text));
        builder.CloseComponent();
    }

    /// <summary>
    /// DataLabel repeats the column name on each cell, and MudTable shows it beside the value when
    /// rows collapse into a stacked layout on narrow screens. Uses four slots, with +2 skipped when
    /// style is null.
    /// </summary>
    private static void AddCell(RenderTreeBuilder builder, int sequence, string label, string? value, string? style = null)
    {
        builder.OpenComponent<MudTd>(sequence);
        builder.AddComponentParameter(sequence + 1, "DataLabel", label);
        if (style != null)
        {
            builder.AddComponentParameter(sequence + 2, "Style", style);
        }
        builder.AddAttribute(sequence + 3, "ChildContent", Content(value));
        builder.CloseComponent();
    }

    /// <summary>
    /// An instance method because the callback is created with this component as receiver, so
    /// Blazor re-renders it after onChanged completes. Disabled is nullable so callers that omit it
    /// emit no Disabled parameter at all. The locked panel passes the unlocking flag; the playback
    /// switches pass nothing.
    /// </summary>
    private void AddSwitch(RenderTreeBuilder builder, int sequence, bool value, Func<bool, Task> onChanged, string label, bool? disabled = null)
    {
        builder.OpenComponent<MudSwitch<bool>>(sequence);
        builder.AddComponentParameter(sequence + 1, "Value", value);
        builder.AddComponentParameter(sequence + 2, "ValueChanged", EventCallback.Factory.Create<bool>(this, onChanged));
        builder.AddComponentParameter(sequence + 3, "Label", label);
        builder.AddComponentParameter(sequence + 4, "title", label);
        builder.AddComponentParameter(sequence + 5, "Color", Color.Primary);
        if (disabled.HasValue)
        {
            builder.AddComponentParameter(sequence + 6, "Disabled", disabled.Value);
        }
        builder.CloseComponent();
    }

    /// <summary>
    /// The text serves as both the tooltip title and the visible content. Disabled arrives already
    /// negated by the caller, for example !CanExportRange.
    /// </summary>
    private void AddMenuItem(RenderTreeBuilder builder, int sequence, string text, bool disabled, Func<Task> onClick)
    {
        builder.OpenComponent<MudMenuItem>(sequence);
        builder.AddComponentParameter(sequence + 1, "title", text);
        builder.AddComponentParameter(sequence + 2, "Disabled", disabled);
        builder.AddComponentParameter(sequence + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        builder.AddAttribute(sequence + 4, "ChildContent", Content(text));
        builder.CloseComponent();
    }

    /// <summary>
    /// The click lambda captures seconds, so each button keeps its own offset: the backward button
    /// passes -10 and the forward one 10 to SeekRelativeAsync.
    /// </summary>
    private void AddSeekButton(RenderTreeBuilder builder, int sequence, string text, string icon, int seconds)
    {
        builder.OpenComponent<MudButton>(sequence);
        builder.AddComponentParameter(sequence + 1, "Variant", Variant.Outlined);
        builder.AddComponentParameter(sequence + 2, "Size", Size.Small);
        builder.AddComponentParameter(sequence + 3, "title", text);
        builder.AddComponentParameter(sequence + 4, "StartIcon", icon);
        builder.AddComponentParameter(sequence + 5, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SeekRelativeAsync(seconds)));
        builder.AddAttribute(sequence + 6, "ChildContent", Content(text));
        builder.CloseComponent();
    }

    /// <summary>
    /// CurrentPage + pageOffset is evaluated inside the lambda, at click time rather than render
    /// time. With CurrentPage 3, Previous (offset -1) requests page 2 and Next (offset +1) requests
    /// page 4. Whether the button can be pressed at all is decided by the caller's disabled flag.
    /// </summary>
    private void AddPageButton(RenderTreeBuilder builder, int sequence, Variant variant, bool disabled, string text, int pageOffset)
    {
        builder.OpenComponent<MudButton>(sequence);
        builder.AddComponentParameter(sequence + 1, "Variant", variant);
        builder.AddComponentParameter(sequence + 2, "Size", Size.Small);
        builder.AddComponentParameter(sequence + 3, "Disabled", disabled);
        builder.AddComponentParameter(sequence + 4, "title", text);
        builder.AddComponentParameter(sequence + 5, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => LoadRecordingsAsync(CurrentPage + pageOffset, true)));
        builder.AddAttribute(sequence + 6, "ChildContent", Content(text));
        builder.CloseComponent();
    }

    /// <summary>
    /// The spinner and the message use the same text, once as the spinner's title and once as the
    /// visible subtitle beneath it.
    /// </summary>
    private void RenderLoadingContent(RenderTreeBuilder builder)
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
            AddText(stack, 10, Typo.subtitle1, S("Player_LoadingMessage"));
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// The password field appears only in password mode. The action button is always shown, and its
    /// text comes from AuthenticationActionText.
    /// </summary>
    private void RenderLoginContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudStack>(0);
        builder.AddComponentParameter(1, "Spacing", 3);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(stack =>
        {
            stack.OpenElement(0, "div");
            AddText(stack, 1, Typo.h5, S("Auth_LoginTitle"));
            AddText(stack, 5, Typo.body2, AuthenticationSubtitle);
            stack.CloseElement();

            // The alert appears only for a non-blank _loginError, so an empty or whitespace-only
            // message renders nothing.
            if (!string.IsNullOrWhiteSpace(_loginError))
            {
                AddAlert(stack, 10, _loginError);
            }

            if (IsPasswordAuthenticationMode)
            {
                stack.OpenComponent<MudTextField<string>>(20);
                stack.AddComponentParameter(21, "Label", S("Auth_PasswordLabel"));
                stack.AddComponentParameter(22, "title", S("Auth_PasswordLabel"));
                stack.AddComponentParameter(23, "InputType", InputType.Password);
                stack.AddComponentParameter(24, "Margin", Margin.Dense);
                // Immediate pushes every keystroke into _loginPassword. Without it, the login
                // button's disabled check below would see stale text until the field lost focus.
                stack.AddComponentParameter(25, "Immediate", true);
                stack.AddComponentParameter(26, "Disabled", _isLoggingIn);
                stack.AddComponentParameter(27, "Adornment", Adornment.End);
                stack.AddComponentParameter(28, "AdornmentIcon", LockIcon);
                stack.AddComponentParameter(29, "Value", _loginPassword);
                // The setter only stores the text; the callback's re-render then recomputes the
                // button's disabled state.
                stack.AddComponentParameter(30, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _loginPassword = value));
                stack.CloseComponent();
            }

            stack.OpenComponent<MudButton>(40);
            stack.AddComponentParameter(41, "Variant", Variant.Filled);
            stack.AddComponentParameter(42, "Color", Color.Primary);
            stack.AddComponentParameter(43, "title", AuthenticationActionText);
            // In password mode the button stays disabled until the password has non-whitespace
            // text. In other modes, only a login already in flight disables it.
            stack.AddComponentParameter(44, "Disabled", IsPasswordAuthenticationMode ? _isLoggingIn || string.IsNullOrWhiteSpace(_loginPassword) : _isLoggingIn);
            // LoginAsync is passed as a method group; the callback awaits it and re-renders this
            // component when it finishes.
            stack.AddComponentParameter(45, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, LoginAsync));
            stack.AddAttribute(46, "ChildContent", Content(AuthenticationActionText));
            stack.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Shows only fixed content: a heading and an error alert whose title and body are the same
    /// text.
    /// </summary>
    private void RenderInvalidConfigurationContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudStack>(0);
        builder.AddComponentParameter(1, "Spacing", 2);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(stack =>
        {
            AddText(stack, 0, Typo.h5, S("Settings_InvalidTitle"));
            AddAlert(stack, 4, S("Settings_InvalidDescription"), S("Settings_InvalidDescription"));
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Unlock form made of a password field, a remember switch and a Resume button, all disabled
    /// while _isUnlockingConfiguration is true.
    /// </summary>
    private void RenderLockedConfigurationContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudStack>(0);
        builder.AddComponentParameter(1, "Spacing", 2);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(stack =>
        {
            AddText(stack, 0, Typo.h5, S("Settings_LockedTitle"));
            AddText(stack, 4, Typo.body2, S("Settings_LockedDescription"));

            // As with login, only a non-blank _unlockError produces an alert.
            if (!string.IsNullOrWhiteSpace(_unlockError))
            {
                AddAlert(stack, 8, _unlockError);
            }

            // Immediate keeps _unlockPassword, and with it the Resume button's enabled state,
            // current while typing.
            stack.OpenComponent<MudTextField<string>>(12);
            stack.AddComponentParameter(13, "Label", S("Auth_PasswordLabel"));
            stack.AddComponentParameter(14, "title", S("Auth_PasswordLabel"));
            stack.AddComponentParameter(15, "InputType", InputType.Password);
            stack.AddComponentParameter(16, "Disabled", _isUnlockingConfiguration);
            stack.AddComponentParameter(17, "Value", _unlockPassword);
            stack.AddComponentParameter(18, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _unlockPassword = value));
            stack.AddComponentParameter(19, "Immediate", true);
            stack.CloseComponent();

            // The unlocking flag is passed as Disabled, so the switch freezes together with the
            // field and the button during an unlock.
            AddSwitch(stack, 20, _rememberPasswordInSession, OnRememberPasswordChangedAsync, S("Label_RememberPassword"), _isUnlockingConfiguration);

            stack.OpenComponent<MudButton>(30);
            stack.AddComponentParameter(31, "Variant", Variant.Filled);
            stack.AddComponentParameter(32, "Color", Color.Primary);
            stack.AddComponentParameter(33, "title", S("Action_Resume"));
            // Resume needs a non-blank password and no unlock in progress.
            stack.AddComponentParameter(34, "Disabled", _isUnlockingConfiguration || string.IsNullOrWhiteSpace(_unlockPassword));
            stack.AddComponentParameter(35, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, UnlockConfigurationAsync));
            // While an unlock runs, the label switches to the in-progress text, so the button
            // shows progress without a separate indicator.
            stack.AddAttribute(36, "ChildContent", Content(_isUnlockingConfiguration ? S("Auth_LoginInProgress") : S("Action_Resume")));
            stack.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// The outer div carries PlayerScaleStyle, and the section tabs are fixed to index 0 for this
    /// page. The three panels render in order inside a padded inner div.
    /// </summary>
    private void RenderPlayer(RenderTreeBuilder builder)
    {
        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "style", PlayerScaleStyle);
        builder.AddAttribute(22, "class", "pa-0 pa-sm-0 mt-0");
        builder.OpenComponent<PlayerSectionTabs>(23);
        builder.AddComponentParameter(24, "ActiveIndex", 0);
        builder.CloseComponent();

        builder.OpenElement(25, "div");
        builder.AddAttribute(26, "class", "pa-2 pa-sm-3");
        RenderRefreshPanel(builder);
        RenderPlaybackPanel(builder);
        RenderRecordingsPanel(builder);
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// While _isRefreshing is true, the button is disabled and shows the refreshing label, so it
    /// cannot start a second TriggerRefreshAsync until the flag clears.
    /// </summary>
    private void RenderRefreshPanel(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(30);
        builder.AddComponentParameter(31, "Elevation", 1);
        builder.AddComponentParameter(32, "Class", "cc-refresh-panel pa-4 rounded-lg mb-4");
        builder.AddAttribute(33, "ChildContent", (RenderFragment)(paper =>
        {
            paper.OpenElement(0, "div");
            paper.AddAttribute(1, "class", "cc-refresh-panel__content");
            paper.OpenElement(2, "div");
            paper.AddAttribute(3, "class", "cc-refresh-panel__text");
            AddText(paper, 4, Typo.h6, S("Player_RefreshPanelTitle_20260315"));
            AddText(paper, 8, Typo.body2, S("Player_RefreshPanelDescription_20260315"));
            paper.CloseElement();

            paper.OpenComponent<MudButton>(12);
            paper.AddComponentParameter(13, "Variant", Variant.Filled);
            paper.AddComponentParameter(14, "Color", Color.Primary);
            paper.AddComponentParameter(15, "Size", Size.Large);
            paper.AddComponentParameter(16, "Class", "cc-refresh-action-button");
            paper.AddComponentParameter(17, "title", S("Player_RefreshStorages"));
            paper.AddComponentParameter(18, "Disabled", _isRefreshing);
            paper.AddComponentParameter(19, "StartIcon", RefreshIcon);
            paper.AddComponentParameter(20, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => TriggerRefreshAsync()));
            paper.AddAttribute(21, "ChildContent", Content(_isRefreshing ? S("Player_Refreshing") : S("Player_RefreshStorages")));
            paper.CloseComponent();
            paper.CloseElement();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// The header and video always render. The dividers, details and controls appear only once a
    /// recording is selected. RenderRecordingDetails dereferences _selectedRecording directly for
    /// three of its fields, so it relies on this guard.
    /// </summary>
    private void RenderPlaybackPanel(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(40);
        builder.AddComponentParameter(41, "Elevation", 1);
        builder.AddComponentParameter(42, "Class", "pa-4 rounded-lg mb-4");
        builder.AddAttribute(43, "ChildContent", (RenderFragment)(paper =>
        {
            paper.OpenComponent<MudStack>(0);
            paper.AddComponentParameter(1, "Spacing", 2);
            paper.AddAttribute(2, "ChildContent", (RenderFragment)(stack =>
            {
                RenderRecordingHeader(stack);
                RenderVideo(stack);
                if (_selectedRecording is not null)
                {
                    AddDivider(stack, 20);
                    RenderRecordingDetails(stack);
                    AddDivider(stack, 30);
                    RenderPlaybackControls(stack);
                }
            }));
            paper.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// When nothing is selected, the header falls back to prompt texts. The export menu is added
    /// only for a selected recording.
    /// </summary>
    private void RenderRecordingHeader(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudStack>(0);
        builder.AddComponentParameter(1, "Row", true);
        builder.AddComponentParameter(2, "AlignItems", AlignItems.Center);
        builder.AddComponentParameter(3, "Justify", Justify.SpaceBetween);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(header =>
        {
            header.OpenElement(0, "div");
            AddText(header, 1, Typo.h6, _selectedRecording?.FileName ?? S("Player_SelectRecording"));
            AddText(header, 5, Typo.caption, _selectedRecording?.DeviceName ?? S("Player_SelectRecordingHint"));
            header.CloseElement();

            if (_selectedRecording is not null)
            {
                header.OpenComponent<MudMenu>(10);
                header.AddComponentParameter(11, "Dense", true);
                header.AddComponentParameter(12, "Variant", Variant.Filled);
                header.AddComponentParameter(13, "Color", Color.Primary);
                header.AddComponentParameter(14, "Size", Size.Small);
                header.AddComponentParameter(15, "StartIcon", DownloadIcon);
                header.AddComponentParameter(16, "Label", S("Action_Export"));
                header.AddComponentParameter(17, "title", S("Action_Export"));
                header.AddComponentParameter(18, "AnchorOrigin", Origin.BottomCenter);
                header.AddComponentParameter(19, "TransformOrigin", Origin.TopCenter);
                header.AddAttribute(20, "ChildContent", (RenderFragment)(menu =>
                {
                    // Each menu item is disabled by its own Can* flag, so one export kind can be
                    // available while the other is not.
                    AddMenuItem(menu, 0, S("Export_Current"), !CanExportCurrentRecording, ExportCurrentRecordingAsync);
                    AddMenuItem(menu, 5, S("Export_Range"), !CanExportRange, ShowExportRangeDialogAsync);
                }));
                header.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders either a placeholder card or the video element, always inside the video-container
    /// div.
    /// </summary>
    private void RenderVideo(RenderTreeBuilder builder)
    {
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "video-container");
        if (_selectedRecording is null)
        {
            builder.OpenComponent<MudStack>(12);
            builder.AddComponentParameter(13, "Justify", Justify.Center);
            builder.AddComponentParameter(14, "AlignItems", AlignItems.Center);
            builder.AddComponentParameter(15, "Style", "min-height:320px");
            builder.AddComponentParameter(16, "Spacing", 1);
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(placeholder =>
            {
                // The placeholder icon and texts are forced to white through inline styles.
                placeholder.OpenComponent<MudIcon>(0);
                placeholder.AddComponentParameter(1, "Style", "color: white;");
                placeholder.AddComponentParameter(2, "Icon", VideoPlaceholderIcon);
                placeholder.AddComponentParameter(3, "Size", Size.Large);
                placeholder.AddComponentParameter(4, "Color", Color.Default);
                placeholder.CloseComponent();
                AddText(placeholder, 5, Typo.subtitle1, S("Player_NoRecordingSelected"), "color: white;");
                AddText(placeholder, 9, Typo.body2, S("Player_NoRecordingDescription"), "color: white;");
            }));
            builder.CloseComponent();
        }
        else
        {
            // No source is set here; the element carries VideoElementDomId so script can locate it
            // by id. The video-js classes and the data-setup attribute follow video.js
            // conventions. The paragraph inside is the fallback text for browsers running without
            // JavaScript.
            builder.OpenElement(20, "video");
            builder.AddAttribute(21, "id", VideoElementDomId);
            builder.AddAttribute(22, "class", "video-js vjs-big-play-centered");
            builder.AddAttribute(23, "controls");
            builder.AddAttribute(24, "preload", "auto");
            builder.AddAttribute(25, "data-setup", "{}");
            builder.OpenElement(26, "p");
            builder.AddAttribute(27, "class", "vjs-no-js");
            builder.AddContent(28, S("Player_NoJsMessage"));
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    /// <summary>
    /// Precondition: _selectedRecording is not null. Only the first detail uses the
    /// null-conditional operator; the other three read fields directly, and this holds because
    /// RenderPlaybackPanel calls this method only inside its null check.
    /// </summary>
    private void RenderRecordingDetails(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudStack>(22);
        builder.AddComponentParameter(23, "Row", true);
        builder.AddComponentParameter(24, "Wrap", Wrap.Wrap);
        builder.AddComponentParameter(25, "Spacing", 3);
        builder.AddAttribute(26, "ChildContent", (RenderFragment)(details =>
        {
            AddDetail(details, 0, S("Label_Captured"), PlayerBaseVM.FormatRecordingTimestamp(_selectedRecording?.CreatedAtLocal));
            AddDetail(details, 10, S("Column_Duration"), PlayerBaseVM.FormatDuration(_selectedRecording.DurationSeconds));
            AddDetail(details, 20, S("Column_Size"), PlayerBaseVM.FormatBytes(_selectedRecording.SizeBytes));
            AddDetail(details, 30, S("Label_Storages"), PlayerBaseVM.FormatStorages(_selectedRecording.SourceStorages));
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Lays out the seek buttons, speed select, volume slider and two switches in one wrapping row.
    /// Each control reports changes through its own base-class handler.
    /// </summary>
    private void RenderPlaybackControls(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudStack>(32);
        builder.AddComponentParameter(33, "Row", true);
        builder.AddComponentParameter(34, "Wrap", Wrap.Wrap);
        builder.AddComponentParameter(35, "AlignItems", AlignItems.Center);
        builder.AddComponentParameter(36, "Spacing", 1);
        builder.AddAttribute(37, "ChildContent", (RenderFragment)(controls =>
        {
            AddSeekButton(controls, 0, S("Playback_SeekBackward"), SeekBackwardIcon, -10);
            AddSeekButton(controls, 10, S("Playback_SeekForward"), SeekForwardIcon, 10);

            controls.OpenComponent<MudSelect<double>>(20);
            controls.AddComponentParameter(21, "Dense", true);
            controls.AddComponentParameter(22, "Label", S("Playback_Speed"));
            controls.AddComponentParameter(23, "title", S("Playback_Speed"));
            controls.AddComponentParameter(24, "Value", _playbackRate);
            // The select shows _playbackRate and reports picks to OnPlaybackRateChangedAsync; the
            // field itself is not assigned here.
            controls.AddComponentParameter(25, "ValueChanged", EventCallback.Factory.Create<double>(this, OnPlaybackRateChangedAsync));
            controls.AddComponentParameter(26, "Style", "max-width:120px");
            controls.AddAttribute(27, "ChildContent", (RenderFragment)(rates =>
            {
                // Every item uses sequence 0; inside a loop Blazor matches items by position, so
                // reusing the number is expected. The 0.## format gives at most two decimals: 1
                // renders as 1x, 1.5 as 1.5x, 0.25 as 0.25x, and 1.125 would round to 1.13x.
                foreach (var rate in PlayerBaseVM.PlaybackRates)
                {
                    AddSelectItem(rates, 0, rate, $"{rate:0.##}x");
                }
            }));
            controls.CloseComponent();

            // Volume is a percentage from 0 to 100 in whole steps. The value comes from
            // _volumePercent and each change goes to OnVolumeChangedAsync.
            controls.OpenComponent<MudSlider<double>>(30);
            controls.AddComponentParameter(31, "Min", 0d);
            controls.AddComponentParameter(32, "Max", 100d);
            controls.AddComponentParameter(33, "Step", 1d);
            controls.AddComponentParameter(34, "Value", _volumePercent);
            controls.AddComponentParameter(35, "ValueChanged", EventCallback.Factory.Create<double>(this, OnVolumeChangedAsync));
            controls.AddComponentParameter(36, "ValueLabel", true);
            controls.AddComponentParameter(37, "title", S("Playback_Volume"));
            controls.AddComponentParameter(38, "Style", "min-width:160px;max-width:200px");
            controls.CloseComponent();

            // Both switches omit Disabled, so they stay usable whatever else is happening on the
            // page.
            AddSwitch(controls, 40, _isMuted, OnMutedChangedAsync, S("Playback_Mute"));
            AddSwitch(controls, 50, _autoContinueEnabled, OnAutoContinueChangedAsync, S("Playback_AutoContinue"));
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// The header, filters, table and pagination stack in this order inside one paper.
    /// </summary>
    private void RenderRecordingsPanel(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(50);
        builder.AddComponentParameter(51, "Elevation", 1);
        builder.AddComponentParameter(52, "Class", "pa-4 rounded-lg");
        builder.AddAttribute(53, "ChildContent", (RenderFragment)(paper =>
        {
            paper.OpenComponent<MudStack>(0);
            paper.AddComponentParameter(1, "Spacing", 2);
            paper.AddAttribute(2, "ChildContent", (RenderFragment)(stack =>
            {
                RenderRecordingsHeader(stack);
                RenderFilters(stack);
                RenderRecordingsTable(stack);
                RenderPagination(stack);
            }));
            paper.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderRecordingsHeader(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudStack>(0);
        builder.AddComponentParameter(1, "Row", true);
        builder.AddComponentParameter(2, "Justify", Justify.SpaceBetween);
        builder.AddComponentParameter(3, "AlignItems", AlignItems.Center);
        builder.AddComponentParameter(4, "Wrap", Wrap.Wrap);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(header =>
        {
            AddText(header, 0, Typo.h6, S("Tab_Recordings"));
            // The count uses TotalCount and falls back to 0 while no page of recordings has
            // loaded.
            AddText(header, 4, Typo.caption, SF("Player_FileCountLabel", _recordings?.TotalCount ?? 0));
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Each filter's ValueChanged only stores the new value in its field; none of these setters
    /// reloads the list. The Apply button calls ApplyFiltersAsync and the Clear button calls
    /// ClearFiltersAsync.
    /// </summary>
    private void RenderFilters(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudStack>(10);
        builder.AddComponentParameter(11, "Row", true);
        builder.AddComponentParameter(12, "Wrap", Wrap.Wrap);
        builder.AddComponentParameter(13, "AlignItems", AlignItems.End);
        builder.AddComponentParameter(14, "Spacing", 2);
        builder.AddAttribute(15, "ChildContent", (RenderFragment)(filters =>
        {
            filters.OpenComponent<MudSelect<Guid?>>(0);
            filters.AddComponentParameter(1, "Label", S("Label_Storage"));
            filters.AddComponentParameter(2, "title", S("Label_Storage"));
            filters.AddComponentParameter(3, "Dense", true);
            filters.AddComponentParameter(4, "Style", "min-width:180px");
            filters.AddComponentParameter(5, "Value", _selectedStorageId);
            filters.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<Guid?>(this, value => _selectedStorageId = value));
            filters.AddAttribute(7, "ChildContent", (RenderFragment)(items =>
            {
                // null stands for no storage filter and is listed first. Each enabled storage
                // follows, all sharing sequence 3 as loop items.
                AddSelectItem<Guid?>(items, 0, null, S("Filter_AllStorages"));
                foreach (var storage in EnabledRecordingFilterStorages)
                {
                    AddSelectItem<Guid?>(items, 3, storage.Id, storage.Name);
                }
            }));
            filters.CloseComponent();

            filters.OpenComponent<MudSelect<RecordingMediaType?>>(10);
            filters.AddComponentParameter(11, "Label", S("Label_MediaType"));
            filters.AddComponentParameter(12, "title", S("Label_MediaType"));
            filters.AddComponentParameter(13, "Dense", true);
            filters.AddComponentParameter(14, "Style", "min-width:140px");
            filters.AddComponentParameter(15, "Value", _selectedMediaType);
            filters.AddComponentParameter(16, "ValueChanged", EventCallback.Factory.Create<RecordingMediaType?>(this, value => _selectedMediaType = value));
            filters.AddAttribute(17, "ChildContent", (RenderFragment)(items =>
            {
                // The media-type list is fixed: null for all media, then Video, Image and Audio.
                AddSelectItem<RecordingMediaType?>(items, 0, null, S("Filter_AllMedia"));
                AddSelectItem<RecordingMediaType?>(items, 3, RecordingMediaType.Video, S("Media_Video"));
                AddSelectItem<RecordingMediaType?>(items, 6, RecordingMediaType.Image, S("Media_Image"));
                AddSelectItem<RecordingMediaType?>(items, 9, RecordingMediaType.Audio, S("Media_Audio"));
            }));
            filters.CloseComponent();

            filters.OpenComponent<MudDatePicker>(20);
            filters.AddComponentParameter(21, "Margin", Margin.Dense);
            filters.AddComponentParameter(22, "Label", S("Label_Date"));
            filters.AddComponentParameter(23, "title", S("Label_Date"));
            // MudDatePicker calls GetRecordingDateCssClass for each day it shows and adds the
            // returned CSS classes to that day.
            filters.AddComponentParameter(24, "AdditionalDateClassesFunc", new Func<DateTime, string>(GetRecordingDateCssClass));
            filters.AddComponentParameter(25, "Date", _selectedDate);
            filters.AddComponentParameter(26, "DateChanged", EventCallback.Factory.Create<DateTime?>(this, value => _selectedDate = value));
            filters.CloseComponent();

            filters.OpenComponent<MudTextField<string>>(30);
            filters.AddComponentParameter(31, "Label", S("Label_Search"));
            filters.AddComponentParameter(32, "title", S("Label_Search"));
            filters.AddComponentParameter(33, "Margin", Margin.Dense);
            filters.AddComponentParameter(34, "Immediate", true);
            filters.AddComponentParameter(35, "Adornment", Adornment.Start);
            filters.AddComponentParameter(36, "AdornmentIcon", SearchIcon);
            filters.AddComponentParameter(37, "Style", "min-width:200px");
            filters.AddComponentParameter(38, "Value", _searchTerm);
            filters.AddComponentParameter(39, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _searchTerm = value));
            filters.CloseComponent();

            filters.OpenComponent<MudButton>(40);
            filters.AddComponentParameter(41, "Variant", Variant.Text);
            filters.AddComponentParameter(42, "title", S("Action_Clear"));
            filters.AddComponentParameter(43, "Size", Size.Small);
            filters.AddComponentParameter(44, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ClearFiltersAsync()));
            filters.AddAttribute(45, "ChildContent", Content(S("Action_Clear")));
            filters.CloseComponent();

            filters.OpenComponent<MudButton>(50);
            filters.AddComponentParameter(51, "Variant", Variant.Filled);
            filters.AddComponentParameter(52, "title", S("Action_Apply"));
            filters.AddComponentParameter(53, "Color", Color.Primary);
            filters.AddComponentParameter(54, "Size", Size.Small);
            filters.AddComponentParameter(55, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ApplyFiltersAsync()));
            filters.AddAttribute(56, "ChildContent", Content(S("Action_Apply")));
            filters.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Items falls back to an empty array when no page has loaded, so the table never receives
    /// null.
    /// </summary>
    private void RenderRecordingsTable(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTable<RecordingFileDto>>(20);
        builder.AddComponentParameter(21, "Items", _recordings?.Items ?? Array.Empty<RecordingFileDto>());
        builder.AddComponentParameter(22, "Hover", true);
        builder.AddComponentParameter(23, "Dense", true);
        builder.AddComponentParameter(24, "Elevation", 0);
        // RecordingRowClass receives each item and its row index and returns that row's CSS class.
        // Row clicks go to OnRecordingRowClicked.
        builder.AddComponentParameter(25, "RowClassFunc", new Func<RecordingFileDto, int, string>(RecordingRowClass));
        builder.AddComponentParameter(26, "OnRowClick", EventCallback.Factory.Create<TableRowClickEventArgs<RecordingFileDto>>(this, OnRecordingRowClicked));
        builder.AddComponentParameter(27, "HeaderContent", (RenderFragment)RenderRecordingsTableHeader);
        // RowTemplate is a RenderFragment<RecordingFileDto>: the outer lambda receives the item
        // and the inner one renders its cells.
        builder.AddComponentParameter(28, "RowTemplate", (RenderFragment<RecordingFileDto>)(recording => row => RenderRecordingRow(row, recording)));
        builder.CloseComponent();
    }

    /// <summary>
    /// Seven header cells spaced five sequence numbers apart, matching RenderRecordingRow so the
    /// headers and cells keep the same column order.
    /// </summary>
    private void RenderRecordingsTableHeader(RenderTreeBuilder builder)
    {
        AddHeaderCell(builder, 0, S("Column_FileName"));
        AddHeaderCell(builder, 5, S("Column_Device"));
        AddHeaderCell(builder, 10, S("Column_Recording"));
        AddHeaderCell(builder, 15, S("Column_Storages"));
        AddHeaderCell(builder, 20, S("Column_Created"));
        AddHeaderCell(builder, 25, S("Column_Size"), "text-align:right");
        AddHeaderCell(builder, 30, S("Column_Duration"), "text-align:right");
    }

    /// <summary>
    /// Column order and alignment must stay in step with RenderRecordingsTableHeader. Formatting is
    /// delegated to PlayerBaseVM's static helpers.
    /// </summary>
    private void RenderRecordingRow(RenderTreeBuilder builder, RecordingFileDto recording)
    {
        AddCell(builder, 0, S("Column_FileName"), recording.FileName);
        AddCell(builder, 5, S("Column_Device"), recording.DeviceName);
        AddCell(builder, 10, S("Column_Recording"), recording.RecordingConfigurationName);
        AddCell(builder, 15, S("Column_Storages"), PlayerBaseVM.FormatStorages(recording.SourceStorages));
        AddCell(builder, 20, S("Column_Created"), PlayerBaseVM.FormatRecordingTimestamp(recording.CreatedAtLocal));
        AddCell(builder, 25, S("Column_Size"), PlayerBaseVM.FormatBytes(recording.SizeBytes), "text-align:right");
        AddCell(builder, 30, S("Column_Duration"), PlayerBaseVM.FormatDuration(recording.DurationSeconds), "text-align:right");
    }

    /// <summary>
    /// Shows the current page against GetTotalPages, next to two paging buttons.
    /// </summary>
    private void RenderPagination(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudStack>(30);
        builder.AddComponentParameter(31, "Row", true);
        builder.AddComponentParameter(32, "Justify", Justify.SpaceBetween);
        builder.AddComponentParameter(33, "AlignItems", AlignItems.Center);
        builder.AddComponentParameter(34, "Wrap", Wrap.Wrap);
        builder.AddAttribute(35, "ChildContent", (RenderFragment)(pagination =>
        {
            AddText(pagination, 0, Typo.caption, SF("Player_PaginationLabel", CurrentPage, GetTotalPages()));

            pagination.OpenComponent<MudStack>(5);
            pagination.AddComponentParameter(6, "Row", true);
            pagination.AddComponentParameter(7, "Spacing", 1);
            pagination.AddAttribute(8, "ChildContent", (RenderFragment)(buttons =>
            {
                // Previous is outlined and Next is filled. Each is disabled from its own Can* flag
                // and passes its offset to AddPageButton, which loads CurrentPage plus that
                // offset.
                AddPageButton(buttons, 0, Variant.Outlined, !CanGoToPreviousPage, S("Action_Previous"), -1);
                AddPageButton(buttons, 10, Variant.Filled, !CanGoToNextPage, S("Action_Next"), 1);
            }));
            pagination.CloseComponent();
        }));
        builder.CloseComponent();
    }
}

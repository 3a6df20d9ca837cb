/*
 * Builds a modal picker that lets the user choose which kind of storage to add. The dialog shows
 * three cloud buttons (Dropbox, Google Drive and OneDrive) and, only when HasManualHandlers is
 * true, a separate manual section with one more button. Every button calls Select, which closes
 * the dialog with an Ok result carrying the matching StorageConnectChoice, while the Close action
 * calls Cancel and returns no choice. IsConnecting disables the three cloud buttons but not the
 * manual one. All visible text is looked up through Loc on each render, so the wording comes from
 * the Resources file.
 */
using LordeVo.Client.Properties;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace LordeVo.Client.Components;

/// <summary>
/// モーダルでストレージの種類を選ぶダイアログ。<br/>
/// A modal dialog for choosing the storage type to add.
/// </summary>
public class StorageAddDialog : ComponentBase
{
    /// <summary>
    /// Supplied by the enclosing MudBlazor dialog host as a cascading value, so the component only
    /// works when it is opened through the dialog service. Select and Cancel both act on this
    /// instance, and it is the only way a result reaches the caller.
    /// </summary>
    [CascadingParameter]
    public required IMudDialogInstance MudDialog { get; set; }

    /// <summary>Show the manual (custom) section. When false, the dialog is a pure cloud picker.</summary>
    [Parameter]
    public bool HasManualHandlers { get; set; }

    /// <summary>Disable the three cloud buttons while the dialog is busy connecting.</summary>
    [Parameter]
    public bool IsConnecting { get; set; }

    /// <summary>
    /// Resolves every label, heading and tooltip by key during rendering. The tooltip and the
    /// visible text of each button use the same key, so one resource entry changes both.
    /// </summary>
    [Inject]
    private IStringLocalizer<Resources> Loc { get; set; }

    /// <summary>
    /// Closes the dialog with a successful result whose data is the given choice, so the code
    /// awaiting the dialog sees a non-cancelled result and can read the StorageConnectChoice from
    /// it. Every button in the content area routes through here with a fixed enum value.
    /// </summary>
    private void Select(StorageConnectChoice choice)
    {
        MudDialog.Close(DialogResult.Ok(choice));
    }

    /// <summary>
    /// Ends the dialog as cancelled with no data. The caller should treat this as "nothing chosen",
    /// which is different from any StorageConnectChoice value.
    /// </summary>
    private void Cancel()
    {
        MudDialog.Cancel();
    }

    /// <inheritdoc/>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // <MudDialog>
        __builder.OpenComponent<global::MudBlazor.MudDialog>(0);
        // The integer passed to each builder call is a sequence number that Blazor uses to match
        // frames between renders. Each one is tied to a fixed position in this method and they
        // increase through it, so inserted elements need new unique numbers rather than reused or
        // reordered ones. The dialog body is passed as the DialogContent fragment, and the close
        // button is passed separately as DialogActions further down.
        __builder.AddAttribute(1, "DialogContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
            // <MudStack Spacing="2">
            __builder2.OpenComponent<global::MudBlazor.MudStack>(2);
            // Outer stack spacing 2 separates the title, the cloud section and the optional manual
            // section. The nested stacks use spacing 1 so items inside a section sit closer
            // together than the sections do.
            __builder2.AddComponentParameter(3, "Spacing", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(2));
            __builder2.AddAttribute(4, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
                // <MudText Typo="Typo.h6">
                __builder3.OpenComponent<global::MudBlazor.MudText>(5);
                __builder3.AddComponentParameter(6, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>((global::MudBlazor.Typo)(global::MudBlazor.Typo.h6)));
                __builder3.AddAttribute(7, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder4) => {
                    // Dialog title, taken from the StorageAddDialog_Title resource key.
                    __builder4.AddContent(8, Loc["StorageAddDialog_Title"]);
                }
                ));
                __builder3.CloseComponent();
                // These whitespace text nodes reproduce the line breaks and indentation between
                // sibling elements. They add no visible content between stacked block components.
                __builder3.AddMarkupContent(9, "\r\n            ");
                // <MudStack Spacing="1">
                __builder3.OpenComponent<global::MudBlazor.MudStack>(10);
                __builder3.AddComponentParameter(11, "Spacing", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(1));
                // Cloud section: a heading, a short description, then a row holding the three
                // provider buttons.
                __builder3.AddAttribute(12, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder4) => {
                    __builder4.OpenComponent<global::MudBlazor.MudText>(13);
                    __builder4.AddComponentParameter(14, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>((global::MudBlazor.Typo)(global::MudBlazor.Typo.subtitle2)));
                    __builder4.AddAttribute(15, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5) => {
                        // Section heading for the cloud providers. It uses subtitle2 so it ranks
                        // below the h6 dialog title.
                        __builder5.AddContent(16, Loc["StorageAddDialog_CloudHeading"]);
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(17, "\r\n                ");
                    __builder4.OpenComponent<global::MudBlazor.MudText>(18);
                    __builder4.AddComponentParameter(19, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>((global::MudBlazor.Typo)(global::MudBlazor.Typo.body2)));
                    __builder4.AddAttribute(20, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5) => {
                        // Explanatory text shown under the cloud heading, in body2 typography.
                        __builder5.AddContent(21, Loc["StorageAddDialog_CloudDescription"]);
                    }
                    ));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(22, "\r\n                ");
                    // <MudStack Row="true" Wrap="Wrap.Wrap">
                    __builder4.OpenComponent<global::MudBlazor.MudStack>(23);
                    // Row lays the three buttons out side by side. Wrap.Wrap lets them move onto a
                    // new line when the dialog is too narrow, so they do not overflow
                    // horizontally.
                    __builder4.AddComponentParameter(24, "Row", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                    __builder4.AddComponentParameter(25, "Wrap", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Wrap?>((global::MudBlazor.Wrap?)(global::MudBlazor.Wrap.Wrap)));
                    __builder4.AddComponentParameter(26, "Spacing", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(1));
                    __builder4.AddAttribute(27, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5) => {
                        // <MudButton Variant="Variant.Outlined" Color="Color.Info" title="..." Disabled="..." StartIcon="..." OnClick="..."> Dropbox </MudButton>
                        __builder5.OpenComponent<global::MudBlazor.MudButton>(28);
                        __builder5.AddComponentParameter(29, "Variant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Variant>((global::MudBlazor.Variant)(global::MudBlazor.Variant.Outlined)));
                        __builder5.AddComponentParameter(30, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Color>((global::MudBlazor.Color)(global::MudBlazor.Color.Info)));
                        // The title attribute gives the button a tooltip with the same localized
                        // text as its label.
                        __builder5.AddComponentParameter(31, "title", Loc["StorageAddDialog_ConnectDropbox"]);
                        // Read on every render, so the cloud buttons become enabled or disabled
                        // whenever the component re-renders with a new IsConnecting value. This
                        // guards against starting a second cloud connection while one is already
                        // in progress.
                        __builder5.AddComponentParameter(32, "Disabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(IsConnecting));
                        // Raw SVG path markup for the start icon. The two Replace calls rewrite
                        // two numbers in the text, so the final string matches the path string
                        // passed to the Google Drive and OneDrive buttons exactly.
                        __builder5.AddComponentParameter(33, "StartIcon", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19.35 10.04C18.67 6.59 15.64 4 12 4 9.11 4 6.6 5.64 5.35 8.04 2.34 8.36 0 10.91 0 14c0 3.31 2.69 6 6 6h13c2.76 0 5-2.24 5-5 0-2.64-2.05-4.78-4.65-4.960zM19 18H6c-2.21 0-4-1.79-4-4s1.79-4 4-4h.71C7.37 7.690 9.48 6 12 6c3.04 0 5.5 2.46 5.5 5.5v.5H19c1.66 0 3 1.34 3 3s-1.34 3-3 3z\"/>".Replace("4.960z", "4.96z").Replace("7.690 ", "7.69 ")));
                        // The callback is created with this component as receiver, so Blazor
                        // re-renders StorageAddDialog after the click is handled. The lambda
                        // passes a fixed enum member, so the Dropbox button always returns
                        // StorageConnectChoice.Dropbox.
                        __builder5.AddComponentParameter(34, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new global::System.Action(
() => Select(StorageConnectChoice.Dropbox)))));
                        __builder5.AddAttribute(35, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6) => {
                            __builder6.AddContent(36, Loc["StorageAddDialog_ConnectDropbox"]);
                        }
                        ));
                        __builder5.CloseComponent();
                        __builder5.AddMarkupContent(37, "\r\n                    ");
                        // <MudButton Variant="Variant.Outlined" Color="Color.Info" title="..." Disabled="..." StartIcon="..." OnClick="..."> Google Drive </MudButton>
                        __builder5.OpenComponent<global::MudBlazor.MudButton>(38);
                        __builder5.AddComponentParameter(39, "Variant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Variant>((global::MudBlazor.Variant)(global::MudBlazor.Variant.Outlined)));
                        __builder5.AddComponentParameter(40, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Color>((global::MudBlazor.Color)(global::MudBlazor.Color.Info)));
                        // Same settings as the Dropbox button apart from the tooltip and label key
                        // and the returned choice.
                        __builder5.AddComponentParameter(41, "title", Loc["StorageAddDialog_ConnectGoogleDrive"]);
                        __builder5.AddComponentParameter(42, "Disabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(IsConnecting));
                        // Same icon path as the other two cloud buttons, so all three share one
                        // icon and differ only in their text.
                        __builder5.AddComponentParameter(43, "StartIcon", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19.35 10.04C18.67 6.59 15.64 4 12 4 9.11 4 6.6 5.64 5.35 8.04 2.34 8.36 0 10.91 0 14c0 3.31 2.69 6 6 6h13c2.76 0 5-2.24 5-5 0-2.64-2.05-4.78-4.65-4.96zM19 18H6c-2.21 0-4-1.79-4-4s1.79-4 4-4h.71C7.37 7.69 9.48 6 12 6c3.04 0 5.5 2.46 5.5 5.5v.5H19c1.66 0 3 1.34 3 3s-1.34 3-3 3z\"/>"));
                        // Clicking returns StorageConnectChoice.GoogleDrive through Select.
                        __builder5.AddComponentParameter(44, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new global::System.Action(
() => Select(StorageConnectChoice.GoogleDrive)))));
                        __builder5.AddAttribute(45, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6) => {
                            __builder6.AddContent(46, Loc["StorageAddDialog_ConnectGoogleDrive"]);
                        }
                        ));
                        __builder5.CloseComponent();
                        __builder5.AddMarkupContent(47, "\r\n                    ");
                        // <MudButton Variant="Variant.Outlined" Color="Color.Info" title="..." Disabled="..." StartIcon="..." OnClick="..."> OneDrive </MudButton>
                        __builder5.OpenComponent<global::MudBlazor.MudButton>(48);
                        __builder5.AddComponentParameter(49, "Variant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Variant>((global::MudBlazor.Variant)(global::MudBlazor.Variant.Outlined)));
                        __builder5.AddComponentParameter(50, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Color>((global::MudBlazor.Color)(global::MudBlazor.Color.Info)));
                        // Third cloud button, which follows the same pattern as the other two.
                        __builder5.AddComponentParameter(51, "title", Loc["StorageAddDialog_ConnectOneDrive"]);
                        __builder5.AddComponentParameter(52, "Disabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(IsConnecting));
                        __builder5.AddComponentParameter(53, "StartIcon", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19.35 10.04C18.67 6.59 15.64 4 12 4 9.11 4 6.6 5.64 5.35 8.04 2.34 8.36 0 10.91 0 14c0 3.31 2.69 6 6 6h13c2.76 0 5-2.24 5-5 0-2.64-2.05-4.78-4.65-4.96zM19 18H6c-2.21 0-4-1.79-4-4s1.79-4 4-4h.71C7.37 7.69 9.48 6 12 6c3.04 0 5.5 2.46 5.5 5.5v.5H19c1.66 0 3 1.34 3 3s-1.34 3-3 3z\"/>"));
                        // Clicking returns StorageConnectChoice.OneDrive through Select.
                        __builder5.AddComponentParameter(54, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new global::System.Action(
() => Select(StorageConnectChoice.OneDrive)))));
                        __builder5.AddAttribute(55, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6) => {
                            __builder6.AddContent(56, Loc["StorageAddDialog_ConnectOneDrive"]);
                        }
                        ));
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();

                // The manual section is rendered only when the parent passes HasManualHandlers as
                // true. Otherwise the dialog contains just the cloud picker. Its sequence numbers
                // (57 to 79) stay fixed whether or not the block is emitted, so Blazor can add or
                // remove the whole block when the flag changes without disturbing the cloud
                // buttons.
                if (HasManualHandlers)
                {
                    // A divider marks the manual section off from the cloud section above it. It
                    // appears only together with that section.
                    __builder3.OpenComponent<global::MudBlazor.MudDivider>(57);
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(58, "\r\n                ");
                    // <MudStack Spacing="1">
                    __builder3.OpenComponent<global::MudBlazor.MudStack>(59);
                    __builder3.AddComponentParameter(60, "Spacing", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(1));
                    __builder3.AddAttribute(61, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder4) => {
                        __builder4.OpenComponent<global::MudBlazor.MudText>(62);
                        __builder4.AddComponentParameter(63, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>((global::MudBlazor.Typo)(global::MudBlazor.Typo.subtitle2)));
                        __builder4.AddAttribute(64, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5) => {
                            // Heading for the manual section. It uses the same subtitle2 style as
                            // the cloud heading so the two sections look parallel.
                            __builder5.AddContent(65, Loc["StorageAddDialog_ManualHeading"]);
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(66, "\r\n                    ");
                        __builder4.OpenComponent<global::MudBlazor.MudText>(67);
                        __builder4.AddComponentParameter(68, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>((global::MudBlazor.Typo)(global::MudBlazor.Typo.body2)));
                        __builder4.AddAttribute(69, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5) => {
                            // Description text for the manual option, shown in body2 like the
                            // cloud description.
                            __builder5.AddContent(70, Loc["StorageAddDialog_ManualDescription"]);
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(71, "\r\n                    ");
                        // The manual button uses Filled and Primary, unlike the outlined Info
                        // cloud buttons, so it stands out visually.
                        __builder4.OpenComponent<global::MudBlazor.MudButton>(72);
                        __builder4.AddComponentParameter(73, "Variant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Variant>((global::MudBlazor.Variant)(global::MudBlazor.Variant.Filled)));
                        __builder4.AddComponentParameter(74, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Color>((global::MudBlazor.Color)(global::MudBlazor.Color.Primary)));
                        __builder4.AddComponentParameter(75, "title", Loc["StorageAddDialog_ManualButton"]);
                        // This icon path differs from the one shared by the cloud buttons. No
                        // Disabled parameter is set, so the manual button stays clickable even
                        // while IsConnecting is true.
                        __builder4.AddComponentParameter(76, "StartIcon", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm5 11h-4v4h-2v-4H7v-2h4V7h2v4h4v2z\"/>"));
                        // Clicking returns StorageConnectChoice.Manual through Select, the same
                        // way the cloud buttons return their choices.
                        __builder4.AddComponentParameter(77, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new global::System.Action(
() => Select(StorageConnectChoice.Manual)))));
                        __builder4.AddAttribute(78, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5) => {
                            __builder5.AddContent(79, Loc["StorageAddDialog_ManualButton"]);
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                }
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        // The actions area holds a single text-style button. It is always rendered, whatever the
        // values of HasManualHandlers and IsConnecting.
        __builder.AddAttribute(80, "DialogActions", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
            // <MudButton Variant="Variant.Text" Color="Color.Default" title="..." OnClick="Cancel"> ... </MudButton>
            __builder2.OpenComponent<global::MudBlazor.MudButton>(81);
            __builder2.AddComponentParameter(82, "Variant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Variant>((global::MudBlazor.Variant)(global::MudBlazor.Variant.Text)));
            __builder2.AddComponentParameter(83, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Color>((global::MudBlazor.Color)(global::MudBlazor.Color.Default)));
            // Uses the shared Action_Close key for both the tooltip and the label, rather than a
            // key specific to this dialog.
            __builder2.AddComponentParameter(84, "title", Loc["Action_Close"]);
            // Bound directly to the Cancel method, so this button never produces an Ok result.
            __builder2.AddComponentParameter(85, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Cancel)));
            __builder2.AddAttribute(86, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
                __builder3.AddContent(87, Loc["Action_Close"]);
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        // </MudDialog>
        __builder.CloseComponent();
    }
}

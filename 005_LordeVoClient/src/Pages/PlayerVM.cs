namespace LordeVo.Client.Pages;

/// <summary>
/// ViewModel for the single player page with playback support.
/// </summary>
public abstract class PlayerVM : PlayerBaseVM
{
    /// <inheritdoc />
    protected override bool SupportsPlayback => true;
}

namespace EvvaZa.Core;

/// <summary>
/// Can be switched off without being removed.
/// </summary>
public interface IIsEnabled
{
    bool IsEnabled { get; set; }
}

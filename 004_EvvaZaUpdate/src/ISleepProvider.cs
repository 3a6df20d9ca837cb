namespace EvvaZa.Update;

/// <summary>Gives access to a time delay.</summary>
public interface ISleepProvider
{
    /// <summary>Blocks the current thread for the specified time.</summary>
    void Sleep(TimeSpan delay);
}

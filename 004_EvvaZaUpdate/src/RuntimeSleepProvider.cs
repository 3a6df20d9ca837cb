namespace EvvaZa.Update;

public sealed class RuntimeSleepProvider : ISleepProvider
{
    public void Sleep(TimeSpan delay) => Thread.Sleep(delay);
}

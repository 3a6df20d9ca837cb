/*
 * Puts process launching behind an interface, whose default implementation hands the start info
 * straight to Process.Start.
 */
using System.Diagnostics;

namespace EvvaZa.Update;

public interface IProcessInfoProcessStarter
{
    Process? Start(ProcessStartInfo startInfo);
}

internal sealed class SystemProcessInfoProcessStarter : IProcessInfoProcessStarter
{
    public Process? Start(ProcessStartInfo startInfo)
    {
        return Process.Start(startInfo);
    }
}

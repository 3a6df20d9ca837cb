using System.Diagnostics;

namespace EvvaZa.Update;

/// <summary>Starts processes from a <see cref="ProcessStartInfo" />.</summary>
internal interface IProcessInfoProcessStarter
{
    /// <summary>
    /// Callers own the returned process and its disposal.
    /// </summary>
    Process Start(ProcessStartInfo startInfo);
}

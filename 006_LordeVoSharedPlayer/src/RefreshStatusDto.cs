using System;
using System.Linq;

namespace LordeVo.Shared.Player
{
    /// <summary>
    /// Represents the status of a refresh/import operation.
    /// </summary>
    /// <param name="IsRunning">Whether a refresh operation is currently running.</param>
    /// <param name="RunningSinceUtc">The UTC time when the current refresh operation started (null if not running).</param>
    /// <param name="LastSuccessUtc">The completion time of the most recent successful refresh (null if never completed).</param>
    /// <param name="LastErrorMessage">The error message from the last failed attempt (null if last attempt succeeded or never run).</param>
    public sealed record RefreshStatusDto(bool IsRunning, DateTime? RunningSinceUtc, DateTime? LastSuccessUtc, string? LastErrorMessage);
}

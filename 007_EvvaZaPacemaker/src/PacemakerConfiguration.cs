namespace EvvaZa.Pacemaker
{
    /// <summary>
    /// Settings from the command line; the defaults are the ones the help text states.
    /// </summary>
    public class PacemakerConfiguration
    {
        public int WaitingTimeUntilResuscitationMinutes { get; set; } = 5;
        public int StartupDelaySeconds { get; set; } = 60;
        public bool IsChildProcessOutputRedirectionEnabled { get; set; }
    }
}

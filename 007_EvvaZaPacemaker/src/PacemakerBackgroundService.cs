using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace EvvaZa.Pacemaker
{
    /// <summary>
    /// Checks every ten seconds whether EvvaZaCLI runs; once it has been missing for the waiting
    /// time, it is started again. The missing time is counted from the delays taken, so it follows
    /// the delay provider.
    /// </summary>
    public class PacemakerBackgroundService
    {
        private static readonly TimeSpan CheckInterval = TimeSpan.FromSeconds(10);
        private readonly PacemakerConfiguration _config;
        private readonly IPacemakerProcessService _processService;
        private readonly IPacemakerDelayProvider _delayProvider;

        /// <summary>
        /// A null service or delay provider stands for the real one.
        /// </summary>
        public PacemakerBackgroundService(PacemakerConfiguration config, IPacemakerProcessService? processService, IPacemakerDelayProvider? delayProvider)
        {
            _config = config;
            _processService = processService ?? new PacemakerProcessService();
            _delayProvider = delayProvider ?? new PacemakerDelayProvider();
        }

        public async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            var processName = PacemakerProcessService.CliProcessName;
            var waitingTime = TimeSpan.FromMinutes(_config.WaitingTimeUntilResuscitationMinutes);
            var missingFor = TimeSpan.Zero;
            Logging.Info($"Watching {processName}; resuscitation after {_config.WaitingTimeUntilResuscitationMinutes.ToString(CultureInfo.InvariantCulture)} minutes without it");

            while (true)
            {
                stoppingToken.ThrowIfCancellationRequested();
                if (_processService.IsProcessRunning(processName))
                {
                    missingFor = TimeSpan.Zero;
                }
                else if (missingFor >= waitingTime)
                {
                    Logging.Warning($"{processName} has not been running for {waitingTime.TotalMinutes.ToString(CultureInfo.InvariantCulture)} minutes - resuscitating");
                    _processService.RestartProcess(_config);
                    missingFor = TimeSpan.Zero;
                }
                else
                {
                    if (missingFor == TimeSpan.Zero)
                    {
                        Logging.Info($"{processName} is not running");
                    }

                    missingFor += CheckInterval;
                }

                await _delayProvider.DelayAsync(CheckInterval, stoppingToken);
            }
        }
    }
}

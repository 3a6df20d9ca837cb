using System;
using System.Threading;
using System.Threading.Tasks;

namespace EvvaZa.Pacemaker
{
    public class PacemakerDelayProvider : IPacemakerDelayProvider
    {
        public Task DelayAsync(TimeSpan delay, CancellationToken cancellationToken) => Task.Delay(delay, cancellationToken);
    }
}

using System;
using System.Threading;
using System.Threading.Tasks;

namespace EvvaZa.Core
{
    /// <summary>
    /// Represents a time budget with a timeout around all or multiple operations.
    /// When operation A has a time budget of 90 second and after 2.5 seconds of performing that operation it has to perform operation B,
    /// a new overall timeout has to be created that has 87.5 seconds left.
    /// The overall timeout always has to 'delay' to finish within 90 seconds.
    /// </summary>
    public readonly struct TimeoutBudget
    {
        private readonly DateTime _deadlineUtc;

        /// <summary>
        /// Initializes a new timeout budget starting from now.
        /// A timeout of 0 or less means there is no remaining time.
        /// </summary>
        /// <param name="timeoutSeconds">Total timeout in seconds.</param>
        public TimeoutBudget(Seconds timeoutSeconds)
        {
            double timeoutValue = timeoutSeconds?.Value ?? 0;
            // Null and non-positive timeouts both create a budget that is already expired, so
            // HasTime is false immediately.
            _deadlineUtc = timeoutValue <= 0
                ? DateTime.UtcNow
                : DateTime.UtcNow.AddSeconds(timeoutValue);
        }

        /// <summary>
        /// Gets a value indicating whether this budget still has remaining time.
        /// </summary>
        public bool HasTime => GetRemainingTimeSpan() > TimeSpan.Zero;

        /// <summary>
        /// Gets the remaining time in seconds, rounded up.
        /// </summary>
        public Seconds GetRemainingSeconds()
        {
            double remainingSeconds = (_deadlineUtc - DateTime.UtcNow).TotalSeconds;
            if (remainingSeconds <= 0)
            {
                return new Seconds(0);
            }

            // Rounding up means that 0.2 s left is reported as 1 s, so a budget that has not
            // expired never shows 0.
            return new Seconds(Math.Ceiling(remainingSeconds));
        }

        /// <summary>
        /// Gets the remaining time in milliseconds, rounded up.
        /// </summary>
        public Milliseconds GetRemainingMilliseconds()
        {
            double remainingMilliseconds = (_deadlineUtc - DateTime.UtcNow).TotalMilliseconds;
            if (remainingMilliseconds <= 0)
            {
                return new Milliseconds(0);
            }

            return new Milliseconds(Math.Ceiling(remainingMilliseconds));
        }

        /// <summary>
        /// Gets the remaining time as a <see cref="TimeSpan"/>.
        /// </summary>
        public TimeSpan GetRemainingTimeSpan()
        {
            TimeSpan remaining = _deadlineUtc - DateTime.UtcNow;
            if (remaining <= TimeSpan.Zero)
            {
                return TimeSpan.Zero;
            }

            return remaining;
        }

        /// <summary>
        /// Throws a <see cref="TimeoutException"/> when this budget has expired.
        /// </summary>
        public void ThrowIfExpired()
        {
            if (!HasTime)
            {
                throw new TimeoutException("TimeoutBudget: Overall timeout exceeded");
            }
        }

        /// <summary>
        /// Delays for the specified duration, but never beyond the remaining budget.
        /// </summary>
        public async Task DelayAsync(Milliseconds delayMilliseconds)
        {
            // A zero or negative delay returns at once, even when the budget has already expired.
            if ((long)delayMilliseconds <= 0)
            {
                return;
            }

            ThrowIfExpired();

            TimeSpan remainingTimeSpan = GetRemainingTimeSpan();
            // The delay is capped at whatever is left in the budget. Example: asking for 5000 ms
            // with 1200 ms left waits 1200 ms.
            TimeSpan delayTimeSpan = TimeSpan.FromMilliseconds(
                Math.Min(delayMilliseconds.Value, remainingTimeSpan.TotalMilliseconds));
            // This covers the budget running out between the expiry check and this line.
            if (delayTimeSpan <= TimeSpan.Zero)
            {
                throw new TimeoutException("Overall timeout exceeded");
            }

            await Task.Delay(delayTimeSpan);
        }

        /// <summary>
        /// Sleeps for the specified duration, but never beyond the remaining budget.
        /// </summary>
        public void Sleep(Milliseconds delayMilliseconds)
        {
            if ((long)delayMilliseconds <= 0)
            {
                return;
            }

            ThrowIfExpired();

            TimeSpan remainingTimeSpan = GetRemainingTimeSpan();
            // Truncating to int means that less than 1 ms left becomes 0 and throws instead of
            // sleeping.
            int delayMillisecondsToUse = (int)Math.Min(delayMilliseconds.Value, remainingTimeSpan.TotalMilliseconds);
            if (delayMillisecondsToUse <= 0)
            {
                throw new TimeoutException("Overall timeout exceeded");
            }

            Thread.Sleep(delayMillisecondsToUse);
        }
    }
}

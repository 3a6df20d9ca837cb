/*
 * Waits on a task for at most the time left in a TimeoutBudget, or for a fixed timeout. When the
 * wait gives up, a continuation logs the abandoned task's later fault. The budget overloads check
 * expiry first and then pass the remaining time to the timeout overloads, which wrap
 * Task.WaitAsync.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace EvvaZa.Core
{

    public static class TimeoutBudgetExtensions
    {
        public static async Task WaitWithBudgetAsync(this Task task, TimeoutBudget budget)
        {
            try
            {
                budget.ThrowIfExpired();
            }
            catch (TimeoutException ex)
            {
                Logging.Debug(ex);
                // The budget ran out before any wait, so the task is abandoned here as well, and
                // its fault is observed before the TimeoutException is rethrown.
                ObserveAbandonedFaults(task);
                throw;
            }

            await task.WaitObservingAbandonedFaultsAsync(budget.GetRemainingTimeSpan());
        }

        public static async Task<T> WaitWithBudgetAsync<T>(this Task<T> task, TimeoutBudget budget)
        {
            try
            {
                budget.ThrowIfExpired();
            }
            catch (TimeoutException ex)
            {
                Logging.Debug(ex);
                ObserveAbandonedFaults(task);
                throw;
            }

            return await task.WaitObservingAbandonedFaultsAsync(budget.GetRemainingTimeSpan());
        }

        public static async Task WaitObservingAbandonedFaultsAsync(this Task task, TimeSpan timeout)
        {
            try
            {
                // WaitAsync throws TimeoutException without stopping the task. Only that exception
                // leads to observation; the task's own exceptions pass through the await
                // unchanged.
                await task.WaitAsync(timeout);
            }
            catch (TimeoutException ex)
            {
                Logging.Debug(ex);
                ObserveAbandonedFaults(task);
                throw;
            }
        }

        public static async Task<T> WaitObservingAbandonedFaultsAsync<T>(this Task<T> task, TimeSpan timeout)
        {
            try
            {
                return await task.WaitAsync(timeout);
            }
            catch (TimeoutException ex)
            {
                Logging.Debug(ex);
                ObserveAbandonedFaults(task);
                throw;
            }
        }

        // A timed-out waiter cannot control work that does not honor its cancellation
        // token. Observe the eventual fault for logs without blocking a caller on an
        // operation that exceeded its own timeout.
        internal static Task ObserveAbandonedFaults(Task task)
        {
            // NotOnCanceled and NotOnRanToCompletion leave the continuation to run only when the
            // task faults, and reading its Exception property marks the fault as observed.
            return task.ContinueWith(
                static abandonedTask => Logging.Debug($"Abandoned task faulted after its wait gave up: {abandonedTask.Exception}"),
                CancellationToken.None,
                TaskContinuationOptions.ExecuteSynchronously | TaskContinuationOptions.NotOnCanceled | TaskContinuationOptions.NotOnRanToCompletion,
                TaskScheduler.Default);
        }
    }
}

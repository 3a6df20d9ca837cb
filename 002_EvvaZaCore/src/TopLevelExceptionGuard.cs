/*
 * Runs a caller's delegate, synchronous or asynchronous, and on any exception writes a debug
 * entry, logs and flushes the error, breaks into an attached debugger, then rethrows the same
 * exception. The public overloads bind the default handlers: Logging.Error, a blocking wait on
 * Logging.FlushAsync, and a conditional debugger break. They forward to internal overloads that
 * take those handlers as parameters. A failure inside any handler is only debug-logged, so the
 * caller always sees the original exception and never a handler's.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace EvvaZa.Core;

public static class TopLevelExceptionGuard
{
    public static void Execute(Action action)
    {
        Execute(action,
            static ex => Logging.Error(ex),
            static () => Logging.FlushAsync().GetAwaiter().GetResult(),
            static () => BreakIntoDebuggerIfAttached());
    }

    public static T Execute<T>(Func<T> func)
    {
        return Execute(func,
            static ex => Logging.Error(ex),
            static () => Logging.FlushAsync().GetAwaiter().GetResult(),
            static () => BreakIntoDebuggerIfAttached());
    }

    public static Task ExecuteAsync(Func<Task> action)
    {
        return ExecuteAsync(action,
            static ex => Logging.Error(ex),
            static () => Logging.FlushAsync().GetAwaiter().GetResult(),
            static () => BreakIntoDebuggerIfAttached());
    }

    public static Task<T> ExecuteAsync<T>(Func<Task<T>> func)
    {
        return ExecuteAsync(func,
            static ex => Logging.Error(ex),
            static () => Logging.FlushAsync().GetAwaiter().GetResult(),
            static () => BreakIntoDebuggerIfAttached());
    }

    internal static void Execute(Action action, Action<Exception> logException, Action flush, Action breakIntoDebugger)
    {
        try
        {
            action();
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            TryLogAndFlush(ex, logException, flush);
            TryBreakIntoDebugger(breakIntoDebugger);
            // A bare throw rethrows the caught exception with its original stack trace; throwing
            // ex here would reset the trace to this line.
            throw;
        }
    }

    internal static T Execute<T>(Func<T> func, Action<Exception> logException, Action flush, Action breakIntoDebugger)
    {
        try
        {
            return func();
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            TryLogAndFlush(ex, logException, flush);
            TryBreakIntoDebugger(breakIntoDebugger);
            throw;
        }
    }

    internal static async Task ExecuteAsync(Func<Task> action, Action<Exception> logException, Action flush, Action breakIntoDebugger)
    {
        try
        {
            // The await is inside the try, so a task that faults after starting, not only a
            // delegate that throws synchronously, reaches the catch below.
            await action();
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            TryLogAndFlush(ex, logException, flush);
            TryBreakIntoDebugger(breakIntoDebugger);
            throw;
        }
    }

    internal static async Task<T> ExecuteAsync<T>(Func<Task<T>> func, Action<Exception> logException, Action flush, Action breakIntoDebugger)
    {
        try
        {
            return await func();
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            TryLogAndFlush(ex, logException, flush);
            TryBreakIntoDebugger(breakIntoDebugger);
            // Rethrowing from an async method faults the returned task with the original
            // exception, so awaiting callers observe it unchanged.
            throw;
        }
    }

    private static void TryLogAndFlush(Exception exception, Action<Exception> logException, Action flush)
    {
        try
        {
            logException(exception);
            // Flush shares the try with logException, so if logging throws, the flush is skipped
            // and both failures end as a single debug entry.
            flush();
        }
        catch (Exception ex)
        {
            // Swallowed so that a logging or flush failure cannot replace the exception the guard
            // is about to rethrow.
            Logging.Debug(ex);
        }
    }

    private static void TryBreakIntoDebugger(Action breakIntoDebugger)
    {
        try
        {
            breakIntoDebugger();
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
        }
    }

    private static void BreakIntoDebuggerIfAttached()
    {
        // Breaking only when a debugger is attached keeps normal runs from stopping or prompting
        // to attach one.
        if (Debugger.IsAttached)
        {
            Debugger.Break();
        }
    }
}

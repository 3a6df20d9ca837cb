using System.Runtime.CompilerServices;
using EvvaZa.Core;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvvaZa.Core.Tests;

/// <summary>
/// The core keeps its files under the application data folder and its services on the global
/// shelf, so all tests share one temporary data folder and one CoreInitializer run.
/// </summary>
internal static class CoreFixture
{
    public static readonly string DataDirectory = Path.Combine(Path.GetTempPath(), "evvaza-core-tests-" + Environment.ProcessId);

    [ModuleInitializer]
    internal static void PointApplicationDataAtTempFolder()
    {
        Directory.CreateDirectory(DataDirectory);
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", DataDirectory);

        // The core posts work (event log changes, ...) to Dispatcher.UIThread from other threads;
        // as in EvvaZaCLI, one thread owns it, touching it before any test does, and runs the jobs.
        using var owned = new ManualResetEventSlim();
        new Thread(() =>
        {
            DispatcherHelper.CheckAccess(logThisLine: false);
            owned.Set();
            while (true)
            {
                DispatcherHelper.RunJobs(logThisLine: false);
                Thread.Sleep(20);
            }
        }) { IsBackground = true, Name = "dispatcher" }.Start();
        owned.Wait();
    }

    /// <summary>
    /// Returns once the jobs posted to the dispatcher so far have run.
    /// </summary>
    public static void RunDispatcherJobs() =>
        DispatcherHelper.InvokeAsync(() => { }, Avalonia.Threading.DispatcherPriority.Background, logThisLine: false).GetTask().Wait();

    private static readonly object Gate = new();
    private static bool _initialized;

    public static void InitializeCore()
    {
        lock (Gate)
        {
            if (_initialized)
            {
                return;
            }

            AppRuntime.AppRuntimeType = AppRuntimeType.CLI;
            CoreInitializer.InitializeCore(waitForInitialization: true);
            _initialized = true;
        }
    }
}

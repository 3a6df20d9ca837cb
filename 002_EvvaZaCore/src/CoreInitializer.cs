/*
 * Brings up the application's core services in a fixed order, starts the resource-heavy services
 * later on request, and tears everything down at shutdown. InitializeCore prepares logging and
 * encodings, optionally initializes the platform helper, and then registers services to
 * GlobalShelf in dependency levels. The members of each level are built in parallel, and the whole
 * level finishes before the next one starts. InitializeHeavyServices acts only after
 * InitializeCore has finished: it starts the recording, synchronization, statistics and PTZ
 * services and launches background tasks for subprocess cleanup and IP address monitoring.
 * Run-once flags, checked and set under LockObject, turn repeated calls into no-ops. Shutdown sets
 * a permanent flag and kills managed FFmpeg and go2rtc subprocesses both before and after
 * disposing services, and TryKillOldProcesses is shared by startup, process exit and shutdown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace EvvaZa.Core
{
    /// <summary>
    /// Helper class for centralizing the initialization of all core singleton classes.
    /// This class should be called at application startup to ensure all services are properly initialized.
    /// </summary>
    public static class CoreInitializer
    {
        // Static array to store references to heavy services background tasks
        private static System.Threading.Tasks.Task[] _initializeHeavyServicesBackgroundTasks;

        public static bool TESTMODE = false;

        /// <summary>
        /// Gets or sets whether heavy services (RecordingService, file synchronization services, etc.) should be disabled for tests.
        /// Set this to true before calling InitializeCore() or InitializeHeavyServices() to disable heavy services.
        /// </summary>
        public static bool DISABLE_HEAYVY_SERVICES_FOR_TESTS { get; set; } = false;

        /// <summary>
        /// Set to true only at the end of a completed InitializeCore run, inside the lock.
        /// InitializeHeavyServices refuses to start anything while it is false.
        /// </summary>
        private static bool InitializeCoreDone = false;
        /// <summary>
        /// Becomes true either after the heavy services were started or when they were skipped for
        /// tests. Once it is true, later InitializeHeavyServices calls can only wait on the stored
        /// tasks, if asked.
        /// </summary>
        private static bool InitializeHeavyServicesDone = false;
        /// <summary>
        /// Shared lock object for the run-once flags. InitializeCore and InitializeHeavyServices
        /// take it through LockHelper.Enter, and Shutdown takes it with a lock statement.
        /// </summary>
        private static object LockObject = new object();
        /// <summary>
        /// Backing field for HasBeenShutdown. Shutdown reads and sets it directly inside the lock,
        /// so its test and its set happen as one step.
        /// </summary>
        private static bool _HasBeenShutdown = false;
        /// <summary>
        /// Keeps RegisterProcessExitCleanup from subscribing a second ProcessExit handler. It is
        /// only read and written from inside InitializeCore's locked, run-once block.
        /// </summary>
        private static bool _processExitCleanupRegistered = false;
        /// <summary>
        /// Gets or sets whether the application has been shut down.
        /// Once set to true, it cannot be set back to false.
        /// This flag is used to stop periodic threads without disposing the services.
        /// </summary>
        public static bool HasBeenShutdown
        {
            get => _HasBeenShutdown;
            set
            {
                // Only true is ever stored, so the flag is one-way: setting true and then false
                // leaves it true, and threads that poll it keep seeing the shutdown state.
                if (value == true)
                {
                    _HasBeenShutdown = true;
                }
                // Ignore attempts to set it back to false - shutdown is permanent
            }
        }

        /// <summary>
        /// Delay in milliseconds that consuming applications should use before calling Avalonia's LoadApplication.
        /// It gives the platform helper time to finish initialization on a background thread.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public const int ApplicationLoadWaitTimeMilliseconds = 3000;

        /// <summary>
        /// Initializes all core classes before they are used.
        /// This ensures sequential initialization and prevents initialization order issues.
        /// This method is idempotent - it can be called multiple times safely.
        /// </summary>
        /// <param name="waitForInitialization">Passed on to the local service registration, which always completes all dependency levels before returning. Defaults to false.</param>
        /// <param name="deferPlatformHelperInit">If true, skips platform helper load here so the caller can run it on a background thread before LoadApplication. Avalonia window creation must stay on the UI thread.</param>
        public static void InitializeCore(bool waitForInitialization = false, bool deferPlatformHelperInit = false)
        {
            // The start and end marks sit outside the lock, so the measured span also includes any
            // time spent waiting for another caller to finish initializing.
            StartupPerformanceTracker.Mark("CoreInitializer.InitializeCore.Started");
            Logging.Debug($"CoreInitializer.InitializeCore started - InitializeCoreDone: {InitializeCoreDone}");
            // The lock is held for the whole body, so a second caller blocks until the first has
            // registered every service. It then sees InitializeCoreDone as true and skips, rather
            // than working with a half-filled GlobalShelf.
            using (LockHelper.Enter(LockObject, true, null))
            {
                if (InitializeCoreDone == false)
                {
                    Logging.Debug($"CoreInitializer.InitializeCore - Starting core initialization");
                    Logging.Info("STARTAPPLICATION");
                    Logging.Info($"{CoreHelper.Version}");
                    CoreHelper.LogStartupEnvironmentDetails();

                    // Rotate log file if needed (before using log files)
                    Logging.CheckAndRotateLogFile();
                    Logging.Debug($"CoreInitializer.InitializeCore - Logging system initialized");

                    // Initialize encoding providers to support legacy encodings (Windows-1252, etc.)
                    DotNetCoreEncoding.InitializeProviders();
                    Logging.Debug($"CoreInitializer.InitializeCore - DotNetCoreEncoding providers initialized");

                    // Initialize platform helper if not already initialized (e.g., if Avalonia Designer was not used)
                    var hasPlatformHelper = GlobalShelf.TryGetFromShelf<IPlatformHelper>(out var platformHelper);
                    Logging.Debug($"CoreInitializer.InitializeCore - PlatformHelper available: {hasPlatformHelper}, deferred: {deferPlatformHelperInit}");
                    // The helper is initialized here only when it is on the shelf, not null and
                    // not deferred. With deferPlatformHelperInit true, calling Initialize becomes
                    // the caller's job, and with no helper registered nothing is initialized at
                    // all.
                    if (hasPlatformHelper && deferPlatformHelperInit == false && platformHelper != null)
                    {
                        platformHelper.Initialize();
                    }

                    Logging.Debug($"CoreInitializer.InitializeCore - Initializing local services");
                    // This must run before the steps below. StartPlayerTempDirectoryCleanup looks
                    // up ITempDirectoryCleanupService, which Level 1 registers, and
                    // InitializeHeavyServices later starts services that are registered here.
                    InitializeLocalServices(waitForInitialization);

                    // Subscribed once per process. From this point on, a normal process exit kills
                    // tracked FFmpeg and go2rtc subprocesses even if Shutdown is never called.
                    RegisterProcessExitCleanup();
                    // Returns at once for any runtime type other than Player.
                    StartPlayerTempDirectoryCleanup();

                    // Set last, so if an earlier step throws out of this block the flag stays
                    // false and the next call repeats the whole initialization.
                    InitializeCoreDone = true;

                    Logging.Info("Core services have been initialized successfully");
                    Logging.Debug($"CoreInitializer.InitializeCore completed - All core services initialized");
                }
                else
                {
                    Logging.Debug($"CoreInitializer.InitializeCore - Core already initialized, skipping");
                }
            }
            StartupPerformanceTracker.Mark("CoreInitializer.InitializeCore.Completed");
        }

        /// <summary>
        /// Initializes heavy services (RecordingService, file synchronization services) after the UI is ready.
        /// This method should be called after the main window has been displayed or after a delay to allow the splash screen to remain visible.
        /// This method is idempotent - it can be called multiple times safely.
        /// </summary>
        /// <param name="waitForInitialization">If true, the method will wait until all heavy service background tasks have completed initialization before returning. Defaults to false.</param>
        public static void InitializeHeavyServices(bool waitForInitialization = false)
        {
            StartupPerformanceTracker.Mark("CoreInitializer.InitializeHeavyServices.Started");
            // The test switch is checked before the lock and before the core check, so it takes
            // effect even if InitializeCore never ran. It marks the work done and clears the
            // stored tasks, so every later call returns without starting or waiting on anything.
            if (DISABLE_HEAYVY_SERVICES_FOR_TESTS)
            {
                Logging.Debug($"CoreInitializer.InitializeHeavyServices skipped - DisableHeavyServicesForTests enabled");
                using (LockHelper.Enter(LockObject, true, null))
                {
                    InitializeHeavyServicesDone = true;
                    _initializeHeavyServicesBackgroundTasks = null;
                }
                StartupPerformanceTracker.Mark("CoreInitializer.InitializeHeavyServices.Completed");
                return;
            }
            Logging.Debug($"CoreInitializer.InitializeHeavyServices started - InitializeHeavyServicesDone: {InitializeHeavyServicesDone}, InitializeCoreDone: {InitializeCoreDone}");

            // Filled inside the lock but waited on only after the lock is released, so a caller
            // that asked to wait does not hold LockObject while the background tasks run.
            System.Threading.Tasks.Task[] backgroundTasksToWait = null;

            using (LockHelper.Enter(LockObject, true, null))
            {
                // Both flags are needed. If core initialization has not finished, nothing is
                // started and InitializeHeavyServicesDone stays false, so a call made after
                // InitializeCore completes will still start the services.
                if (InitializeHeavyServicesDone == false && InitializeCoreDone == true)
                {
                    Logging.Debug($"CoreInitializer.InitializeHeavyServices - Starting heavy services initialization");
                    // Start RecordingService after the initial UI has been presented to the user
                    // These services are resource-intensive and should not block the initial window display
                    // These operations are non-critical for the main window display, so we wrap them in try-catch
                    // to prevent failures from blocking the main window from appearing
                    Logging.Debug($"CoreInitializer.InitializeHeavyServices - Starting RecordingService operations");
                    // The recording and synchronization services come from Level 2 and are fetched
                    // with GetFromShelf without a null check. Each start gets its own wrapper
                    // rather than one shared block, so the sequence continues past a service that
                    // fails.
                    CoreHelper.TryCatchLogAndIgnore(() =>
                    {
                        GlobalShelf.GetFromShelf<IRecordingService>().StartOperations();
                    });

                    Logging.Debug($"CoreInitializer.InitializeHeavyServices - Preloading pending target storage metadata from temp cache");
                    // Called after the recording start and before the three synchronization
                    // starts, so the pending target storage metadata is loaded from the temp cache
                    // ahead of their operations.
                    CoreHelper.TryCatchLogAndIgnore(FileSynchronizationServiceMetadataCache.PreloadPendingMetadataFromTemp);

                    // Start file synchronization services after the initial UI has been presented to the user
                    // These services are resource-intensive and should not block the initial window display
                    // These operations are non-critical for the main window display, so we wrap them in try-catch
                    // to prevent failures from blocking the main window from appearing
                    Logging.Debug($"CoreInitializer.InitializeHeavyServices - Starting file synchronization services operations");
                    CoreHelper.TryCatchLogAndIgnore(() =>
                    {
                        GlobalShelf.GetFromShelf<IFileSynchronizationTempFoldersToStoredFilesService>().StartOperations();
                    });
                    CoreHelper.TryCatchLogAndIgnore(() =>
                    {
                        GlobalShelf.GetFromShelf<IFileSynchronizationStoredFilesToTargetStoragesService>().StartOperations();
                    });
                    CoreHelper.TryCatchLogAndIgnore(() =>
                    {
                        GlobalShelf.GetFromShelf<IFileSynchronizationTargetStoragesToStoredFilesService>().StartOperations();
                    });

                    CoreHelper.TryCatchLogAndIgnore(() =>
                    {
                        // Statistics and PTZ services are looked up with TryGetFromShelf plus a
                        // null check, so their absence from the shelf is tolerated here, unlike
                        // the services above that use GetFromShelf.
                        if (GlobalShelf.TryGetFromShelf<IStatisticsService>(out var statisticsService) && statisticsService != null)
                        {
                            statisticsService.StartOperations();
                        }
                    });

                    // Start PTZ sequence execution service after other services
                    Logging.Debug($"CoreInitializer.InitializeHeavyServices - Starting PTZ sequence execution service");
                    CoreHelper.TryCatchLogAndIgnore(() =>
                    {
                        if (GlobalShelf.TryGetFromShelf<IPtzSequenceExecutionService>(out var ptzSequenceExecutionService) && ptzSequenceExecutionService != null)
                        {
                            ptzSequenceExecutionService.StartOperations();
                        }
                    });

                    // Collects the two background tasks started below. Both begin running
                    // immediately and are waited on only when waitForInitialization is true.
                    List<Task> backgroundTasksToWaitFor = [];

                    // Process cleanup runs on a thread pool thread, so killing processes does not
                    // delay the caller; TryKillOldProcesses can wait up to 5000 ms for each
                    // process. The order is fixed: the configured system-wide FFmpeg and go2rtc
                    // kills run first, then the PIDs remembered in configuration.
                    var cleanupTask = System.Threading.Tasks.Task.Run(() =>
                    {
                        CoreHelper.TryCatchLogAndIgnore(() =>
                        {
                            Logging.Debug($"CoreInitializer.InitializeHeavyServices - Deferred process cleanup starting");
                            TryKillAllFfmpegProcesses();
                            TryKillAllGo2rtcProcesses();
                            Logging.Debug($"CoreInitializer.InitializeHeavyServices - Checking for old processes to clean up");
                            TryKillOldProcesses();
                        });
                    });

                    backgroundTasksToWaitFor.Add(cleanupTask);

                    // The lambda returns the wrapper's result for the async start. When that
                    // result is a Task, the task from Task.Run follows StartOperationsAsync to its
                    // end instead of finishing as soon as the call is launched.
                    var ipAddressChangeMonitoringTask = System.Threading.Tasks.Task.Run(() =>
                    {
                        return CoreHelper.TryCatchLogAndIgnore(async () =>
                        {
                            Logging.Debug($"CoreInitializer.InitializeHeavyServices - Starting IP address change monitoring service");
                            await GlobalShelf.GetFromShelf<IIPAddressChangeMonitoringService>().StartOperationsAsync();
                        });
                    });

                    backgroundTasksToWaitFor.Add(ipAddressChangeMonitoringTask);

                    // Store references to both tasks as a static field
                    _initializeHeavyServicesBackgroundTasks = backgroundTasksToWaitFor.ToArray();

                    // Only wait for the heavy services if requested
                    if (waitForInitialization)
                    {
                        // The caller that starts the services blocks on the same stored array that
                        // any later waiting call will also see.
                        backgroundTasksToWait = _initializeHeavyServicesBackgroundTasks;
                    }

                    InitializeHeavyServicesDone = true;

                    Logging.Info("Heavy services (RecordingService and file synchronization services) have been started");
                    Logging.Debug($"CoreInitializer.InitializeHeavyServices completed - All heavy services initialized");
                }
                else
                {
                    Logging.Debug($"CoreInitializer.InitializeHeavyServices - Skipping: HeavyServicesDone={InitializeHeavyServicesDone}, CoreDone={InitializeCoreDone}");
                    // A repeated call can still wait for the tasks started by the first call. If
                    // heavy services were skipped for tests or have not started yet, the stored
                    // array is null and nothing is waited on.
                    if (waitForInitialization)
                    {
                        backgroundTasksToWait = _initializeHeavyServicesBackgroundTasks;
                    }
                }
            }

            // Use the tasks after the lock is released, only if we have tasks to wait for
            if (backgroundTasksToWait != null && backgroundTasksToWait.Length > 0)
            {
                Logging.Debug($"CoreInitializer.InitializeHeavyServices - Waiting for {backgroundTasksToWait.Length} background tasks to complete");
                // If any task faulted, Task.WaitAll throws an AggregateException to the caller.
                // LockObject has already been released at that point.
                System.Threading.Tasks.Task.WaitAll(backgroundTasksToWait);
                Logging.Debug($"CoreInitializer.InitializeHeavyServices - All background tasks completed");
            }
            StartupPerformanceTracker.Mark("CoreInitializer.InitializeHeavyServices.Completed");
        }

        /// <summary>
        /// The cleanup service is registered in Level 1 for every runtime type but started only
        /// here, for Player. Shutdown disposes it whenever it is on the shelf.
        /// </summary>
        private static void StartPlayerTempDirectoryCleanup()
        {
            if (AppRuntime.AppRuntimeType != AppRuntimeType.Player)
            {
                return;
            }
            CoreHelper.TryCatchLogAndIgnore(() =>
            {
                if (GlobalShelf.TryGetFromShelf<ITempDirectoryCleanupService>(out var cleanupService) && cleanupService != null)
                {
                    cleanupService.StartOperations();
                }
            });
        }

        /// <summary>
        /// Kills old ffmpeg processes that might be left over from a previous session.
        /// This method is optimized to make fewer external calls and does not throw exceptions.
        /// </summary>
        private static void TryKillAllFfmpegProcesses()
        {
            Logging.Debug($"CoreInitializer.TryKillAllFfmpegProcesses started");
            // Reads the switch from the Ini configuration registered in Level 0, so it needs
            // InitializeLocalServices to have run. Within this class it is called only from the
            // cleanup task in InitializeHeavyServices, which requires core initialization.
            var shouldTerminateAllFfmpeg = GlobalShelf.GetFromShelf<IIniConfiguration>().TerminateAllFfmpegProcessesOnTheSystemToPreventProgramErrors;
            Logging.Debug($"CoreInitializer.TryKillAllFfmpegProcesses - TerminateAllFfmpegProcesses setting: {shouldTerminateAllFfmpeg}");
            if (shouldTerminateAllFfmpeg == true)
            {
                Logging.Info("Terminating all FFmpeg processes on startup (configured in settings)");
                FullHostManager.KillAllFFmpegProcesses();
                Logging.Debug($"CoreInitializer.TryKillAllFfmpegProcesses - FFmpeg processes termination completed");
            }
            else
            {
                Logging.Debug($"CoreInitializer.TryKillAllFfmpegProcesses - FFmpeg termination disabled in settings");
            }
            Logging.Debug($"CoreInitializer.TryKillAllFfmpegProcesses completed");
        }

        private static void TryKillAllGo2rtcProcesses()
        {
            Logging.Debug($"CoreInitializer.TryKillAllGo2rtcProcesses started");
            // Same pattern as the FFmpeg variant, using the go2rtc switch. When the switch is off,
            // only debug lines are written.
            var shouldTerminateAllGo2rtc = GlobalShelf.GetFromShelf<IIniConfiguration>().TerminateAllGo2rtcProcessesOnTheSystemToPreventProgramErrors;
            Logging.Debug($"CoreInitializer.TryKillAllGo2rtcProcesses - TerminateAllGo2rtcProcesses setting: {shouldTerminateAllGo2rtc}");
            if (shouldTerminateAllGo2rtc == true)
            {
                Logging.Info("Terminating all go2rtc processes on startup (configured in settings)");
                FullHostManager.KillAllGo2rtcProcesses();
                Logging.Debug($"CoreInitializer.TryKillAllGo2rtcProcesses - go2rtc processes termination completed");
            }
            else
            {
                Logging.Debug($"CoreInitializer.TryKillAllGo2rtcProcesses - go2rtc termination disabled in settings");
            }
            Logging.Debug($"CoreInitializer.TryKillAllGo2rtcProcesses completed");
        }

        /// <summary>
        /// Registers all core services to GlobalShelf with optimized task execution handling incomplete dependencies.
        /// Some singletons have incomplete dependencies and must be added in the right order.
        /// This method is idempotent - it can be called multiple times safely.
        /// This method should be called only once before any of the registered services are used. This method is using Tasks to preload services asynchronously, but it is not fully asynchronous.
        /// </summary>
        /// <param name="waitForInitialization">Not used; each dependency level is always completed before proceeding to the next. Defaults to false.</param>
        private static void InitializeLocalServices(bool waitForInitialization = false)
        {
            Logging.Debug($"CoreInitializer.InitializeLocalServices started - Registering services to GlobalShelf");
            // Level 0: Base IniConfiguration (synchronous, very fast)
            if (GlobalShelf.TryGetFromShelf<IIniConfiguration>(out _) == false)
            {
                // Created only when no IIniConfiguration is on the shelf yet, so one registered
                // beforehand is kept. All levels below instead call AddOrUpdateShelf
                // unconditionally and replace earlier registrations.
                GlobalShelf.AddOrUpdateShelf<IIniConfiguration>(new IniConfiguration());
            }

            // Kept in Level 0 because EventLogService takes the Ini configuration in its
            // constructor. An existing non-null registration is kept, while a missing or null one
            // is replaced.
            if(GlobalShelf.TryGetFromShelf<IEventLogService>(out var eventLogService) == false || eventLogService == null)
            {
                GlobalShelf.AddOrUpdateShelf<IEventLogService>(new EventLogService(GlobalShelf.GetFromShelf<IIniConfiguration>()));
            }

            // Level 1: Independent services or basic dependencies (parallel execution)
            // These services have minimal dependencies and can be created concurrently
            var task1 = System.Threading.Tasks.Task.Run(() =>
            {
                // Each Level 1 service gets its own Task.Run and its own wrapper. The 18
                // constructors therefore run concurrently on pool threads, and GlobalShelf
                // receives registrations from several threads at once.
                CoreHelper.TryCatchLogAndIgnore(() =>
                {
                    GlobalShelf.AddOrUpdateShelf<ISecretDataService>(new SecretDataService());
                });
            });
            var task2 = System.Threading.Tasks.Task.Run(() =>
            {
                CoreHelper.TryCatchLogAndIgnore(() =>
                {
                    GlobalShelf.AddOrUpdateShelf<IAppRuntime>(new AppRuntime());
                });
            });
            var task3 = System.Threading.Tasks.Task.Run(() =>
            {
                CoreHelper.TryCatchLogAndIgnore(() =>
                {
                    GlobalShelf.AddOrUpdateShelf<IDeviceGroupFactory>(new DeviceGroupFactory());
                });
            });
            var task4 = System.Threading.Tasks.Task.Run(() =>
            {
                CoreHelper.TryCatchLogAndIgnore(() =>
                {
                    GlobalShelf.AddOrUpdateShelf<IDiscoveredDeviceFactory>(new DiscoveredDeviceFactory());
                });
            });
            var task5 = System.Threading.Tasks.Task.Run(() =>
            {
                CoreHelper.TryCatchLogAndIgnore(() =>
                {
                    GlobalShelf.AddOrUpdateShelf<IDeviceFactory>(new DeviceFactory());
                });
            });
            var task6 = System.Threading.Tasks.Task.Run(() =>
            {
                CoreHelper.TryCatchLogAndIgnore(() =>
                {
                    GlobalShelf.AddOrUpdateShelf<IDeviceCredentialsFactory>(new DeviceCredentialsFactory());
                });
            });
            var task7 = System.Threading.Tasks.Task.Run(() =>
            {
                CoreHelper.TryCatchLogAndIgnore(() =>
                {
                    GlobalShelf.AddOrUpdateShelf<IDeviceStreamFactory>(new DeviceStreamFactory());
                });
            });
            var task8 = System.Threading.Tasks.Task.Run(() =>
            {
                CoreHelper.TryCatchLogAndIgnore(() =>
                {
                    GlobalShelf.AddOrUpdateShelf<IRecordingConfigurationFactory>(new RecordingConfigurationFactory());
                });
            });
            var task9 = System.Threading.Tasks.Task.Run(() =>
            {
                CoreHelper.TryCatchLogAndIgnore(() =>
                {
                    GlobalShelf.AddOrUpdateShelf<ITargetStorageFactory>(new TargetStorageFactory());
                });
            });
            var task10 = System.Threading.Tasks.Task.Run(() =>
            {
                CoreHelper.TryCatchLogAndIgnore(() =>
                {
                    GlobalShelf.AddOrUpdateShelf<IVideoBackendService>(new VideoBackendService());
                });
            });
            var task11 = System.Threading.Tasks.Task.Run(() =>
            {
                CoreHelper.TryCatchLogAndIgnore(() =>
                {
                    GlobalShelf.AddOrUpdateShelf<IRecordingExportService>(new RecordingExportService());
                });
            });
            var task12 = System.Threading.Tasks.Task.Run(() =>
            {
                CoreHelper.TryCatchLogAndIgnore(() =>
                {
                    GlobalShelf.AddOrUpdateShelf<IFloorPlanService>(new FloorPlanService());
                });
            });
            var task13 = System.Threading.Tasks.Task.Run(() =>
            {
                CoreHelper.TryCatchLogAndIgnore(() =>
                {
                    GlobalShelf.AddOrUpdateShelf<IPdfExportService>(new PdfExportService());
                });
            });
            var task14 = System.Threading.Tasks.Task.Run(() =>
            {
                CoreHelper.TryCatchLogAndIgnore(() =>
                {
                    GlobalShelf.AddOrUpdateShelf<IImageExportService>(new ImageExportService());
                });
            });
            var task15 = System.Threading.Tasks.Task.Run(() =>
            {
                CoreHelper.TryCatchLogAndIgnore(() =>
                {
                    GlobalShelf.AddOrUpdateShelf<IConfigurationFileMigrationService>(new ConfigurationFileMigrationServiceAdapter());
                });
            });
            var task16 = System.Threading.Tasks.Task.Run(() =>
            {
                CoreHelper.TryCatchLogAndIgnore(() =>
                {
                    GlobalShelf.AddOrUpdateShelf<IConfigurationBackupService>(new ConfigurationBackupService());
                });
            });
            var task17 = System.Threading.Tasks.Task.Run(() =>
            {
                CoreHelper.TryCatchLogAndIgnore(() =>
                {
                    GlobalShelf.AddOrUpdateShelf<IUpdateVersionProvider>(new UpdateVersionProvider());
                });
            });
            var task18 = System.Threading.Tasks.Task.Run(() =>
            {
                CoreHelper.TryCatchLogAndIgnore(() =>
                {
                    GlobalShelf.AddOrUpdateShelf<ITempDirectoryCleanupService>(new TempDirectoryCleanupService());
                });
            });
            // This array lists all 18 Level 1 tasks. A task created above but left out of it would
            // not be waited for, so Level 2 constructors could run before its service is on the
            // shelf.
            var level1Tasks = new[] { task1, task2, task3, task4, task5, task6, task7, task8, task9, task10, task11, task12, task13, task14, task15, task16, task17, task18 };
            // Blocks the calling thread until every Level 1 registration has finished. That thread
            // is still inside InitializeCore's lock.
            System.Threading.Tasks.Task.WaitAll(level1Tasks);
            Logging.Debug($"CoreInitializer.InitializeLocalServices - Level 1 services registered ({level1Tasks.Length} services)");

            // Level 2: Services with dependencies on Level 1 services (parallel execution)
            // These services depend on IniConfiguration and/or other Level 1 services
            var task19 = System.Threading.Tasks.Task.Run(() =>
            {
                CoreHelper.TryCatchLogAndIgnore(() =>
                {
                    // Level 2 starts only after Level 1 is fully registered, so these 11
                    // constructors can look up Level 1 services and the Ini configuration. They
                    // must not depend on one another, because they run concurrently.
                    GlobalShelf.AddOrUpdateShelf<IOnvifService>(new OnvifService());
                });
            });
            var task20 = System.Threading.Tasks.Task.Run(() =>
            {
                CoreHelper.TryCatchLogAndIgnore(() =>
                {
                    GlobalShelf.AddOrUpdateShelf<IRtspScannerService>(new RtspScannerService());
                });
            });
            var task21 = System.Threading.Tasks.Task.Run(() =>
            {
                CoreHelper.TryCatchLogAndIgnore(() =>
                {
                    GlobalShelf.AddOrUpdateShelf<ILicenseUsageService>(new LicenseUsageService());
                });
            });
            var task22 = System.Threading.Tasks.Task.Run(() =>
            {
                CoreHelper.TryCatchLogAndIgnore(() =>
                {
                    // Only constructed here. InitializeHeavyServices calls StartOperations on it
                    // later, and Shutdown disposes it.
                    GlobalShelf.AddOrUpdateShelf<IRecordingService>(new RecordingService());
                });
            });
            var task23 = System.Threading.Tasks.Task.Run(() =>
            {
                CoreHelper.TryCatchLogAndIgnore(() =>
                {
                    GlobalShelf.AddOrUpdateShelf<IRestreamService>(new RestreamService());
                });
            });
            var task24 = System.Threading.Tasks.Task.Run(() =>
            {
                CoreHelper.TryCatchLogAndIgnore(() =>
                {
                    // The three file synchronization services are likewise only constructed here.
                    // They are started by InitializeHeavyServices and disposed by Shutdown.
                    GlobalShelf.AddOrUpdateShelf<IFileSynchronizationTempFoldersToStoredFilesService>(new FileSynchronizationTempFoldersToStoredFilesService());
                });
            });
            var task25 = System.Threading.Tasks.Task.Run(() =>
            {
                CoreHelper.TryCatchLogAndIgnore(() =>
                {
                    GlobalShelf.AddOrUpdateShelf<IFileSynchronizationStoredFilesToTargetStoragesService>(new FileSynchronizationStoredFilesToTargetStoragesService());
                });
            });
            var task26 = System.Threading.Tasks.Task.Run(() =>
            {
                CoreHelper.TryCatchLogAndIgnore(() =>
                {
                    GlobalShelf.AddOrUpdateShelf<IFileSynchronizationTargetStoragesToStoredFilesService>(new FileSynchronizationTargetStoragesToStoredFilesService());
                });
            });
            var task27 = System.Threading.Tasks.Task.Run(() =>
            {
                CoreHelper.TryCatchLogAndIgnore(() =>
                {
                    GlobalShelf.AddOrUpdateShelf<IPtzControllerFactory>(new PtzControllerFactory());
                });
            });
            var task28 = System.Threading.Tasks.Task.Run(() =>
            {
                CoreHelper.TryCatchLogAndIgnore(() =>
                {
                    GlobalShelf.AddOrUpdateShelf<IStatisticsService>(new StatisticsService());
                });
            });
            var task29 = System.Threading.Tasks.Task.Run(() =>
            {
                CoreHelper.TryCatchLogAndIgnore(() =>
                {
                    GlobalShelf.AddOrUpdateShelf<IPtzSequenceExecutionService>(new PtzSequenceExecutionService());
                });
            });

            // The eleven Level 2 tasks are waited for together. Adding a Level 2 service also
            // means adding its task to this array.
            var level2Tasks = new[] { task19, task20, task21, task22, task23, task24, task25, task26, task27, task28, task29 };
            System.Threading.Tasks.Task.WaitAll(level2Tasks);
            Logging.Debug($"CoreInitializer.InitializeLocalServices - Level 2 services registered ({level2Tasks.Length} services)");

            // Level 3 holds only the IP address change monitoring service, so it is built after
            // every Level 1 and Level 2 registration exists. Its single task is waited for at
            // once, which makes it behave like a synchronous step run on a pool thread.
            var level3Tasks = new[]
            {
                System.Threading.Tasks.Task.Run(() =>
                {
                    CoreHelper.TryCatchLogAndIgnore(() =>
                    {
                        GlobalShelf.AddOrUpdateShelf<IIPAddressChangeMonitoringService>(new IPAddressChangeMonitoringService());
                    });
                })
            };
            System.Threading.Tasks.Task.WaitAll(level3Tasks);
            Logging.Debug($"CoreInitializer.InitializeLocalServices - Level 3 services registered ({level3Tasks.Length} services)");
        }

        /// <summary>
        /// Registers process cleanup that can run from cancel, UI close, or process exit without disposing the whole application.
        /// </summary>
        private static void RegisterProcessExitCleanup()
        {
            // Without this guard, each call would add another handler and the cleanup would run
            // several times at exit.
            if (_processExitCleanupRegistered)
            {
                return;
            }

            // The runtime raises ProcessExit when the process ends normally. This handler kills
            // holders and tracked PIDs without going through Shutdown.
            AppDomain.CurrentDomain.ProcessExit += (_, _) =>
            {
                try
                {
                    KillManagedSubProcesses("process-exit");
                }
                catch (Exception ex)
                {
                    // Do not crash the app closing path over cleanup logging.
                    try
                    {
                        // Logging is wrapped in a second try, so an exception from the logger does
                        // not escape the ProcessExit handler.
                        Logging.Debug(ex);
                        Logging.Warning($"CoreInitializer.RegisterProcessExitCleanup - Process exit cleanup failed: {ex}");
                    }
                    catch (Exception logEx)
                    {
                        Logging.Debug(logEx);
                    }
                }
            };
            // Set after subscribing. The method is called only from InitializeCore's locked block,
            // which runs once, so the flag is not raced here.
            _processExitCleanupRegistered = true;
            Logging.Debug("CoreInitializer.RegisterProcessExitCleanup - Process exit cleanup registered");
        }

        /// <summary>
        /// Kills managed FFmpeg and go2rtc host processes and clears tracked PID registrations without full app shutdown.
        /// </summary>
        internal static void KillManagedSubProcesses(string reason)
        {
            Logging.Debug($"CoreInitializer.KillManagedSubProcesses started - Reason: {reason}");
            // Holders are killed and cleared first, and then TryKillOldProcesses works through the
            // PIDs stored in configuration. Each call has its own wrapper, so the second still
            // runs if the first fails. TryKillOldProcesses skips any PID that ProcessHolderManager
            // still contains, so clearing first affects which PIDs are left alone.
            CoreHelper.TryCatchLogAndIgnore(ProcessHolderManager.KillAndClearAllProcessHolders);
            CoreHelper.TryCatchLogAndIgnore(TryKillOldProcesses);
            Logging.Debug($"CoreInitializer.KillManagedSubProcesses completed - Reason: {reason}");
        }

        /// <summary>
        /// Shuts down all core services and performs cleanup operations.
        /// </summary>
        public static void Shutdown()
        {
            Logging.Step("Shutdown");
            Logging.Debug($"CoreInitializer.Shutdown started - HasBeenShutdown: {HasBeenShutdown}");
            
            // The check and the set happen together inside the lock, so of two concurrent callers
            // only one performs the shutdown. The other returns at once, possibly before the first
            // has finished.
            lock (LockObject)
            {
                if (_HasBeenShutdown == true)
                {
                    Logging.Debug($"CoreInitializer.Shutdown skipped because shutdown has already completed");
                    return;
                }

                // Set the shutdown flag to stop periodic threads without disposing
                _HasBeenShutdown = true;
            }

            Logging.Debug($"CoreInitializer.Shutdown - Shutdown flag set, stopping periodic threads");

            // Kill all known managed subprocesses first so old storage reconnect threads cannot rebuild them.
            KillManagedSubProcesses("shutdown-start");

            // Dispose system event handling services first
            if (GlobalShelf.TryGetFromShelf<IIPAddressChangeMonitoringService>(out var ipAddressChangeMonitoringService) && ipAddressChangeMonitoringService != null)
            {
                Logging.Debug($"CoreInitializer.Shutdown - Disposing IP address change monitoring service");
                // This service, like most below, is disposed inside its own try, so a failing
                // Dispose is logged and shutdown moves on to the next step.
                try
                {
                    ipAddressChangeMonitoringService.Dispose();
                    Logging.Debug($"CoreInitializer.Shutdown - IP address change monitoring service disposed");
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Warning($"CoreInitializer.Shutdown - Error disposing IP address change monitoring service: {ex}");
                }
            }

            // Disposed whenever it is on the shelf, including runtimes other than Player where it
            // was never started.
            if (GlobalShelf.TryGetFromShelf<ITempDirectoryCleanupService>(out var cleanupService) && cleanupService != null)
            {
                Logging.Debug($"CoreInitializer.Shutdown - Disposing temp directory cleanup service");
                try
                {
                    cleanupService.Dispose();
                    Logging.Debug($"CoreInitializer.Shutdown - Temp directory cleanup service disposed");
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Warning($"CoreInitializer.Shutdown - Error disposing temp directory cleanup service: {ex}");
                }
            }

            // Save persistence object state (this handles creating backup, updating versions, and saving)
            Logging.Debug($"CoreInitializer.Shutdown - Saving persistence object state");
            // Fetched with GetFromShelf outside any try. The Player-only clearing below and
            // SavePersistenceObjectState both use this instance.
            var appRuntime = GlobalShelf.GetFromShelf<IAppRuntime>();
            // For the Player runtime, StoredRecordingFiles is emptied before the save, so those
            // entries are not written into the persisted state. A count of zero skips the Clear
            // call.
            if (AppRuntime.AppRuntimeType == AppRuntimeType.Player)
            {
                try
                {
                    var storedRecordingFilesCount = appRuntime.Configuration.StoredRecordingFiles.Count;
                    if (storedRecordingFilesCount > 0)
                    {
                        Logging.Debug($"CoreInitializer.Shutdown - Clearing {storedRecordingFilesCount} StoredRecordingFiles entries for player");
                        appRuntime.Configuration.StoredRecordingFiles.Clear();
                    }
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Warning($"CoreInitializer.Shutdown - Failed to clear StoredRecordingFiles for player: {ex}");
                }
            }

            try
            {
                // A failure to save is logged and does not stop the disposals that follow.
                appRuntime.SavePersistenceObjectState();
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Warning($"CoreInitializer.Shutdown - Error saving persistence object state: {ex}");
            }


            // Stop and dispose recording instances
            Logging.Debug($"CoreInitializer.Shutdown - Stopping all recording instances");
            if (GlobalShelf.TryGetFromShelf<IRecordingService>(out var recordingService) && recordingService != null)
            {
                try
                {
                    // RecordingService.Dispose() will stop all device recordings internally
                    recordingService.Dispose();
                    Logging.Debug($"CoreInitializer.Shutdown - RecordingService disposed");
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Warning($"CoreInitializer.Shutdown - Error disposing RecordingService: {ex}");
                }
            }

            // Stop restreams
            Logging.Debug($"CoreInitializer.Shutdown - Stopping all restreams");
            if (GlobalShelf.TryGetFromShelf<IRestreamService>(out var restreamService) && restreamService != null)
            {
                try
                {
                    // Stopping and disposing are separate try blocks, so Dispose still runs when
                    // StopAllRestreams throws.
                    restreamService.StopAllRestreams();
                    Logging.Debug($"CoreInitializer.Shutdown - RestreamService stopped all restreams");
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Warning($"CoreInitializer.Shutdown - Error stopping RestreamService: {ex}");
                }

                try
                {
                    restreamService.Dispose();
                    Logging.Debug($"CoreInitializer.Shutdown - RestreamService disposed");
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Warning($"CoreInitializer.Shutdown - Error disposing RestreamService: {ex}");
                }
            }

            // Dispose file synchronization services
            Logging.Debug($"CoreInitializer.Shutdown - Disposing file synchronization services");
            if (GlobalShelf.TryGetFromShelf<IFileSynchronizationTempFoldersToStoredFilesService>(out var tempFoldersToStoredFilesService) && tempFoldersToStoredFilesService != null)
            {
                try
                {
                    tempFoldersToStoredFilesService.Dispose();
                    Logging.Debug($"CoreInitializer.Shutdown - Temp folder sync service disposed");
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Warning($"CoreInitializer.Shutdown - Error disposing temp folder sync service: {ex}");
                }
            }

            if (GlobalShelf.TryGetFromShelf<IFileSynchronizationStoredFilesToTargetStoragesService>(out var storedFilesToTargetStoragesService) && storedFilesToTargetStoragesService != null)
            {
                try
                {
                    storedFilesToTargetStoragesService.Dispose();
                    Logging.Debug($"CoreInitializer.Shutdown - Stored files transfer service disposed");
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Warning($"CoreInitializer.Shutdown - Error disposing stored files transfer service: {ex}");
                }
            }

            if (GlobalShelf.TryGetFromShelf<IFileSynchronizationTargetStoragesToStoredFilesService>(out var targetStoragesToStoredFilesService) && targetStoragesToStoredFilesService != null)
            {
                try
                {
                    targetStoragesToStoredFilesService.Dispose();
                    Logging.Debug($"CoreInitializer.Shutdown - Target storage refresh service disposed");
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Warning($"CoreInitializer.Shutdown - Error disposing target storage refresh service: {ex}");
                }
            }

            // Dispose scanner services
            Logging.Debug($"CoreInitializer.Shutdown - Disposing scanner services");
            // The scanner services are disposed only when the registered instance implements
            // IDisposable, which is checked at run time with a type test.
            if (GlobalShelf.TryGetFromShelf<IOnvifService>(out var onvifService))
            {
                if (onvifService is IDisposable disposableOnvif)
                {
                    Logging.Debug($"CoreInitializer.Shutdown - Disposing OnvifService");
                    disposableOnvif.Dispose();
                }
            }

            if (GlobalShelf.TryGetFromShelf<IRtspScannerService>(out var rtspScannerService))
            {
                // RtspScannerService is an IDisposable interface
                if (rtspScannerService is IDisposable disposableRtsp)
                {
                    Logging.Debug($"CoreInitializer.Shutdown - Disposing RtspScannerService");
                    disposableRtsp.Dispose();
                }
            }

            // Dispose platform helper
            Logging.Debug($"CoreInitializer.Shutdown - Disposing platform helper");
            // Disposed whenever a non-null helper is on the shelf, whether or not InitializeCore
            // initialized it.
            if (GlobalShelf.TryGetFromShelf<IPlatformHelper>(out var platformHelper))
            {
                if (platformHelper != null)
                {
                    platformHelper.Dispose();
                }
            }

            // A second pass after all disposals. It picks up any managed subprocess registered
            // between the first pass and the end of the disposals.
            KillManagedSubProcesses("shutdown-end");

            Logging.Debug($"CoreInitializer.Shutdown completed - All shutdown procedures executed");
        }

        /// <summary>
        /// Attempts to kill old ffmpeg, ffprobe, or go2rtc processes that are tracked in AppRuntime.Configuration.SubProcessPIDs.
        /// This method should be called on application startup to clean up any processes left running from a previous session.
        /// </summary>
        public static void TryKillOldProcesses()
        {
            Logging.Debug($"CoreInitializer.TryKillOldProcesses started");
            // When AppRuntime or its Configuration is missing, the method only logs. That lets
            // process exit or shutdown call it no matter how far initialization got.
            if (GlobalShelf.TryGetFromShelf<IAppRuntime>(out var appRuntime) &&
                appRuntime != null &&
                appRuntime.Configuration != null)
            {
                var subProcessPIDsCount = appRuntime.Configuration.SubProcessPIDs.Count;
                Logging.Debug($"CoreInitializer.TryKillOldProcesses - Found {subProcessPIDsCount} subprocess PIDs to check");
                var killedCount = 0;
                var skippedCount = 0;
                var errorsCount = 0;

                // The loop walks a ToList copy because each PID is removed from SubProcessPIDs
                // inside it. Take PIDs 100, 200 and 300, where 100 no longer exists, 200 is a live
                // ffmpeg process and 300 is held by ProcessHolderManager. The counters end at
                // killed 1, skipped 2, errors 0, and the list ends empty.
                foreach (var pid in appRuntime.Configuration.SubProcessPIDs.ToList())
                {
                    Logging.Debug($"CoreInitializer.TryKillOldProcesses - Checking PID: {pid}");
                    try
                    {
                        var wasProcessNotFound = false;
                        Process process = null;
                        // GetProcessById throws ArgumentException when no process with that ID is
                        // running. That case and InvalidOperationException both count as not found
                        // and only add to skippedCount.
                        try
                        {
                            process = Process.GetProcessById(pid);
                        }
                        catch (ArgumentException ex)
                        {
                            Logging.Debug(ex);
                            wasProcessNotFound = true;
                        }
                        catch (InvalidOperationException ex)
                        {
                            Logging.Debug(ex);
                            wasProcessNotFound = true;
                        }
                        
                        if (wasProcessNotFound == true)
                        {
                            skippedCount++;
                        }
                        else if (process != null && process.HasExited == false)
                        {
                            // A PID owned by a current process holder is left running even though
                            // it is in the list. It is still removed from SubProcessPIDs below.
                            if (ProcessHolderManager.ContainsProcess(pid))
                            {
                                skippedCount++;
                                Logging.Debug($"CoreInitializer.TryKillOldProcesses - Skipping current process holder {pid}");
                            }
                            else
                            {
                                // ProcessName carries no file extension and is lowercased, so
                                // names such as FFmpeg or go2rtc match by substring. A live
                                // process with any other name, for instance one that reused a
                                // stored PID, is left alone and counted as skipped.
                                var processName = process.ProcessName.ToLowerInvariant();
                                Logging.Debug($"CoreInitializer.TryKillOldProcesses - Process {pid} is active: {processName}");
                                if (processName.Contains("ffmpeg") || processName.Contains("go2rtc"))
                                {
                                    Logging.Debug($"CoreInitializer.TryKillOldProcesses - Killing managed subprocess {pid} ({processName})");
                                    try
                                    {
                                        // Killing the entire process tree also ends child
                                        // processes. If that overload throws, a plain Kill of just
                                        // this process is tried, and an exception from that
                                        // reaches the outer catch and counts as an error.
                                        process.Kill(entireProcessTree: true);
                                    }
                                    catch (Exception ex)
                                    {
                                        Logging.Debug(ex);
                                        process.Kill();
                                    }

                                    // Waits at most 5000 ms. A process still running after that
                                    // only produces a warning and is still counted as killed.
                                    if (process.WaitForExit(5000) == false)
                                    {
                                        Logging.Warning($"CoreInitializer.TryKillOldProcesses - Managed subprocess {pid} did not exit within 5000ms");
                                    }
                                    killedCount++;
                                    Logging.Debug($"CoreInitializer.TryKillOldProcesses - Successfully killed process {pid}");
                                }
                                else
                                {
                                    Logging.Info($"Process with PID {pid} is not a managed (ffmpeg or go2rtc) process. Skipping kill.");
                                    skippedCount++;
                                }
                            }
                        }
                        else
                        {
                            // An already-exited process adds to none of the three counters but is
                            // still removed from the list.
                            Logging.Debug($"CoreInitializer.TryKillOldProcesses - Process {pid} is not running or has exited");
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Debug(ex);
                        Logging.Warning($"Error killing process with PID {pid}: {ex}");
                        Logging.Debug($"CoreInitializer.TryKillOldProcesses - Exception for PID {pid}: {ex}");
                        // Any exception from HasExited, ProcessName or the fallback Kill lands
                        // here. It is logged and counted, and the loop moves on to the next PID.
                        errorsCount++;
                    }
                    // Runs after the try/catch for every PID, including ones that produced an
                    // error, so a failed kill is not retried on a later call.
                    appRuntime.Configuration.SubProcessPIDs.Remove(pid);
                    Logging.Debug($"CoreInitializer.TryKillOldProcesses - Removed PID {pid} from configuration");
                }
                Logging.Debug($"CoreInitializer.TryKillOldProcesses completed - Killed: {killedCount}, Skipped: {skippedCount}, Errors: {errorsCount}");
            }
            else
            {
                Logging.Debug($"CoreInitializer.TryKillOldProcesses - AppRuntime or Configuration not available");
            }
        }
    }
}

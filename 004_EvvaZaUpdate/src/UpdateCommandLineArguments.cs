namespace EvvaZa.Update;

/// <summary>The options that may appear on the command line.</summary>
internal sealed class UpdateCommandLineArguments
{
    private const string UpdateFilePathOption = "--UpdateFilePath";
    private const string KeepOpenInCaseOfErrorsOption = "--KeepOpenInCaseOfErrors";
    private const string NoPacemakerRestartOption = "--NoPacemakerRestart";
    private const string StartAfterFinishOption = "--startAfterFinish";
    private static readonly string[] KnownOptions =
    [
        UpdateFilePathOption,
        KeepOpenInCaseOfErrorsOption,
        NoPacemakerRestartOption,
        StartAfterFinishOption,
    ];

    /// <summary>The arguments as received from .NET after the compatibility normalization.</summary>
    public string[] NormalizedArgs { get; private init; } = [];

    /// <summary>The optional path of the provided .zip or .tar.gz file.</summary>
    public string UpdateFilePath { get; private init; } = string.Empty;

    /// <summary>Whether <see cref="UpdateFilePath" /> was explicitly provided.</summary>
    public bool HasUpdateFilePath { get; private init; }

    /// <summary>
    /// Whether the console window is to be kept open in case of errors.
    /// </summary>
    public bool KeepOpenInCaseOfErrors { get; private init; }

    /// <summary>
    /// Whether the --NoPacemakerRestart option was provided.
    /// </summary>
    public bool NoPacemakerRestart { get; private init; }

    /// <summary>
    /// The value of the --startAfterFinish option ("CLI" or "GUI"), or <see langword="null" />.
    /// </summary>
    public string? StartAfterFinish { get; private init; }

    /// <summary>
    /// The error message if parsing failed; otherwise, <see langword="null" />.
    /// </summary>
    public string? ErrorMessage { get; private init; }

    /// <summary>Whether the command line was parsed successfully.</summary>
    public bool IsValid => ErrorMessage == null;

    /// <summary>
    /// Options are matched by exact, case-sensitive spelling after normalization. A parse with an
    /// error still returns the flags it found, so callers can honour KeepOpenInCaseOfErrors before
    /// reporting ErrorMessage.
    /// </summary>
    public static UpdateCommandLineArguments Parse(string[] args)
    {
        var normalizedArgs = NormalizeArguments(args);
        var keepOpenInCaseOfErrors = normalizedArgs.Contains(KeepOpenInCaseOfErrorsOption);
        var noPacemakerRestart = normalizedArgs.Contains(NoPacemakerRestartOption);
        // When both the start value and the path are wrong, the start-value error is kept and the
        // missing-path error is not reported.
        var startAfterFinish = GetStartAfterFinish(normalizedArgs, out var errorMessage);
        var updateFilePathOptionIndex = Array.IndexOf(normalizedArgs, UpdateFilePathOption);
        if (updateFilePathOptionIndex < 0)
        {
            return
                new UpdateCommandLineArguments
                {
                    KeepOpenInCaseOfErrors = keepOpenInCaseOfErrors,
                    NoPacemakerRestart = noPacemakerRestart,
                    StartAfterFinish = startAfterFinish,
                    NormalizedArgs = normalizedArgs,
                    ErrorMessage = errorMessage,
                };
        }

        // The path is the rest of the line, up to the next option.
        var pathParts = new List<string>();
        for (var index = updateFilePathOptionIndex + 1; index < normalizedArgs.Length; index++)
        {
            if (IsOption(normalizedArgs[index]))
            {
                break;
            }

            pathParts.Add(normalizedArgs[index]);
        }

        // An option with no path still sets HasUpdateFilePath, with an empty path and an error.
        if (pathParts.Count == 0 && errorMessage == null)
        {
            errorMessage = "Update file path is missing.";
        }

        return
            new UpdateCommandLineArguments
            {
                HasUpdateFilePath = true,
                UpdateFilePath = string.Join(' ', pathParts),
                KeepOpenInCaseOfErrors = keepOpenInCaseOfErrors,
                NoPacemakerRestart = noPacemakerRestart,
                StartAfterFinish = startAfterFinish,
                NormalizedArgs = normalizedArgs,
                ErrorMessage = errorMessage,
            };
    }

    /// <summary>
    /// .NET splits command line argument handling differently from the previous framework runtime.
    /// Some elevation launchers still quote only the executable path and append the remaining arguments.
    /// In that case .NET passes "--UpdateFilePath%20C:\..." as one single argument. Keep the normal argument
    /// list untouched, but additionally split embedded Update options before real parsing.
    /// </summary>
    private static string[] NormalizeArguments(string[] args)
    {
        var normalizedArgs = new List<string>();
        foreach (var argument in args)
        {
            AddNormalizedArgument(normalizedArgs, argument);
        }

        return normalizedArgs.ToArray();
    }

    /// <summary>
    /// Splits one argument at every known option, for example
    /// "--UpdateFilePathC:\a.zip--NoPacemakerRestart" becomes "--UpdateFilePath", "C:\a.zip",
    /// "--NoPacemakerRestart". Every pass either consumes a prefix or stops, so the loop ends.
    /// </summary>
    private static void AddNormalizedArgument(List<string> normalizedArgs, string argument)
    {
        var currentArgument = argument;
        while (currentArgument.Length > 0)
        {
            var knownOptionPrefix = GetKnownOptionPrefix(currentArgument);
            if (knownOptionPrefix != null)
            {
                normalizedArgs.Add(knownOptionPrefix);
                currentArgument = currentArgument[knownOptionPrefix.Length..].TrimStart();
                continue;
            }

            var embeddedOptionIndex = FindEmbeddedOptionIndex(currentArgument);
            if (embeddedOptionIndex < 0)
            {
                // Text with no embedded option, including unknown "--" options, is passed on
                // unchanged.
                normalizedArgs.Add(currentArgument);
                return;
            }

            // Text before the embedded option is its own argument; the option itself is split off
            // by the next pass.
            normalizedArgs.Add(currentArgument[..embeddedOptionIndex]);
            currentArgument = currentArgument[embeddedOptionIndex..];
        }
    }

    private static string? GetKnownOptionPrefix(string argument)
    {
        // The first match in KnownOptions wins, so no known option may be a prefix of another
        // listed after it.
        foreach (var option in KnownOptions)
        {
            if (argument.StartsWith(option, StringComparison.Ordinal))
            {
                return option;
            }
        }

        return null;
    }

    private static int FindEmbeddedOptionIndex(string argument)
    {
        var firstIndex = -1;
        foreach (var option in KnownOptions)
        {
            var index = argument.IndexOf(option, StringComparison.Ordinal);
            // Index 0 is excluded because a leading option is handled by GetKnownOptionPrefix. The
            // smallest positive index is taken so options are split in their order in the text.
            if (index > 0 && (firstIndex < 0 || index < firstIndex))
            {
                firstIndex = index;
            }
        }

        return firstIndex;
    }

    /// <summary>
    /// The option value ("GUI" or "CLI", as given).
    /// </summary>
    /// <returns>The option value, or <see langword="null" /> if it is absent or invalid.</returns>
    private static string? GetStartAfterFinish(string[] args, out string? errorMessage)
    {
        errorMessage = null;
        var index = Array.IndexOf(args, StartAfterFinishOption);
        if (index < 0)
        {
            return null;
        }

        // A following "--" token counts as a missing value, not as the value.
        if (index + 1 >= args.Length || IsOption(args[index + 1]))
        {
            errorMessage =
                "Value for --startAfterFinish is missing. Valid values are 'CLI' or 'GUI'.";
            return null;
        }

        var startAfterFinish = args[index + 1];
        if (startAfterFinish.Equals("CLI", StringComparison.OrdinalIgnoreCase) ||
            startAfterFinish.Equals("GUI", StringComparison.OrdinalIgnoreCase))
        {
            // The value keeps the casing it was given, so callers must compare it
            // case-insensitively.
            return startAfterFinish;
        }

        errorMessage =
            $"Invalid value for --startAfterFinish: {startAfterFinish}. Valid values are 'CLI' or 'GUI'.";
        return null;
    }

    /// <summary>
    /// Any token starting with "--" counts as an option, including unknown ones, so it also ends an
    /// update path.
    /// </summary>
    private static bool IsOption(string argument) => argument.StartsWith("--", StringComparison.Ordinal);
}

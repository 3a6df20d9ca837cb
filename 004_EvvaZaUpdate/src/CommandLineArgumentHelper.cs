/*
 * Passes arguments to a started process one by one through ArgumentList, and separately renders
 * them as one display string using backslash-and-quote escaping of the kind used on Windows
 * command lines.
 */
using System.Diagnostics;
using System.Text;

namespace EvvaZa.Update;

internal static class CommandLineArgumentHelper
{
    public static void AddArguments(ProcessStartInfo startInfo, IEnumerable<string> arguments)
    {
        foreach (var argument in arguments)
        {
            startInfo.ArgumentList.Add(argument);
        }
    }

    /// <summary>
    /// Produces text for display only; the process itself receives the arguments unquoted through
    /// AddArguments.
    /// </summary>
    public static string JoinForDisplay(IEnumerable<string> arguments)
    {
        return string.Join(" ", arguments.Select(QuoteArgument));
    }

    private static string QuoteArgument(string argument)
    {
        // An empty argument is written as "" so it still shows up as a separate argument.
        if (argument.Length == 0)
        {
            return "\"\"";
        }

        if (!RequiresQuotes(argument))
        {
            return argument;
        }

        // Backslashes are held back until the next character decides them: before a quote, n
        // backslashes become 2n+1, and elsewhere they stay literal. For example, a\"b renders as
        // "a\\\"b".
        var builder = new StringBuilder();
        builder.Append('"');
        var pendingBackslashes = 0;
        foreach (var character in argument)
        {
            if (character == '\\')
            {
                pendingBackslashes++;
                continue;
            }

            if (character == '"')
            {
                builder.Append('\\', pendingBackslashes * 2 + 1);
                builder.Append('"');
                pendingBackslashes = 0;
                continue;
            }

            builder.Append('\\', pendingBackslashes);
            builder.Append(character);
            pendingBackslashes = 0;
        }

        // Trailing backslashes are doubled so the closing quote is not escaped: C:\My Dir\ renders
        // as "C:\My Dir\\".
        builder.Append('\\', pendingBackslashes * 2);
        builder.Append('"');
        return builder.ToString();
    }

    private static bool RequiresQuotes(string argument)
    {
        return argument.Any(char.IsWhiteSpace) || argument.Contains('"');
    }
}

/*
 * Exception thrown when configuration content is not valid JSON or fails the plain or encrypted
 * layout checks.
 */
namespace EvvaZa.Core;

public sealed class ConfigurationFileFormatException : Exception
{
    public ConfigurationFileFormatException(string message) : base(message)
    {
    }

    public ConfigurationFileFormatException(string message, Exception innerException) : base(message, innerException)
    {
    }
}

/*
 * Holds a path as written, possibly with %VARIABLE% tokens, and expands environment variables only
 * when read through ExpandedPath or a string conversion.
 */
using Newtonsoft.Json;

namespace EvvaZa.Core
{
    public class PathContainer
    {
        public string Path { get; set; }

        /// <summary>
        /// Only the raw Path is serialized, so tokens survive a save and load.
        /// </summary>
        [JsonIgnore]
        public string ExpandedPath
        {
            get
            {
                return Path == null ? string.Empty : Environment.ExpandEnvironmentVariables(Path);
            }
        }

        public PathContainer(string path)
        {
            Path = path;
        }

        public static implicit operator PathContainer(string path)
        {
            return new PathContainer(path);
        }

        public static implicit operator string(PathContainer pathContainer)
        {
            return pathContainer?.ExpandedPath ?? string.Empty;
        }
    }
}

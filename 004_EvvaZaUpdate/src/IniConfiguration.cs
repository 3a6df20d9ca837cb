/*
 * Provides a lazily created shared instance that loads Configuration.ini from the update working
 * directory, or starts with empty data when the file is absent. Values are read by "section.key"
 * lookups, and each setter writes the whole data back to the file at once. Language falls back to
 * the current culture's two-letter code when the key is missing or blank.
 */
using System.Globalization;
using IniParser;
using IniParser.Model;

namespace EvvaZa.Update
{
    public class IniConfiguration
    {
        protected static IniConfiguration instance;
        protected IniData data;
        protected FileIniDataParser? parser;

        /// <summary>
        /// This is evaluated when an instance is constructed, so it uses
        /// UpdateHelper.WorkingDirectoryPath as it stands at that moment.
        /// </summary>
        protected string configurationFilePath =
            Path.Combine(UpdateHelper.WorkingDirectoryPath, "Configuration.ini");

        private const string UI = "UI";

        protected IniConfiguration()
        {
            parser = new FileIniDataParser();
            if (File.Exists(configurationFilePath))
            {
                data = parser.ReadFile(configurationFilePath); //re-open the base configuration file
            }
            else
            {
                data = new IniData();
            }
        }

        /// <summary>
        /// Creates the instance on first access, which loads the file, and returns that same
        /// instance afterwards.
        /// </summary>
        public static IniConfiguration Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new IniConfiguration();
                }

                return instance;
            }
        }

        /// <summary>
        /// Locks on the parser so that writes do not overlap, and writes all of the data. Errors
        /// are logged and swallowed, so a failed save leaves the new value only in memory and the
        /// caller gets no signal.
        /// </summary>
        protected void Save() //write the actual configuration file
        {
            using (LockHelper.Enter(parser))
            {
                try
                {
                    parser.WriteFile(configurationFilePath, data);
                    GC.Collect();
                }
                catch (Exception error)
                {
                    Logging.Error(error.ToString());
                }
            }
        }

        /// <summary>
        /// Looks the key up with the combined "section.key" form. A missing section or key returns
        /// null.
        /// </summary>
        protected string GetKey(string section, string key)
        {
            if (!data.TryGetKey(section + "." + key, out var value))
            {
                return null;
            }

            return value;
        }

        public string Language
        {
            get
            {
                // For example, a current culture of de-DE yields "de", which is returned only when
                // no non-blank Language value is stored.
                var defaultLanguage = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
                var language = GetKey(UI, "Language");
                if (!string.IsNullOrWhiteSpace(language))
                {
                    return language;
                }

                return defaultLanguage;
            }
            set
            {
                // The value is stored in memory and the whole file is then rewritten immediately.
                data[UI]["Language"] = value;
                Save();
            }
        }
    }
}

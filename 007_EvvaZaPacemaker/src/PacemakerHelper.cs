namespace EvvaZa.Pacemaker
{
    internal static class PacemakerHelper
    {
        public static string Version => UpdateHelper.Version;
    }
}

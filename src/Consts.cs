/*
 * Compile-time settings: the license module id for the entry point's attribute, plus project and
 * release values that tag log events.
 */
namespace Plugin
{
    public static class Consts
    {
        public const int PluginLicenseModuleId = 21016318;
        public const string SentryDsn = "https://SENTRY_PUBLIC_KEY@sentry.example/0";
        public const string ElkUrl = "https://elk.example";
        public const string ReleaseVersion = "3.5.18";
        /// <summary>
        /// Also serves as the Sentry environment name.
        /// </summary>
        public const string ReleaseType = "dev";
        public const string ProjectName = "iiko-sailplay";
        public const string SourceName = "plugin";
        public const string PluginName = "SailPlayPlugin";
    }
}

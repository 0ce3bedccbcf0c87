/*
 * Constants shared across the plugin: the PIN that IikoContext signs in with, the Sentry DSN, and
 * the project, source, release version and release type that LoggerContext attaches to log events
 * and Sentry tags.
 */
namespace Plugin.Extension
{
    public static class Consts
    {
        public const int PluginLicenseModuleId = 21016318;

        public const string IikoUserPin = "<USER_PIN>";

        public const string TestTypeKey = "TestPay Key";

        public const string TestTypeName = "TestPay";

        public const string SentryDsn = "<SENTRY_DSN>";

        public const string ElkUrl = "https://crm.example";

        public const string ReleaseVersion = "0.1.115";

        public const string ReleaseType = "official";

        public const string ProjectName = "iiko-sdk-v7";

        public const string SourceName = "plugin";

        public const string PluginName = "TestPlugin";
    }
}

/*
 * Builds the plugin's single Serilog logger and registers it in Autofac. Every event is enriched
 * with the project constants, then written both to Sentry and to IikoSink, which forwards it to
 * the host's log. The logger is also installed as Serilog's static Log.Logger. Building it reads
 * the host terminal and restaurant, so resolution must happen while PluginContext.Operations is
 * available.
 */
using Autofac;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using Plugin.Extension.Extensions;
using Resto.Front.Api;

namespace Plugin.Extension.Contexts
{
    public static class LoggerContext
    {
        public static void AddLogger(this ContainerBuilder builder)
        {
            // SingleInstance makes ConfigurationLogger run once, on the first resolve, so the
            // static Log.Logger is only set after something resolves ILogger.
            builder.Register(context => ConfigurationLogger())
                   .As<Serilog.ILogger>()
                   .SingleInstance();
        }

        private static Logger ConfigurationLogger()
        {
            // These enrichers add the four properties to every event that reaches either sink,
            // whereas the DefaultTags below apply only to what Sentry receives.
            var configuration =
                new LoggerConfiguration()
                   .Enrich.WithProperty("ProjectName", Consts.ProjectName)
                   .Enrich.WithProperty("SourceName", Consts.SourceName)
                   .Enrich.WithProperty("ReleaseVersion", Consts.ReleaseVersion)
                   .Enrich.WithProperty("ReleaseType", Consts.ReleaseType);

            var logger =
                configuration.WriteTo
                                .Sentry(item =>
                                {
                                    item.Dsn = Consts.SentryDsn;
                                    item.SendDefaultPii = true;
                                    item.StackTraceMode = Sentry.StackTraceMode.Enhanced;
                                    item.MaxBreadcrumbs = 300;
                                    item.Environment = Consts.ReleaseType;
                                    item.Release = Consts.ReleaseVersion;

                                    // This specifies the lowest event level to add to Sentry's breadcrumbs.
                                    item.MinimumBreadcrumbLevel = LogEventLevel.Verbose;

                                    // This specifies the lowest event level to send.
                                    item.MinimumEventLevel = LogEventLevel.Warning;

                                    // DefaultTags.Add throws on a repeated key, so AddIikoTags
                                    // must keep using names different from these four.
                                    item.DefaultTags.Add("ProjectName", Consts.ProjectName);
                                    item.DefaultTags.Add("SourceName", Consts.SourceName);
                                    item.DefaultTags.Add("ReleaseVersion", Consts.ReleaseVersion);
                                    item.DefaultTags.Add("ReleaseType", Consts.ReleaseType);

                                    AddIikoTags(item);
                                })
                                .WriteTo
                                .IikoSink()
                                .CreateLogger();

            // The same logger serves Serilog's static Log, which EntryPoint writes to and flushes.
            Log.Logger = logger;
            return logger;
        }

        /// <summary>
        /// Reads the host terminal and restaurant once, when the logger is created, so these tags
        /// stay fixed for the logger's lifetime. Any exception from these host calls propagates out
        /// of the ILogger resolution.
        /// </summary>
        private static void AddIikoTags(Sentry.Serilog.SentrySerilogOptions item)
        {
            var terminal = PluginContext.Operations.GetHostTerminal();
            item.DefaultTags.Add("TerminalId", terminal.Id.ToString());
            item.DefaultTags.Add("TerminalName", terminal.Name);

            var restaurant = PluginContext.Operations.GetHostRestaurant();
            item.DefaultTags.Add("RestaurantName", restaurant.Name);
            item.DefaultTags.Add("DepartmentCode", restaurant.DepartmentCode);
        }
    }
}

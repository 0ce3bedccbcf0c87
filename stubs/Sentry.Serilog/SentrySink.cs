// Stand-in for the Sentry.Serilog package: the Serilog sink that hands each event on to the
// served Sentry package. The SENTRY_DSN environment variable, where set, takes the DSN's place; a
// DSN that is not a valid URI leaves Sentry off.
using System;
using Sentry;
using Sentry.Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Serilog
{
    public static class SentrySinkExtensions
    {
        public static LoggerConfiguration Sentry(this LoggerSinkConfiguration loggerConfiguration, Action<SentrySerilogOptions> configureOptions)
        {
            var options = new SentrySerilogOptions();
            configureOptions(options);
            return loggerConfiguration.Sink(new SentrySink(options));
        }
    }
}

namespace Sentry.Serilog
{
    public class SentrySerilogOptions : SentryOptions
    {
        public LogEventLevel MinimumBreadcrumbLevel { get; set; } = LogEventLevel.Information;

        public LogEventLevel MinimumEventLevel { get; set; } = LogEventLevel.Error;
    }

    internal sealed class SentrySink : ILogEventSink, IDisposable
    {
        // Indexed by LogEventLevel: Verbose, Debug, Information, Warning, Error, Fatal.
        private static readonly SentryLevel[] SentryLevels = { SentryLevel.Debug, SentryLevel.Debug, SentryLevel.Info, SentryLevel.Warning, SentryLevel.Error, SentryLevel.Fatal };

        private static readonly BreadcrumbLevel[] BreadcrumbLevels = { BreadcrumbLevel.Debug, BreadcrumbLevel.Debug, BreadcrumbLevel.Info, BreadcrumbLevel.Warning, BreadcrumbLevel.Error, BreadcrumbLevel.Fatal };

        private readonly SentrySerilogOptions _options;

        private readonly IDisposable _sdk;

        public SentrySink(SentrySerilogOptions options)
        {
            _options = options;
            _options.Dsn = Environment.GetEnvironmentVariable("SENTRY_DSN") ?? _options.Dsn;
            if (Uri.TryCreate(_options.Dsn, UriKind.Absolute, out _))
            {
                _sdk = SentrySdk.Init(_options);
            }
        }

        public void Emit(LogEvent logEvent)
        {
            var message = logEvent.RenderMessage();
            if (logEvent.Level >= _options.MinimumEventLevel)
            {
                // This stub sends only the rendered message, the level and the exception; the
                // Sentry.Serilog package also passes the event's properties on as extra data.
                SentrySdk.CaptureEvent(new SentryEvent(logEvent.Exception) { Message = message, Level = SentryLevels[(int)logEvent.Level] });
            }
            else if (logEvent.Level >= _options.MinimumBreadcrumbLevel)
            {
                SentrySdk.AddBreadcrumb(message, level: BreadcrumbLevels[(int)logEvent.Level]);
            }
        }

        public void Dispose()
        {
            _sdk?.Dispose();
        }
    }
}

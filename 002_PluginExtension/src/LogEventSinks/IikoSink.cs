/*
 * Serilog sink that renders each event's message and writes it to the host's PluginContext.Log.
 */
using System;
using Resto.Front.Api;
using Serilog.Core;
using Serilog.Events;

namespace Plugin.Extension.LogEventSinks
{
    public class IikoSink : ILogEventSink
    {
        private readonly IFormatProvider _formatProvider;

        public IikoSink(IFormatProvider formatProvider)
        {
            _formatProvider = formatProvider;
        }

        public void Emit(LogEvent logEvent)
        {
            // A null format provider renders the message with default formatting.
            var logMessage = logEvent.RenderMessage(_formatProvider);

            // Only Error passes the exception along. Information maps to Info, and every other
            // level, including Verbose, Debug and Fatal, is written as Warn.
            if (logEvent.Level == LogEventLevel.Error && logEvent.Exception != null)
            {
                PluginContext.Log.Error(logMessage, logEvent.Exception);
            }
            else if (logEvent.Level == LogEventLevel.Error)
            {
                PluginContext.Log.Error(logMessage);
            }
            else if (logEvent.Level == LogEventLevel.Information)
            {
                PluginContext.Log.Info(logMessage);
            }
            else
            {
                PluginContext.Log.Warn(logMessage);
            }
        }
    }
}

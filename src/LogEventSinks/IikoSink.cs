using System;
using Resto.Front.Api;
using Serilog.Core;
using Serilog.Events;

namespace Plugin.LogEventSinks
{
    /// <summary>
    /// The Resto.Front.Api log sink.
    /// </summary>
    public class IikoSink : ILogEventSink
    {
        private readonly IFormatProvider _formatProvider;

        public IikoSink(IFormatProvider formatProvider)
        {
            _formatProvider = formatProvider;
        }

        /// <inheritdoc />
        public void Emit(LogEvent logEvent)
        {
            // Error and Fatal map to Error, with the exception when there is one, and Information
            // maps to Info.
            var message = logEvent.RenderMessage(_formatProvider);
            if (logEvent.Level >= LogEventLevel.Error && logEvent.Exception != null)
            {
                PluginContext.Log.Error(message, logEvent.Exception);
                return;
            }

            if (logEvent.Level >= LogEventLevel.Error)
            {
                PluginContext.Log.Error(message);
                return;
            }

            if (logEvent.Level == LogEventLevel.Information)
            {
                PluginContext.Log.Info(message);
                return;
            }

            // Every other level, including Verbose, Debug and Warning, is written as a warning,
            // followed by the exception when there is one.
            PluginContext.Log.Warn(logEvent.Exception == null ? message : message + Environment.NewLine + logEvent.Exception);
        }
    }
}

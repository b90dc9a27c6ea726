/*
 * Bridges Microsoft.Extensions.Logging to the Miberia logger. Each CreateLogger call returns a new
 * LoggerAdapter over the same wrapped logger, whatever the category name. Dispose does nothing, so
 * the wrapped logger stays owned by whoever supplied it.
 */
using Microsoft.Extensions.Logging;
using Miberia.Common.Utils.LoggerUtils;
using System;

namespace Miberia.Snow.ConversionTool.Tasks
{
    public sealed class CustomLoggerProvider : ILoggerProvider, IDisposable
    {
        private readonly Miberia.Common.Utils.LoggerUtils.ILogger logger;
        public CustomLoggerProvider(Miberia.Common.Utils.LoggerUtils.ILogger logger) 
        {
            this.logger = logger;
        }
        public Microsoft.Extensions.Logging.ILogger CreateLogger(string categoryName) {
            return new LoggerAdapter(logger);
        }
        public void Dispose() {}
    }
}

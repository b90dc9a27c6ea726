using System;
using System.ComponentModel.Composition.Hosting;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Services
{
    /// <summary>
    /// Loads connection managers from the sources path.
    /// </summary>
    public static class SsisConnectionManagerLoader
    {
        /// <summary>
        /// Loads connection managers from the sources path if not already loaded.
        /// </summary>
        /// <param name="container">MEF composition container.</param>
        /// <param name="logger">Logger instance.</param>
        public static void LoadFromContainer(CompositionContainer container, ILogger? logger)
        {
            try
            {
                // No sources path means nothing to load, so the method returns quietly without
                // logging.
                var sourcesPath = container.GetExportedValueOrDefault<string>("EtlReplatformSourcesPath");
                if (string.IsNullOrEmpty(sourcesPath))
                {
                    return;
                }

                var connectionManagerService = container.GetExportedValueOrDefault<ISsisConnectionManagerService>();
                // A missing connection manager service is skipped rather than treated as an error.
                connectionManagerService?.LoadConnectionManagers(sourcesPath);
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed, so loading connection managers never stops
                // the caller; with a null logger it is silently ignored.
                logger?.LogError(ex, "Error loading SSIS connection managers.");
            }
        }
    }
}

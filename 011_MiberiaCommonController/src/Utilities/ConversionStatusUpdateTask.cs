/*
 * Initialization task that fetches conversion status data from a service and writes it to a CSV
 * file at a path the service provides. On a successful write, it reports the file's directory
 * through an optional callback under a fixed key. Every failure is logged and returned as false
 * rather than thrown.
 */
using Miberia.Common.Controller.Interfaces;
using Miberia.Common.Utils.LoggerUtils;
using System;
using System.IO;
using System.Threading.Tasks;

namespace Miberia.Common.Controller.Utilities
{
    /// <summary>
    /// Initialization task that updates a CSV file with conversion score data.
    /// </summary>
    public class ConversionStatusUpdateTask : IInitializationTask
    {
        /// <summary>
        /// Represents the key used to store the path of the conversion status CSV file in the initialization task result.
        /// </summary>
        private const string ConversionStatusDirectoryKey = "ConversionStatusDirectory";

        private readonly IConversionStatusService conversionStatusService;
        private readonly ILogger logger;        

        public string Name { get; }

        public ConversionStatusUpdateTask(
            IConversionStatusService conversionStatusService,
            ILogger logger)
        {
            this.conversionStatusService = conversionStatusService;
            this.logger = logger;
            this.Name = nameof(ConversionStatusUpdateTask);
        }

        public async Task<bool> InitializeAsync(Action<string, string>? resultCallback = null)
        {
            try
            {                
                var response = await this.conversionStatusService.FetchConversionStatusDataAsync();
                // A null response ends the task with nothing written and no callback.
                if (response == null)
                {
                    logger?.LogError("No conversion status data found.");
                    return false;
                }

                var filePath = this.conversionStatusService.GetCsvFilePath();
                // The write's own result becomes the task result, whether or not a callback was
                // supplied.
                bool success = await this.conversionStatusService.WriteConversionStatusDataToCsvAsync(response, filePath);

                // Return the conversion status directory path to the caller
                if (success && resultCallback != null)
                {
                    // Only the directory is reported, not the file name. Path.GetDirectoryName
                    // gives null for a root path.
                    string conversionStatusDeWatchDirectory = Path.GetDirectoryName(filePath);
                    resultCallback(ConversionStatusDirectoryKey, conversionStatusDeWatchDirectory);
                    logger?.LogInfo("Conversion status CSV file written to directory: " + conversionStatusDeWatchDirectory);                            
                }

                return success;
            }
            catch(Exception ex)
            {
                // Exceptions from fetching, the path lookup, writing or the callback itself all
                // end here and return false.
                logger?.LogError(ex, "An error occurred while updating the CSV file.");
                return false;
            }
        }
    }
}

/*
 * Formats and writes the analyzer's log messages. LogAnalyzeResult reports each extension bucket,
 * then warns about a large file count and a large total size, each gated by its own threshold.
 * GetFormattedBytesString renders byte counts with a KB or MB suffix for these messages and for
 * other callers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Assessment.AnalyzerModel;

namespace Snowflake.SnowConvert.SparkCommon.Tasks.Analyzer.Service
{
    [ExcludeFromCodeCoverage]
    public static class InputAnalyzerLogHelper
    {
        private const string GeneralErrorLogMessageFormat = "There was an issue trying to estimate the amount of code to convert. Error message: {0}";
        private const string FilesFoundedLogMessageFormat = "Found {0} {1} files with a total size of {2}";
        private const string FilesNotFoundedLogMessageFormat = "Found 0 {0} files";
        private const string TotalFilesLogMessageFormat = "Found {0} files to convert, the process might take several hours";
        private const string TotalSizeLogMessageFormat = "Found {0} of code to convert, the process might take several hours";
        private const string KbUnit = "KB";
        private const string MbUnit = "MB";

        public static void LogGeneralErrorMessage(ILogger logger, string errorMessage) => logger.LogWarning(GeneralErrorLogMessageFormat, errorMessage);

        public static void LogAnalyzeResult(ILogger logger, InputSummary inputSummary)
        {
            LogExtensionStatMessage(logger, inputSummary.InputExtensionStats.Values.ToList());
            LogTotalFilesMessage(logger, inputSummary.TotalFiles);
            LogTotalSizeMessage(logger, inputSummary.TotalSize);
        }

        public static string GetFormattedBytesString(long bytes, bool forceMb = false)
        {
            // Example: 2048 bytes stays under the 100000-byte switch point and renders as 2KB,
            // while 3145728 bytes renders as 3MB.
            var formattedBytes = InputAnalyzerUtils.GetFormattedBytes(bytes, forceMb, out var isMb);
            var unit = isMb ? MbUnit : KbUnit;
            return $"{formattedBytes}{unit}";
        }

        private static void LogTotalSizeMessage(ILogger logger, long totalSize)
        {
            // Warns only above 5 MB, that is, more than 5242880 bytes.
            if (totalSize <= 5*InputAnalyzerUtils.MbRatio)
            {
                return;
            }

            var totalSizeString = GetFormattedBytesString(totalSize);
            logger?.LogWarning(TotalSizeLogMessageFormat, totalSizeString);
        }

        private static void LogTotalFilesMessage(ILogger logger, int totalFiles)
        {
            // Warns only for more than 100 files, and not at all when no logger is given.
            if (totalFiles <= 100 || logger == null)
            {
                return;
            }

            logger.LogWarning(TotalFilesLogMessageFormat, totalFiles);
        }

        private static void LogExtensionStatMessage(ILogger logger, IList<ExtensionStats> statList)
        {
            // Largest counts come first, with ties broken by larger size. Zero-count buckets are
            // still logged, as "Found 0 ... files".
            foreach (var stat in statList.OrderByDescending(stat => stat.Count).ThenByDescending(stat => stat.Size))
            {
                var logMessage = GetLogMessageExtensionStat(stat);
                logger?.LogInformation(logMessage);
            }
        }

        private static string GetLogMessageExtensionStat(ExtensionStats stat)
        {
            var message = string.Empty;

            if (stat.Count > 0)
            {
                var formattedSize = GetFormattedBytesString(stat.Size);
                message = string.Format(FilesFoundedLogMessageFormat, stat.Count, stat.FriendlyName, formattedSize);
            }
            else
            {
                message = string.Format(FilesNotFoundedLogMessageFormat, stat.FriendlyName);
            }

            return message;
        }
    }
}

using Microsoft.Extensions.Logging;
using LoggerUtils = Miberia.Common.Utils.LoggerUtils;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Constants;

/// <summary>
/// The MinimumLogLevel uses Microsoft.Extensions.Logging levels, while the event and console
/// thresholds use LoggerUtils levels.
/// </summary>
public static class Logging
{
    /// <summary>
    /// The global minimum log level to choose if an event should be logged or not..
    /// </summary>
    /// <remarks>
    ///     This constant is used along MSLogger library to comply its LogLevel property.
    /// </remarks>
    public const LogLevel MinimumLogLevel = LogLevel.Information;

    /// <summary>
    /// The minimum LogLevel to raise events through the EventLoggerService.
    /// Disabling the event raising in an specific case can improve the performance.
    /// </summary>
    /// <remarks>
    ///     This constant is used along RaiseUIEvents method to determine if the message should be raised
    ///     as an event thought the property SmaLogger.EventLoggerService.
    ///     Currently, the only class using EventLoggerService is the EventAppender in the Client
    /// </remarks>
    public const LoggerUtils.LogLevel MinimumEventRaisingLevel = LoggerUtils.LogLevel.Info;

    /// <summary>
    /// The minimum LogLevel to log in the console.
    /// </summary>
    /// <remarks>
    ///     This constant is used along LogMessage method to log into the console the message.
    /// </remarks>
    public const LoggerUtils.LogLevel MinimumConsoleLevel = LoggerUtils.LogLevel.Info;

    /// <summary>
    /// Default tool log name
    /// </summary>
    public const string DefaultToolLogName = "ConversionLog";

    /// <summary>
    /// These constants are used to define the levels of indentation on the log messages.
    /// </summary>
    public static class Indentation
    {
        /// <summary>
        /// Indentation depths for log messages; equal numbers mean sibling steps and a larger
        /// number means a nested sub-step.
        /// </summary>
        public const int Finally = 0;
        public const int AfterRunTask = 1;

        /// <summary>
        /// Values can repeat across groups, since a depth is relative to its own step.
        /// </summary>
        public const int LogIdFiles = 2;
        public const int LogFileIdResume = 3;

        public const int GenerateIssuesCsvFile = 2;

        public const int StoreCalcsResults = 2;
        public const int StoreCalcsResultsSubLevel = 3;
        public const int ArtifactDependencyInventoryGeneration = 2;
        public const int ArtifactDependencyInventoryGenerationSubLevel = 3;
        public const int AddExecutionSummaryData = 2;

        /// <summary>
        /// GenerateReports nests under GenerateAssessmentReports; the JSON and Docx reports sit at
        /// level 3, and their writing steps at level 4.
        /// </summary>
        public const int GenerateAssessmentReports = 1;
        public const int GenerateReports = 2;
        public const int GenerateDetailedJsonReport = 3;
        public const int GenerateDetailedJsonReportWriting = 4;
        public const int GenerateDetailedDocxReport = 3;
        public const int GenerateDetailedDocxReportWriting = 4;

        public const int AddExecutionInfoFile = 1;

        /// <summary>
        /// The numbered suffixes match the depth values 1 to 3.
        /// </summary>
        public const int GenerateAssessmentZipFile = 1;
        public const int GenerateAssessmentZipFileLevelTwo = 2;
        public const int GenerateAssessmentZipFileLevelThree = 3;

        /// <summary>
        /// Depth 1, the same as the other top-level steps.
        /// </summary>
        public const int CopySnowConvertFilesToAssessmentModel = 1;
    }
}

/*
 * Creates file-backed loggers for the controller and for each code processor worker, and remembers
 * which worker each worker logger belongs to. Every logger is built by one private routine that
 * creates the log directory, names the file after the tool and the local creation time, and writes
 * the session id first. If the directory or file cannot be made, that routine falls back to a
 * NullLogger. Worker loggers are registered in a dictionary with their execution id and timestamp,
 * which GetMetadataOfWorkerAssociatedToLogger reads later, and the handler passed in at
 * construction is attached to their log events.
 */
namespace Miberia.Common.Controller
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Security;
    using Contracts.CodeProcessor;
    using Extensions;
    using Utils.LoggerUtils;

    public class LoggerManager
    {
        private readonly ControllerSettings settings;
        private readonly LogEventOcurredHandler codeProcessorHandler;
        /// <summary>
        /// Keyed by the logger instance itself. Only loggers from
        /// CreateAndInitializeLoggerForCodeProcessor are added, so the controller logger has no
        /// entry.
        /// </summary>
        private readonly IDictionary<ILogger, WorkerMetadata> loggersToLoggerMetadata;

        public LoggerManager(ControllerSettings settings, LogEventOcurredHandler codeProcessorErrorHandler)
        {
            this.settings = settings;
            codeProcessorHandler = codeProcessorErrorHandler;
            loggersToLoggerMetadata = new Dictionary<ILogger, WorkerMetadata>();
        }

        /// <summary>
        /// Returns null for any logger not registered here, such as the controller logger.
        /// </summary>
        public WorkerMetadata? GetMetadataOfWorkerAssociatedToLogger(ILogger logger)
        {
            loggersToLoggerMetadata.TryGetValue(logger, out var workerMetadata);
            return workerMetadata;
        }

        public ILogger CreateAndInitializeLoggerForCodeProcessor(ICodeProcessorWorker codeProcessorWorker,
            string codeProcessorExecutionId, string logOutputDirectory)
        {
            var logger = CreateLoggerAndWriteSessionId(codeProcessorWorker.Name, logOutputDirectory, out var loggerCreationTimestamp);
            // Dictionary.Add throws ArgumentException if this logger instance is already a key.
            loggersToLoggerMetadata.Add(logger, new WorkerMetadata(codeProcessorExecutionId, loggerCreationTimestamp,
            codeProcessorWorker));

            logger.LogDebug($"Execution id: {codeProcessorExecutionId}");
            // The handler is attached only after the session id and execution id lines have been
            // written.
            logger.LogEventOcurred += codeProcessorHandler;

            return logger;
        }

        public ILogger CreateAndInitializeLoggerForController()
        {
            var controllerName = "Controller";
            // Controller logs go under the session data path, in Logs/Controller, rather than into
            // a worker's log directory.
            var controllerLogOutputDirectory = Path.Combine(settings.PathForSessionData, "Logs", controllerName);
            var logger = CreateLoggerAndWriteSessionId(controllerName, controllerLogOutputDirectory, out _);

            var codeProcessorName = settings.CodeProcessorProduct.Name;
            var codeProcessorVersion = settings.CodeProcessorProduct.GetVersion();

            logger.LogDebug($"Code Processor information: Name :{codeProcessorName}, Version: {codeProcessorVersion}");

            return logger;
        }

        private ILogger CreateLoggerAndWriteSessionId(string toolName, string loggerDirectoryOutputPath, out string creationTimeStamp)
        {
            // Local time at one-second resolution, so the file name takes the form
            // Name-Log-yyyyMMdd.HHmmss.log. The value is assigned before the try, so the out value
            // exists even when a NullLogger is returned.
            creationTimeStamp = DateTime.Now.ToString("yyyyMMdd.HHmmss");
            var logFileName = $"{toolName}-Log-{creationTimeStamp}.log";

            try
            {
                if (!Directory.Exists(loggerDirectoryOutputPath))
                {
                    Directory.CreateDirectory(loggerDirectoryOutputPath);
                }

                // When no console level is configured, the Logger overload without
                // minimumConsoleLogLevel is used; otherwise the configured level is passed.
                ILogger consoleLogger = settings.LogConfiguration.MinimumConsoleLevel == null
                    ? new Logger(Path.Combine(loggerDirectoryOutputPath, logFileName),
                        minimumEventRaisingLevel: settings.LogConfiguration.MinimumEventRaisingLevel, addTimestamp: settings.LogConfiguration.AddTimestampToLogEntries)
                    : new Logger(Path.Combine(loggerDirectoryOutputPath, logFileName),
                        minimumEventRaisingLevel: settings.LogConfiguration.MinimumEventRaisingLevel,
                        minimumConsoleLogLevel: settings.LogConfiguration.MinimumConsoleLevel.Value,
                        addTimestamp: settings.LogConfiguration.AddTimestampToLogEntries);

                consoleLogger.LogDebug($"Session id: {settings.SessionId.ToString()}");
                return consoleLogger;
            }
            catch (UnauthorizedAccessException)
            {
                // Directory or file failures yield a logger that discards output, so a bad log
                // path does not stop the run. Other exception types still propagate.
                return new NullLogger();
            }
            catch (IOException)
            {
                return new NullLogger();
            }
        }
    }

    /// <summary>
    /// Holds what is known about the worker behind a logger: its execution id, the logger creation
    /// timestamp and the worker itself.
    /// </summary>
    public class WorkerMetadata
    {
        public WorkerMetadata(string executionId, string loggerCreationTimestamp,
            ICodeProcessorWorker codeProcessorWorker)
        {
            ExecutionId = executionId;
            LoggerCreationTimestamp = loggerCreationTimestamp;
            CodeProcessorWorker = codeProcessorWorker;
        }

        public string ExecutionId { get; }

        public string LoggerCreationTimestamp { get; }

        public ICodeProcessorWorker CodeProcessorWorker { get; }
    }
}

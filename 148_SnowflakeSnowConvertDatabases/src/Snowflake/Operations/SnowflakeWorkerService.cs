/*
 * Supplies the worker's identity to the shared SPCS base class: its display name, service name,
 * image, container and target image version. Callers may replace the default service name with a
 * sanitized one. The same connection string initializes both the base class and the orchestrator
 * service. Readiness is then delegated to the orchestrator.
 */
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Microsoft.Extensions.Logging;
using System.Text.RegularExpressions;
using System;
using System.Threading.Tasks;

namespace Snowflake.SnowConvert.Databases.Snowflake.Operations
{
    /// <summary>
    /// SPCS service management for Worker services
    /// </summary>
    public class SnowflakeWorkerService : SnowflakeSpcsServiceBase, ISnowflakeWorkerService
    {
        /// <summary>
        /// Default service name for the data exchange worker
        /// </summary>
        public const string DefaultServiceName = "DATA_EXCHANGE_WORKER_SERVICE";

        /// <summary>
        /// Current service name, may be customized via ConfigureServiceName
        /// </summary>
        private string _serviceName;

        /// <summary>
        /// Receives the same connection context in InitializeContext and answers the readiness
        /// wait.
        /// </summary>
        private readonly ISnowflakeOrchestratorService _orchestratorService;

        public SnowflakeWorkerService(
            IExecutorProvider executorProvider,
            ILogger<SnowflakeWorkerService> logger,
            ISnowflakeOrchestratorService orchestratorService)
            : base(executorProvider, logger)
        {
            _orchestratorService = orchestratorService;
            // Starting from the default means ServiceName has a value even if ConfigureServiceName
            // is never called.
            _serviceName = DefaultServiceName;
        }

        protected override string ServiceDisplayName => "Data Exchange Worker";
        protected override string ServiceName => _serviceName;
        protected override string ServiceImageName => "data-exchange-worker";
        protected override string ContainerName => "data-exchange-worker";
        protected override string TargetImageVersion => "1.50.0";

        public void ConfigureServiceName(string serviceName)
        {
            // Only the sanitized form is stored, so ServiceName never holds the caller's raw text.
            _serviceName = SanitizeServiceName(serviceName);
        }

        public static string SanitizeServiceName(string serviceName)
        {
            if (string.IsNullOrWhiteSpace(serviceName))
            {
                return DefaultServiceName;
            }

            // Non-word characters become underscores, then leading underscores and digits are
            // trimmed, so a non-empty result starts with a letter; for example "9-my svc" becomes
            // "9_my_svc", then "my_svc", then "MY_SVC".
            var sanitized = Regex.Replace(serviceName, "[^A-Za-z0-9_]", "_")
                .TrimStart('_', '0', '1', '2', '3', '4', '5', '6', '7', '8', '9');

            // Input made only of digits and symbols, such as "12-3", trims to an empty string and
            // falls back to the default.
            if (!string.IsNullOrWhiteSpace(sanitized))
            {
                return sanitized.ToUpperInvariant();
            }

            return DefaultServiceName;
        }

        public override void InitializeContext(string connectionString, System.Threading.CancellationToken cancellationToken = default)
        {
            // Both contexts receive the same connection string and token; the base is initialized
            // first.
            base.InitializeContext(connectionString, cancellationToken);
            _orchestratorService.InitializeContext(connectionString, cancellationToken);
        }

        public Task WaitUntilReadyAsync(System.Threading.CancellationToken cancellationToken = default)
        {
            // Readiness here means the orchestrator's schema migrations are ready; the worker
            // service itself is not polled.
            return _orchestratorService.WaitForSchemaMigrationsToBeReady(cancellationToken);
        }
    }
}

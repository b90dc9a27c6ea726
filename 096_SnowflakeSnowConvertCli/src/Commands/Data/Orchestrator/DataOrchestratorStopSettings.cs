/*
 * Declares the options of the orchestrator stop command. --local comes with its --exit-timeout and
 * --affinity, --drop applies to the SPCS service, and connection, warehouse and role overrides are
 * also available. Validate checks the exit timeout against --local first, then rejects --affinity
 * without --local, and returns the first failure it finds. Schema and Database are implemented
 * explicitly for the credential override interface and always return null, so this command never
 * overrides them.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Infrastructure;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Orchestrator
{
    /// <summary>
    /// Settings for the Data Orchestrator Stop command.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class DataOrchestratorStopSettings : SnowflakeConnectionSettings, ISnowflakeCredentialOverrideSettings
    {
        /// <summary>
        /// Switches the command to the local PID-file path; when it is set, --drop only raises a
        /// warning.
        /// </summary>
        [CommandOption("--local")]
        [Description("Stop the local orchestrator process instead of the SPCS service. Sends a graceful stop (SIGINT on macOS/Linux) to the orchestrator 'start --local --detach' started for the same connection and affinity; one running in the foreground stops with Ctrl-C.")]
        [DefaultValue(false)]
        public bool Local { get; set; }

        /// <summary>
        /// Nullable so that an omitted value can be told apart from an explicit one; the effective
        /// default is applied when the stop runs.
        /// </summary>
        [CommandOption("--exit-timeout <SECONDS>")]
        [Description("With --local: how long to wait for the process to exit after the stop signal before failing with it still running. Defaults to 30.")]
        public int? ExitTimeoutSeconds { get; set; }

        /// <summary>
        /// Validate accepts a blank value in any mode, but a non-blank value without --local fails.
        /// </summary>
        [CommandOption("--affinity")]
        [Description("With --local: the affinity of the detached orchestrator to stop. Defaults to the affinity 'start --local' resolves in the same directory.")]
        public string? Affinity { get; set; }

        /// <summary>
        /// Honoured only on the cloud path.
        /// </summary>
        [CommandOption("--drop")]
        [Description("Drop the service instead of suspending it. Suspending is the default behavior.")]
        [DefaultValue(false)]
        public bool Drop { get; set; }

        [CommandOption("-c|--connection <CONNECTION>")]
        [Description("Name of the Snowflake connection to use (from connections.toml). Uses default if not specified.")]
        public override string? Connection { get; set; }

        [CommandOption("--warehouse <WAREHOUSE>")]
        [Description("Warehouse to use. Overrides the value specified for the Snowflake connection.")]
        public string? Warehouse { get; set; }

        [CommandOption("--role <ROLE>")]
        [Description("Role to use. Overrides the value specified for the Snowflake connection.")]
        public string? Role { get; set; }

        public override ValidationResult Validate()
        {
            // The order only decides which message the user sees: a bad timeout is reported before
            // a misplaced --affinity.
            ValidationResult timeout = LocalStopExitTimeout.Validate(Local, ExitTimeoutSeconds);
            if (!timeout.Successful)
            {
                return timeout;
            }

            return LocalOrchestratorAffinity.ValidateOption(Local, Affinity);
        }

        string? ISnowflakeCredentialOverrideSettings.Schema => null;
        string? ISnowflakeCredentialOverrideSettings.Database => null;
    }
}

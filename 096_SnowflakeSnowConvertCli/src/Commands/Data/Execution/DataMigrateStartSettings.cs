using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Cli.Infrastructure.Constants;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Execution
{
    /// <summary>
    /// Settings for <c>scai data migrate start</c>. Extends the shared
    /// <see cref="DataStartSettingsBase"/> with the data-specific default config path.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class DataMigrateStartSettings : DataStartSettingsBase
    {
        /// <summary>
        /// Overrides the base default to <c>.scai/config/data-migration-config.yaml</c> so
        /// <c>--help</c> documents the invocation-specific default the user gets if they
        /// run the command without an explicit <c>--config</c>.
        /// </summary>
        [CommandOption("--config")]
        [Description("Path to the YAML configuration file. If omitted, an ephemeral default config is auto-generated under the OS temp directory with a unique per-run affinity and deleted when the run finishes.")]
        [DefaultValue(CliConstants.DefaultDataMigrationConfigPath)]
        public override string? ConfigPath { get; set; } = CliConstants.DefaultDataMigrationConfigPath;
    }
}

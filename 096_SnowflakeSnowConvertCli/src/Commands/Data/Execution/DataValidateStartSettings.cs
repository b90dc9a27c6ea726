using Spectre.Console.Cli;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using Snowflake.SnowConvert.Cli.Infrastructure.Constants;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Execution;

/// <summary>
/// Settings for the DataValidateStart command.
/// Inherits the common start options and adds the data-validation default config path.
/// </summary>
[ExcludeFromCodeCoverage]
public class DataValidateStartSettings : DataStartSettingsBase
{
    /// <summary>
    /// When the option is omitted, the property keeps the CliConstants default, and the
    /// DefaultValue attribute only supplies the help text. Both must name the same path, or the
    /// help will describe a file other than the one used.
    /// </summary>
    [CommandOption("--config")]
    [Description(
        "Path to the YAML configuration file. If omitted, an ephemeral default config " +
        "is auto-generated under the OS temp directory with a unique per-run affinity " +
        "and deleted when the run finishes.")]
    [DefaultValue(".scai/config/data-validation-config.yaml")]
    public override string? ConfigPath { get; set; } = CliConstants.DefaultDataValidationConfigPath;
}

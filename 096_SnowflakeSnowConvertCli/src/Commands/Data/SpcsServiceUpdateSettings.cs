using System.ComponentModel;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Data;

/// <summary>
/// Shared settings for the SPCS service update command family. Carries the
/// Snowflake connection options plus the options the update workflow needs;
/// the compute pool is supplied internally, so the commands do not take it
/// as an argument.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public abstract class SpcsServiceUpdateSettings : SnowflakeConnectionSettings, ISnowflakeCredentialOverrideSettings, ISpcsServiceUpdateSettings
{
    [CommandOption("-y|--yes")]
    [Description("Skip the confirmation prompt.")]
    [DefaultValue(false)]
    public bool Yes { get; set; }

    /// <summary>
    /// The value is trimmed, and a blank value counts as not given, so "--custom-image ' '" falls
    /// back to the pinned image.
    /// </summary>
    [CommandOption("--custom-image")]
    [Description("Custom container image to deploy instead of the pinned one. Without it, a service set up with --custom-image keeps that image. Format: /db/schema/repo/image_name:tag")]
    public string? CustomImage { get; set; }

    /// <summary>
    /// Force only changes anything when the service already runs a custom image and no
    /// --custom-image is given.
    /// </summary>
    [CommandOption("--force")]
    [Description("Replace a custom image the service was set up with by the pinned image. Ignored with --custom-image, which deploys that image instead.")]
    [DefaultValue(false)]
    public bool Force { get; set; }

    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Name of the Snowflake connection to use (from connections.toml). Uses default if not specified.")]
    public override string? Connection { get; set; }

    [CommandOption("--warehouse <WAREHOUSE>")]
    [Description("Warehouse to use. Overrides the value specified for the Snowflake connection.")]
    public string? Warehouse { get; set; }

    [CommandOption("--role <ROLE>")]
    [Description("Role to use. Overrides the value specified for the Snowflake connection.")]
    public string? Role { get; set; }

    /// <summary>
    /// These return null so no schema or database override is passed to the connection. Only
    /// warehouse and role can be overridden from here.
    /// </summary>
    string? ISnowflakeCredentialOverrideSettings.Schema => null;
    string? ISnowflakeCredentialOverrideSettings.Database => null;
}

/*
 * Base class for profile commands that holds the injected profile service for subclasses to use.
 */
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Cli.Services.Profiles;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Profile;

public abstract class ProfileCommandBase<TSettings> : SimpleCommandBase<TSettings>
    where TSettings : CommandSettings
{
    protected readonly IProfileService ProfileService;

    protected ProfileCommandBase(CommandDependencies dependencies, IProfileService profileService)
        : base(dependencies)
    {
        ProfileService = profileService;
    }

    /// <summary>
    /// These overrides make every profile command report offline support, return true from the
    /// offline handler and ask for no Snowflake resolution; what each means is decided by the base
    /// class.
    /// </summary>
    protected override bool SupportsOfflineMode => true;
    protected override bool HandleOfflineMode() => true;
    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.None;
}

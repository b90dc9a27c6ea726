/*
 * Supplies the shared flow for the ETL tracking commands. The sealed ExecuteCommandAsync takes the
 * project root, passing an empty string when it is null. It asks IEtlPlatformResolver to settle on
 * a platform, using the optional --platform choice, and only then calls the subclass's Execute.
 * EtlTrackingSettings parses --platform case-insensitively and rejects unknown names during
 * validation. That means RequestedPlatform is null only when the option was absent, and in that
 * case the resolver picks the platform itself.
 */
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Assessment.Services.Etl;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Etl
{
    /// <summary>
    /// Common base for the `etl` tracking commands: resolve the ETL platform
    /// of the project, then hand it to <see cref="Execute"/>.
    /// </summary>
    public abstract class EtlTrackingCommandBase<TSettings> : AssessmentCommandBase<TSettings>
        where TSettings : EtlTrackingSettings
    {
        /// <summary>
        /// Resolver that turns the project root and the optional requested platform into a concrete
        /// EtlPlatform or an error.
        /// </summary>
        private readonly IEtlPlatformResolver _platforms;

        /// <summary>The actual command body, run with the resolved projectRoot.</summary>
        protected abstract Result Execute(string projectRoot, EtlPlatform platform, TSettings settings);

        protected override bool RequiresProject => true;

        protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.MetadataPreferred;

        protected override bool SupportsOfflineMode => true;

        protected override bool HandleOfflineMode() => true;

        protected EtlTrackingCommandBase(CommandDependencies dependencies, IEtlPlatformResolver platforms)
            : base(dependencies)
        {
            _platforms = platforms ?? throw new System.ArgumentNullException(nameof(platforms));
        }

        /// <summary>
        /// Sealed so subclasses cannot skip platform resolution; they implement only Execute.
        /// </summary>
        protected sealed override Task<Result> ExecuteCommandAsync(
            CommandContext context,
            TSettings settings,
            CancellationToken cancellationToken)
        {
            // A null ProjectRoot becomes an empty string, so both the resolver and Execute always
            // receive a non-null root.
            var projectRoot = ProjectRoot ?? string.Empty;
            var resolved = _platforms.Resolve(
                projectRoot,
                settings.RequestedPlatform);
            // Execute runs only after the platform resolves; otherwise the resolver's error is
            // returned and the subclass is never called.
            return Task.FromResult(
                resolved.TryRead(out var platform, out var error)
                    ? Execute(projectRoot, platform, settings)
                    : Result.Failure(error));
        }
    }

    public abstract class EtlTrackingSettings : CommandSettings
    {
        [CommandOption("--platform <PLATFORM>")]
        [Description("ETL platform whose assessment to use: ssis or informatica. " +
            "Needed only when the project has both assessments.")]
        public string? Platform { get; init; }

        /// <summary>
        /// Trims and lowercases the raw value, so " SSIS " maps to EtlPlatform.Ssis. An absent
        /// option or any unknown name maps to null.
        /// </summary>
        public EtlPlatform? RequestedPlatform => Platform?.Trim().ToLowerInvariant() switch
        {
            "ssis" => EtlPlatform.Ssis,
            "informatica" => EtlPlatform.Informatica,
            _ => null,
        };

        /// <summary>
        /// Fails only when --platform was given but not recognized, for example "--platform db2"
        /// produces an error quoting 'db2'. Omitting the option passes validation.
        /// </summary>
        public override ValidationResult Validate()
        {
            return Platform is not null && RequestedPlatform is null
                ? ValidationResult.Error(
                    $"--platform must be 'ssis' or " +
                    $"'informatica' (got '{Platform}').")
                : ValidationResult.Success();
        }
    }
}

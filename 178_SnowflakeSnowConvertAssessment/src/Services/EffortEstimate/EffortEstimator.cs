using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Assessment.Models.EffortEstimate;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Databases.Abstractions;

namespace Snowflake.SnowConvert.Assessment.Services.EffortEstimate;

/// <summary>
/// Prices a set of registry code units with the dialect's base estimates and the effort model:
/// the units are projected into top-level units and issues (<see cref="RegistryEffortInventory"/>)
/// and run through <see cref="EffortEstimateCalculator"/>.
/// </summary>
internal static class EffortEstimator
{
    /// <summary>The effort model every estimate uses.</summary>
    public static IEffortModel Model { get; } = new SeverityWeightedEffortModel();

    /// <summary>Dialects that ship base estimates.</summary>
    private static readonly IReadOnlySet<SourceDialect> Supported = new HashSet<SourceDialect>
    {
        SourceDialect.SqlServer,
        SourceDialect.Redshift,
        SourceDialect.Teradata,
        SourceDialect.Oracle,
    };

    public static bool Supports(SourceDialect dialect) => Supported.Contains(dialect);

    public static EffortEstimateComputation Estimate(IReadOnlyList<CodeUnit> units, SourceDialect dialect, ILogger logger)
    {
        ArgumentNullException.ThrowIfNull(units);
        ArgumentNullException.ThrowIfNull(logger);

        var config = EffortEstimateConfigLoader.Load(dialect, logger);
        var (topLevelCodeUnits, issues) = RegistryEffortInventory.Project(units);
        return EffortEstimateCalculator.Calculate(topLevelCodeUnits, issues, config, Model);
    }
}

using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Infrastructure.Evolution;

/// <summary>
/// Single ordered step applied by <see cref="ProjectEvolutionService"/>.
/// </summary>
public interface IProjectEvolutionStep
{
    /// <summary>
    /// Lower values run first.
    /// </summary>
    int Order { get; }

    /// <summary>
    /// Returns <c>true</c> when this step should run for the current evolution context.
    /// </summary>
    bool IsApplicable(ProjectEvolutionContext context);

    /// <summary>
    /// Executes the step and returns a failure result for fatal evolution errors.
    /// </summary>
    Result Apply(ProjectEvolutionContext context);
}

namespace Snowflake.SnowConvert.Cli.Infrastructure.Evolution;

/// <summary>
/// Holds the project root that every evolution step receives.
/// </summary>
public record ProjectEvolutionContext(string ProjectRoot);

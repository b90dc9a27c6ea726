namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Name of a dbt model or macro as it appears in the project.
/// </summary>
public interface IDbtArtifact
{
    /// <summary>
    /// Represents the name of the DBT artifact. Could be the name of a DBT model, or the name of a DBT macro.
    /// </summary>
    string Name { get; }
}

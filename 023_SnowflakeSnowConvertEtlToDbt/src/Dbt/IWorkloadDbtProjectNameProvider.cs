namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Supplies the output folder name used by workload projects.
/// </summary>
public interface IWorkloadDbtProjectNameProvider
{
    /// <summary>
    /// Gets the output folder name for a DBT workload project.
    /// </summary>
    string ProjectFolderName { get; }
}

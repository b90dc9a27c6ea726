namespace Miberia.Snow.ProcessExtensibilityTasks;

/// <summary>
/// Defines the contract for preprocessing tasks that run before SnowConvert transformation.
/// Preprocessing tasks analyze the source dbt project and identify references to external files
/// that need to be included in the migration project.
/// </summary>
public interface IPreProcessTask : IProcessTask
{
    /// <summary>
    /// Executes preprocessing tasks on the source input directory to prepare for migration.
    /// This method analyzes SQL files, identifies external file references, prepares manifest files,
    /// and copies external files to the output directory for inclusion in the migration project.
    /// </summary>
    /// <param name="inputDirectory">The source dbt project directory to scan for external references and dependencies.</param>
    /// <param name="outputDirectory">The destination directory for processed files and external references. In a typical dbt migration, this is the "os" directory placed next to the "dbt" directory for coordinated processing by subsequent postprocess tasks.</param>
    void Execute(string inputDirectory, string outputDirectory);
}

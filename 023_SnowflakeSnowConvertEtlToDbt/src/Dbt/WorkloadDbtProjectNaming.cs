using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Builds workload-level dbt names and tags with package/data-flow qualifiers where needed to avoid
/// collisions.
/// </summary>
public static class WorkloadDbtProjectNaming
{
    /// <summary>
    /// Dbt project folder name used when workload-level dbt project conventions are selected.
    /// </summary>
    public const string FolderName = "etl_dbt_project";

    /// <summary>
    /// Folder path segments under <c>models</c> contributed by every workload model (package, then data flow).
    /// </summary>
    public static IReadOnlyList<string> ModelFolderPrefix(string packageName, string dataFlowName) =>
        [packageName, dataFlowName];

    /// <returns>
    /// Underscore-safe dbt tag for a logical data flow within a package, for example
    /// <c>package_name__data_flow_name</c>. The package qualifier avoids collisions when two packages
    /// contain data flows with the same name.
    /// </returns>
    public static string DataFlowTag(string packageName, string dataFlowName) =>
        SsisNameUtilities.ReplaceWhiteSpacesWithUnderscores(packageName) + "__" + ConsolidatedDbtProjectNaming.DataFlowTag(dataFlowName);

    /// <returns>
    /// Builds a dbt selector clause that matches models from a logical data flow within a package
    /// by its assigned workload tag.
    /// </returns>
    public static string DataFlowSelectClause(string packageName, string dataFlowName) =>
        $"tag:{DataFlowTag(packageName, dataFlowName)}";

    /// <returns>
    /// Underscore-safe dbt tag that identifies one destination within a data flow, for example
    /// <c>package_name__data_flow_name__target_name</c>.
    /// </returns>
    public static string TargetTag(string packageName, string dataFlowName, string targetName) =>
        DataFlowTag(packageName, dataFlowName) + "__" + SsisNameUtilities.ReplaceWhiteSpacesWithUnderscores(targetName);

    /// <returns>
    /// Builds a selector clause that matches the ETL model for a single destination and any dependency
    /// needed to build its output within the same data-flow tag group.
    /// </returns>
    public static string TargetSelectClause(string packageName, string dataFlowName, string targetName) =>
        $"{DataFlowSelectClause(packageName, dataFlowName)},+tag:{TargetTag(packageName, dataFlowName, targetName)}";
}

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Naming conventions for consolidated dbt projects: one project holds many
/// dataflows, so project, model folders, and --select tags are disambiguated
/// by dataflow name.
/// </summary>
public static class ConsolidatedDbtProjectNaming
{
    public static string ProjectFolderName(string packageName)
        => $"{packageName}Dbt";

    /// <summary>
    /// A single path segment, so each dataflow's models sit in a folder named after it.
    /// </summary>
    public static IReadOnlyList<string> ModelFolderPrefix(string dataFlowName)
        => [dataFlowName];

    /// <summary>
    /// Tags cannot contain spaces, so "Load Orders" becomes "Load_Orders", and the select clause is
    /// "tag:Load_Orders".
    /// </summary>
    public static string DataFlowTag(string dataFlowName)
        => SsisNameUtilities.ReplaceWhiteSpacesWithUnderscores(dataFlowName);

    public static string DataFlowSelectClause(string dataFlowName)
        => $"tag:{DataFlowTag(dataFlowName)}";
}

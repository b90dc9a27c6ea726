namespace Miberia.Snow.PowerBIRepointing;

public interface IPbiParameterTemplateGenerator
{
    protected const string ServerLinkParameterDescription = "This parameter represents the server link to Snowflake";
    protected const string WarehouseNameParameterDescription = "This is the name of the warehouse in Snowflake";
    protected const string DbNameParameterDescription = "This parameter should contain the Snowflake database related to the current project.";
    protected const string RoleParameterDescription = "Optional Snowflake role to use for the connection. Leave empty to use the default role.";
    // Stable identity for the legacy single-DB SF_DB_NAME parameter. Must remain constant
    // across releases: saved storage mode partitions in user-customized BIM files reference
    // the parameter by this lineageTag, so regenerating with a different value orphans them.
    protected const string DefaultDbNameLineageTag = "e1085ffa-517e-479e-847e-0735fe49c28f";

    /// <summary>
    /// Escapes a source-database name for embedding inside the description text
    /// of a JSON-serialized Power BI parameter. Removes outer
    /// delimiters and escapes JSON-special
    /// characters (backslash, double-quote) so the resulting description does
    /// not break the surrounding JSON file.
    /// </summary>
    public static string CleanSourceDbNameForDisplay(string sourceDbName)
    {
        // Null, empty or whitespace-only names give an empty string, so the description reads ''.
        if (string.IsNullOrWhiteSpace(sourceDbName))
        {
            return string.Empty;
        }

        // Remove outer delimiters so MyDB reads
        // more naturally in the description text.
        var unquoted = PbiDatabaseNameSanitizer.RemoveOuterQuotes(sourceDbName.Trim());

        // JSON-special characters that would break the surrounding .bim file.
        return unquoted.Replace("\\", "\\\\").Replace("\"", "\\\"");
    }

    /// <summary>
    /// Resolves the (description, lineageTag) tuple for a Snowflake-DB
    /// parameter, branching between the stable canonical SF_DB_NAME tag and a
    /// deterministic per-name GUID for dynamic SF_DB_&lt;X&gt; names.
    /// </summary>
    public static (string description, string lineageTag) ResolveDbParameterMeta(
        string parameterName,
        string sourceDbName)
    {
        // Only the exact name SF_DB_NAME gets the fixed description and tag; every other name gets
        // per-source text.
        var description = parameterName == "SF_DB_NAME"
            ? DbNameParameterDescription
            : $"Snowflake database corresponding to source database '{CleanSourceDbNameForDisplay(sourceDbName)}'.";

        var lineageTag = parameterName == "SF_DB_NAME"
            ? DefaultDbNameLineageTag
            : PbiLineageTagGenerator.GenerateDeterministicGuid(parameterName).ToString();

        return (description, lineageTag);
    }
}

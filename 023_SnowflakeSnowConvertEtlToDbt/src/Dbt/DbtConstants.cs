namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Shared dbt literals; the Default* values are placeholders written when no CLI or binding value
/// is supplied.
/// </summary>
public class DbtConstants
{
    public const string JinjaBindingStart = "{{";
    public const string JinjaBindingEnd = "}}";

    /// <summary>
    /// Internal marker strings; they must not occur in real SQL, or later substitution would
    /// rewrite user text.
    /// </summary>
    internal const string MacroCtePlaceholder = "__MACRO_CTE_JINJA__";

    internal const string DirectCteExpressionPrefix = "__DIRECT_CTE_EXPRESSION__ ";

    public const string DefaultTarget = "dev";
    public const string DefaultProjectName = "YOUR_PROJECT_NAME";
    public const string DefaultProfileName = "YOUR_PROFILE_NAME";
    public const string DefaultAccount = "ACCOUNT";
    public const string DefaultUsername = "USERNAME";
    public const string DefaultRole = "ROLE";
    public const string DefaultWarehouse = "WAREHOUSE";
    public const string DefaultDatabase = "DATABASE";
    public const string DefaultSchema = "SCHEMA";

    /// <summary>
    /// Fallback for the first model.database in targets.yml when CLI --database is missing.
    /// </summary>
    public const string DefaultSourceDatabase = "YOUR_DB";

    /// <summary>
    /// Fallback for the first model.schema in targets.yml when CLI --schema is missing.
    /// </summary>
    public const string DefaultSourceSchema = "YOUR_SCHEMA";

    /// <summary>
    /// Default dbt mart incremental on_schema_change behavior.
    /// Not user-accessible; always uses append_new_columns.
    /// </summary>
    public const string AppendNewColumnsOnSchemaChange = "append_new_columns";
}
